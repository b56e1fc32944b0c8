/*
 * Serializable holder for a string list and a Mandatory flag.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class StringListActivityRequestData
    {
        public StringListActivityRequestData()
        {
        }

        /// <summary>
        /// Passes true, so a list given without a flag is mandatory, the same as the field default.
        /// </summary>
        public StringListActivityRequestData(List<string> list)
            : this(list, true)
        {
        }

        public StringListActivityRequestData(List<string> list, bool mandatory)
        {
            this.list = list;
            this.mandatory = mandatory;
        }

        private bool mandatory = true;
        public bool Mandatory
        {
            get { return mandatory; }
            set { mandatory = value; }
        }

        /// <summary>
        /// Starts empty; the two-argument constructor replaces it with the given reference, which
        /// may be null.
        /// </summary>
        private List<string> list = new List<string>();
        public List<string> List
        {
            get { return list; }
            set { list = value; }
        }

    }
}
