/*
 * Shows a small fixed dialog in which the user edits a document's base name while its extension
 * stays read-only. The caller sets PrecedentName before showing the form, which splits the value
 * across the two text boxes, and reads it back after an OK result, when the trimmed parts are
 * joined again. OK is refused while the base name is blank, and Cancel closes with a Cancel
 * result. When the ID generation controller has generators, the "..." button opens its view and,
 * on OK, puts the generated name in the name box and locks it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using CMS.Ui.Tools;
using CMS.Business.Domain;
using CMS.Business.IO;
using CMS.Ui.Forms.Properties;
using CMS.Business.Util;
using CMS.Ui.Id.Generation;

namespace CMS.Ui.Controls.Precedent
{
	/// <summary>
	/// Enter new precedent or document name in this form.
	/// </summary>
	public class RenamePrecedentForm : System.Windows.Forms.Form
	{

		#region Accessors 
		public string PrecedentName
		{
			get 
			{
				// Both parts are trimmed before joining, so " Letter " with ".docx" returns
				// "Letter.docx". The extension keeps its leading dot from the setter, so no
				// separator is added here.
				string fileNameWithoutExtension = precedentNameText.Text.Trim();
				return fileNameWithoutExtension + extensionText.Text.Trim(); 
			}
			set 
			{
				// Only the final extension is split off: "archive.tar.gz" becomes name
				// "archive.tar" and extension ".gz". A value with no dot leaves the extension box
				// empty.
				precedentNameText.Text = Path.GetFileNameWithoutExtension(value);
				extensionText.Text = Path.GetExtension(value);
			}
		}
		#endregion

        #region Data

        private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button nameGenButton;
        private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.Label label1;
		private CMS.Ui.Util.FileNameTextBox precedentNameText;
		private CMS.Ui.Util.FileNameTextBox extensionText;
		private System.Windows.Forms.Label label2;

        private IIdGenerationController _controller = null;
        private bool _usingDocIdGen = false;
        /// <summary>
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.Container components = null;

        #endregion

        #region Construction & destruction

        /// <summary>
		/// Constructor.
		/// </summary>
        public RenamePrecedentForm(IIdGenerationController controller)
		{
			InitializeComponent();
			// Must run after InitializeComponent, because it makes okBtn and cancelBtn the accept
			// and cancel buttons, and those fields are created there.
			CustomInitializeComponent();
            _controller = controller;

            // A missing controller, or one with no generators, disables the generator button, so
            // the click handler that calls the controller cannot be reached from the button.
            if (_controller == null || !_controller.HasGenerators())
            {
                nameGenButton.Enabled = false;
            }           
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion
        #region Generated Code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RenamePrecedentForm));
			this.nameGenButton = new System.Windows.Forms.Button();
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.precedentNameText = new CMS.Ui.Util.FileNameTextBox();
			this.extensionText = new CMS.Ui.Util.FileNameTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// okBtn
			// 
			this.okBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.okBtn.Location =  new System.Drawing.Point(355, 57);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size =  new System.Drawing.Size(75, 21);
			this.okBtn.TabIndex = 1;
			this.okBtn.Text = "&OK";
			this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cancelBtn.Location =  new System.Drawing.Point(436, 57);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size =  new System.Drawing.Size(75, 21);
			this.cancelBtn.TabIndex = 2;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.Click += new System.EventHandler(this.cancel_Click);
			// 
			// label1
			// 
			this.label1.Location =  new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size =  new System.Drawing.Size(98, 20);
			this.label1.TabIndex = 6;
			this.label1.Text = "Document Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// precedentNameText
			// 
			this.precedentNameText.Anchor =   System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.precedentNameText.Location =  new System.Drawing.Point(116, 9);
			this.precedentNameText.MaxLength = 145;
			this.precedentNameText.Name = "precedentNameText";
			this.precedentNameText.Size =  new System.Drawing.Size(364, 20);
			this.precedentNameText.TabIndex = 0;
			// 
			// nameGenButton
			// 
            this.nameGenButton.Anchor =  System.Windows.Forms.AnchorStyles.Top   | System.Windows.Forms.AnchorStyles.Right;
			this.nameGenButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.nameGenButton.Location =  new System.Drawing.Point(480, 8);
			this.nameGenButton.Name = "nameGenButton";
			this.nameGenButton.Size =  new System.Drawing.Size(28, 20);
			this.nameGenButton.TabIndex = 2;
			this.nameGenButton.Text = "...";
			this.nameGenButton.Click += new System.EventHandler(this.nameGenBtn_Click);
			// 
			// extensionText
			// 
			this.extensionText.Anchor =   System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.extensionText.BackColor = System.Drawing.SystemColors.Window;
			this.extensionText.Location =  new System.Drawing.Point(116, 35);
			this.extensionText.MaxLength = 145;
			this.extensionText.Name = "extensionText";
			this.extensionText.ReadOnly = true;
			this.extensionText.Size =  new System.Drawing.Size(80, 20);
			this.extensionText.TabIndex = 7;
			// 
			// label2
			// 
			this.label2.Location =  new System.Drawing.Point(12, 35);
			this.label2.Name = "label2";
			this.label2.Size =  new System.Drawing.Size(98, 20);
			this.label2.TabIndex = 8;
			this.label2.Text = "Extension:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// RenamePrecedentForm
			// 
			this.AutoScaleBaseSize =  new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(523, 90);
			this.Controls.Add(this.extensionText);
			this.Controls.Add(this.nameGenButton);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.precedentNameText);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = CMS.Ui.Forms.Properties.Resources.App;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RenamePrecedentForm";
			this.StartPosition =  System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = " CMS - Initialised programatically";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
        #endregion

        #region Non-generated Code
        /// <summary>
        /// Custom initialization for the dialog that is not handled by the windows forms designer. For example;
        /// setting the dialog and parent properties, programatically set accessor or control properties.
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.AcceptButton = okBtn;
            this.CancelButton = cancelBtn;

            this.Text = DomainManager.Instance.Domain + " - Rename";

            this.ShowInTaskbar = false;
        }
        #endregion

        #region Event Handling
        private void okBtn_Click(object sender, System.EventArgs e)
		{
			// Enter also lands here because okBtn is the AcceptButton. A name of only spaces
			// counts as empty, and the form stays open.
			if(precedentNameText.Text.Trim().Length == 0)
			{
				MessageBox.Show("A document name must be entered before attempting to continue.", 
					CMS.Business.Domain.DomainManager.Instance.Domain, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Information);
			}
			else
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void cancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();		
		}

        private void nameGenBtn_Click(object sender, System.EventArgs e)
        {
            try
            {
                IIdGenerationView view = _controller.GetView();
                DialogResult dialogResult = _controller.ShowView();

                if (dialogResult == DialogResult.OK)
                {
                    // On OK the generated name replaces whatever was typed, and the disabled box
                    // keeps the user from editing it. Any exception is logged and the dialog stays
                    // open.
                    precedentNameText.Text = _controller.ConstructGeneratedName();
                    precedentNameText.Enabled = false;
                    _usingDocIdGen = true;
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
        #endregion
    }
}
