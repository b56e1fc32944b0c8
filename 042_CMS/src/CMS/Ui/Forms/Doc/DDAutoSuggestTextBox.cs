using System;
using System.Collections.Generic;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using System.Linq;

namespace CMS.Ui.Forms.Doc
{
    /// <summary>
    /// The text box for data driven field attributes.
    /// </summary>
    public partial class DDAutoSuggestTextBox : UserControl
    {
        /// <summary>
        /// The number of characters that are used to auto complete queries.
        /// </summary>
        private const int AUTO_COMPLETE_START_INDEX = 3;

        /// <summary>
        /// Create the text box.
        /// </summary>
        public DDAutoSuggestTextBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Event handler to indicate whether the attribute has been matched to a valid
        /// attribute or not/found.
        /// </summary>
        [field: NonSerialized] public event EventHandler MatchedEvent;

        /// <summary>
        /// The states of an auto-complete or filter query.
        /// </summary>
        private enum QueryState
        {
            InProgress,
            Complete
        };

        /// <summary>
        /// The dictionary that will store all of the started cached queries. The value
        /// is set to <see cref="QueryState.InProgress"/> if the query is in progress or <see cref="QueryState.Complete"/> if
        /// the query has finished executing.
        /// </summary>
        private Dictionary<string, QueryState> _cachedAutoCompleteDict = new Dictionary<string, QueryState>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// A dictionary for mapping value text and their database ids.
        /// </summary>
        private Dictionary<string, int> _valueToIdDict = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The model identifier for the auto complete queries.
        /// </summary>
        private string _modelId = null;

        /// <summary>
        /// The attribute identifier that the auto complete field attribute represents.
        /// </summary>
        private string _attributeId = null;

        /// <summary>
        /// Set the model identifier that the auto complete text box is restricted within. Note that identifier does
        /// not correspond to a Model.ModelID, but is a separate and unique string value.
        /// </summary>
        public string ModelId
        {
            set { _modelId = value; }
        }

        /// <summary>
        /// Set the attribute identifier that represents the database value being auto filled.
        /// </summary>
        public string AttributeId
        {
            set { _attributeId = value; }
        }

        #region Public Members

        /// <summary>
        /// Override for the on load event handler.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
        /// <summary>
        /// Reset the auto complete source.
        /// </summary>
        public void Reset()
        {
            // The value-to-id map is kept, so IsValid and SelectedId still recognise values
            // fetched before the reset. Emptying the text raises TextChanged, which shows the
            // error icon.
            _cachedAutoCompleteDict.Clear();
            _autoCompleteTextBox.AutoCompleteCustomSource.Clear();
            this.Text = string.Empty;
        }

        /// <summary>
        /// The get/set for the text of the <code>DDAutoSuggestTextBox</code>.
        /// </summary>
        public string Text
        {
            // Trimmed on read, so " Smith " looks up "Smith". The setter stores the value as
            // given.
            get { return _autoCompleteTextBox.Text.Trim(); }
            set { _autoCompleteTextBox.Text = value; }
        }

