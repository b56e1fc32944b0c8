/*
 * A reusable WinForms panel that gathers client search settings and hands them to whatever
 * IClientFind object is assigned as Source. Callers reach one shared panel through Instance, which
 * builds a new one when the old one is missing or disposed. The Find Next and Find Last buttons
 * each check that the trimmed search text is non-empty and that Source is set, then pass the text,
 * field choice and match options to FindNext or FindLast.
 */
#region Namespaces
using System;
using System.Windows.Forms;
using CMS.Shared;
#endregion

namespace CMS.Ui.Client.Util
{
    public class ClientFindPanel : Panel
    {
        #region Member Variables
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private Label label1;

        private Button findBtn;

        private Button cancelBtn;

        private TextBox findText;

        private GroupBox searchOnGroupBox;

        private RadioButton caseRefRadioButton;

        private RadioButton referenceRadioButton;

        private RadioButton phoneRadioButton;

        private RadioButton ppsRadioButton;

        private RadioButton addressRadioButton;

        private RadioButton nameRadioButton;

        private CheckBox matchCaseCheck;

        private CheckBox matchWholeWordCheck;

        /// <summary>
        /// Shared panel returned by Instance; it is replaced lazily rather than reset, so any
        /// settings on a disposed panel are lost.
        /// </summary>
        private static ClientFindPanel instance;

        /// <summary>
        /// Receiver of search requests; while null, the find buttons do nothing after the
        /// empty-text check passes.
        /// </summary>
        private IClientFind source = null;


        public static ClientFindPanel Instance
        {
            get
            {
                // A disposed control cannot be shown again, so a fresh panel is built; callers
                // still holding the old reference keep the disposed one.
                if (instance == null || instance.IsDisposed)
                {
                    instance = new ClientFindPanel();
                }
                return instance;
            }
        }


        public IClientFind Source
        {
            get
            {
                return source;
            }

            set
            {
                source = value;
            }
        }


        private System.Windows.Forms.Button prevButton;

        public string FindWhat
        {
            get
            {
                // Surrounding spaces are dropped, so "  Smith " searches for "Smith" and
                // whitespace-only input becomes empty, which the find handlers reject.
                return findText.Text.Trim();
            }

            set
            {
                findText.Text = value;
            }
        }


        public FindClientOn FindOn
        {
            get
            {
                // Defaults to Name; the radio buttons all sit directly on the panel, so only one
                // can be checked at a time, and caseRefRadioButton has no case here, leaving the
                // result as Name when it is chosen.
                FindClientOn f = FindClientOn.Name;

                if (nameRadioButton.Checked)
                {
                    f = FindClientOn.Name;
                }
                else if (ppsRadioButton.Checked)
                {
                    f = FindClientOn.PPS;
                }
                if (referenceRadioButton.Checked)
                {
                    f = FindClientOn.Reference;
                }
                if (addressRadioButton.Checked)
                {
                    f = FindClientOn.Address;
                }
                if (phoneRadioButton.Checked)
                {
                    f = FindClientOn.Phone;
                }

                return f;
            }

            set
            {
                // Checking one radio button clears the others in the same container; any value not
                // listed falls back to Name.
                switch (value)
                {
                    case FindClientOn.Name:
                        nameRadioButton.Checked = true;
                        break;
                    case FindClientOn.PPS:
                        ppsRadioButton.Checked = true;
                        break;
                    case FindClientOn.Reference:
                        referenceRadioButton.Checked = true;
                        break;
                    case FindClientOn.Address:
                        addressRadioButton.Checked = true;
                        break;
                    case FindClientOn.Phone:
                        phoneRadioButton.Checked = true;
                        break;
                    default:
                        nameRadioButton.Checked = true;
                        break;
                }
            }
        }


        public bool MatchCase
        {
            get
            {
                return matchCaseCheck.Checked;
            }

            set
            {
                matchCaseCheck.Checked = value;
            }
        }


        public bool MatchWholeWord
        {
            get
            {
                return matchWholeWordCheck.Checked;
            }

            set
            {
                matchWholeWordCheck.Checked = value;
            }
        }
        #endregion


