/*
 * Menu commands that ask the user for one search criterion (name, tag, owner, status, create date,
 * modify date, or owner and day range), collect the matching documents and open them in a viewer
 * window. Each command is built with either a client or a case descriptor, which scopes the
 * search: a case takes precedence, a client widens it, and a null descriptor runs the search
 * across whatever the session or business adapter returns. Each OnClick shows its dialog, stops on
 * Cancel, gathers documents under a wait cursor, then hands the list to the shared ShowDocuments.
 * Authorization failures show a no-access box, and other errors are logged and, in the click
 * handlers, also reported in a message box.
 */
using System;
using System.Windows.Forms;
using CMS.Business;
using CMS.Business.Archive;
using CMS.Business.Doc;
using CMS.Business.Doc.Audit;
using CMS.Business.Util;
using CMS.Business.Exceptions;
using CMS.Business.User;
using CMS.Ui.MenuCommands;
using CMS.Ui.Util;
using System.Collections.Generic;
using CMS.Security.Ui.Forms;
using CMS.Business.Domain;
using CMS.Business.Case;
using CMS.Business.Search;
using CMS.Business.DataDriven;

namespace CMS.Ui.Archive.MenuCommands
{
	/// <summary>
	/// Shared base for the find commands, holding the search scope and the logic that turns a
	/// result list into a viewer window or a "nothing found" message.
	/// </summary>
	public class FindMenuCommandBase : CMSMenuCommand
	{
		/// <summary>
		/// Falls back to the menu Text. Values assigned through the setter are discarded, and
		/// subclasses override the getter with a fixed, longer label.
		/// </summary>
		public virtual string DisplayName
		{
			get
			{
				return this.Text;
			}
			set
			{
			}
		}

		/// <summary>
		/// Each constructor sets only one of these two descriptors and leaves the other null, so
		/// subclasses test caseInfoDes first and then clientInfoDes to decide how narrow the search
		/// is.
		/// </summary>
		protected IClientInfoDescriptor clientInfoDes = null;
        protected ICaseInfoDescriptor caseInfoDes = null;

		public FindMenuCommandBase( IClientInfoDescriptor clientInfoDes )
		{
			this.clientInfoDes = clientInfoDes;
		}

        public FindMenuCommandBase(ICaseInfoDescriptor caseInfoDes)
        {
            this.caseInfoDes = caseInfoDes;
        }

		/// <summary>
		/// Shared end point of every command. An empty list only shows an information box, and a
		/// non-empty one opens a maximized MDI child viewer whose title embeds displayText, so
		/// callers pass a human-readable description of the criterion.
		/// </summary>
		public void ShowDocuments( List<IDocumentInfo> documents, string displayText )
		{
			// Empty results never open a viewer, and this also covers the empty list returned when
			// the owner-by-day lookup fails and logs its error.
			if (documents.Count == 0)
			{
				MessageBox.Show("No documents were found matching '" + displayText + "'.",DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information );
				return;
			}

			try
			{
				Cursor.Current = Cursors.WaitCursor;
				FindDocumentViewer viewer = new FindDocumentViewer();
				viewer.Text = DomainManager.Instance.Domain+" - Documents matching '" + displayText + "'.";
				viewer.Documents = documents;
				// Parenting to the desktop MDI form makes the viewer a child window of the main
				// desktop rather than a free-standing form.
				viewer.MdiParent = CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent;
				viewer.StartPosition = FormStartPosition.CenterParent;
				viewer.BringToFront();
				viewer.WindowState = FormWindowState.Maximized;
				viewer.Show();
				// The cursor is reset only on the success path here. Every caller also resets it
				// in its own finally block, so an exception thrown here does not leave the wait
				// cursor showing.
				Cursor.Current = Cursors.Default;

			}
			catch( NotAuthorizedException )
			{
				// Authorization failures get a dedicated dialog. Any other failure while opening
				// the viewer is only logged, with no message to the user.
				MessageHelper.ShowNoAccessBox();
			}
			catch( Exception error )
			{

				CMSLogger.Logger.Error( "Error opening FindDocumentViewer", error );			
			}
		}

	}

