/*
 * Dialog that collects what a new dictation document needs: a name, a Word template, a document
 * prefix and a target folder in a case tree. The constructor first builds the designer controls,
 * then adds the tree and fills the combo boxes, and only then copies the dictation's name and case
 * into them. OK is accepted only when a name has been typed and a folder is chosen.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using CMS.Ui.Forms;
using CMS.Ui.Util;
using CMS.Ui.Case.TreeView;
using CMS.Business.Domain;
using CMS.Business.Template;
using CMS.Business.Archive;

namespace CMS.Ui.Dictation.Util
{
	public class DictationDocumentWizard : System.Windows.Forms.Form
	{
		#region Properties
		/// <summary>
		/// Null until CustomInitializeComponent has run.
		/// </summary>
		public CMSTreeView TreeView
		{
			get { return cmsTreeView; }
		}

		public string DocumentName
		{
			get 
			{ 
				// Trims the text and always appends .doc, so " Letter " reads back as
				// "Letter.doc"; the setter stores text unchanged.
				return this.documentNameTxt.Text.Trim() + ".doc";
			}
			set 
			{
				this.documentNameTxt.Text = value; 
			}
		}
		#endregion Properties

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
		private CMS.Ui.Util.FileNameTextBox documentNameTxt;
		private System.Windows.Forms.ComboBox prefixComboBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox templateComboBox;
        private System.Windows.Forms.Label label2;
        private CMSTreeView cmsTreeView;

        private CMS.Business.Dictation.DictationInfo dictationInfo = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DictationDocumentWizard(CMS.Business.Dictation.DictationInfo dictationInfo)
		{
			// The order matters: the tree view is created in CustomInitializeComponent, so
			// TreeView is null until that call.
			InitializeComponent();
			CustomInitializeComponent();

            this.dictationInfo = dictationInfo;

			DocumentName = this.dictationInfo.Name;
			TreeView.CaseDescriptor = this.dictationInfo.CaseDescriptor;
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.documentNameTxt = new CMS.Ui.Util.FileNameTextBox();
			this.prefixComboBox = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.templateComboBox = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Location = new System.Drawing.Point(6, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(91, 19);
			this.label1.TabIndex = 3;
			this.label1.Text = "Document name: ";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// okBtn
			// 
			this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okBtn.Location = new System.Drawing.Point(318, 348);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(59, 25);
			this.okBtn.TabIndex = 2;
			this.okBtn.Text = "&OK";
			this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelBtn.Location = new System.Drawing.Point(386, 348);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(59, 25);
			this.cancelBtn.TabIndex = 3;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.Click += new System.EventHandler(this.cancel_Click);
			// 
			// documentNameTxt
			// 
			this.documentNameTxt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.documentNameTxt.Location = new System.Drawing.Point(99, 8);
			this.documentNameTxt.Name = "documentNameTxt";
			this.documentNameTxt.Size = new System.Drawing.Size(345, 20);
			this.documentNameTxt.TabIndex = 1;
			this.documentNameTxt.Text = "";
			// 
			// prefixComboBox
			// 
			this.prefixComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.prefixComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.prefixComboBox.Location = new System.Drawing.Point(99, 71);
			this.prefixComboBox.Name = "prefixComboBox";
			this.prefixComboBox.Size = new System.Drawing.Size(190, 21);
			this.prefixComboBox.TabIndex = 11;
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label3.Location = new System.Drawing.Point(20, 71);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(77, 19);
			this.label3.TabIndex = 10;
			this.label3.Text = "Prefix:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// templateComboBox
			// 
			this.templateComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.templateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.templateComboBox.Location = new System.Drawing.Point(99, 39);
			this.templateComboBox.Name = "templateComboBox";
			this.templateComboBox.Size = new System.Drawing.Size(190, 21);
			this.templateComboBox.TabIndex = 9;
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label2.Location = new System.Drawing.Point(20, 39);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(77, 19);
			this.label2.TabIndex = 8;
			this.label2.Text = "Template:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// DictationDocumentWizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(452, 379);
			this.Controls.Add(this.prefixComboBox);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.templateComboBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.documentNameTxt);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DictationDocumentWizard";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "CMS - Dictation - New document";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Adds the case tree in code, limited to folder depth, and loads every Word template and
		/// document prefix in batches of 100 until an empty batch returns. Index 0 is selected
		/// before the search for "Empty Template" and "None", so the first entry stays chosen when
		/// those names are absent, and each list needs at least one entry. Tab order is then reset,
		/// and Enter and Esc are tied to OK and Cancel.
		/// </summary>
		private void CustomInitializeComponent()
		{
			cmsTreeView = new CMSTreeView();
			cmsTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			cmsTreeView.ImageIndex = -1;
			cmsTreeView.Location = new System.Drawing.Point(6, 98);
			cmsTreeView.Name = "cmsTreeView";
			cmsTreeView.SelectedImageIndex = -1;
			cmsTreeView.Size = new System.Drawing.Size(440, 245);
			cmsTreeView.TabIndex = 12;
			this.Controls.Add(cmsTreeView);

			cmsTreeView.Depth = CMSDepth.Folder;

			CMS.Business.Template.WordTemplateIterator wordTemplateIterator =
				BusinessAdapter.Instance.WordTemplate.GetAllWordTemplates();
			ArrayList wordTemplateList = wordTemplateIterator.GetNext(100);

            while (wordTemplateList.Count != 0)
			{
                foreach (WordTemplateInfo wordTemplate in wordTemplateList)
                    templateComboBox.Items.Add(wordTemplate);

                wordTemplateList = wordTemplateIterator.GetNext(100);
			}

            CMS.Business.Archive.DocumentPrefixIterator documentPrefixIterator =
				BusinessAdapter.Instance.DocumentPrefix.GetAllDocumentPrefixes();
			ArrayList documentPrefixList = documentPrefixIterator.GetNext(100);

			while(documentPrefixList.Count != 0)
			{
                foreach (CMS.Business.Archive.DocumentPrefixInfo documentPrefix in documentPrefixList)
                    prefixComboBox.Items.Add(documentPrefix);

                documentPrefixList = documentPrefixIterator.GetNext(100);
			}

            templateComboBox.SelectedIndex = 0;
            foreach (WordTemplateInfo wti in templateComboBox.Items)
            {
                if (wti.Name.Equals("Empty Template"))
                {
                    templateComboBox.SelectedItem = wti;
                    break;
                }
            }

            prefixComboBox.SelectedIndex = 0;
            foreach (CMS.Business.Archive.DocumentPrefixInfo prefix in prefixComboBox.Items)
            {
                if (prefix.Description.Equals("None"))
                {
                    prefixComboBox.SelectedItem = prefix;
                    break;
                }

            }

            this.documentNameTxt.TabIndex = 0;
            this.templateComboBox.TabIndex = 1;
            this.prefixComboBox.TabIndex = 2;
            this.cmsTreeView.TabIndex = 3;
            this.okBtn.TabIndex = 4;
            this.cancelBtn.TabIndex = 5;

            this.AcceptButton = this.okBtn;
            this.CancelButton = this.cancelBtn;

            documentNameTxt.Focus();
		}

		/// <summary>
		/// Handle the Ok button click event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void okBtn_Click(object sender, System.EventArgs e)
		{
			// The name is checked first, then the folder, and either failure leaves the dialog
			// open.
			if ( documentNameTxt.Text.Trim().Length == 0 )
			{
				MessageBox.Show(this, "A document name must be entered to continue.",
					"CMS - Dictation Document - New Document", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else if ( TreeView.Folder == null )
			{
				MessageBox.Show(this, "A Folder must be selected before proceeding.",
					"CMS - Dictation Document - New Document", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				PerformCreate();

				// DialogResult becomes OK only on this path, after both checks have passed.
				DialogResult = DialogResult.OK;

                Close();
			}
		}

        private void PerformCreate()
        {
        }

		/// <summary>
		/// Handle the Cancel button click event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cancel_Click(object sender, System.EventArgs e)
		{
			// Sets Cancel for callers that check the dialog result.
			DialogResult = DialogResult.Cancel;

			this.Close();
		}
    }
}
