/*
 * Shows one deed's fields in a form and lets the user open the deed's attached document.
 * GetInstance keeps one live form per deed ID in a static table shared by all instances. It
 * rebuilds the form when the cached one has been disposed, and refreshes it with the latest
 * DeedInfo. Dispose removes the entry again. Opening the document asks the deed session for the
 * stored location, downloads the file into a per-deed folder under the configured work area, and
 * hands the local path to the document opener.
 */
using System;
using System.Windows.Forms;
using CMS.Business.Deed;
using System.Collections;
using CMS.Business.Doc.Transfer;
using CMS.Config;
using CMS.Ui.Forms.Doc;
using CMS.Business.Doc;
using CMS.Ui.Util;
using CMS.Business.Domain;

namespace CMS.Ui.Deed.Details
{
	/// <summary>
	/// Shows the details of a deed.
	/// </summary>
	public class DeedDetails : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox disposalText;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox registrationFeesText;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox stampDutyText;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox transferorText;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TextBox lodgmentDateText;
		private System.Windows.Forms.TextBox instructionDateText;
		private System.Windows.Forms.TextBox nameText;
		private System.Windows.Forms.TextBox storageText;
		private System.Windows.Forms.TextBox notesText;
		private System.Windows.Forms.TextBox registrationDateText;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox documentNameText;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button openDocumentBtn;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		// For dulicate prevention 
		protected static System.Collections.Hashtable deeds = new System.Collections.Hashtable();			
		/// <summary>
		/// Holds the deed last passed to the Deed setter. Dispose uses its ID to drop this form
		/// from the shared table, and the open-document handler reads it to locate and name the
		/// file.
		/// </summary>
		protected DeedInfo deedInfo = null;

		/// <summary>
		/// Being protected, it is reached from outside the class hierarchy only through
		/// GetInstance. Setting Deed here fills every field before the form is first returned.
		/// </summary>
		protected DeedDetails( DeedInfo deedInfo )
		{
			InitializeComponent();
			this.Deed = deedInfo;
        }

		#region Static Instance Control

		/// <summary>
		/// deedInfo must not be null, because its ID is read first. The Hashtable indexer gives
		/// null for an unknown ID, which leads to a new form being created and registered. An
		/// existing form is reused and its fields are overwritten with the passed deed on every
		/// call.
		/// </summary>
		public static DeedDetails GetInstance( DeedInfo deedInfo )
		{
            // Check to see if it is already instansiated
			DeedDetails result = (DeedDetails)deeds[ deedInfo.ID ];

			if( result == null )
			{
				result = new DeedDetails( deedInfo );
                deeds.Add( deedInfo.ID, result );
			}
			else if( result.IsDisposed )
			{
                // Tbe instance has been disposed of, re-instansiate
				result = new DeedDetails( deedInfo );
				// Remove followed by Add replaces the stale entry. Add alone would throw, because
				// the key is still present for the disposed form.
				deeds.Remove( deedInfo.ID );
				deeds.Add( deedInfo.ID, result );
            }

			// Update the deed details
            result.Deed = deedInfo;

  			return result;
        }
        
        #endregion

		#region Class Construction

