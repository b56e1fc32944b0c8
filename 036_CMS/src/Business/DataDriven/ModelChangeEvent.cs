/*
 * Serializable holder for three string lists, added, updated and removed; each starts empty, and
 * the setters replace a list outright rather than merging.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Model change event.
    /// </summary>
    [Serializable()]
    public class ModelChangeEvent
    {
        private List<string> added = new List<string>();
        private List<string> removed = new List<string>();
        private List<string> updated = new List<string>();

        public List<string> Added
        {
            get { return added; }
            set { added = value; }
        }

        public List<string> Updated
        {
            get { return updated; }
            set { updated = value; }
        }

        public List<string> Removed
        {
            get { return removed; }
            set { removed = value; }
        }
    }
}
