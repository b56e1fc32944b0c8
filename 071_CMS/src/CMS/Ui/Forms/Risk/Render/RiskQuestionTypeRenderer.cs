/*
 * Shows a risk audit question as a label, a drop-down of answers and a "..." button, and keeps the
 * chosen answer on an IRiskAuditQuestion object. Initialise reads the answer list and two prompt
 * switches from the config table and only then hooks the combo's selection handler. SetValue and
 * Value load a question object and show its stored answer. Choosing "Yes" or "No" can offer
 * document linking or template creation before the answer is written back and ValueChanged is
 * raised. The button opens an extra-info form whose edited question replaces the held one.
 * SetLocations lays the three controls out for a given row width.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.Risk;
using CMS.Ui.DataDriven.Render;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Util;
using CMS.Ui.Util;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Search;
using CMS.Business.Search;
using CMS.Ui.Forms.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Localisation;
using CMS.Ui.Forms.Doc;
using CMS.Ui.MenuCommands;
using CMS.Business.Security;
using CMS.Ui.Forms.Doc.Library;
using CMS.Business.Domain;

namespace CMS.Ui.Forms.Risk.Render
{
    public partial class RiskQuestionTypeRenderer : ADefaultRenderer
    {
        public const int MAX_LABEL_WIDTH = 400;
        public const int MAX_LABEL_CHARACTERS = 40;
        /// <summary>
        /// Config keys read by Initialise: the ';'-separated answer list and the two "True"/"False"
        /// switches for the Yes and No prompts.
        /// </summary>
        public const string COMBO_ITEMS = "elements";
        public const string LINK_DOC = "linkdoc";
        public const string TEMPLATE_DOC = "templateDoc";


        private ComboBox _answerComboBox;
        private Button _additionalObjectButton;

        /// <summary>
        /// Set only by Initialise; enables the document-linking prompt when "Yes" is chosen.
        /// </summary>
        private bool _linkDoc = false;
        /// <summary>
        /// Set only by Initialise; enables the template prompt when "No" is chosen.
        /// </summary>
        private bool _docTemplate = false;

        /// <summary>
        /// Read-only box stacked over the combo with the same bounds; DisplayOnly shows exactly one
        /// of the two.
        /// </summary>
        private ReadOnlyTextBox textLabel = null;

        /// <summary>
        /// Starts as an empty question so the selection handler and the button have an object to
        /// update before SetValue supplies the real one.
        /// </summary>
        private IRiskAuditQuestion _riskQuestion = new RiskAuditQuestionImpl();
            
        private Hashtable configAttributes = null;

        public RiskQuestionTypeRenderer()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }

        public override event EventHandler ValueChanged;

        public override int LabelWidth
        {
            get
            {
                // Reports the label's real width, capped at MAX_LABEL_WIDTH: a 520-pixel label
                // reports 400, and a 120-pixel label reports 120. SetLocations uses this value to
                // place the combo.
                if (ddLabel.Size.Width < MAX_LABEL_WIDTH)
                {
                    return ddLabel.Size.Width;
                }
                else
                    return MAX_LABEL_WIDTH;
            }
            set
            {
                // The width is applied to the label; the getter still caps what it reports.
                ddLabel.Width = value;
            }
        }

        public override string Label
        {
            get
            {
                return ddLabel.Text;
            }
            set
            {
                ddLabel.Text = value;
            }
        }

        /// <summary>
        /// Each call appends the answers to the combo and attaches the selection handler again.
        /// Selection changes made before the first call are not handled.
        /// </summary>
        public override bool Initialise(Hashtable configAttributes)
        {
            this.configAttributes = configAttributes;

            object res = this.configAttributes[COMBO_ITEMS];
            if (res != null && res is String)
            {
                // For example, "Yes;No;N/A" becomes three combo items in that order. Empty parts
                // between separators become empty items.
                string[] items = (res as String).Split(';');
                _answerComboBox.Items.AddRange(items);
            }

            if (configAttributes.ContainsKey(LINK_DOC))
            {
                // The comparison ignores case, so "true" and "TRUE" both enable the link prompt.
                // Any other value leaves it off.
                if (String.Compare(Boolean.TrueString, (String)configAttributes[LINK_DOC], true) == 0)
                {
                    _linkDoc = true;
                }
            }

            if (configAttributes.ContainsKey(TEMPLATE_DOC))
            {
                if (String.Compare(Boolean.TrueString, (String)configAttributes[TEMPLATE_DOC], true) == 0)
                {
                    _docTemplate = true;
                }
            }

            _answerComboBox.SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged);
            return true;
        }

        


        /// <summary>
        /// The answer text is compared without regard to case. An empty selection converts to an
        /// empty string and matches neither branch. Whichever branch runs, the combo text is then
        /// stored on the question.
        /// </summary>
        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            //if the answer is yes and we want to ensure that documents exist which need to be linked for traceability
            if (String.Compare(Convert.ToString(_answerComboBox.SelectedItem), "Yes", true) == 0 &&
                _linkDoc &&
                _riskQuestion.OidMonikers.Count == 0)
            {
                // This prompt appears only while the question has no linked monikers, so once
                // documents are linked, choosing "Yes" again stores the answer without asking.
                DialogResult linkResult = MessageBox.Show(this, "Do you want to link the existing document for audit traceability?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (linkResult == DialogResult.Yes)
                {
                    DocumentLibrarySelectionForm documentLinksForm = new DocumentLibrarySelectionForm();
                    documentLinksForm.ShowFeatureLibraries = false;

                    documentLinksForm.StartPosition = FormStartPosition.CenterParent;
                    if (documentLinksForm.ShowDialog() == DialogResult.Cancel)
                    {
                        //no documents to link; the answer is still stored below
                    }
                    else
                    {
                        System.Collections.Generic.List<IDocumentInfo> docs = documentLinksForm.Documents;
                        foreach (IDocumentInfo d in docs)
                        {
                            // Each selected library document is recorded as "oe.doc=" followed by
                            // its ID. For example, ID 42 gives "oe.doc=42".
                            _riskQuestion.OidMonikers.Add("oe.doc=" + d.ID.ToString());
                        }
                    }

                }
            }
            else if (String.Compare(Convert.ToString(_answerComboBox.SelectedItem), "No", true) == 0 && _docTemplate)
            {
                //establish if user wants to create the doc
                DialogResult docCreate = MessageBox.Show(this, "Do you want to generate an initial document from a template?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // Answering "No" in this dialog clears the template flag, so the question keeps
                // the user's latest choice.
                if (docCreate == DialogResult.Yes)
                {
                    //create the document from a template Oid description
                    //at the moment only default template values can be bound so apply the documents Oid limitations and constraint on it
                    _riskQuestion.UseTemplateDoc = true;
                }
                else
                {
                    _riskQuestion.UseTemplateDoc = false;
                }
            }

            if (_riskQuestion == null)
            {
                return;
            }
            _riskQuestion.Value = this._answerComboBox.Text;

            // SetValue turns notifyingChanges off around its own combo update, so loading a value
            // does not report a change. Display-only renderers never report one either.
            if (notifyingChanges && !DisplayOnly)
            {
                if (ValueChanged != null)
                {
                    ValueChanged(this, e);
                }
            }
        }

        public override bool DisplayOnly
        {
            get
            {
                return displayOnly;
            }
            set
            {
                // Hides the combo and shows the read-only box in its place (or the reverse).
                // textLabel already exists because the constructor creates it.
                displayOnly = value;
                _answerComboBox.Visible = !value;
                textLabel.Visible = value;
            }
        }

        /// <summary>
        /// Anything that is not an IRiskAuditQuestion, null included, is ignored and the current
        /// question is kept.
        /// </summary>
        public override void SetValue(object value, bool notifyChanges)
        {
            if (!(value is IRiskAuditQuestion))
            {
                return;
            }
            bool origValue = this.notifyingChanges;
            // Setting the combo's Text selects the matching item and can raise
            // SelectedIndexChanged. That handler reads this flag, so the caller's choice applies
            // during the assignment, and the old flag is restored afterwards.
            this.notifyingChanges = notifyChanges;

            _riskQuestion = (value as IRiskAuditQuestion);
            this._answerComboBox.Text = _riskQuestion.Value;

            this.notifyingChanges = origValue;
        }

        public override object Value
        {
            get
            {
                // Returns the whole question object, not the answer string. Its Value field holds
                // the chosen text.
                return _riskQuestion;
            }
            set
            {
                SetValue(value, true);
            }
        }

        protected override Control getValueControl()
        {
            return _answerComboBox;
        }

        public override object CopyValue
        {
            set
            {
                if ( !(value is IRiskAuditQuestion) )
                {
                    return;
                }
                Value = (value as IRiskAuditQuestion);
            }
        }

        #region Layout

        /// <summary>
        /// uses the inhereted default styling for the control and adds textLabel
        /// as well as any other custom configurations required
        /// </summary>
        private void CustomInitializeComponent()
        {
            // Initialise dynamically created Controls
            textLabel = new ReadOnlyTextBox();
            this.textLabel.Anchor = this._answerComboBox.Anchor;
            this.textLabel.Location = this._answerComboBox.Location;
            this.textLabel.Name = "textLabel";
            this.textLabel.Size = this._answerComboBox.Size;
            this.textLabel.TabIndex = this._answerComboBox.TabIndex;
            this.textLabel.Multiline = true;
            this.textLabel.BackColor = Color.White;
            Controls.Add(textLabel);

            //add the click event functionality for _additionalObject
            _additionalObjectButton.Click += new System.EventHandler(_additionalObjectButton_Click);
        }

        /// <summary>
        /// Cancelling leaves the question untouched. An OK with no edits (Dirty false) also changes
        /// nothing. Unlike the combo handler, this path does not check notifyingChanges.
        /// </summary>
        void _additionalObjectButton_Click(object sender, EventArgs e)
        {
            //specify info for this question
            RiskQuestionAdditionalInfoForm additionalInfoForm = new RiskQuestionAdditionalInfoForm();

            additionalInfoForm.AuditQuestion = _riskQuestion;

            additionalInfoForm.StartPosition = FormStartPosition.CenterParent;
            if (additionalInfoForm.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }
            else if (additionalInfoForm.Dirty)
            {
                // The form's question replaces the held one, so later combo answers are written to
                // the edited object.
                _riskQuestion = additionalInfoForm.AuditQuestion;

                if (!DisplayOnly)
                {
                    if (ValueChanged != null)
                    {
                        ValueChanged(this, e);
                    }
                }
            }

        }

        /// <summary>
        /// sets the location state of each individual rendering component
        /// </summary>
        /// <param name="width"></param>
        public override void SetLocations(int width)
        {
            //set the location of label
            this.ddLabel.AutoSize = true;
            // Caps the auto-sized label at the same 400 pixels that LabelWidth reports, so the
            // label wraps instead of pushing into the combo.
            this.ddLabel.MaximumSize = new Size(MAX_LABEL_WIDTH, 300);
            this.ddLabel.MinimumSize = new Size(50, 25);
            this.ddLabel.Location = new Point(LEFT_RIGHT_MARGIN_WIDTH, HEIGHT_SEPERATION);

            //set the location of _answerComboBox
            int OBJ_BUTTON_SIZE = 50;
            // Starts the combo just past the label width, which is capped at 400, plus
            // ROW_COLUMN_WIDTH.
            this._answerComboBox.Location = new Point(LabelWidth + ROW_COLUMN_WIDTH, HEIGHT_SEPERATION);
            // Fills the rest of the row, leaving MARGIN_WIDTH_SIZE and 50 pixels for the button.
            // For example, with width 700 and the combo at x 200, its width is 700 − 200 −
            // MARGIN_WIDTH_SIZE − 50. Its height is the control height minus
            // LEFT_RIGHT_MARGIN_WIDTH.
            this._answerComboBox.Size = new Size(width - _answerComboBox.Location.X - MARGIN_WIDTH_SIZE - OBJ_BUTTON_SIZE, Size.Height - LEFT_RIGHT_MARGIN_WIDTH);

            //set the location of _additionalObject button

            _additionalObjectButton.Location = new System.Drawing.Point(LabelWidth + ROW_COLUMN_WIDTH + _answerComboBox.Width + 10, HEIGHT_SEPERATION);

        }
        #endregion
    }
}