		private void InitializeComponent()
		{
			this.disposalText = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.registrationFeesText = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.stampDutyText = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.transferorText = new System.Windows.Forms.TextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.lodgmentDateText = new System.Windows.Forms.TextBox();
			this.instructionDateText = new System.Windows.Forms.TextBox();
			this.nameText = new System.Windows.Forms.TextBox();
			this.storageText = new System.Windows.Forms.TextBox();
			this.notesText = new System.Windows.Forms.TextBox();
			this.registrationDateText = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.openDocumentBtn = new System.Windows.Forms.Button();
			this.documentNameText = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// disposalText
			// 
			this.disposalText.Location = new System.Drawing.Point(155, 230);
			this.disposalText.Name = "disposalText";
			this.disposalText.Size = new System.Drawing.Size(195, 20);
			this.disposalText.TabIndex = 7;
			this.disposalText.Text = "";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(36, 230);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(111, 21);
			this.label6.TabIndex = 72;
			this.label6.Text = "Document disposal";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// registrationFeesText
			// 
			this.registrationFeesText.Location = new System.Drawing.Point(155, 199);
			this.registrationFeesText.Name = "registrationFeesText";
			this.registrationFeesText.Size = new System.Drawing.Size(195, 20);
			this.registrationFeesText.TabIndex = 6;
			this.registrationFeesText.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(49, 199);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(98, 21);
			this.label5.TabIndex = 71;
			this.label5.Text = "Registration fees";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// stampDutyText
			// 
			this.stampDutyText.Location = new System.Drawing.Point(155, 168);
			this.stampDutyText.Name = "stampDutyText";
			this.stampDutyText.Size = new System.Drawing.Size(195, 20);
			this.stampDutyText.TabIndex = 5;
			this.stampDutyText.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(49, 168);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(98, 21);
			this.label4.TabIndex = 70;
			this.label4.Text = "Stamp duty";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// transferorText
			// 
			this.transferorText.Location = new System.Drawing.Point(155, 106);
			this.transferorText.Name = "transferorText";
			this.transferorText.Size = new System.Drawing.Size(236, 20);
			this.transferorText.TabIndex = 3;
			this.transferorText.Text = "";
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(49, 106);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(98, 21);
			this.label14.TabIndex = 65;
			this.label14.Text = "Transferor name";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lodgmentDateText
			// 
			this.lodgmentDateText.Location = new System.Drawing.Point(155, 137);
			this.lodgmentDateText.Name = "lodgmentDateText";
			this.lodgmentDateText.Size = new System.Drawing.Size(193, 20);
			this.lodgmentDateText.TabIndex = 4;
			this.lodgmentDateText.Text = "";
			// 
			// instructionDateText
			// 
			this.instructionDateText.Location = new System.Drawing.Point(155, 44);
			this.instructionDateText.Name = "instructionDateText";
			this.instructionDateText.Size = new System.Drawing.Size(193, 20);
			this.instructionDateText.TabIndex = 1;
			this.instructionDateText.Text = "";
			// 
			// nameText
			// 
			this.nameText.Location = new System.Drawing.Point(155, 13);
			this.nameText.Name = "nameText";
			this.nameText.Size = new System.Drawing.Size(167, 20);
			this.nameText.TabIndex = 0;
			this.nameText.Text = "";
			// 
			// storageText
			// 
			this.storageText.Location = new System.Drawing.Point(155, 261);
			this.storageText.Multiline = true;
			this.storageText.Name = "storageText";
			this.storageText.Size = new System.Drawing.Size(215, 58);
			this.storageText.TabIndex = 8;
			this.storageText.Text = "";
			// 
			// notesText
			// 
			this.notesText.Location = new System.Drawing.Point(155, 361);
			this.notesText.Multiline = true;
			this.notesText.Name = "notesText";
			this.notesText.Size = new System.Drawing.Size(240, 114);
			this.notesText.TabIndex = 11;
			this.notesText.Text = "";
			// 
			// registrationDateText
			// 
			this.registrationDateText.Location = new System.Drawing.Point(155, 75);
			this.registrationDateText.Name = "registrationDateText";
			this.registrationDateText.Size = new System.Drawing.Size(193, 20);
			this.registrationDateText.TabIndex = 2;
			this.registrationDateText.Text = "";
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(61, 137);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(86, 21);
			this.label15.TabIndex = 62;
			this.label15.Text = "Lodgment date";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(60, 13);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(87, 21);
			this.label12.TabIndex = 61;
			this.label12.Text = "Title/Reference";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(58, 261);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(89, 21);
			this.label10.TabIndex = 60;
			this.label10.Text = "Storage location";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(99, 361);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(48, 21);
			this.label13.TabIndex = 59;
			this.label13.Text = "Notes";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(54, 75);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(93, 21);
			this.label2.TabIndex = 55;
			this.label2.Text = "Registration date";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(62, 44);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(85, 21);
			this.label1.TabIndex = 54;
			this.label1.Text = "Instruction date";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// openDocumentBtn
			// 
			this.openDocumentBtn.Location = new System.Drawing.Point(359, 330);
			this.openDocumentBtn.Name = "openDocumentBtn";
			this.openDocumentBtn.Size = new System.Drawing.Size(30, 21);
			this.openDocumentBtn.TabIndex = 10;
			this.openDocumentBtn.Text = "...";
			this.openDocumentBtn.Click += new System.EventHandler(this.openDocumentBtn_Click);
			// 
			// documentNameText
			// 
			this.documentNameText.Location = new System.Drawing.Point(155, 330);
			this.documentNameText.Name = "documentNameText";
			this.documentNameText.ReadOnly = true;
			this.documentNameText.Size = new System.Drawing.Size(195, 20);
			this.documentNameText.TabIndex = 9;
			this.documentNameText.Text = "";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(58, 330);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(89, 21);
			this.label7.TabIndex = 73;
			this.label7.Text = "Document";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// DeedDetails
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(428, 483);
			this.Controls.Add(this.openDocumentBtn);
			this.Controls.Add(this.documentNameText);
			this.Controls.Add(this.disposalText);
			this.Controls.Add(this.registrationFeesText);
			this.Controls.Add(this.stampDutyText);
			this.Controls.Add(this.transferorText);
			this.Controls.Add(this.lodgmentDateText);
			this.Controls.Add(this.instructionDateText);
			this.Controls.Add(this.nameText);
			this.Controls.Add(this.storageText);
			this.Controls.Add(this.notesText);
			this.Controls.Add(this.registrationDateText);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "DeedDetails";
			this.Text = "CMS - Deed Details";
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Only a managed dispose (disposing true) unregisters the form, so that a later
		/// GetInstance for the same ID builds a fresh one.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}

				// For dulicate prevention 
				if( this.deedInfo != null )
				{
					deeds.Remove( this.deedInfo.ID );
				}
			}

