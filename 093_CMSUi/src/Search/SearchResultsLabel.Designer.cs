using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using CMS.Business.Search;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Search;
using CMS.Business.Util;
using CMS.Security;
using CMS.Business;
using CMS.Ui.Document;
using CMS.Ui.MenuCommands;
using CMS.Ui.Doc;
using CMS.Ui.Forms;
using CMS.Ui.Diary.Contact;
using CMS.Ui.Images;
using CMS.Ui.SnapIn;
using CMS.Ui.Navigator;
using CMS.Ui.GroupAction;

using CMS.Ui.Archive.Beta.MenuCommands;

namespace CMS.Ui.Search
{
    /// <summary>
    /// Control to store and display search results information.
    /// </summary>
    partial class SearchResultsLabel
    {
        private System.Windows.Forms.PictureBox _pictureBox;
        private System.Windows.Forms.LinkLabel _nameLabel;
        private System.Windows.Forms.CheckBox _checkBox;
        private DevExpress.XtraEditors.LabelControl _descriptionLabel;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            _nameLabel = new System.Windows.Forms.LinkLabel();
            _pictureBox = new System.Windows.Forms.PictureBox();
            _checkBox = new CheckBox();
            ((System.ComponentModel.ISupportInitialize)(_pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _nameLabel
            // 
            _nameLabel.AutoSize = true;
            _nameLabel.Location = new System.Drawing.Point(24, 5);
            _nameLabel.Name = "_nameLabel";
            _nameLabel.Size = new System.Drawing.Size(35, 13);
            _nameLabel.TabIndex = 1;
            _nameLabel.TabStop = true;
            _nameLabel.Text = "label1";
            _nameLabel.SizeChanged += OnNameLabelSizeChanged;
            // 
            // _pictureBox
            // 
            _pictureBox.Location = new System.Drawing.Point(3, 5);
            _pictureBox.Name = "_pictureBox";
            _pictureBox.Size = new System.Drawing.Size(15, 17);
            _pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            _pictureBox.TabIndex = 2;
            _pictureBox.TabStop = false;

            _checkBox.Location = new System.Drawing.Point(63, 5);
            _checkBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            _checkBox.Name = "_checkBox";
            _checkBox.Size = new System.Drawing.Size(18, 18);
            _checkBox.TabIndex = 3;
            _checkBox.TabStop = true;
            _checkBox.Text = String.Empty;
            // 
            // SearchResultsLabel
            // 
            this.Controls.Add(_pictureBox);
            this.Controls.Add(_nameLabel);
            this.Controls.Add(_checkBox);
            this.Name = "SearchResultsLabel";
            this.Size = new System.Drawing.Size(311, 49);
            ((System.ComponentModel.ISupportInitialize)(_pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        // checked changed event handler
        void OnCheckChanged(object sender, EventArgs e)
        {
            if( null != ItemCheckChanged )
                ItemCheckChanged( this.SearchResult.InfoDes, _checkBox.Checked );
        }

        void OnNameLabelSizeChanged(object sender, System.EventArgs e)
        {
            _checkBox.Location = new System.Drawing.Point( _nameLabel.Location.X + _nameLabel.Width + 2, _nameLabel.Location.Y );
        }

        #endregion
    }
}
