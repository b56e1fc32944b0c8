/*
 * Lets the user pick or type a version string, enter a check-in comment, and choose a document
 * status for one document. The combo box holds one entry for each version generator that supports
 * the document. Choosing a generator replaces the entry text with the version that generator
 * produces and remembers the generator, which NewDocumentName later uses to rewrite the document
 * name. DocumentInfo must be set before InitializeVersionGenerators, because the generators are
 * filtered against it. A warning icon shows while configuration makes comments mandatory and the
 * comment is empty, and callers read that icon's visibility as CommentWarningEnabled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using CMS.Business.Doc;
using CMS.Business.Util;

namespace CMS.Ui.Archive.Version
{
    public class DocumentVersionControl : System.Windows.Forms.UserControl
    {
        #region member variables
        private System.Windows.Forms.Label _versionLabel;

        private System.Windows.Forms.Label _commentLabel;

        private System.Windows.Forms.ComboBox _versionText;

        private System.Windows.Forms.TextBox _commentTextBox;

        private CMSDocumentStatusCombo _docStatusComboBox;

        private System.Windows.Forms.Label _statusLabel;

        private System.Windows.Forms.PictureBox _warningImage;
        #endregion

        private IDocumentInfo _documentInfo = null;

        /// <summary>
        /// Holds the generator chosen last in the combo; it is null until one is chosen.
        /// </summary>
        private IDocumentVersionGenerator _lastSelectedGen = null;

        private System.ComponentModel.IContainer components = null;

        public bool CommentWarningEnabled
        {
            // The property is backed directly by the warning image's visibility, with no separate
            // flag.
            get { return _warningImage.Visible; }
            set { _warningImage.Visible = value; }
        }

        public bool CommentControlEnabled
        {
            get { return _commentTextBox.Enabled; }
            set { _commentTextBox.Enabled = value; }
        }

        public string Version
        {
            // Returns the typed or generated version with surrounding whitespace removed.
            get { return _versionText.Text.Trim();}
            set { _versionText.Text = value; }
        }

        public string Comment
        {
            get { return _commentTextBox.Text.Trim(); }
        }

        public Int32 DocumentStatus {
            get { return _docStatusComboBox.DocumentStatus; }
            set { _docStatusComboBox.DocumentStatus = value; }
        }

        /// <summary>
        /// Requires DocumentInfo to be set. Without a chosen generator the current name is returned
        /// unchanged; otherwise the untrimmed combo text is passed to the generator.
        /// </summary>
        public string NewDocumentName {
            get {
                if (_lastSelectedGen != null)
                {
                    return _lastSelectedGen.UpdateDocumentName(_documentInfo.Name, _versionText.Text);
                }

                return _documentInfo.Name;
            }
        }

        public IDocumentInfo DocumentInfo
        {
            get { return _documentInfo; }
            set { _documentInfo = value; }
        }

        #region construction
        public DocumentVersionControl()
        {
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Call this once, after DocumentInfo is assigned; each call adds the generator entries
        /// again and attaches another selection handler.
        /// </summary>
        public void InitializeVersionGenerators()
        {
            LoadVersionGenerators();
        }

        private void OnComboIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Selecting the generated version string also raises this event, but that entry is
                // not a generator item, so the handler returns without rebuilding the list.
                if (_versionText.SelectedItem == null || !(_versionText.SelectedItem is DocumentVersionComboItem))
                {
                    return;
                }

                _lastSelectedGen = null;

                List<DocumentVersionComboItem> comboItems = new List<DocumentVersionComboItem>();

                foreach (object item in _versionText.Items)
                {
                    if (item is DocumentVersionComboItem)
                    {
                        // Generator entries are cloned before the list is cleared so they can be
                        // added back after the generated version.
                        comboItems.Add(((DocumentVersionComboItem)item).Clone() as DocumentVersionComboItem);
                    }
                }

                string comboVersion = String.Empty;
                IDocumentVersionGenerator comboVersionGenerator = null;

                if (_versionText.SelectedItem != null && _versionText.SelectedItem is DocumentVersionComboItem)
                {
                    DocumentVersionComboItem item =
                        _versionText.SelectedItem as DocumentVersionComboItem;

                    comboVersionGenerator = item.VersionGenerator;

                    _lastSelectedGen = comboVersionGenerator;
                    comboVersion = item.VersionGenerator.GenerateVersion(_documentInfo);

                    // put the generated version first, followed by all version generators
                    _versionText.Items.Clear();
                    // Example: with generators A and B and A chosen, the list becomes A's
                    // generated version, then A, then B, and index 0 is selected so the generated
                    // text shows in the box.
                    _versionText.Items.Insert(0, comboVersion);

                    foreach (DocumentVersionComboItem  cItem in comboItems) {
                        _versionText.Items.Add(cItem);
                    }

                    if (_versionText.Items.Count > 0 && !(_versionText.Items[0] is DocumentVersionComboItem))
                    {
                        _versionText.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void LoadVersionGenerators()
        {
            try
            {
                List<IDocumentVersionGenerator> vGens =
                    DocumentVersionGeneratorManager.Instance.VersionGenerators;

                // With no generators registered, the combo behaves as a plain text entry and no
                // selection handler is attached.
                if (vGens.Count == 0)
                {
                    return;
                }

                foreach (IDocumentVersionGenerator vGen in DocumentVersionGeneratorManager.Instance.VersionGenerators)
                {
                    if (vGen.IsSupported(_documentInfo))
                    {
                        _versionText.Items.Add(new DocumentVersionComboItem(vGen));
                    }
                }

                // The handler is attached after the items are added, so filling the list does not
                // run it.
                _versionText.SelectedIndexChanged += OnComboIndexChanged;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("An unexpected error occurred while loading version generators", ex);
            }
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
        #endregion Dispose

        #region Component Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentVersionControl));

            _versionLabel = new System.Windows.Forms.Label();
            _commentLabel = new System.Windows.Forms.Label();
            _versionText = new System.Windows.Forms.ComboBox();
            _warningImage = new System.Windows.Forms.PictureBox();
            _commentTextBox = new System.Windows.Forms.TextBox();
            _docStatusComboBox = new CMSDocumentStatusCombo();
            _statusLabel = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // versionLabel
            // 
            _versionLabel.AutoSize = true;
            _versionLabel.Location = new System.Drawing.Point( 3, 9 );
            _versionLabel.Name = "_versionLabel";
            _versionLabel.Size = new System.Drawing.Size( 45, 13 );
            _versionLabel.TabIndex = 0;
            _versionLabel.Text = "Version:";
            // 
            // commentLabel
            // 
            _commentLabel.AutoSize = true;
            _commentLabel.Location = new System.Drawing.Point( 3, 34 );
            _commentLabel.Name = "_commentLabel";
            _commentLabel.Size = new System.Drawing.Size( 54, 13 );
            _commentLabel.TabIndex = 1;
            _commentLabel.Text = "Comment:";
            // 
            // warning
            // 
            _warningImage.BackColor = System.Drawing.Color.Transparent;
            _warningImage.Image = ImageCache.Error(resources);
            _warningImage.Location = new System.Drawing.Point( 57, 34 );
            _warningImage.Name = "warningImage";
            _warningImage.Size = new System.Drawing.Size( 14, 14 );
            _warningImage.TabIndex = 0;
            _warningImage.TabStop = false;
            _warningImage.Visible = false;
            // 
            // versionText
            // 
            _versionText.Location = new System.Drawing.Point( 71, 6 );
            _versionText.MaxLength = 30;
            _versionText.Name = "_versionText";
            _versionText.Size = new System.Drawing.Size( 249, 20 );
            _versionText.TabIndex = 2;
            // 
            // commentTextBox
            // 
            _commentTextBox.Location = new System.Drawing.Point( 71, 34 );
            _commentTextBox.MaxLength = 150;
            _commentTextBox.Multiline = true;
            _commentTextBox.Name = "_commentTextBox";
            _commentTextBox.Size = new System.Drawing.Size( 249, 75 );
            _commentTextBox.TabIndex = 3;
            _commentTextBox.TextChanged += OnCommentTextChanged;
            // 
            // docStatusComboBox
            // 
            _docStatusComboBox.Location = new System.Drawing.Point( 71, 116 );
            _docStatusComboBox.Name = "_docStatusComboBox";
            _docStatusComboBox.Size = new System.Drawing.Size( 249, 21 );
            _docStatusComboBox.TabIndex = 4;
            // 
            // statusLabel
            // 
            _statusLabel.AutoSize = true;
            _statusLabel.Location = new System.Drawing.Point( 3, 119 );
            _statusLabel.Name = "_statusLabel";
            _statusLabel.Size = new System.Drawing.Size( 37, 13 );
            _statusLabel.TabIndex = 5;
            _statusLabel.Text = "Status:";
            // 
            // DocumentVersionControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add( _statusLabel );
            Controls.Add( _docStatusComboBox );
            Controls.Add( _warningImage );
            Controls.Add( _commentTextBox );
            Controls.Add( _versionText );
            Controls.Add( _commentLabel );
            Controls.Add( _versionLabel );
            Name = "DocumentVersionControl";
            Size = new System.Drawing.Size( 331, 265 );
            ResumeLayout( false );
            PerformLayout();

        }
        #endregion

        private void OnCommentTextChanged(object sender, EventArgs e)
        {
            // The warning shows only when configuration makes comments mandatory and the trimmed
            // comment is empty; a comment made only of spaces still shows it.
            if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean(CMS.Ui.UiConstants.CHECKIN_DOCS_MANDATORY_COMMENT_DIALOG_SHOW, false)
                && String.IsNullOrEmpty(Comment))
            {
                CommentWarningEnabled = true;
            }
            else
            {
                CommentWarningEnabled = false;
            }
        }

        /// <summary>
        /// Combo entry that wraps a generator; ToString supplies the text the combo displays.
        /// </summary>
        private class DocumentVersionComboItem : ICloneable
        {

            public IDocumentVersionGenerator VersionGenerator
            {
                get { return _vGen; }
            }

            private IDocumentVersionGenerator _vGen = null;

            public DocumentVersionComboItem(IDocumentVersionGenerator versionGenerator)
            {
                _vGen = versionGenerator;
            }

            public override string ToString()
            {
                return _vGen == null ? String.Empty : _vGen.Name;
            }

            public object Clone()
            {
                return new DocumentVersionComboItem(_vGen);
            }
        }

        private class ImageCache
        {
            private static Image warn, error, info;

            /// <summary>
            /// The image is loaded from the first resource manager passed in and then shared by
            /// every instance through the static field.
            /// </summary>
            public static Image Error(System.ComponentModel.ComponentResourceManager resources)
            {
                if (error == null)
                {
                    error = resources.GetObject("errorImage.Image") as Image;
                }
                return error;
            }
        }
    }
}
