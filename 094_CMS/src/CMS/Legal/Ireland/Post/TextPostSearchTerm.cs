/*
 * Plain text value editor for a criterion row. It always supports the how box and turns its text
 * into one "like" parameter for the chosen field. Pressing Enter with text present raises
 * SearchTextChanged, which the row turns into a search.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.DataDriven;


namespace CMS.Legal.Ireland.Post
{
    public class TextPostSearchTerm : UserControl, IPostSearchTermText
    {
        private DevExpress.XtraEditors.TextEdit textEdit;

        [field: NonSerialized()]
        public event EventHandler SearchTextChanged;

        public string SearchType
        {
            get
            {
                // The type tag this editor corresponds to in PostSearchTermType.
                return "String";
            }
        }

        public bool IsEmpty
        {
            get
            {
                // Empty or null text means the row contributes no parameter.
                return String.IsNullOrEmpty(textEdit.Text);
            }
        }

        public bool SupportsHow
        {
            get
            {
                return true;
            }
        }

        private System.ComponentModel.IContainer components = null;

        public TextPostSearchTerm()
        {
            InitializeComponent();
        }

        public List<DDQueryParameter> SearchText(string type, string how)
        {
            const string AND_SEARCH = " AND ";
            List<DDQueryParameter> queryParameters = new List<DDQueryParameter>();
            // Wraps the text in % on both sides, so typing "smith" gives the value "%smith%".
            queryParameters.Add(new DDQueryParameter(type, "%" + textEdit.Text + "%", AND_SEARCH, " like "));
            return queryParameters;
        }

        private void OnKeyPressed(object sender, KeyPressEventArgs e)
        {
            // Only Enter ('\r') counts; ordinary typing raises nothing.
            if (e.KeyChar == '\r')
            {
                if (!String.IsNullOrEmpty(textEdit.Text) && SearchTextChanged != null)
                {
                    SearchTextChanged(this, EventArgs.Empty);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textEdit = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // textEdit
            // 
            this.textEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textEdit.Location = new System.Drawing.Point(4, 3);
            this.textEdit.Name = "textEdit";
            this.textEdit.Size = new System.Drawing.Size(92, 20);
            this.textEdit.TabIndex = 0;
            this.textEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPressed);
            this.textEdit.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            this.textEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.textEdit.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
            // 
            // TextPostSearchTerm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.textEdit);
            this.Name = "TextSearchTermText";
            this.Size = new System.Drawing.Size(100, 30);
            ((System.ComponentModel.ISupportInitialize)(this.textEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
