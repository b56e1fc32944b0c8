/*
 * Holds the selected text replacements and the ByTagOnly flag shared with TagFormatOptionsPanel;
 * replacing Selected raises SelectionChanged.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Tag;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// Container class that holds a list of tags.
    /// </summary>
    public class TagList
    {
        private List<TextReplacement> selected;

        /// <summary>
        /// The field target puts the attribute on the event's backing field.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler SelectionChanged;

        public TagList()
        {
            selected = new List<TextReplacement>();
        }

        public List<TextReplacement> Selected
        {
            get { return selected; }
            // Only assigning a list raises the event; adding to or removing from the current list
            // in place does not.
            set
            {
                selected = value;
                if (SelectionChanged != null)
                {
                    SelectionChanged(this, EventArgs.Empty);
                }
            }
        }

        public bool ByTagOnly { get; set; }
    }
}
