/*
 * Hosts the version control inside a titled dialog with OK and Cancel buttons and passes the
 * control's values through to callers. Construction runs the designer layout and then hands the
 * document to the control and loads its version generators. It then sets the captions and buttons
 * and restores the size saved in user preferences. Closing the form writes the current size back.
 * OK closes the form with an OK result only while the control shows no comment warning, so a
 * mandatory but empty comment blocks the check-in.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Ui.Controls;
using CMS.Business.Domain;
using CMS.Config;
using CMS.Ui.Preference;
using CMS.Business.Util;
using CMS.Business.Doc;
using System.Collections.Generic;
using CMS.Ui.Controls.Dialog;

namespace CMS.Ui.Archive.Version
{
    public class DocumentVersionForm : CMSTitleForm
    {
        /// <summary>
        /// Preference keys are this tag followed by ".width" or ".height".
        /// </summary>
        private const string DocVersionFormTag = "oe.ui.form.documentversion";
        private const string DocVersionFormWidth = ".width";
        private const string DocVersionFormHeight = ".height";

        private IDocumentInfo _documentInfo = null;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DocumentVersionControl _docVersionControl = null;

        #region construction
        public DocumentVersionForm()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }

        public DocumentVersionForm(IDocumentInfo documentInfo)
        {
            _documentInfo = documentInfo;

            InitializeComponent();
            CustomInitializeComponent();
        }
        #endregion

        /// <summary>
        /// The document must already be stored in _documentInfo, because the control filters
        /// generators against it; the parameterless constructor leaves it null. The warning is
        /// shown up front when comments are mandatory, since the comment box starts empty and its
        /// change handler has not run yet.
        /// </summary>
        private void CustomInitializeComponent() 
        {
            if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean(CMS.Ui.UiConstants.CHECKIN_DOCS_MANDATORY_COMMENT_DIALOG_SHOW, false))
            {
                _docVersionControl.CommentWarningEnabled = true;
            }

            _docVersionControl.DocumentInfo = _documentInfo;
            _docVersionControl.InitializeVersionGenerators();

            this.Text = DomainManager.Instance.Domain + " - Version Comment Editor";

            buttonControl.SetButton2("OK");
            buttonControl.SetButton3("Cancel");

            AcceptButton = buttonControl.GetButton2();
            CancelButton = buttonControl.GetButton3();

            buttonControl.SetButton2ClickHandler(new EventHandler(acceptButton_Click));

            titlePanel.Title = "Version Comment Editor";
            titlePanel.Description = "Assign a version number and comment for this check in";
            titlePanel.ShowImage = false;
			titlePanel.BackColor = SystemColors.Control;

            LoadPreferences();
        }

        private void SavePreferences()
        {
            try
            {
                Dictionary<String, Object> dict = new Dictionary<string, object>();
                // Sizes are stored as ints; LoadPreferences reads the values back as strings.
                dict.Add(DocVersionFormTag + DocVersionFormWidth, Width);
                dict.Add(DocVersionFormTag + DocVersionFormHeight, Height);

                PreferenceController.Instance.SavePreferences(dict);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        protected override void OnFormClosing(System.Windows.Forms.FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // This runs on every close, including Cancel, so the size is saved whatever the dialog
            // result.
            SavePreferences();
        }

        private void LoadPreferences()
        {
            try
            {
                Dictionary<String, Object> dict = PreferenceController.Instance.ReadPreferences(DocVersionFormTag);

                // These defaults apply when no preference is stored.
                int width = 358;
                int height = 326;

                foreach (KeyValuePair<String, Object> pair in dict)
                {
                    if (String.Compare(pair.Key, (DocVersionFormTag + DocVersionFormWidth), true) == 0)
                    {
                        String value = pair.Value as String;
                        // A failed parse, or a stored value that is not a string, sets the size to
                        // 0, which the check below replaces with the default.
                        Int32.TryParse(value, out width);
                    }
                    else if (String.Compare(pair.Key, (DocVersionFormTag + DocVersionFormHeight), true) == 0)
                    {
                        String value = pair.Value as String;
                        Int32.TryParse(value, out height);
                    }
                }

                // Example: a stored width of "40" fails this check, so the form reverts to 358 by
                // 326 instead of keeping the stored height.
                if (width > 50 && height > 50)
                {
                    this.Size = new Size(width, height);
                }
                else
                {
                    this.Size = new Size(358, 326);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        public bool CommentControlEnabled {
            get { return _docVersionControl.CommentControlEnabled; }
            set { _docVersionControl.CommentControlEnabled = value; }
        }

        public string Version
        {
            get { return _docVersionControl.Version; }
            set { _docVersionControl.Version = value; }
        }

        public string Comment {
            get { return _docVersionControl.Comment; }
        }

        public Int32 DocumentStatus
        {
            get { return _docVersionControl.DocumentStatus; }
            set { _docVersionControl.DocumentStatus = value; }
        }

        public string DocumentName
        {
            get { return _docVersionControl.NewDocumentName; }
        }

        private void acceptButton_Click(object sender, EventArgs e)
        {
            // The warning image's visibility is the gate, and it is updated whenever the comment
            // text changes.
            if (_docVersionControl.CommentWarningEnabled)
            {
                MessageBox.Show("Cannot Check In Document. You must provide a comment when checking in.", DomainManager.Instance.Domain + " - Check In", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
        }

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region code
        private void InitializeComponent()
        {
            this._docVersionControl = new CMS.Ui.Archive.Version.DocumentVersionControl();
            this.dialogPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // titlePanel
            // 
            this.titlePanel.Size = new System.Drawing.Size(738, 72);
            // 
            // buttonControl
            // 
            this.buttonControl.Location = new System.Drawing.Point(0, 465);
            this.buttonControl.Size = new System.Drawing.Size(738, 55);
            // 
            // dialogPanel
            // 
            this.dialogPanel.Controls.Add(this._docVersionControl);
            this.dialogPanel.Padding = new System.Windows.Forms.Padding(3);
            this.dialogPanel.Size = new System.Drawing.Size(738, 393);
            // 
            // docVersionControl
            // 
            this._docVersionControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._docVersionControl.Location = new System.Drawing.Point(3, 3);
            this._docVersionControl.Margin = new System.Windows.Forms.Padding(0);
            this._docVersionControl.Name = "_docVersionControl";
            this._docVersionControl.Size = new System.Drawing.Size(732, 408);
            this._docVersionControl.TabIndex = 0;
            // 
            // DocumentVersionForm
            // 
            this.components = new System.ComponentModel.Container();
            this.dialogPanel.Controls.Add(this._docVersionControl);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(441, 470);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimizeBox = false;
            this.Name = "DocumentVersionForm";
            this.dialogPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