			base.Dispose( disposing );
        }
        #endregion

		/// <summary>
		/// This property is write-only. It copies each deed property into its text box and shows
		/// the three dates in long date form. DocumentName must not be null, because its length is
		/// read.
		/// </summary>
		public CMS.Business.Deed.DeedInfo Deed
		{
			set
			{
				deedInfo                           = value;
				this.nameText.Text                 = value.Name;
			    this.instructionDateText.Text      = value.InstructionDate.ToLongDateString();
				this.registrationDateText.Text     = value.RegistrationDate.ToLongDateString();
				this.transferorText.Text           = value.TransferorName;
				this.lodgmentDateText.Text         = value.LodgmentDate.ToLongDateString();
				this.stampDutyText.Text            = value.StampDuty;
				this.registrationFeesText.Text     = value.RegistrationFees;
				this.disposalText.Text             = value.DocumentDisposal;
				this.storageText.Text              = value.Storage;
                this.documentNameText.Text         = value.DocumentName;
                // The open button is enabled only when the deed has a non-empty document name.
                this.openDocumentBtn.Enabled       = value.DocumentName.Length != 0;
				this.notesText.Text                = value.Notes;
            }
		}

		private void exitButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

        /// <summary>
        /// Exceptions from the session, the download or the open call propagate to the caller. The
        /// finally block only restores the cursor.
        /// </summary>
        private void openDocumentBtn_Click(object sender, System.EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Get a local version of the deed file
                string deedFileStorageLocation = DeedMgmtSessionSingleton.Session.GetDeedDocument( this.deedInfo );

                // create a temporary location
                string localDeedFilename = MakeLocalDeedFilename( this.deedInfo );

                // transfer the document to the local machine
                FileTransferClient fileTransferClient = new FileTransferClient();
                fileTransferClient.Download( localDeedFilename, deedFileStorageLocation, null );

                // open up the file using indigenous application
                DocumentOpenHelper.OpenDocument( localDeedFilename );
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        
        /// <summary>
        /// Builds root + \Deeds\ + ClientID-ID + \ + DocumentName. For example, root C:\Work,
        /// client 12, deed 34 and name a.pdf give C:\Work\Deeds\12-34\a.pdf. The root is the
        /// cms.workarea.root setting, appended as it stands.
        /// </summary>
        private String MakeLocalDeedFilename( DeedInfo deedInfo)
		{
            CMSConfigurationProperties config = CMSConfigurationSettings.AppSettings;
                    
			System.Text.StringBuilder result = new System.Text.StringBuilder();
                    
			result.Append (config["cms.workarea.root"]);                   
			result.Append("\\Deeds\\");
			result.Append(deedInfo.ClientID);
			result.Append("-");
			result.Append(deedInfo.ID);
			result.Append("\\");
			result.Append(deedInfo.DocumentName);

			return result.ToString();
		}
    }
}
