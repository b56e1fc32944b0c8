/*
 * Shows one will's details in a form, keeping at most one live form per will ID in the static
 * wills table. GetInstance returns the cached form or builds a new one, and always reloads the
 * fields from the given WillInfo through the Will setter. Dispose drops the table entry so that
 * the next request builds a fresh form. The document button downloads the will's file into a local
 * work area and opens it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using CMS.Business.Doc.Transfer;
using CMS.Business.Will;
using CMS.Config;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Util;

namespace CMS.Ui.Will.Details
{
	public class WillDetails : Form 
	{
		private System.Windows.Forms.Button openDocumentBtn;
		private System.Windows.Forms.TextBox documentNameText;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox probateDateText;
		private System.Windows.Forms.TextBox signatureDateText;
		private System.Windows.Forms.TextBox nameText;
		private System.Windows.Forms.TextBox storageText;
		private System.Windows.Forms.TextBox notesText;
		private System.Windows.Forms.TextBox custodianText;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		protected WillInfo willInfo = null;
		private System.ComponentModel.Container components = null;
		protected static Hashtable wills = new Hashtable();

		protected WillDetails( WillInfo willInfo )
		{
			InitializeComponent();

			Will = willInfo;
		}

		/// <summary>
		/// A form found disposed is replaced, and its entry is removed before Add because
		/// Hashtable.Add throws on a key that already exists.
		/// </summary>
		public static WillDetails GetInstance( WillInfo willInfo )
		{
			WillDetails willDetails = (WillDetails)wills[willInfo.ID];
			if( willDetails == null )
			{
				willDetails = new WillDetails( willInfo );
				wills.Add( willInfo.ID, willDetails );
			}
			else if( willDetails.IsDisposed )
			{
				willDetails = new WillDetails( willInfo );
				wills.Remove( willInfo.ID );
				wills.Add( willInfo.ID, willDetails );
			}

			// Also runs for a cached form, so a reused form shows the latest data.
			willDetails.Will = willInfo;

			return willDetails;
		}

		private void InitializeComponent()
		{
			this.openDocumentBtn = new System.Windows.Forms.Button();
			this.documentNameText = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.probateDateText = new System.Windows.Forms.TextBox();
			this.signatureDateText = new System.Windows.Forms.TextBox();
			this.nameText = new System.Windows.Forms.TextBox();
			this.storageText = new System.Windows.Forms.TextBox();
			this.notesText = new System.Windows.Forms.TextBox();
			this.custodianText = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			//
			// openDocumentBtn
			//
			this.openDocumentBtn.Location = new System.Drawing.Point(332, 233);
			this.openDocumentBtn.Name = "openDocumentBtn";
			this.openDocumentBtn.Size = new System.Drawing.Size(30, 21);
			this.openDocumentBtn.TabIndex = 6;
			this.openDocumentBtn.Text = "...";
			this.openDocumentBtn.Click += new System.EventHandler(this.openDocumentBtn_Click);
			//
			// documentNameText
			//
			this.documentNameText.Location = new System.Drawing.Point(130, 233);
			this.documentNameText.Name = "documentNameText";
			this.documentNameText.ReadOnly = true;
			this.documentNameText.Size = new System.Drawing.Size(195, 20);
			this.documentNameText.TabIndex = 5;
			this.documentNameText.Text = "";
			//
			// label7
			//
			this.label7.Location = new System.Drawing.Point(34, 233);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(89, 21);
			this.label7.TabIndex = 91;
			this.label7.Text = "Document";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// probateDateText
			//
			this.probateDateText.Location = new System.Drawing.Point(130, 125);
			this.probateDateText.Name = "probateDateText";
			this.probateDateText.Size = new System.Drawing.Size(156, 20);
			this.probateDateText.TabIndex = 3;
			this.probateDateText.Text = "";
			//
			// signatureDateText
			//
			this.signatureDateText.Location = new System.Drawing.Point(130, 55);
			this.signatureDateText.Name = "signatureDateText";
			this.signatureDateText.Size = new System.Drawing.Size(158, 20);
			this.signatureDateText.TabIndex = 1;
			this.signatureDateText.Text = "";
			//
			// nameText
			//
			this.nameText.Location = new System.Drawing.Point(130, 20);
			this.nameText.Name = "nameText";
			this.nameText.Size = new System.Drawing.Size(167, 20);
			this.nameText.TabIndex = 0;
			this.nameText.Text = "";
			//
			// storageText
			//
			this.storageText.Location = new System.Drawing.Point(130, 160);
			this.storageText.Multiline = true;
			this.storageText.Name = "storageText";
			this.storageText.Size = new System.Drawing.Size(215, 58);
			this.storageText.TabIndex = 4;
			this.storageText.Text = "";
			//
			// notesText
			//
			this.notesText.Location = new System.Drawing.Point(130, 268);
			this.notesText.Multiline = true;
			this.notesText.Name = "notesText";
			this.notesText.Size = new System.Drawing.Size(240, 114);
			this.notesText.TabIndex = 7;
			this.notesText.Text = "";
			//
			// custodianText
			//
			this.custodianText.Location = new System.Drawing.Point(130, 90);
			this.custodianText.Name = "custodianText";
			this.custodianText.Size = new System.Drawing.Size(228, 20);
			this.custodianText.TabIndex = 2;
			this.custodianText.Text = "";
			//
			// label15
			//
			this.label15.Location = new System.Drawing.Point(49, 125);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(74, 21);
			this.label15.TabIndex = 88;
			this.label15.Text = "Probate date";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// label12
			//
			this.label12.Location = new System.Drawing.Point(36, 20);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(87, 21);
			this.label12.TabIndex = 87;
			this.label12.Text = "Title/Reference";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// label10
			//
			this.label10.Location = new System.Drawing.Point(34, 160);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(89, 21);
			this.label10.TabIndex = 86;
			this.label10.Text = "Storage location";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// label13
			//
			this.label13.Location = new System.Drawing.Point(75, 268);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(48, 21);
			this.label13.TabIndex = 85;
			this.label13.Text = "Notes";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// label2
			//
			this.label2.Location = new System.Drawing.Point(67, 90);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 21);
			this.label2.TabIndex = 84;
			this.label2.Text = "Custodian";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(38, 55);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(85, 21);
			this.label1.TabIndex = 83;
			this.label1.Text = "Signature date";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// WillDetails
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(405, 402);
			this.Controls.Add(this.openDocumentBtn);
			this.Controls.Add(this.documentNameText);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.probateDateText);
			this.Controls.Add(this.signatureDateText);
			this.Controls.Add(this.nameText);
			this.Controls.Add(this.storageText);
			this.Controls.Add(this.notesText);
			this.Controls.Add(this.custodianText);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "WillDetails";
			this.Text = "CMS - Will Details";
			this.ResumeLayout(false);

		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}

				// Dropping the entry lets GetInstance create a new form for this will next time.
				wills.Remove( willInfo.ID );
			}
			base.Dispose( disposing );
		}

		public WillInfo Will
		{
			set
			{
				willInfo = value;
				nameText.Text = willInfo.Name;
				// Only the date part is shown, in the long date format of the current culture.
				signatureDateText.Text = value.SignatureDate.Date.ToLongDateString();
				custodianText.Text = value.Custodian;
				probateDateText.Text = value.ProbateDate.Date.ToLongDateString();
				storageText.Text = value.Storage;
				documentNameText.Text = value.DocumentName;
				// The button is enabled only when the will names a document.
				openDocumentBtn.Enabled = ( value.DocumentName.Length != 0 );
				notesText.Text = value.Notes;
			}
		}

		private void exitButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void openDocumentBtn_Click( object sender, System.EventArgs e )
		{
			try
			{
				// The finally restores the cursor even when the lookup, the download or the open
				// throws; the exception itself still propagates.
				Cursor.Current = Cursors.WaitCursor;
				string willDocumentUri = WillMgmtSessionSingleton.Session.GetWillDocument( willInfo );
				string localWillFilename = MakeLocalWillFilename( willInfo );
				new FileTransferClient().Download( localWillFilename, willDocumentUri, null);
				DocumentOpenHelper.OpenDocument( localWillFilename );
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Builds root\Wills\ClientID-ID\DocumentName, where root is the cms.workarea.root setting;
		/// client 12, will 34 and will.doc give root\Wills\12-34\will.doc.
		/// </summary>
		private string MakeLocalWillFilename( WillInfo willInfo )
		{
			StringBuilder localPath = new StringBuilder();
			localPath.Append( CMSConfigurationSettings.AppSettings["cms.workarea.root"] );
			localPath.Append( @"\Wills\" );
			localPath.Append( willInfo.ClientID );
			localPath.Append( "-" );
			localPath.Append( willInfo.ID );
			localPath.Append( @"\" );
			localPath.Append( willInfo.DocumentName );

			return localPath.ToString();
		}
	}
}
