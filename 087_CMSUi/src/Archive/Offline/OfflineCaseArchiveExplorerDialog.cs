/*
 * Shows a case's archived documents from offline data in one form per case, filled by an
 * OfflineCaseArchiveViewer. GetInstance looks the dialog up in a cache keyed by case ID. It builds
 * a new one when none is cached or the cached one is disposed, and refreshes the title of
 * whichever it returns. Callers then set Offline, which goes straight to the viewer, and call
 * LoadArchive to give the viewer the category-to-documents map taken at construction.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using CMS.Business.Archive;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.Security;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Config;



namespace CMS.Ui.Archive.Offline
{
	public class OfflineCaseArchiveExplorerDialog : System.Windows.Forms.Form
	{
		public OfflineData Offline
		{
			set
			{
				archiveViewer.Offline								= value;
			}
			get
			{
				return archiveViewer.Offline;
			}
		}

		#region Data
		/// <summary>
		/// Shared by all instances and keyed by case ID, so reopening a case brings back its
		/// existing window while that window is not disposed.
		/// </summary>
		private static Hashtable dialogs							= new Hashtable();
		private CaseInfo caseInfo									= null;
		private Dictionary<string, List<IDocumentInfo>> categorisedDocuments = null;

		private OfflineCaseArchiveViewer archiveViewer				= null;
		#endregion

		#region Constructors
		protected OfflineCaseArchiveExplorerDialog
			(
				CaseInfo caseInfo, 
				Dictionary<string, List<IDocumentInfo>> categoriesdDocuments
			)
		{
			// Set before CustomInitializeComponent because the viewer is built from caseInfo.
			Case					    = caseInfo;
			categorisedDocuments		= categoriesdDocuments;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			CustomInitializeComponent();
		}

		public static OfflineCaseArchiveExplorerDialog GetInstance(CaseInfo caseInfo, Dictionary<string, List<IDocumentInfo>> categorisedDocuments)
		{
			OfflineCaseArchiveExplorerDialog dialog				= (OfflineCaseArchiveExplorerDialog) dialogs[caseInfo.ID];

			if ( dialog == null )
			{
				dialog											= new OfflineCaseArchiveExplorerDialog(caseInfo, categorisedDocuments);
				dialogs.Add( caseInfo.ID, dialog );
			}
			else
			{
				if (dialog.IsDisposed)
				{
					dialog									= new OfflineCaseArchiveExplorerDialog(caseInfo, categorisedDocuments);
					dialogs.Remove(caseInfo.ID);
					dialogs.Add( caseInfo.ID, dialog );
				}
			}
			// Needed because InitializeComponent, run in the constructor, overwrites the title set
			// there. A reused dialog keeps the document map it was first built with; only its case
			// and title change.
			dialog.Case									    = caseInfo;
			return dialog;
		}

        public void LoadArchive()
        {
            this.archiveViewer.LoadArchive(categorisedDocuments);
        }

        #endregion

        #region Public Properties

		protected CaseInfo Case
		{
			set
			{
				caseInfo								= value;
				System.Text.StringBuilder buffer			= new System.Text.StringBuilder();
				buffer.Append( "CMS - Archive Explorer - " );
				buffer.Append( value.Name );
				this.Text								= buffer.ToString();
			}
		}
		#endregion

		#region IDisposedObject Members
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows Form Designer generated code
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent()
		{
			// 
			// CaseArchiveExplorerDialog
			// 
			this.SuspendLayout();
			this.AutoScaleBaseSize							= new System.Drawing.Size(5, 13);
			this.Name										= "CaseArchiveExplorerDialog";
			this.Text										= "Added Programatically";
			this.ResumeLayout(false);

		}
		protected void CustomInitializeComponent()
		{
			this.archiveViewer								= new OfflineCaseArchiveViewer(caseInfo);
			this.archiveViewer.Dock							= System.Windows.Forms.DockStyle.Fill;
			this.Controls.AddRange							(new System.Windows.Forms.Control[] {
																this.archiveViewer
																});

		}
		#endregion
	}
}
