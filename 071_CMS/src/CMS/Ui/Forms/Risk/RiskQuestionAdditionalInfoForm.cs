/*
 * Edits the comment and the attached documents of one audit question in a dialog. The
 * AuditQuestion setter must run before the form loads, and OnLoad throws if it has not. The setter
 * fills the text box and turns each "modelId=id" moniker into a row of the attachment list. The
 * getter rebuilds the monikers from the list and copies the comment into the same question object.
 * Dirty handlers are wired in OnLoad, so the setter's initial fill does not count as a change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using CMS.Ui;
using CMS.Ui.Controls.Dialog;
using CMS.Ui.DataDriven;
using CMS.Business.Localisation;
using CMS.Ui.Forms;
using CMS.Ui.Desktop;
using CMS.Ui.Util;
using CMS.Ui.Forms.DD;

using CMS.Business.Risk;
using CMS.Business.DataDriven;
using System.ComponentModel;
using CMS.Ui.Forms.Doc.Library;
using CMS.Business.Doc;
using CMS.Ui.Forms.Doc;
using CMS.Business.Util;

namespace CMS.Ui.Forms.Risk
{
    /// <summary>
    /// Summary description for RiskQuestionAdditionalInfoForm.
    /// </summary>
    public class RiskQuestionAdditionalInfoForm : CMSTitleForm
    {
		#region attributes
		private DDAttachmentList _ddAttachmentList;
		private System.Windows.Forms.GroupBox _commentGroupBox;
		private System.Windows.Forms.TextBox _commentTextBox;

		/// <summary>
		/// The question is held by reference, and reading AuditQuestion writes the current edits
		/// back into this same object.
		/// </summary>
		private IRiskAuditQuestion _riskQuestion = null;
		private bool _dirty = false;
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region properties
		/// <summary>
		/// Getter defines IRiskAuditQuestion class filled with the OID monikers associated with this question
		/// </summary>
		public IRiskAuditQuestion AuditQuestion
		{
			get 
			{
				// The monikers are cleared and rebuilt, so after each read they match the
				// attachment list exactly.
				_riskQuestion.OidMonikers.Clear();

				ICollection<IDDInfoDescriptor> oids = _ddAttachmentList.GetOids();

				foreach (IDDInfoDescriptor oid in oids)
				{
					// add oid monikers to dd comp
					_riskQuestion.OidMonikers.Add(MonikerHelper.GetMoniker(oid));
				}
				_riskQuestion.Comment = _commentTextBox.Text;

				return _riskQuestion;
			}
			set
			{
				_riskQuestion = value;
				try
				{
					_commentTextBox.Text = _riskQuestion.Comment;
					
					//Add oids
					foreach (String moniker in _riskQuestion.OidMonikers)
					{
						// Null and empty monikers add no row.
						if (String.IsNullOrEmpty(moniker))
							continue;

						// For example, "oe.doc=42" splits into "oe.doc" and 42, giving a row with
						// an empty name. Monikers with no '=' or more than one are skipped.
						String[] parts = moniker.Split('=');
						if(parts.Length != 2)
							continue;

						IDDInfoDescriptor oid = new DataDrivenInfoDescriptor(parts[0], int.Parse(parts[1]), String.Empty);
											   						
						_ddAttachmentList.AddOid(oid);
					}
				}
				catch (Exception e)
				{
					// A bad number makes int.Parse throw, which ends the loop. Rows added earlier
					// stay, the error is only logged, and the question is still assigned.
					Business.Util.CMSLogger.Logger.Error(e);
				}
			}
		}
		/// <summary>
		/// Becomes true on any comment edit or attachment add or remove after load, and nothing
		/// here resets it.
		/// </summary>
		public bool Dirty
		{
			get
			{
				return _dirty;
			}
		}
		#endregion
		#region events
		//========================
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

			// The setter must have run first, because the getter and the OK path both use
			// _riskQuestion.
			if (_riskQuestion == null)
				throw new ArgumentNullException("Risk Question has not been set in");
			
			
			try
			{
                this.Text = CMS.Business.Domain.DomainManager.Instance.Domain;               
              
				buttonControl.SetButton2("OK");
				buttonControl.SetButton2ClickHandler(new System.EventHandler(this.OnAcceptButtonClick));
				
				// The comment box has AcceptsReturn set, so Enter typed there adds a newline
				// instead of pressing OK.
				this.AcceptButton = buttonControl.GetButton2();
				
				buttonControl.SetButton3("Cancel");
                this.CancelButton = buttonControl.GetButton3();
			
				titlePanel.Title = "Audit Question additional information";
				titlePanel.Description = "Additional Audit Question information is provided here. Link relevant documents and add a comment associated with the Question. This additonal information will be displayed in the Audit report.";
			
				//dirty logic
				_commentTextBox.TextChanged += new EventHandler(_commentTextBox_TextChanged);
				//Attach to attachment logic
				_ddAttachmentList.Dirty += new EventHandler(_ddAttachmentList_Dirty);
			}
			catch (Exception ex)
            {
                Business.Util.CMSLogger.Logger.Error (ex);
                MessageBox.Show(this, "Value input", "Failed to load value input dialog", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }	
        }
        //=========================
		private void _ddAttachmentList_Dirty(object sender, EventArgs e)
		{
			_dirty = true;
		}
		//=========================
		private void OnAcceptButtonClick(object sender, EventArgs e)
        {           
			// The caller should read AuditQuestion after OK to collect the edits.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		
		private void _commentTextBox_TextChanged(object sender, System.EventArgs e)
		{
			_dirty = true;
		}
		#endregion
		#region construction
		//=============
        public RiskQuestionAdditionalInfoForm()
        {
            InitializeComponent();
        }
        #endregion
		#region UI component initialisation
		//============
        /// <summary>Dispose method override to free and dispose of resources</summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }
        #endregion
        #region Ui Code
        //============
        /// <summary>
        /// Windows form designer generated method. Do not modify.
        /// </summary>
        private void InitializeComponent()
        {
			this._ddAttachmentList = new DDAttachmentList();
			this._commentGroupBox = new System.Windows.Forms.GroupBox();
			this._commentTextBox = new System.Windows.Forms.TextBox();
			this.dialogPanel.SuspendLayout();
			this._commentGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// titlePanel
			// 
			this.titlePanel.Size = new System.Drawing.Size(565, 72);
			// 
			// buttonControl
			// 
			this.buttonControl.Location = new System.Drawing.Point(0, 322);
			this.buttonControl.Size = new System.Drawing.Size(565, 55);
			// 
			// dialogPanel
			// 
			this.dialogPanel.Controls.Add(this._commentGroupBox);
			this.dialogPanel.Controls.Add(this._ddAttachmentList);
			this.dialogPanel.Size = new System.Drawing.Size(565, 250);
			// 
			// _ddAttachmentList
			// 
			this._ddAttachmentList.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._ddAttachmentList.Dock = System.Windows.Forms.DockStyle.Top;
			this._ddAttachmentList.Location = new System.Drawing.Point(0, 0);
			this._ddAttachmentList.Name = "_ddAttachmentList";
			this._ddAttachmentList.Padding = new System.Windows.Forms.Padding(3);
			this._ddAttachmentList.Size = new System.Drawing.Size(565, 147);
			this._ddAttachmentList.TabIndex = 0;
			// 
			// _commentGroupBox
			// 
			this._commentGroupBox.Controls.Add(this._commentTextBox);
			this._commentGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._commentGroupBox.Location = new System.Drawing.Point(0, 147);
			this._commentGroupBox.Name = "_commentGroupBox";
			this._commentGroupBox.Size = new System.Drawing.Size(565, 103);
			this._commentGroupBox.TabIndex = 1;
			this._commentGroupBox.TabStop = false;
			this._commentGroupBox.Text = "Comment Text";
			// 
			// _commentTextBox
			// 
			this._commentTextBox.AcceptsReturn = true;
			this._commentTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._commentTextBox.Location = new System.Drawing.Point(3, 16);
			this._commentTextBox.Multiline = true;
			this._commentTextBox.Name = "_commentTextBox";
			this._commentTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this._commentTextBox.Size = new System.Drawing.Size(559, 84);
			this._commentTextBox.TabIndex = 0;
			// 
			// RiskQuestionAdditionalInfoForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(565, 377);
			this.Name = "RiskQuestionAdditionalInfoForm";
			this.Text = "RiskQuestionAdditionalInfoForm";
			this.dialogPanel.ResumeLayout(false);
			this._commentGroupBox.ResumeLayout(false);
			this._commentGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}
        #endregion
    }
}
