using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.Domain;
using CMS.Business.Util;

using CMS.Ui.Forms;
using CMS.Ui.Util;
using CMS.Ui.Forms.Doc;

namespace CMS.Ui.InternalEmail.Offline
{
	/// <summary>
	/// Offline Internal Mail Viewer
	/// </summary>
	public class OfflineInternalEmailViewer : System.Windows.Forms.Form
	{

		#region Instance

		/// <summary>
		/// Member variable to hold our single instance of the InternalEmailViewer
		/// </summary>
		private static OfflineInternalEmailViewer _instance;

		/// <summary>
		/// Get our internal mail viewer
		/// </summary>
		public static OfflineInternalEmailViewer Instance
		{
			// A disposed form cannot be shown again, so a closed viewer is replaced by a fresh one
			// on the next access rather than handed back.
			get
			{
				if( _instance == null || _instance.IsDisposed )
				{
					_instance = new OfflineInternalEmailViewer();
				}
				return _instance;
			}
		}

		#endregion

		private System.Windows.Forms.GroupBox _memoGroupBox;
		private System.Windows.Forms.Splitter _layoutSplitter;
		private System.Windows.Forms.GroupBox _internalEmailGroupBox;
		private System.Windows.Forms.TextBox _memoText;
		private CMS.Ui.Forms.BaseListView _innerListView;
		private System.Windows.Forms.ColumnHeader _clientHeader;
		private System.Windows.Forms.ColumnHeader _caseHeader;
		private System.Windows.Forms.ColumnHeader _documentHeader;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container _components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		private OfflineInternalEmailViewer()
		{
			// Any failure while building or loading is reported and logged here, so the caller
			// still gets a form, possibly with an empty or partial list.
			try
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();

				// Update any components here
				CustomInitializeComponent();

				// Runs after CustomInitializeComponent, because each row fills sub-items 3 to 6,
				// which exist only once the Received column has been added.
				LoadInternalEmail();
			}
			catch(Exception ex)
			{
				MessageBox.Show("There was a problem while attempting to show your Offline Internal Mails", "CMS - Offline - Internal Mail", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				Business.Util.CMSLogger.Logger.Error(ex);
			}
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._memoGroupBox = new System.Windows.Forms.GroupBox();
			this._memoText = new System.Windows.Forms.TextBox();
			this._layoutSplitter = new System.Windows.Forms.Splitter();
			this._internalEmailGroupBox = new System.Windows.Forms.GroupBox();
			this._innerListView = new CMS.Ui.Forms.BaseListView();
			this._clientHeader = new System.Windows.Forms.ColumnHeader();
			this._caseHeader = new System.Windows.Forms.ColumnHeader();
			this._documentHeader = new System.Windows.Forms.ColumnHeader();
			this._memoGroupBox.SuspendLayout();
			this._internalEmailGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// _memoGroupBox
			// 
			this._memoGroupBox.Controls.Add(this._memoText);
			this._memoGroupBox.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._memoGroupBox.Location = new System.Drawing.Point(0, 278);
			this._memoGroupBox.Name = "memoGroupBox";
			this._memoGroupBox.Size = new System.Drawing.Size(703, 187);
			this._memoGroupBox.TabIndex = 0;
			this._memoGroupBox.TabStop = false;
			this._memoGroupBox.Text = "Memo";
			// 
			// _memoText
			// 
			this._memoText.Dock = System.Windows.Forms.DockStyle.Fill;
			this._memoText.Location = new System.Drawing.Point(3, 16);
			this._memoText.Multiline = true;
			this._memoText.Name = "memoText";
			this._memoText.Size = new System.Drawing.Size(697, 168);
			this._memoText.TabIndex = 0;
			this._memoText.Text = "";
			// 
			// _layoutSplitter
			// 
			this._layoutSplitter.Cursor = System.Windows.Forms.Cursors.HSplit;
			this._layoutSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._layoutSplitter.Location = new System.Drawing.Point(0, 275);
			this._layoutSplitter.Name = "layoutSplitter";
			this._layoutSplitter.Size = new System.Drawing.Size(703, 3);
			this._layoutSplitter.TabIndex = 1;
			this._layoutSplitter.TabStop = false;
			// 
			// _internalEmailGroupBox
			// 
			this._internalEmailGroupBox.Controls.Add(this._innerListView);
			this._internalEmailGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._internalEmailGroupBox.Location = new System.Drawing.Point(0, 0);
			this._internalEmailGroupBox.Name = "internalEmailGroupBox";
			this._internalEmailGroupBox.Size = new System.Drawing.Size(703, 275);
			this._internalEmailGroupBox.TabIndex = 2;
			this._internalEmailGroupBox.TabStop = false;
			this._internalEmailGroupBox.Text = "Internal Mail";
			// 
			// _innerListView
			// 
			this._innerListView.CheckBookEvenRowBackColor = System.Drawing.Color.Empty;
			this._innerListView.CheckBookEvenRowForeColor = System.Drawing.Color.Empty;
			this._innerListView.CheckBookLookEnabled = false;
			this._innerListView.CheckBookOddRowBackColor = System.Drawing.Color.Empty;
			this._innerListView.CheckBookOddRowForeColor = System.Drawing.Color.Empty;
			this._innerListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                         this._clientHeader,
                                                                                         this._caseHeader,
                                                                                         this._documentHeader});
			this._innerListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._innerListView.FullRowSelect = true;
			this._innerListView.HeaderColor = System.Drawing.Color.Empty;
			this._innerListView.HeaderImageList = null;
			this._innerListView.Location = new System.Drawing.Point(3, 16);
			this._innerListView.Name = "innerListView";
			this._innerListView.PaintSortedColumnBackground = true;
			this._innerListView.Size = new System.Drawing.Size(697, 256);
			this._innerListView.SortingEnabled = true;
			this._innerListView.SortOrder = System.Windows.Forms.SortOrder.Ascending;
			this._innerListView.TabIndex = 0;
			this._innerListView.View = System.Windows.Forms.View.Details;
			// 
			// _clientHeader
			// 
			this._clientHeader.Text = "Client";
			// 
			// _caseHeader
			// 
			this._caseHeader.Text = DomainManager.Instance.CaseSingular;
			// 
			// _documentHeader
			// 
			this._documentHeader.Text = "Document Name";
			// 
			// OfflineInternalEmailViewer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(703, 465);
			this.Controls.Add(this._internalEmailGroupBox);
			this.Controls.Add(this._layoutSplitter);
			this.Controls.Add(this._memoGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximumSize = new System.Drawing.Size(0, 0);
			this.MinimumSize = new System.Drawing.Size(0, 0);
			this.Name = "InternalEmailViewer";
			this.Text = "CMS - Internal Mail";
			this._memoGroupBox.ResumeLayout(false);
			this._internalEmailGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Open Document Code

		/// <summary>
		/// Open a document in window manager                
		/// </summary>
		public void OpenDocument( Business.Doc.IDocumentInfo documentInfo )
		{
			// The wait cursor is set back to the default in finally, so it is restored whether the
			// open succeeds or throws.
			try
			{
				// set mouse cursor to the wait.
				Cursor.Current = Cursors.WaitCursor;

				// The document is opened from a location built by the offline archive helper
				// rather than from its ID, since no server is reachable.
				DocumentOpenHelper.OpenDocument(Business.Archive.OfflineArchiveHelper.Instance.MakeCurrentWorkareaLocation(documentInfo));

			}
			catch( Exception ex )
			{
				// set mouse cursor to the default.
				Cursor.Current = Cursors.Default;        
				//
				MessageBox.Show("Failed to Open the document due to " + ex.ToString() + ". Check to ensure that the document is not already in use.",
					"CMS - Open Document - Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
			}
			finally
			{
				// set mouse cursor to the default.
				Cursor.Current = Cursors.Default;        
			}
		}

		#endregion


		#region Overrides
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (_components != null)
				{
					_components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		protected void CustomInitializeComponent()
		{
			_innerListView.GridLines = true;
			_innerListView.SmallImageList = Ui.Images.CMSImageList.Instance.Icons;

			//Add event handler to open document
			_innerListView.DoubleClick += new EventHandler(OnInternalEmailDocumentOpen);
			_innerListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);

			//New column headers
			ColumnHeader dateReceivedHeader = new ColumnHeader();
			dateReceivedHeader.Text = "Received";
			_innerListView.Columns.Add(dateReceivedHeader);
			     
			// Sort based on Date Received desecending
			_innerListView.InitialSortedColumn = 3;

			//Add event handler for changing memos
			_innerListView.SelectedIndexChanged +=new EventHandler(OnSelectedInternalEmailChanged);

			//Set each column's width automatically
			foreach( ColumnHeader header in _innerListView.Columns )
			{
				header.Width = -2;
			}

			//Maximize the window
			base.WindowState = FormWindowState.Maximized;
		}

		/// <summary>
		/// Double-click and Return both come here; with zero or several rows selected nothing is
		/// opened.
		/// </summary>
		protected void OnInternalEmailDocumentOpen( object sender, EventArgs e )
		{
			//Ensure that only 1 internal email is chosen at a time
			if( _innerListView.SelectedItems.Count != 1 )
			{
				return;
			}			
			// The row is cast with "as", so a row of another type would give null here and fail on
			// the next line.
			Ui.Archive.DocumentListViewItem item = _innerListView.SelectedItems[0] as Ui.Archive.DocumentListViewItem;
			OpenDocument(item.Document);
		}

		protected void OnKeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
		{
			// Only Return opens the document; all other keys are left to the list view.
			if( e.KeyCode == Keys.Return )
			{
				this.OnInternalEmailDocumentOpen(this, new EventArgs());
				return;
			}
		}

		/// <summary>
		/// Get the InternalEmailDocumentListViewItem that is selected,
		/// and set the memo box to its memo.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void OnSelectedInternalEmailChanged( object sender, EventArgs e )
		{
			// Clearing the selection fires this handler with no selected items; the memo keeps its
			// last text in that case.
			if( _innerListView.SelectedItems.Count == 0 )
			{
				return;
			}
			// With several rows selected, only the memo of the first selected row is shown.
			OfflineInternalEmailDocumentListViewItem item = _innerListView.SelectedItems[0] as OfflineInternalEmailDocumentListViewItem;
			if( item == null )
			{
				_memoText.Text = string.Empty;
				return;
			}
			_memoText.Text = item.InternalEmail.Memo;
		}

		#endregion

		#region Protected Methods

		// Based on our legacy what you would end up with here is a listing of all the
		// internal emails that had to be sent when the database was taken offline,
		// as well as any internal emails that have been sent while the database is
		// offline.
		private void LoadInternalEmail()
		{

			// set mouse cursor to the wait.
			Cursor.Current = Cursors.WaitCursor;

			//Clear out whatever list they have
			_innerListView.Items.Clear();

			//Read our offline file in for internal mail
			ArrayList arr = Business.InternalEmail.OfflineInternalEmailReader.Instance.Read();
			// Each entry read from the offline file becomes one row; an empty file leaves the list
			// empty.
			foreach( Business.InternalEmail.InternalEmailData item in arr )
			{
				//Take our item
				OfflineInternalEmailDocumentListViewItem doc = new OfflineInternalEmailDocumentListViewItem();

				//Fill in the other parts of the document list view item
				doc.SubItems[0].Text = item.ClientName; // Client Name
				// Sub-items 0 and 1 are the Client and case columns; the document name column is
				// not filled here.
				doc.SubItems[1].Text = item.CaseName; //Case Name

				//Create our document info
				string docName = item.DocumentName;
				// Only the IDs, name and version come from the offline record; the remaining
				// DocumentInfo fields are placeholders (0, -1, empty strings, the current UTC
				// time).
				int caseID = item.CaseID;
				int clientID = item.ClientID;
				int documentID = item.DocumentID;
				int version = item.DocumentVersion;

				//Construct a basic document info object with basically no value preketned
				Business.Doc.IDocumentInfo docInfo =
					new Business.Doc.Impl.DocumentInfo(
					Business.DataDriven.DDMdlCache.Instance.GetModel(Business.DataDriven.KnownDataDrivenEntities.DOCUMENT),
					documentID, 
					0, 
					0,
					docName, 
					clientID, 
					caseID,
					-1,
					DateTime.UtcNow, 
					DateTime.UtcNow,
					-1,
					-1,
					-1,
					string.Empty,
					-1,
					string.Empty,
					version, 
					0, 
					null, true);

				//Set the document of our item
				doc.Document = docInfo;

				//Set the internal email in our
				doc.InternalEmail = new Business.InternalEmail.InternalEmailInfo(docInfo, item.Day, string.Empty, item.Memo);

				//Add the doucment
				_innerListView.Items.Add(doc);
			}

			// set mouse cursor to the default.
			Cursor.Current = Cursors.Default;        
		}


		#endregion

		#region Private Members

		/// <summary>
		/// Construct a dummy client.
		/// 
		/// Used in pre-online mode.  Allows us to add nodes below the client without
		/// having the client actually be present in the dataset.
		/// </summary>
		/// <param name="clientId">Client ID</param>
		/// <param name="clientName">Client Name</param>
		/// <returns>A dummy client.</returns>
		private CMS.Business.Client.IClientInfo ConstructDummyClient( int clientId, string clientName )
		{
			// The client is built on a local model that declares only ID, name, first name and
			// surname, so no server schema is needed.
			Business.Case.OfflineClientDataDrivenModel dummyClientModel = new Business.Case.OfflineClientDataDrivenModel();
			dummyClientModel.AttributeRoles.Add("ID", "ID");
			dummyClientModel.AttributeRoles.Add(CMS.Business.Client.ClientAttributeRoles.SUR_NAME, CMS.Business.Client.ClientAttributeRoles.SUR_NAME);
			dummyClientModel.AttributeRoles.Add(CMS.Business.Client.ClientAttributeRoles.FIRST_NAME, CMS.Business.Client.ClientAttributeRoles.FIRST_NAME);
			dummyClientModel.AttributeRoles.Add("name", "name");
        
			Business.DataDriven.DummyDataDrivenAttributeModel idAttr = new Business.DataDriven.DummyDataDrivenAttributeModel();
			idAttr.Name = "ID";
			dummyClientModel.AttributeModels.Add(idAttr);

			Business.DataDriven.DummyDataDrivenAttributeModel nameAttr = new Business.DataDriven.DummyDataDrivenAttributeModel();
			nameAttr.Name = "name";
			dummyClientModel.AttributeModels.Add(nameAttr);

			Business.DataDriven.DummyDataDrivenAttributeModel surNameAttr = new Business.DataDriven.DummyDataDrivenAttributeModel();
			surNameAttr.Name = CMS.Business.Client.ClientAttributeRoles.SUR_NAME;
			dummyClientModel.AttributeModels.Add(surNameAttr);

			Business.DataDriven.DummyDataDrivenAttributeModel firstNameAttr = new Business.DataDriven.DummyDataDrivenAttributeModel();
			firstNameAttr.Name = CMS.Business.Client.ClientAttributeRoles.FIRST_NAME;
			dummyClientModel.AttributeModels.Add(firstNameAttr);
        
			// The attribute models must be added before this point, because the indexer lookups
			// below rely on those names.
			Business.Client.IClientInfo clientInfo = new Business.Client.ClientInfo(dummyClientModel, true, false);
			clientInfo.ID = clientId;
			clientInfo["name"].Value = clientName;
        
			//
			// Determine the first and last name by finding the last name separated by
			// a space, trying to mimick our old CClient.CreateDummyClient method of doing
			// this.
			//
        
			string firstName = clientName;
			string surName = string.Empty;

			// The name is split at the last space: "Anna Maria Lee" gives first name "Anna Maria"
			// and surname " Lee", keeping the space. A name with no space is taken whole as the
			// first name, with an empty surname.
			int lastSpace = clientName.LastIndexOf(' ');
			if (lastSpace != -1)
			{
				firstName = clientName.Substring(0, lastSpace);
				surName = clientName.Substring(lastSpace);
			}

			clientInfo[CMS.Business.Client.ClientAttributeRoles.FIRST_NAME].Value = firstName;
			clientInfo[CMS.Business.Client.ClientAttributeRoles.SUR_NAME].Value = surName;

			return clientInfo;
		}
		#endregion

		private void closeBtn_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