        /// <summary>
        /// Return whether or not the <see cref="DDAutoSuggestTextBox"/> is valid, that is if it contains
        /// a string that represents a matched string.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Looked up without regard to case, so "smith" is valid once "Smith" has been
                // fetched.
                string key = Text;
                lock (_valueToIdDict)
                {
                    return _valueToIdDict.ContainsKey(key);
                }
            }
        }

        /// <summary>
        /// Return the selected identifier in the database.
        /// </summary>
        public int SelectedId
        {
            get
            {
                string key = Text;
                lock (_valueToIdDict)
                {
                    if (_valueToIdDict.ContainsKey(key))
                    {
                        return _valueToIdDict[key];
                    }
                }
                // -1 means the text matches no fetched value.
                return -1;
            }
        }

        #endregion

        #region Event handling
        /// <summary>
        /// Handle the text changed event on the auto suggest box.
        /// </summary>
        private void OnTextChanged(object sender, EventArgs e)
        {
            string text = _autoCompleteTextBox.Text.Trim();
            if (text.Length >= AUTO_COMPLETE_START_INDEX)
            {
                // Queries are cached by the first three characters. Typing "Hendr" issues one
                // query for "Hen", and later edits sharing that prefix, in any case, reuse it.
                string key = text.Substring(0, AUTO_COMPLETE_START_INDEX);

                if (!_cachedAutoCompleteDict.ContainsKey(key))
                {
                    // Marked before queueing so that further keystrokes with the same prefix queue
                    // no duplicate query. The entry stays even if the query fails, so that prefix
                    // is not queried again until Reset.
                    _cachedAutoCompleteDict[key] = QueryState.InProgress;
                    ThreadPool.QueueUserWorkItem(RetrieveUniqueValues, new object[] { key, _autoCompleteTextBox });
                }
            }
            else if (String.IsNullOrEmpty(text))
            {
                // Empty text shows the error icon without raising MatchedEvent. One or two
                // characters issue no query, but they are still validated below.
                Clear();
                return;
            }

            // Validity uses only values fetched so far. Results that arrive later do not change
            // the icons until the next text change.
            if (IsValid)
            {
                SetAsMatched();
            }
            else
            {
                SetAsUnmatched();
            }
        }

        /// <summary>
        /// Handle the asynchronous retrieval of unique attribute values that match the auto complete.
        /// </summary>
        /// <param name="threadState"></param>
        protected void RetrieveUniqueValues(object threadState)
        {
            object[] args = threadState as object[];
            string key = args[0] as string;
            TextBox textBox = args[1] as TextBox;
            System.Windows.Forms.AutoCompleteStringCollection source = textBox.AutoCompleteCustomSource;
            try
            {
                // Runs on a thread-pool thread. The query is limited to this model and attribute
                // and to the three-character prefix.
                var uniqueValues = CMS.Business.DataDriven.EntityUtil.Instance.Session.GetFilterList(_modelId, _attributeId, key, string.Empty);
                var stringValues = uniqueValues.Values.ToArray<string>();

                // The suggestion list belongs to the UI thread. Invoke waits there until the
                // values have been added.
                if (textBox.InvokeRequired)
                {
                    textBox.Invoke(new ThreadSafeMethod(this.ThreadSafeUpdateCompleteSource), new object[] { stringValues });
                }
                else
                {
                    textBox.AutoCompleteCustomSource.AddRange(stringValues);
                }

                lock (_valueToIdDict)
                {
                    foreach (var id in uniqueValues.Keys)
                    {
                        // When the same text comes back with several ids, the last one seen wins.
                        _valueToIdDict[uniqueValues[id]] = id;
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        #endregion

        #region Icon switching
        /// <summary>
        /// Set the icons for an empty text box.
        /// </summary>
        private void Clear()
        {
            // Shows the error icon without raising MatchedEvent, unlike SetAsUnmatched.
            _errorPictureBox.Visible = true;
            _checkPictureBox.Visible = false;
        }

        /// <summary>
        /// Set the text box to an unmatched attribute value. This is indicated by the error signal.
        /// </summary>
        private void SetAsUnmatched()
        {
            _errorPictureBox.Visible = true;
            _checkPictureBox.Visible = false;

            // Raised on every text change that reaches validation, not only when the match state
            // flips.
            if (null != MatchedEvent)
            {
                MatchedEvent(this, new MatchedEventArgs(false));
            }
        }

        //Set the text box to an matched attribute value.
        private void SetAsMatched()
        {
            _errorPictureBox.Visible = false;
            _checkPictureBox.Visible = true;

            if (null != MatchedEvent)
            {
                MatchedEvent(this, new MatchedEventArgs(true));
            }
        }
        #endregion
    }

    /// <summary>
    /// The event arguments for the <see cref="DDAutoSuggestTextBox"/>.
    /// </summary>
    public class MatchedEventArgs : EventArgs
    {
        private bool _matched = false;
        /// <summary>
        /// Create the matched event arguments.
        /// </summary>
        /// <param name="matched">The flag to see if the arguments are real and matched.</param>
        public MatchedEventArgs(bool matched)
        {
            _matched = matched;
        }

        /// <summary>
        /// Return whether the event has been matched to a <see cref="DDAutoSuggestTextBox"/>.
        /// </summary>
        public bool Matched
        {
            get { return _matched; }
        }
    }
}