	/// <summary>
	/// Searches by document name, either by filtering scoped document lists in memory or by asking
	/// the master session for a wildcard match.
	/// </summary>
	public class FindDocumentsByName : FindMenuCommandBase
	{
		public override string DisplayName
		{
			get
			{
				return "Find Documents by Name...";
			}
		}

		public FindDocumentsByName( IClientInfoDescriptor clientInfo )
			: base( clientInfo )
		{
			this.Text = "Find by Name...";

		}

        public FindDocumentsByName(ICaseInfoDescriptor caseInfo)
            : base(caseInfo)
        {
            this.Text = "Find by Name...";
        }

		/// <summary>
		/// The dialog is shown before the try block, so a Cancel returns without touching the
		/// cursor.
		/// </summary>
		protected override void OnClick( EventArgs e )
		{
			FindDocumentByNameDialog dialog = new FindDocumentByNameDialog();

			DialogResult result = dialog.ShowDialog();

			if( result == DialogResult.Cancel )
			{
				return;
			}

			try
			{
				Cursor.Current = Cursors.WaitCursor;

				List<IDocumentInfo> documents = null;
                List<IDDInfoDescriptor> infos = new List<IDDInfoDescriptor>();
                // Builds the list of containers to search. A case means that case alone. A client
                // means the client itself plus every case returned for its ID, so a client with
                // two cases yields three containers.
                if (caseInfoDes != null)
                {
                    infos.Add(caseInfoDes);
                }
                else if (clientInfoDes != null)
                {
                    infos.Add(clientInfoDes);
                    foreach (ICaseInfoDescriptor caseInfoDescriptor in BusinessAdapter.Instance.Case.GetCaseDescriptorsByClientID(clientInfoDes.ID))
                    {
                        infos.Add(caseInfoDescriptor);
                    }
                }

                documents = new List<IDocumentInfo>();
                // With no descriptor the list stays empty and the search falls through to the
                // global master-session query below.
                if (infos.Count > 0)
                {
                    foreach (IDDInfoDescriptor iddInfo in infos) 
                    {
                        List<IDocumentInfo> allDocuments = BusinessAdapter.Instance.Document.GetDocuments(iddInfo);
                        // The criteria object is rebuilt for each container but always uses the
                        // same typed name. Matching goes through SearchCriteria.Matches on each
                        // document name, so the matching rules are those of that class.
                        SearchCriteria searchCriteria = new SearchCriteria( dialog.DocumentName );
                        foreach( IDocumentInfo document in allDocuments)
                        {
                            // Results from several containers are appended to one list in the
                            // order the containers were added.
                            if(searchCriteria.Matches( document.Name ) )
                            {
                                documents.Add( document );
                            }
                        }
                    }
                }
                else
                {
                    // The typed name is wrapped in percent signs to form a contains-style pattern
                    // for the session query. The string.Format call passes the name through
                    // unchanged.
                    documents = DocumentMgmtSessionSingleton.MasterSession.GetDocuments("%" + string.Format("{0}", dialog.DocumentName) + "%");
                }

			
				// The criterion is shown in square brackets here, while the other commands use
				// quotes or plain phrases.
				ShowDocuments( documents, "Documents matching [" + dialog.DocumentName + "]" );
			}
			catch( NotAuthorizedException )
			{
				MessageHelper.ShowNoAccessBox();
			}
			catch( Exception ex )
			{
				MessageBox.Show("An error occurred while searching",DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				CMSLogger.Logger.Error( ex );
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
	}

	/// <summary>
	/// Searches the tag field through the search service, then loads the hit documents and
	/// optionally narrows them to the current case or client.
	/// </summary>
	public class FindDocumentsByTag : FindMenuCommandBase
	{
		public override string DisplayName
		{
			get
			{
				return "Find Documents by Tag...";
			}
		}
		
		public FindDocumentsByTag( IClientInfoDescriptor clientInfo ) : base(clientInfo)
		{
			this.Text = "Find by Tag...";

		}

        public FindDocumentsByTag(ICaseInfoDescriptor caseInfo) : base(caseInfo)
        {
            this.Text = "Find by Tag...";
        }

		protected override void OnClick( EventArgs e )
		{
			// Reuses the name dialog, and setting FindByTag switches it to tag mode. The typed
			// text is still read back through DocumentName.
			FindDocumentByNameDialog dialog = new FindDocumentByNameDialog();
			dialog.FindByTag = true;

			DialogResult result = dialog.ShowDialog();

			if( result == DialogResult.Cancel )
			{
				return;
			}

			try
			{
				Cursor.Current = Cursors.WaitCursor;

                // Starts at -1 and takes the case ID, or else the client ID. It is later used to
                // keep only documents whose InfoID matches.
                int infoID = -1;
                if (caseInfoDes != null)
                {
                    infoID = caseInfoDes.ID;                 
                }
                else if (clientInfoDes != null)
                {
                    infoID = clientInfoDes.ID;
                }

                
                // Limits the search to the document info type and to the tag field alone.
                List<SearchType> searchTypes = new List<SearchType>() { new SearchType( DefaultInfoTypes.Instance.DocumentType ) };
                List<string> searchFields = new List<string>() { DocumentSearchFields.TAG_FIELD };

                SearchTextParser searchTextParser = new SearchTextParser();
                // ALL_WORDS is passed to the parser, so the query text is built to require every
                // word typed into the tag box.
                searchTextParser.Add(DocumentSearchFields.TAG_FIELD, dialog.DocumentName, SearchFieldsAppendType.ALL_WORDS);

                SearchDetails sd = new SearchDetails(searchTextParser.Text, searchTypes, searchFields);
                // The logged-on user's ID goes with the request, so the search service receives it
                // alongside the query.
                sd.UserId = Authentication.Instance.LoggedOnUser.ID;

                ISearchPagedResult results = SearchMgmtSessionSingleton.Session.Search(sd, false);

                List<int> docInfoIDs = new List<int>();
                // GetResults is given the paged result by reference and true, and its output is
                // walked once to collect document IDs.
                foreach (ISearchResult result2 in SearchPagedResultUtil.GetResults(ref results, true))
                {
                    // Hits whose descriptor is not a document descriptor are skipped, so only
                    // document IDs are passed on to the loader.
                    if (!(result2.InfoDes is IDocumentInfoDescriptor))
                    {
                        continue;
                    }

                    // Several hits can point to the same document. The Contains check keeps each
                    // ID once, so the load below fetches each document a single time.
                    if (docInfoIDs.Contains(result2.InfoDes.ID))
                    {
                        continue;
                    }

                    docInfoIDs.Add(result2.InfoDes.ID);
                }

                List<IDocumentInfo> documents = new List<IDocumentInfo>();
                // All hit IDs are loaded in one master-session call and then filtered on the
                // client side.
                List<IDocumentInfo> tempDocs = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(docInfoIDs);
                foreach (IDocumentInfo documentInfo in tempDocs)
                {
                    // The container filter is skipped only when infoID equals InfoBase.INVALID_ID.
                    // Otherwise a document whose InfoID differs from the case or client ID is
                    // dropped.
                    if (InfoBase.INVALID_ID != infoID && documentInfo.InfoID != infoID)
                    {
                        continue;
                    }
                    documents.Add(documentInfo);
                }

				ShowDocuments( documents,
					string.Format( "Documents matching '{0}'", dialog.DocumentName ) );
			}
			catch( NotAuthorizedException )
			{
				MessageHelper.ShowNoAccessBox();
			}
			catch( Exception ex )
			{
				CMSLogger.Logger.Error( ex );
				MessageBox.Show("Failed to preform this action due to an unexpected error.",DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

		}
	}

	/// <summary>
	/// Finds documents owned by the users picked in a user selection dialog, scoped to a case when
	/// one is set.
	/// </summary>
	public class FindDocumentsByUser : FindMenuCommandBase
	{
		public override string DisplayName
		{
			get
			{
				return "Find Documents by Owner...";
			}
		}

		public FindDocumentsByUser( IClientInfoDescriptor clientInfo )
			: base( clientInfo )
		{
			this.Text = "Find by Owner...";

		}

        public FindDocumentsByUser(ICaseInfoDescriptor caseInfo) : base(caseInfo)
        {
            this.Text = "Find by Owner...";
        }

		protected override void OnClick( EventArgs e )
		{
		    // Unlike the other commands, the dialog is shown inside the try block, so Cancel and
		    // an empty selection both return through the finally that resets the cursor.
		    try
		    {
		        Cursor.Current = Cursors.WaitCursor;

		        ClientComboDialog dialog = new ClientComboDialog();
		        dialog.StartPosition = FormStartPosition.CenterParent;
		        dialog.AcceptText =
		          "&Find";
		        dialog.Title =
		          " - Find Documents Checked out by User";
		        DialogResult result = dialog.ShowDialog();

		        if (result == DialogResult.Cancel)
		        {
		            return;
		        }

		        System.Collections.ArrayList users = dialog.SelectedUsers;

		        // Finishing the dialog with no user selected ends silently, without a message.
		        if (users.Count == 0)
		        {
		            return;
		        }

		        List<IDocumentInfo> documentList = new List<IDocumentInfo>();
		        // Only a case narrows this search. With a client or no descriptor, the else branch
		        // collects every document of each selected user without filtering by client.
		        if (caseInfoDes != null)
		        {
		            List<IDocumentInfo> caseDocuments =
		              BusinessAdapter.Instance.Document.GetDocuments(caseInfoDes);

		            foreach (IDocumentInfo document in caseDocuments)
		            {
		                // Each SelectedUsers entry is cast to IUserInfo. A document is kept when
		                // its Owner equals any selected user's ID.
		                foreach (IUserInfo user in dialog.SelectedUsers)
		                {
		                    if (document.Owner == user.ID)
		                    {
		                        documentList.Add(document);
		                        // Stops checking further users once one matches, so a document is
		                        // added at most once even if the selection repeats a user.
		                        break;
		                    }
		                }
		            }
		        }
		        else
		        {
		            // One call per selected user, appended in selection order. A document returned
		            // for two selected users would appear twice.
		            foreach (IUserInfo user in dialog.SelectedUsers)
		            {
		                documentList.AddRange(BusinessAdapter.Instance.Document.GetDocumentsByUser(user.ID));
		            }
		        }

		        // The viewer title only says "Owner" and does not name the selected users.
		        ShowDocuments(documentList, "Owner");
		    }
		    catch( NotAuthorizedException )
			{
				MessageHelper.ShowNoAccessBox();
			}
			catch( Exception ex )
			{
				CMSLogger.Logger.Error( ex );
				MessageBox.Show("An unexpected error occurred retrieving documents",DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
	}

	/// <summary>
	/// Finds documents with the single status chosen in a status selection form, filtering a case's
	/// documents in memory or asking the adapter for all documents with that status.
	/// </summary>
	public class FindDocumentsByStatus : FindMenuCommandBase
	{
		public override string DisplayName
		{
			get
			{
				return "Find Documents by Status...";
			}
		}

		public FindDocumentsByStatus( IClientInfoDescriptor clientInfo )
			: base( clientInfo )
		{
			this.Text = "Find by Status...";

		}

        public FindDocumentsByStatus( ICaseInfoDescriptor caseInfo)
            : base(caseInfo)
        {
            this.Text = "Find by Status...";
        }

		protected override void OnClick( EventArgs e )
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				Ui.Archive.Util.DocumentStatusSelectionForm dialog = 
					new Ui.Archive.Util.DocumentStatusSelectionForm();

				dialog.StartPosition = FormStartPosition.CenterParent;
				// -1 is preset as a sentinel. If Status is still -1 after OK, no status was chosen
				// and the search is refused with a warning.
				dialog.Status = -1;
				DialogResult result = dialog.ShowDialog();

				if (result == DialogResult.Cancel)
				{
					return;
				}

				if( dialog.Status == -1 )
				{
					MessageBox.Show("A search cannot be performed as no document status was selected.",DomainManager.Instance.Domain,MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				Cursor.Current = Cursors.WaitCursor;

				List<IDocumentInfo> documents = null;
                // With a case, every document of the case is loaded and compared by exact status
                // value. Otherwise GetDocumentsByStatus returns the matches directly and the
                // client descriptor is not used.
                if (caseInfoDes != null)
                {
                    List<IDocumentInfo> allDocuments = BusinessAdapter.Instance.Document.GetDocuments( caseInfoDes );

                    documents = new List<IDocumentInfo>();

                    foreach (IDocumentInfo document in allDocuments)
                    {
                        if (document.Status == dialog.Status)
                        {
                            documents.Add(document);
                        }
                    }
                }
                else
                {
			  documents = BusinessAdapter.Instance.Document.GetDocumentsByStatus( dialog.Status );
                }

				string status = string.Empty;
				// Turns the numeric status into its display name from the UI cache. An unknown
				// status leaves an empty name, giving a title of just "Status of ".
				System.Collections.Generic.Dictionary<int,string> statusList = Doc.DocumentStatusesUiCache.Instance.Statuses;
				if( statusList.ContainsKey( dialog.Status ) )
				{
					status = statusList[dialog.Status];
				}

				ShowDocuments( documents, "Status of " + status );
			}
			catch( NotAuthorizedException )
			{
				MessageHelper.ShowNoAccessBox();
			}
			catch( Exception ex )
			{
				CMSLogger.Logger.Error( ex );
				MessageBox.Show("Failed to preform this action due to an unexpected error.",DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
	}

	/// <summary>
	/// Finds documents whose creation date falls inside the range picked in the date dialog.
	/// </summary>
	public class FindDocumentsByCreateDate : FindMenuCommandBase
	{
		public override string DisplayName
		{
			get
			{
				return "Find Documents by Create Date...";
			}
		}

		public FindDocumentsByCreateDate( IClientInfoDescriptor clientInfo )
			: base( clientInfo )
		{
            this.Text = "Find by Create Date...";
		}

        public FindDocumentsByCreateDate(ICaseInfoDescriptor caseInfo)
            : base(caseInfo)
        {
            this.Text = "Find by Create Date...";
        }

		/// <summary>
		/// The dialog supplies From and To, and both bounds are inclusive in the case filter below.
		/// </summary>
		protected override void OnClick( EventArgs e )
		{
			FindDocumentByDateDialog dialog = new FindDocumentByDateDialog();

			DialogResult result = dialog.ShowDialog();

			if( result == DialogResult.Cancel )
			{
				return;
			}

			try
			{
				Cursor.Current = Cursors.WaitCursor;

                List<IDocumentInfo> documents = null;

                if (caseInfoDes != null)
                {
                    List<IDocumentInfo> allDocuments = BusinessAdapter.Instance.Document.GetDocuments(caseInfoDes);

                    documents = new List<IDocumentInfo>();

                    foreach (IDocumentInfo document in allDocuments)
                    {
                        // Only the date part of Created is compared, by ticks, against the raw
                        // From and To values. A document created in the afternoon of the To day
                        // therefore matches when To is that day's midnight, because its date
                        // truncates to that same midnight.
                        if (document.Created.Date.Ticks >= dialog.From.Ticks &&
                            document.Created.Date.Ticks <= dialog.To.Ticks)
                        {
                            documents.Add(document);
                        }
                    }
                }
                else
                {

                    // Without a case, the range goes to the adapter with DocumentTime.CREATED, and
                    // the client descriptor is not applied.
                    documents =
                      BusinessAdapter.Instance.Document.GetDocuments(
                        dialog.From, dialog.To, DocumentTime.CREATED);
                }
			    // Both bounds are formatted with the application's short date-time pattern for the
			    // viewer title.
			    ShowDocuments( documents,
			    	"Created between " + dialog.From.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDateTimePattern)) + " and " + dialog.To.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDateTimePattern)));
				
			}
			catch( NotAuthorizedException )
			{
				MessageHelper.ShowNoAccessBox();
			}
			catch( Exception ex )
			{
				CMSLogger.Logger.Error( ex );
				MessageBox.Show("Failed to preform this action due to an unexpected error.",DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
	}

	/// <summary>
	/// Same flow as the create-date search, but driven by each document's Modified value.
	/// </summary>
	public class FindDocumentsByModifyDate : FindMenuCommandBase
	{
		public override string DisplayName
		{
			get
			{
				return "Find Documents by Modify Date...";
			}
		}

		public FindDocumentsByModifyDate( IClientInfoDescriptor clientInfo )
			: base( clientInfo )
		{
            this.Text = "Find by Modify Date...";
		}

        public FindDocumentsByModifyDate(ICaseInfoDescriptor caseInfo)
            : base(caseInfo)
        {
            this.Text = "Find by Modify Date...";
        }

		protected override void OnClick( EventArgs e )
		{
			FindDocumentByDateDialog dialog = new FindDocumentByDateDialog();

			DialogResult result = dialog.ShowDialog();

			if( result == DialogResult.Cancel )
			{
				return;
			}

			try
			{
				Cursor.Current = Cursors.WaitCursor;

                List<IDocumentInfo> documents = null;

                if (caseInfoDes != null)
                {
                    List<IDocumentInfo> allDocuments = BusinessAdapter.Instance.Document.GetDocuments(caseInfoDes);

                    documents = new List<IDocumentInfo>();

                    foreach (IDocumentInfo document in allDocuments)
                    {
                        // As in the create-date search, the modification time is truncated to its
                        // date before the inclusive tick comparison with From and To.
                        if (document.Modified.Date.Ticks >= dialog.From.Ticks &&
                            document.Modified.Date.Ticks <= dialog.To.Ticks)
                        {
                            documents.Add(document);
                        }
                    }
                }
                else
                {
                    // DocumentTime.MODIFIED selects the modification time for the adapter's range
                    // query in the non-case path.
                    documents =
                      BusinessAdapter.Instance.Document.GetDocuments(
                        dialog.From, dialog.To, DocumentTime.MODIFIED);
                }
			    ShowDocuments( documents,
			    	"Modified between " + dialog.From.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDateTimePattern)) + " and " + dialog.To.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDateTimePattern)));
				
			}
			catch( NotAuthorizedException )
			{
				MessageHelper.ShowNoAccessBox();
			}
			catch( Exception ex )
			{
				CMSLogger.Logger.Error( ex );
				MessageBox.Show("Failed to preform this action due to an unexpected error.",DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
	}

	/// <summary>
	/// Finds documents that a chosen user touched within a date range, working from that user's
	/// document audit history rather than from document fields.
	/// </summary>
	public class FindDocumentsByUserAndDay : FindMenuCommandBase
	{
		public override string DisplayName
		{
			get
			{
				return "Find Documents by Owner by Day...";
			}
		}

		public FindDocumentsByUserAndDay( IClientInfoDescriptor clientInfo )
			: base( clientInfo )
		{
			this.Text = "Find for Owner by Day...";
		}

        public FindDocumentsByUserAndDay(ICaseInfoDescriptor caseInfo)
            : base(caseInfo)
        {
            this.Text = "Find for Owner by Day...";
        }

		protected override void OnClick( EventArgs e )
		{
			FindDocumentsByUserAndDayDialog dialog = new FindDocumentsByUserAndDayDialog();

			DialogResult result = dialog.ShowDialog();

			if( result == DialogResult.Cancel )
			{
				return;
			}
			// The dialog values are copied before the try block. A null User would only fail later
			// inside the try, where it is logged and reported.
			IUserInfo userInfo = dialog.User;
			DateTime endDate = dialog.To;
			DateTime startDate = dialog.From;

			try
			{
				Cursor.Current = Cursors.WaitCursor;

                IDDInfoDescriptor iddInfo = null;
                // A case takes precedence over a client. Only the chosen container's ID is passed
                // on, and with neither the unscoped overload is used.
                if (caseInfoDes != null)
                {
                    iddInfo = caseInfoDes;
                }
                else
                {
                    if (clientInfoDes != null)
                    {
                        iddInfo = clientInfoDes;
                    }
                }

                List<IDocumentInfo> documentList = null;
                if (iddInfo != null)
                {
                    documentList = FindDocumentsByUserByDay(userInfo, startDate, endDate, iddInfo.ID);
                }
                else
                {
                    documentList = FindDocumentsByUserByDay(userInfo, startDate, endDate);
                }
				
				// The viewer title and the empty-result message use the user's name as the
				// criterion text.
				ShowDocuments( documentList, userInfo.Name );
			}
			catch( NotAuthorizedException )
			{
				MessageHelper.ShowNoAccessBox();
			}
			catch( Exception ex )
			{
				CMSLogger.Logger.Error( ex );
				MessageBox.Show("Failed to preform this action due to an unexpected error.",DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
        /// <summary>
        /// Scoped variant that keeps only documents whose InfoID equals the given case or client
        /// ID. It uses the same deletion and de-duplication rules as the unscoped overload below.
        /// </summary>
        private List<IDocumentInfo> FindDocumentsByUserByDay(IUserInfo userInfo, DateTime from, DateTime to, int infoID)
        {
            try
            {
                // Audit entries for the user and range drive everything that follows, so documents
                // the user never acted on in the range are never returned.
                List<IDocumentAuditInfo> auditInfos = BusinessAdapter.Instance.DocumentAudit.GetDocumentHistory(userInfo, from, to);
                List<int> deletedDocumentIds = new List<int>();
                // First pass: any document with a DELETED entry in the range is marked, so that
                // all of its entries are dropped next. For example, entries edit(5), edit(5),
                // edit(7), deleted(7) give the deleted set {7} and leave edit(5), edit(5).
                foreach (IDocumentAuditInfo audit in auditInfos)
                {
                    if (audit.Action.Equals(DocumentHistoryInfo.Operations.DELETED))
                    {
                        deletedDocumentIds.Add(audit.DocumentId);
                    }
                }
                List<IDocumentAuditInfo> finalAudits = new List<IDocumentAuditInfo>();
                foreach (IDocumentAuditInfo audit in auditInfos)
                {
                    if (!deletedDocumentIds.Contains(audit.DocumentId))
                    {
                        finalAudits.Add(audit);
                    }
                }

                List<IDocumentInfo> documentInfos = new List<IDocumentInfo>();
                List<int> usedIds = new List<int>();
                foreach (IDocumentAuditInfo audit in finalAudits)
                {
                    // Each document ID is fetched once per match. The ID is recorded only after
                    // the InfoID check passes, so a document from another container is fetched
                    // again each time it appears.
                    if (!usedIds.Contains(audit.DocumentId))
                    {
                        IDocumentInfo info = BusinessAdapter.Instance.Document.GetDocument(audit.DocumentId);
                        if (info.InfoID == infoID)
                        {
                            usedIds.Add(audit.DocumentId);
                            documentInfos.Add(info);
                        }
                    }
                }

                return documentInfos;
            }
            catch (Exception e)
            {
                // Any failure, including from GetDocument, is logged and becomes an empty list,
                // which ShowDocuments reports as no documents found.
                CMSLogger.Logger.Error(e);
                return new List<IDocumentInfo>(0);
            }
        }
		/// <summary>
		/// Unscoped variant: it applies the same deleted-document exclusion, then returns each
		/// remaining document once, in first-seen audit order.
		/// </summary>
		private List<IDocumentInfo> FindDocumentsByUserByDay( IUserInfo userInfo, DateTime from, DateTime to)
		{
			try
			{
				List<IDocumentInfo> documentInfos = new List<IDocumentInfo>();
				List<IDocumentAuditInfo> auditInfos = BusinessAdapter.Instance.DocumentAudit.GetDocumentHistory( userInfo, from, to);
                
				List<int> deletedDocumentIds = new List<int>();
				foreach( IDocumentAuditInfo audit in auditInfos )
				{
					if( audit.Action.Equals( DocumentHistoryInfo.Operations.DELETED ) )
					{
						deletedDocumentIds.Add( audit.DocumentId );
					}
				}

				List<IDocumentAuditInfo> finalAudits = new List<IDocumentAuditInfo>();
				foreach( IDocumentAuditInfo audit in auditInfos )
				{
					if( !deletedDocumentIds.Contains( audit.DocumentId ) )
					{
						finalAudits.Add( audit );
					}
				}

				// Continuing the example, edit(5), edit(5) result in one fetch and one entry for
				// document 5.
				List<int> usedIds = new List<int>();
				foreach( IDocumentAuditInfo audit in finalAudits )
				{
					if( !usedIds.Contains( audit.DocumentId ) )
					{
						usedIds.Add( audit.DocumentId);
						documentInfos.Add( BusinessAdapter.Instance.Document.GetDocument( audit.DocumentId ) );
					}
				}

				return documentInfos;

			}
			catch( Exception e )
			{
				CMSLogger.Logger.Error( e );
				return new List<IDocumentInfo>(0);
			}
			
		}

	}
}
