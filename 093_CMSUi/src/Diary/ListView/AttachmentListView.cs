/*
 * Shows items attached to diary entries (clients, cases, documents and contacts) as a
 * single-selection icon list, and opens the underlying record when a row is double-clicked. The
 * typed properties and Contains read the object stored in each row's Tag, so a caller must set Tag
 * as well as the item's Info for a row to be seen by them. Pressing Delete removes the selected
 * rows after a Yes/No confirmation. A double-click is passed to the selected
 * AttachmentListViewItem, whose OnDoubleClick picks a client, case, document or contact opener
 * from the runtime type of its Info.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using CMS.Business.Client;
using CMS.Business.Case;
using CMS.Business.Diary;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.Contact;
using CMS.Ui.Diary.Contact;
using CMS.Ui.Util;
using CMS.Ui.Images;
using CMS.Ui.Controls.Archive;
using CMS.Business.DataDriven;
using CMS.Business.Doc.Impl;

namespace CMS.Ui.Diary.ListView
{
	/// <summary>
	/// Summary description for AttachmentListView.
	/// </summary>
	public class AttachmentListView : CMS.Ui.Forms.BaseListView
	{
		public AttachmentListView() 
		{
			this.SmallImageList = CMS.Ui.Images.CMSImageList.Instance.Icons;
			this.View = View.List;

			this.KeyDown += new KeyEventHandler( this.OnAttachmentListKeyDown );
			this.DoubleClick+=new EventHandler(this.OnDoubleClick);
		
			this.MultiSelect = false;
		}


		/// <summary>
		/// Rows whose Tag is null or of another type are skipped, so an empty list or one without
		/// clients yields an empty ArrayList, never null.
		/// </summary>
		public ArrayList Clients
		{
			get
			{
				ArrayList clients = new ArrayList();

				foreach ( ListViewItem item in this.Items )
				{
                    if (item.Tag == null)
                    {
						continue;
					}
					else if ( item.Tag is IClientInfo )
					{
						clients.Add( item.Tag );
					}
				}

				return clients;
			}
		}


		public ArrayList Cases
		{
			get
			{
				ArrayList cases = new ArrayList();

				foreach ( ListViewItem item in this.Items )
				{
                    if (item.Tag == null)
                    {
						continue;
					}
					else if ( item.Tag is CaseInfo )
					{
						cases.Add( item.Tag );
					}
				}

				return cases;
			}
		}


		public ArrayList Documents
		{
			get
			{
				ArrayList documents = new ArrayList();

				foreach ( ListViewItem item in this.Items )
				{
                    if (item.Tag == null)
                    {
						continue;
					}
					else if ( item.Tag is IDocumentInfo )
					{
						documents.Add( item.Tag );
					}
				}

				return documents;
			}
		}


		public ArrayList Contacts
		{
			get
			{
				ArrayList contacts = new ArrayList();

				foreach ( ListViewItem item in this.Items )
				{
                    if (item.Tag == null)
                    {
						continue;
					}
					else if ( item.Tag is IContactInfo )
					{
						contacts.Add( item.Tag );
					}
				}

				return contacts;
			}
		}


	
		/// <summary>
		/// Ignores every key except Delete, and does nothing when no row is selected or the user
		/// answers No.
		/// </summary>
		private void OnAttachmentListKeyDown( object sender, KeyEventArgs e )
		{
			if ( e.KeyCode != Keys.Delete )
			{
				return;
			}

			// The selection is copied first because removing a row changes SelectedItems, which
			// would break the loop below if it enumerated that collection directly.
			ArrayList items = new ArrayList( this.SelectedItems );
			
			if ( items.Count == 0 )
			{
				return;
			}

			if ( MessageBox.Show( "Are you sure you want to delete the selected Attachments?", 
									DomainManager.Instance.Domain,
									MessageBoxButtons.YesNo, 
									MessageBoxIcon.Question) == DialogResult.No) 
			{
				return;
			}

			foreach ( ListViewItem item in items )
			{
				this.Items.Remove( item );
			}
		}


		/// <summary>
		/// Matches by ID against each row's Tag, not by reference, so a different object with the
		/// same ID counts as present; rows without an IInfo Tag are skipped.
		/// </summary>
		public bool Contains( IInfo info )
		{
			foreach ( ListViewItem item in this.Items )
			{
				IInfo infoTag = item.Tag as IInfo;

				if ( infoTag == null )
				{
					continue;
				}

				if ( infoTag.ID == info.ID )
				{
					return true;
				}
			}

			return false;
		}


		/// <summary>
		/// Only the first selected row is used, which is the only one while MultiSelect is off; the
		/// row is expected to be an AttachmentListViewItem.
		/// </summary>
		private void OnDoubleClick(object sender, EventArgs e)
		{
			if(this.SelectedItems.Count == 0)
			{
				return;
			}

			AttachmentListViewItem item = this.SelectedItems[0] as AttachmentListViewItem;
			item.OnDoubleClick();
		}
	}


	/// <summary>
	/// Summary description for AttachmentListViewItem.
	/// </summary>
	public class AttachmentListViewItem : ListViewItem
	{
		IInfo	info	= null;

		/// <summary>
		/// Without a registered client plugin the default client view opens the client; with one,
		/// the plugin supplies the form, which is titled, made an MDI child of the desktop window
		/// and shown, while the status bar and wait cursor cover the load.
		/// </summary>
		public void OnClientDoubleClick(IClientInfo clientInfo)
		{
            //Need to check if we have a plugin registered.
            if (CMS.Ui.Plugin.ClientUiPluginManager.Instance.Plugin == null)
            {
                CMS.Ui.Client.View.ClientUiView.OpenClient(clientInfo);
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                CMS.Ui.Status.CMSStatus.Instance.Text = "Opening Client " + clientInfo.Name + "...";

                Form clientForm;
                clientForm = clientForm = CMS.Ui.Plugin.ClientUiPluginManager.Instance.Plugin.GetClientForm(clientInfo);

                System.Text.StringBuilder clientFormName = new System.Text.StringBuilder();

                // The caption reads the domain, then " - Client Details - ", then the client's
                // string form.
                clientFormName.Append(DomainManager.Instance.Domain);
                clientFormName.Append(" - Client Details - ");
                clientFormName.Append(clientInfo);

                clientForm.Text = clientFormName.ToString();
                clientForm.MdiParent = CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent;
                clientForm.Show();
                clientForm.BringToFront();

                CMS.Ui.Status.CMSStatus.Instance.Text = "Ready.";
                Cursor.Current = Cursors.Default;


            }
		}

        public void OnCaseDoubleClick(CMS.Business.DataDriven.ICaseInfoDescriptor caseDes)
		{
			Cursor.Current = Cursors.WaitCursor;

			OpenCaseArchiveHelper case_Archive = new OpenCaseArchiveHelper();
			case_Archive.Open (caseDes);
			
			Cursor.Current = Cursors.Default;
		}


		public void OnDocumentDoubleClick(IDocumentInfo documentInfo)
		{
			// UserCancelledException ends the open silently with no log or message; any other
			// exception is logged and shown with its full text, and the finally block restores the
			// cursor on every path, including the early return below.
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				
				// OE: Disable double-click opening of document at remote site until we
				// figure out a way to open the document on client's home site.
				if ( ! OeSite.IsAccessibleSite(documentInfo) )
				{
					Archive.ArchiveHelper.ShowCannotOpenDocNotAtMasterMsg (documentInfo.Name, null);

					return;
				}
				
				CMS.Ui.Forms.Doc.DocumentOpenHelper.OpenDocument(documentInfo);
				
				// Reached only when OpenDocument returns without throwing, so failed or cancelled
				// opens are not added to the recently used list.
				CMS.Ui.Forms.Doc.RecentlyUsedManager.Instance.Add (documentInfo);

				Cursor.Current = Cursors.Default;
			}
            catch (CMS.Business.Exceptions.UserCancelledException)
            {                
            }
			catch (Exception ex)
			{
				CMSLogger.Logger.Error ("Opening Documents", ex);

				Cursor.Current = Cursors.Default;
				MessageBox.Show( 	"Failed to Open the document due to " + ex.ToString() + ". Check to ensure that the document is not already in use.", 
									CMS.Business.Domain.DomainManager.Instance.Domain + " - Open Document - Error", 
									MessageBoxButtons.OK, 
									MessageBoxIcon.Error);
			}
            finally
            {
                Cursor.Current = Cursors.Default;
            }
		}

		/// <summary>
		/// Exceptions from opening the contact are logged only; the user sees no message.
		/// </summary>
		public void OnContactDoubleClick(IDataDrivenInfo entityInfo)
		{
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				ContactUiController.Open(entityInfo, false);
			}
			catch(Exception ex)
			{
				CMS.Business.Util.CMSLogger.Logger.Error(ex);
			}

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Two empty subitems give the row three cells (indexes 0 to 2), so the second constructor
		/// can write the date into index 2 while the middle cell stays empty. Info must be non-null
		/// because its setter reads Name.
		/// </summary>
		public AttachmentListViewItem( IInfo info )
		{
			this.SubItems.Add( string.Empty );
			this.SubItems.Add( string.Empty );
			this.Info	= info;
		}


        public AttachmentListViewItem(IInfo info, DiaryEntryInfo diaryEntryInfo)
            : this(info)
        {
            // The entry's start date is converted to local time and formatted with the short date,
            // long time pattern.
            this.SubItems[2].Text = DateTimeUtil.ToLocalDt(diaryEntryInfo.StartDate).ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDateLongTime));
        }


		/// <summary>
		/// Type tests run in this order and the first match wins; an info matching none of them, or
		/// a data-driven info whose ModelId is not the contact model (compared ignoring case), does
		/// nothing.
		/// </summary>
		public void OnDoubleClick()
		{
			if (info is IClientInfo)
			{
				this.OnClientDoubleClick(info as IClientInfo);
			}
			else if (this.info is CaseInfo)
			{
                // The case opens from a descriptor looked up by ID through the case management
                // session, not from the CaseInfo held here.
                ICaseInfoDescriptor caseDes = ((ICaseMgmtSession)CMS.Ui.Util.BusinessAdapter.Instance.Case).GetCaseDescriptorById(this.info.ID);
				this.OnCaseDoubleClick(caseDes);
			}
			else if (info is IDocumentInfo)
			{
				this.OnDocumentDoubleClick(info as IDocumentInfo);
			}			
			else if(info is IDataDrivenInfo && string.Compare(info.ModelId, KnownDataDrivenEntities.CONTACT, true) == 0)
			{
				this.OnContactDoubleClick(info as IDataDrivenInfo);
			}
		}

        public IInfo Info
        {
            get
            {
                return this.info;
            }
            set
            {
			    this.info = value;
			    this.Text = value.Name;
			
			    // Only clients, CaseInfo, documents and IContactInfo get an icon here; any other
			    // type keeps the ImageIndex the item already had.
			    if ( value is IClientInfo)
			    {
				    this.ImageIndex = CMSImageList.Instance.Client;
			    }
			    else if (value is CaseInfo )
			    {
				    this.ImageIndex = CMSImageList.Instance.Case;
			    }
			    else if ( value is IDocumentInfo)
			    {
				    this.ImageIndex = CMS.Ui.Doc.Images.DocumentImageUtil.GetImageIndex(value as IDocumentInfo);
			    }
			    else if ( value is IContactInfo )
			    {
				    this.ImageIndex = CMSImageList.Instance.Contact;
			    }
		    }
        }
    }
}
