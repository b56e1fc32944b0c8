/*
 * Builds the format string for selected tags or for an inserted document reference, from a row of
 * toggle buttons and a tag list. Five toggle buttons act as a one-of group: when one is checked
 * and the panel is enabled, Format returns a single bracketed reference. Its suffix is either the
 * document's ID and name or its path, chosen by the "use document id" check box. Otherwise Format
 * joins the names of the tags selected in List, wrapping each in the special-tag delimiters when
 * the list is in by-tag-only mode. The panel enables itself only while the list is in that mode,
 * refreshed on every selection change.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;


namespace CMS.Ui.Forms
{
    public class TagFormatDocumentOptionsPanel : UserControl, ITagFormatOptions
    {
        #region fields
        private TagList tagList = null;
        /// <summary>
        /// The one-of toggle buttons, in the order Format tests them; formatButton is kept out
        /// because it only chooses the Template form.
        /// </summary>
        private List<CheckBox> multiButtons = null;
        private string documentPath = string.Empty;
        private Business.Doc.IDocumentInfo documentInfo = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox letterheadButton;
        private System.Windows.Forms.CheckBox headerButton;
        private System.Windows.Forms.CheckBox footerButton;
        private System.Windows.Forms.CheckBox documentButton;
        private System.Windows.Forms.CheckBox imageButton;
        private System.Windows.Forms.CheckBox formatButton;

        #endregion fields

        public TagList List
        {
            get
            {
                return this.tagList;
            }
            set
            {
                // Removing a new delegate instance works because delegates compare by target and
                // method, so the old list stops notifying this panel.
                if (this.tagList != null)
                {
                    this.tagList.SelectionChanged -= new EventHandler(OnTagSelected);
                }
                this.tagList = value;
                this.tagList.SelectionChanged += new EventHandler(OnTagSelected);
            }
        }

        public string Format
        {
            get
            {
                if (this.Enabled)
                {
                    foreach (CheckBox checkbox in this.multiButtons)
                    {
                        if (checkbox.Checked && checkbox == this.letterheadButton)
                        {
                            return string.Format("<letterhead{0}>", Template);
                        }
                        else if (checkbox.Checked && checkbox == this.headerButton)
                        {
                            return string.Format("<header{0}>", Template);
                        }
                        else if (checkbox.Checked && checkbox == this.footerButton)
                        {
                            return string.Format("<footer{0}>", Template);
                        }
                        else if (checkbox.Checked && checkbox == this.documentButton)
                        {
                            return string.Format("<document{0}>", Template);
                        }
                        else if (checkbox.Checked && checkbox == this.imageButton)
                        {
                            return string.Format("<image{0}>", Template);
                        }
                    }
                }
                // Reached when the panel is disabled or no toggle button is checked.
                return FormatTags;
            }
        }

        #region protected properties

        private string FormatTags
        {
            get
            {
                StringBuilder tagFormat = new StringBuilder();
                foreach (string tagString in this.Tags)
                {
                    // Each tag is followed by a space, and the final Trim drops the last one; tags
                    // Name and Date with ByTagOnly off give "Name Date", and an empty selection
                    // gives an empty string.
                    tagFormat.AppendFormat("{0}{1}{2} ",
                        this.tagList.ByTagOnly ? Business.Tag.Language.SpecialTagConstants.OPENING : string.Empty,
                        tagString,
                        this.tagList.ByTagOnly ? Business.Tag.Language.SpecialTagConstants.CLOSING : string.Empty);
                }
                return tagFormat.ToString().Trim();
            }
        }

        private List<string> Tags
        {
            get
            {
                List<string> tags = new List<string>();
                foreach (Business.Tag.TextReplacement tag in this.tagList.Selected)
                {
                    tags.Add(tag.Name);
                }
                return tags;
            }
        }

        private string Template
        {
            get
            {
                // With the check box cleared, the document path is used instead, e.g.
                // ":letter.docx".
                return this.formatButton.Checked ?
                    string.Format(":{0}:{1}", this.documentInfo.ID, this.documentInfo.Name)
                    : string.Format(":{0}", this.documentPath);
            }
        }

        #endregion
        #region constructors


        public TagFormatDocumentOptionsPanel(string documentPath, Business.Doc.IDocumentInfo documentInfo)
        {
            this.documentPath = documentPath;
            this.documentInfo = documentInfo;

            // Order matters: CustomInitializeComponent reads the check boxes that
            // InitializeComponent creates.
            InitializeComponent();
            CustomInitializeComponent();
        }

        private void CustomInitializeComponent()
        {
            this.multiButtons = new List<CheckBox>(
                new CheckBox[] { this.letterheadButton, this.headerButton, this.footerButton, this.documentButton, this.imageButton });

            foreach (CheckBox cb in this.multiButtons)
            {
                cb.CheckedChanged += this.OnMultiButtonCheckChanged;
            }
        }
        #endregion constructors
        #region protected methods

        /// <summary>
        /// Runs on every selection change of the list, not only when a tag is added.
        /// </summary>
        private void OnTagSelected(object sender, EventArgs e)
        {
            this.Enabled = this.tagList.ByTagOnly;
        }

        private void OnMultiButtonCheckChanged(object sender, EventArgs e)
        {
            // Unchecking the other buttons raises this handler again, but with Checked false, so
            // it does nothing more; unchecking the current button leaves none checked, and Format
            // falls back to the tags.
            if ((sender as CheckBox).Checked)
            {
                foreach (CheckBox checkbox in this.multiButtons)
                {
                    if (!checkbox.Equals(sender) && checkbox.Checked)
                    {
                        checkbox.Checked = false;
                    }
                }
            }
        }

        #endregion protected methods
        #region dispose

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion dispose
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.letterheadButton = new System.Windows.Forms.CheckBox();
            this.headerButton = new System.Windows.Forms.CheckBox();
            this.footerButton = new System.Windows.Forms.CheckBox();
            this.documentButton = new System.Windows.Forms.CheckBox();
            this.imageButton = new System.Windows.Forms.CheckBox();
            this.formatButton = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // letterheadButton
            // 
            this.letterheadButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.letterheadButton.Font = new System.Drawing.Font("Cambria", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.letterheadButton.Location = new System.Drawing.Point(1, 0);
            this.letterheadButton.Name = "letterheadButton";
            this.letterheadButton.Size = new System.Drawing.Size(79, 24);
            this.letterheadButton.TabIndex = 6;
            this.letterheadButton.Tag = "";
            this.letterheadButton.Text = "letterhead";
            this.letterheadButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.letterheadButton.UseVisualStyleBackColor = true;
            // 
            // headerButton
            // 
            this.headerButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.headerButton.Font = new System.Drawing.Font("Cambria", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.headerButton.Location = new System.Drawing.Point(79, 0);
            this.headerButton.Name = "headerButton";
            this.headerButton.Size = new System.Drawing.Size(58, 24);
            this.headerButton.TabIndex = 7;
            this.headerButton.Tag = "";
            this.headerButton.Text = "header";
            this.headerButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.headerButton.UseVisualStyleBackColor = true;
            // 
            // footerButton
            // 
            this.footerButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.footerButton.Font = new System.Drawing.Font("Cambria", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.footerButton.Location = new System.Drawing.Point(136, 0);
            this.footerButton.Name = "footerButton";
            this.footerButton.Size = new System.Drawing.Size(58, 24);
            this.footerButton.TabIndex = 12;
            this.footerButton.Tag = "";
            this.footerButton.Text = "footer";
            this.footerButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.footerButton.UseVisualStyleBackColor = true;
            // 
            // documentButton
            // 
            this.documentButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.documentButton.Font = new System.Drawing.Font("Cambria", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.documentButton.Location = new System.Drawing.Point(193, 0);
            this.documentButton.Name = "documentButton";
            this.documentButton.Size = new System.Drawing.Size(80, 24);
            this.documentButton.TabIndex = 13;
            this.documentButton.Tag = "";
            this.documentButton.Text = "document";
            this.documentButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.documentButton.UseVisualStyleBackColor = true;
            // 
            // imageButton
            // 
            this.imageButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.imageButton.Font = new System.Drawing.Font("Cambria", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imageButton.Location = new System.Drawing.Point(272, 0);
            this.imageButton.Name = "imageButton";
            this.imageButton.Size = new System.Drawing.Size(58, 24);
            this.imageButton.TabIndex = 14;
            this.imageButton.Tag = "";
            this.imageButton.Text = "image";
            this.imageButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.imageButton.UseVisualStyleBackColor = true;
            // 
            // formatButton
            // 
            this.formatButton.Font = new System.Drawing.Font("Cambria", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.formatButton.Location = new System.Drawing.Point(332, 0);
            this.formatButton.Name = "formatButton";
            this.formatButton.Size = new System.Drawing.Size(135, 24);
            this.formatButton.TabIndex = 15;
            this.formatButton.Tag = "";
            this.formatButton.Text = "use document id";
            this.formatButton.Checked = true;
            this.formatButton.UseVisualStyleBackColor = true;
            // 
            // TagFormatDocumentOptionsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.formatButton);
            this.Controls.Add(this.imageButton);
            this.Controls.Add(this.documentButton);
            this.Controls.Add(this.footerButton);
            this.Controls.Add(this.headerButton);
            this.Controls.Add(this.letterheadButton);
            this.MinimumSize = this.Size;
            this.Name = "TagFormatDocumentOptionsPanel";
            this.Size = new System.Drawing.Size(479, 150);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