        #region Member Functions
        /// <summary>
        /// Private so that panels are only created through Instance; the custom step must follow
        /// InitializeComponent because it uses controls created there.
        /// </summary>
        private ClientFindPanel()
        {
            //
            // Windows Form Designer support
            //
            InitializeComponent();
            //
            // Custom
            //
            CustomInitializeComponent();
        }


        /// <summary>
        /// Disposal of components runs only on an explicit dispose, not from a finalizer, and base
        /// disposal then releases the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new System.Windows.Forms.Label();
            findBtn = new System.Windows.Forms.Button();
            cancelBtn = new System.Windows.Forms.Button();
            findText = new System.Windows.Forms.TextBox();
            searchOnGroupBox = new System.Windows.Forms.GroupBox();
            caseRefRadioButton = new System.Windows.Forms.RadioButton();
            referenceRadioButton = new System.Windows.Forms.RadioButton();
            phoneRadioButton = new System.Windows.Forms.RadioButton();
            ppsRadioButton = new System.Windows.Forms.RadioButton();
            addressRadioButton = new System.Windows.Forms.RadioButton();
            nameRadioButton = new System.Windows.Forms.RadioButton();
            matchCaseCheck = new System.Windows.Forms.CheckBox();
            matchWholeWordCheck = new System.Windows.Forms.CheckBox();
            prevButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(6, 10);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(59, 19);
            label1.TabIndex = 3;
            label1.Text = "Find What:";
            // 
            // findBtn
            // 
            findBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            findBtn.Location = new System.Drawing.Point(198, 165);
            findBtn.Name = "findBtn";
            findBtn.Size = new System.Drawing.Size(85, 25);
            findBtn.TabIndex = 10;
            findBtn.Text = "Find &Next";
            findBtn.Click += new System.EventHandler(OnFindClick);
            // 
            // cancelBtn
            // 
            cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            cancelBtn.Location = new System.Drawing.Point(293, 165);
            cancelBtn.Name = "cancelBtn";
            cancelBtn.Size = new System.Drawing.Size(85, 25);
            cancelBtn.TabIndex = 11;
            cancelBtn.Text = "&Close";
            cancelBtn.Click += new System.EventHandler(OnCloseClick);
            // 
            // findText
            // 
            findText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            findText.Location = new System.Drawing.Point(68, 8);
            findText.Name = "findText";
            findText.Size = new System.Drawing.Size(311, 20);
            findText.TabIndex = 0;
            findText.Text = "";
            // 
            // searchOnGroupBox
            // 
            searchOnGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            searchOnGroupBox.Location = new System.Drawing.Point(5, 67);
            searchOnGroupBox.Name = "searchOnGroupBox";
            searchOnGroupBox.Size = new System.Drawing.Size(374, 91);
            searchOnGroupBox.TabIndex = 9;
            searchOnGroupBox.TabStop = false;
            searchOnGroupBox.Text = "Search On";
            // 
            // caseRefRadioButton
            // 
            caseRefRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            caseRefRadioButton.Location = new System.Drawing.Point(253, 123);
            caseRefRadioButton.Name = "caseRefRadioButton";
            caseRefRadioButton.Size = new System.Drawing.Size(95, 30);
            caseRefRadioButton.TabIndex = 8;
            caseRefRadioButton.Text = "Case Reference";
            // 
            // referenceRadioButton
            // 
            referenceRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            referenceRadioButton.Location = new System.Drawing.Point(253, 93);
            referenceRadioButton.Name = "referenceRadioButton";
            referenceRadioButton.Size = new System.Drawing.Size(95, 30);
            referenceRadioButton.TabIndex = 5;
            referenceRadioButton.Text = "Client Reference";
            // 
            // phoneRadioButton
            // 
            phoneRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            phoneRadioButton.Location = new System.Drawing.Point(154, 123);
            phoneRadioButton.Name = "phoneRadioButton";
            phoneRadioButton.Size = new System.Drawing.Size(71, 22);
            phoneRadioButton.TabIndex = 7;
            phoneRadioButton.Text = "Phone";
            // 
            // ppsRadioButton
            // 
            ppsRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            ppsRadioButton.Location = new System.Drawing.Point(154, 93);
            ppsRadioButton.Name = "ppsRadioButton";
            ppsRadioButton.Size = new System.Drawing.Size(71, 22);
            ppsRadioButton.TabIndex = 4;
            ppsRadioButton.Text = "PPS";
            // 
            // addressRadioButton
            // 
            addressRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            addressRadioButton.Location = new System.Drawing.Point(55, 123);
            addressRadioButton.Name = "addressRadioButton";
            addressRadioButton.Size = new System.Drawing.Size(71, 22);
            addressRadioButton.TabIndex = 6;
            addressRadioButton.Text = "Address";
            // 
            // nameRadioButton
            // 
            nameRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            nameRadioButton.Location = new System.Drawing.Point(55, 93);
            nameRadioButton.Name = "nameRadioButton";
            nameRadioButton.Size = new System.Drawing.Size(71, 22);
            nameRadioButton.TabIndex = 3;
            nameRadioButton.Text = "Name";
            // 
            // matchCaseCheck
            // 
            matchCaseCheck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            matchCaseCheck.Location = new System.Drawing.Point(121, 41);
            matchCaseCheck.Name = "matchCaseCheck";
            matchCaseCheck.Size = new System.Drawing.Size(94, 19);
            matchCaseCheck.TabIndex = 1;
            matchCaseCheck.Text = "Match &case";
            // 
            // matchWholeWordCheck
            // 
            matchWholeWordCheck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            matchWholeWordCheck.Cursor = System.Windows.Forms.Cursors.Arrow;
            matchWholeWordCheck.Location = new System.Drawing.Point(237, 41);
            matchWholeWordCheck.Name = "matchWholeWordCheck";
            matchWholeWordCheck.Size = new System.Drawing.Size(120, 19);
            matchWholeWordCheck.TabIndex = 2;
            matchWholeWordCheck.Text = "Match &whole word";
            // 
            // prevButton
            // 
            prevButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            prevButton.Location = new System.Drawing.Point(103, 165);
            prevButton.Name = "prevButton";
            prevButton.Size = new System.Drawing.Size(85, 25);
            prevButton.TabIndex = 12;
            prevButton.Text = " Find &Last";
            prevButton.Click += new System.EventHandler(OnFindLast);
            // 
            // ClientFindDialog
            // 
            this.ClientSize = new System.Drawing.Size(384, 199);
            this.Controls.Add(this.prevButton);
            this.Controls.Add(this.matchWholeWordCheck);
            this.Controls.Add(this.matchCaseCheck);
            this.Controls.Add(this.caseRefRadioButton);
            this.Controls.Add(this.referenceRadioButton);
            this.Controls.Add(this.phoneRadioButton);
            this.Controls.Add(this.ppsRadioButton);
            this.Controls.Add(this.addressRadioButton);
            this.Controls.Add(this.nameRadioButton);
            this.Controls.Add(this.searchOnGroupBox);
            this.Controls.Add(this.findText);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.findBtn);
            this.Controls.Add(this.label1);
            this.Name = "ClientFindDialog";
            this.Text = "CMS - Find Client";
            this.ResumeLayout(false);

        }


        /// <summary>
        /// Starts with Name selected so FindOn reports Name before the user changes anything.
        /// </summary>
        private void CustomInitializeComponent()
        {
            nameRadioButton.Checked = true;
        }


        /// <summary>
        /// The empty-text check comes first, so the user gets the prompt even when no Source is
        /// attached.
        /// </summary>
        private void OnFindClick(object sender, System.EventArgs e)
        {
            if (FindWhat.Length == 0)
            {
                MessageBox.Show(this, "Search information must be entered to continue.", "CMS - Find Client",
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (source == null)
            {
                return;
            }

            // Every setting is read from the controls at click time, so changes made between
            // clicks apply to the next search.
            source.FindNext(FindWhat, FindOn, MatchCase, MatchWholeWord);
        }


        private void OnCloseClick(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Same checks as OnFindClick, but the request goes to FindLast instead of FindNext.
        /// </summary>
        private void OnFindLast(object sender, System.EventArgs e)
        {
            if (FindWhat.Length == 0)
            {
                MessageBox.Show(this, "Search information must be entered to continue.", "CMS - Find Client",
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (source == null)
            {
                return;
            }

            source.FindLast(FindWhat, FindOn, MatchCase, MatchWholeWord);
        }
        #endregion
    }
}
