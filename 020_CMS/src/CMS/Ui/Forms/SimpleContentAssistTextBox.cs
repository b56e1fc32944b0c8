using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Util;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// Text box that suggests entries saved earlier in a preference file and appends new entries to
    /// that file.
    /// </summary>
    public class SimpleContentAssistTextBox : TextBox
    {
        private string _filePath = string.Empty;

        public SimpleContentAssistTextBox()
        {
            this.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.AutoCompleteSource = AutoCompleteSource.CustomSource;
        }

        /// <summary>
        /// Setting the path immediately loads that file's entries into the suggestions. The
        /// existing suggestions are not cleared first, so setting the path twice can list entries
        /// twice.
        /// </summary>
        public string PreferenceFile
        {
            get { return _filePath; }
            set 
            { 
                _filePath = value;
                //When we set the c ontent asssit file we check first to see if there are items already in it
                List<string> items = SimpleFileWriter.Read(_filePath);
                this.AutoCompleteCustomSource.AddRange(items.ToArray());
            }
        }

        /// <summary>
        /// only appends the string to the file if the item doesnt already exist.
        /// </summary>
        public void SaveCurrent()
        {
            if(string.IsNullOrEmpty(_filePath))
            {
                return;
            }

            string txt = this.Text.Trim();
            if(string.IsNullOrEmpty(txt))
            {
                return;
            }

            //If we already contain the item dont duplicate it.
            if (this.AutoCompleteCustomSource.Contains(txt))
            {
                return;
            }

            List<string> items = new List<string>();
            items.Add(txt);
            // The text is added to the suggestion list only after the file write, so if writing
            // throws, the list does not claim an entry that was never saved.
            SimpleFileWriter.Write(_filePath, items, true);

            this.AutoCompleteCustomSource.Add(txt);
        }
    }
}
