/*
 * Defines the rows of the document explorer tree list: a base node that carries a business info
 * object, a loaded flag and a pre-expand event, plus folder and document nodes. Folder nodes show
 * the folder name and get their context commands from the menu command factory. Document nodes
 * fill one subitem per list column from the document's data-driven attributes, with special
 * formatting for owner, size, status, dates, booleans and masked values. A document node's context
 * menu combines commands for every selected document with a submenu of the nearest enclosing
 * folder's commands. Folder and document nodes compare and hash by the ID of the folder or
 * document they wrap.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Client;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Desktop;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Doc.Images;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.User;
using CMS.Ui.Util;

namespace CMS.Ui.Archive.Beta
{
	public class ExplorerTreeListNode : CMS.Ui.Forms.TreeListViewItem
	{
		/// <summary>
		/// The owning view; subclasses use its descriptor when building menu commands.
		/// </summary>
		protected DocumentExplorerTreeListView _treeListView = null;
		public ExplorerTreeListNode(DocumentExplorerTreeListView treeListView)
		{
			_treeListView = treeListView;
		}

		/// <summary>
		/// The attribute targets the event's backing field, so subscribers are left out when the
		/// node is serialized.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler OnExpanding;

		#region properties
		private CMS.Business.Util.IInfo info = null;

		public CMS.Business.Util.IInfo Info
		{
			get { return info; }
			set { info = value; }
		}
		private bool _loaded = false;

		public bool Loaded
		{
			get { return _loaded; }
			set { _loaded = value; }
		}
		#endregion

		public override void Expand()
		{
			// Handlers run before the base expansion, so children they add are present when the
			// node opens.
			if (OnExpanding != null)
				OnExpanding(this, new EventArgs());
			base.Expand();
		}

		public virtual List<ExplorerMenuCommand> MenuCommands
		{
			get
			{
				// A new empty list on each call; subclasses override this to supply real commands.
				return new List<ExplorerMenuCommand>();
			}
		}
	}
	public abstract class DocumentParentTreeListNode : ExplorerTreeListNode
	{
		public DocumentParentTreeListNode(DocumentExplorerTreeListView treeListView) : base(treeListView) { }
	}

	public class FolderTreeListNode : DocumentParentTreeListNode
	{
		#region ctors
		public FolderTreeListNode(DocumentExplorerTreeListView treeListView)
			: base(treeListView) 
		{
			// A single subitem at index 0 holds the folder name.
			this.SubItems.Add(new CMS.Ui.Forms.TreeListViewSubItem(0));
			this.ImageIndex = CMSImageList.Instance.Folder;
			this.IsMultiSelectable = false;
		}
		#endregion
		
		#region Menu Commands
		public override List<ExplorerMenuCommand> MenuCommands
		{
			get
			{
				// Wraps the view's descriptor and this folder in a new InfoFolder each call and
				// asks the factory for its commands.
				return CMS.Ui.Archive.Beta.MenuCommands.DocumentMenuCommandFactory.Instance.GetMenuCommands(new CMS.Ui.Doc.Folder.InfoFolder(_treeListView.InfoDescriptor, Folder));
			}
		}
		#endregion

		public CMS.Business.Doc.Folder.IFolderInfo Folder
		{
			get
			{
				return (Info as CMS.Business.Doc.Folder.IFolderInfo);
			}
			set
			{
				Info = value;
				// The first subitem is updated only when it exists.
				this.Text = Folder.Name;
				if (this.SubItems.Count < 1)
					return;
				this.SubItems[0].Text = value.Name;
			}
		}

		/// <summary>
		/// Equal only to another folder node wrapping a folder with the same ID; a node without a
		/// folder equals nothing, not even itself.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!(obj is FolderTreeListNode) )
			{
				return false;
			}
			FolderTreeListNode node = obj as FolderTreeListNode;
			if (node.Folder == null || this.Folder == null)
			{
				return false;
			}
			if (node.Folder.ID == this.Folder.ID)
			{
				return true;
			}
			return false;
		}
		public override int GetHashCode()
		{
			// Uses the folder ID, which matches the ID test in Equals.
			return this.Folder.ID;
		}
		public override string ToString()
		{
			// A folder with ID 42 named "Contracts" gives "42/Contracts".
			System.Text.StringBuilder builder = new System.Text.StringBuilder(this.Folder.ID.ToString());
			builder.Append("/");
			builder.Append(this.Folder.Name);
			return builder.ToString();
		}
	}
	public class DocumentTreeListNode : DocumentParentTreeListNode, IDropTarget
	{
		#region Folder Menu Command
		/// <summary>
		/// Submenu entry labelled with a folder node's text. Its context-state setter ignores the
		/// value, and OnPopupStart refreshes the label so a renamed folder shows its current text.
		/// </summary>
		public class FolderOptionsMenuCommand : ExplorerMenuCommand
		{
			private FolderTreeListNode folderNode = null;
			public FolderOptionsMenuCommand(FolderTreeListNode folderNode)
			{
				this.folderNode = folderNode;
				this.Text = folderNode.Text;
				this.ImageIndex = CMSImageList.Instance.Folder;
			}
			public override ExplorerContextState ContextMenuCommandState
			{
				set
				{
					// do nothing
				}
			}
			public override void OnPopupStart()
			{
				base.OnPopupStart();
				this.Text = folderNode.Text;
			}

		}
		#endregion
		#region properties
		/// <summary>
		/// Stays EmptyUser until a document is assigned.
		/// </summary>
		protected CMS.Business.User.IUserInfo currentOwnerInfo = CMS.Business.User.UserInfo.EmptyUser;

		public CMS.Business.User.IUserInfo CurrentOwner
		{
			get { return currentOwnerInfo; }
		}

		/// <summary>
		/// Setting a document stores it, picks an icon from its name (a shortcut icon for
		/// shortcuts) and resolves its owner. Then, for each column whose Tag holds an attribute
		/// role, it writes the formatted attribute value into the subitem at that column's index.
		/// Columns with no role, or with no matching attribute, keep their previous text.
		/// </summary>
		public virtual CMS.Business.Doc.IDocumentInfo Document
		{
			get
			{
				return Info as CMS.Business.Doc.IDocumentInfo;
			}
			set
			{
				Info = value;
				if (this.Document is CMS.Business.Doc.IDocumentShortcutInfo)
				{
					this.ImageIndex = DocumentImageUtil.GetShortcutImageIndex(value.Name);
				}
				else
				{
					this.ImageIndex =  DocumentImageUtil.GetImageIndex(this.Document.Name);
				}

				// May show a message box when the owner ID cannot be resolved.
				this.currentOwnerInfo = GetDocumentOwner(this.Document.Owner);
				foreach (DotNetLib.Windows.Forms.ContainerListViewColumnHeader header in treeListView.Columns)
				{
					string attributeRole = (header.Tag as string);
					if (string.IsNullOrEmpty(attributeRole))
						continue;
					CMS.Business.DataDriven.IDataDrivenAttribute attribute = CMS.Business.DataDriven.EntityUtil.GetAttribute(attributeRole, value);
					if (attribute != null)
					{
						this.SubItems[header.Index].Text = ValueText(attribute);
					}
				}
			}
		}

		protected DocumentExplorerTreeListView treeListView = null;
		#endregion

		#region ctors
		public DocumentTreeListNode(DocumentExplorerTreeListView treeListView)
			: base(treeListView) 
		{
			// One subitem is added per column, so subitem indices line up with the column indices
			// the Document setter writes to; the view is locked while the count is read and the
			// subitems are added.
			lock (treeListView)
			{
				this.treeListView = treeListView;
				this.IsMultiSelectable = true;
				for (int i = 0; i < treeListView.Columns.Count; i++)
				{
					this.SubItems.Add(new CMS.Ui.Forms.TreeListViewSubItem(i));
				}
			}
		}
		#endregion
		#region Menu Commands
		public override List<ExplorerMenuCommand> MenuCommands
		{
			get
			{
				List<InfoDocument> documents = new System.Collections.Generic.List<InfoDocument>();
				
				// Commands are built for the whole selection, not just this node.
				foreach (IDocumentInfo info in treeListView.SelectedDocuments)
				{
					documents.Add(new CMS.Ui.Doc.InfoDocument(treeListView.InfoDescriptor, info));
				}
				DateTime start = DateTime.Now;
				List<ExplorerMenuCommand> commands =  CMS.Ui.Archive.Beta.MenuCommands.DocumentMenuCommandFactory.Instance.GetMenuCommands(
					documents, CMS.Ui.Archive.Beta.MenuCommands.DocumentMenuCommandsContext.EXPLORER);
				// Elapsed seconds are logged only when debug logging is on.
				if (CMSLogger.Logger.IsDebugEnabled) CMSLogger.Logger.Debug(new TimeSpan(DateTime.Now.Ticks - start.Ticks).TotalSeconds.ToString() + " TO LOAD MENU COMMANDS");
				// is it in a folder?
				FolderTreeListNode folder = null;
				ExplorerTreeListNode parentite = this.ParentItem as ExplorerTreeListNode;
				// Walks up the parents to the nearest FolderTreeListNode; documents with no folder
				// ancestor get no folder submenu.
				while (!(parentite is FolderTreeListNode) && parentite != null)
				{
					parentite = (parentite.ParentItem as ExplorerTreeListNode);
				}
				folder = parentite as FolderTreeListNode;
				if (folder != null)
				{
					ExplorerMenuCommand folderMenu = new FolderOptionsMenuCommand(folder);
					foreach (CMSMenuCommand cmd in folder.MenuCommands)
					{
						folderMenu.MenuCommands.Add(cmd);
					}
					// A separator and then a submenu holding the folder's own commands are added
					// after the document commands.
					commands.Add(new ExplorerSeparatorMenuCommand());
					commands.Add(folderMenu);
				}
				return commands;
			}
		}
		#endregion
		/// <summary>
		/// Chooses the formatting by attribute role; owner, size and status have fixed rules, and
		/// other attributes use the date, data or general format found on the attribute's UI
		/// control.
		/// </summary>
		private string ValueText(CMS.Business.DataDriven.IDataDrivenAttribute attribute)
		{
			if (attribute == null || attribute.Value == null)
				return string.Empty;
			string value = string.Empty;
			string format = string.Empty;
			if (CMS.Business.DataDriven.EntityUtil.IsAttribute(CMS.Business.DataDriven.KnownDocumentAttributeRoles.OWNER, attribute, false))
			{
				// Owner text comes from the document's owner and owner machine, not from the
				// attribute value.
				return OwnerURI(this.Document.Owner, this.Document.OwnerMachine);
			}
			else if (CMS.Business.DataDriven.EntityUtil.IsAttribute(CMS.Business.DataDriven.KnownDocumentAttributeRoles.SIZE, attribute, false))
			{
				// The value is cast to long, so a size attribute must hold a boxed long.
				return CMS.Business.Doc.DocumentHelper.GetFormattedFileSize((long)attribute.Value);
			}
			else if (CMS.Business.DataDriven.EntityUtil.IsAttribute(CMS.Business.DataDriven.KnownDocumentAttributeRoles.STATUS, attribute, false))
			{
				if (attribute.Value is string)
				{
					return (string)attribute.Value;
				}
				else if (attribute.Value is int && attribute.Model.UiControl != null && attribute.Model.UiControl.Attributes.ContainsKey("elements"))
				{
					// An int status indexes the ';'-separated "elements" list: "Draft;Final" with
					// 1 gives "Final"; an out-of-range index gives an empty string.
					string[] statusList = (attribute.Model.UiControl.Attributes["elements"] as string).Split(';');
					int statusIndex = (int)attribute.Value;
					if (statusIndex >= 0 && statusIndex < statusList.Length)
						return statusList[statusIndex];
				}
				return string.Empty;
			}
			else
			{
				if (attribute.Model != null && attribute.Model.UiControl != null)
				{
					// Format sources are tried in order: date format, then "dataformat", then the
					// general format.
					if (attribute.Model.UiControl.Attributes.Contains(CMS.Ui.DataDriven.Render.ADefaultRenderer.DATEFORMAT))
					{
						format = (string)attribute.Model.UiControl.Attributes[CMS.Ui.DataDriven.Render.ADefaultRenderer.DATEFORMAT];
					}
					else if (attribute.Model.UiControl.Attributes.Contains("dataformat"))
					{
						format = (string)attribute.Model.UiControl.Attributes["dataformat"];
					}
					else if (attribute.Model.UiControl.Attributes.Contains(CMS.Ui.DataDriven.Render.ADefaultRenderer.FORMAT))
					{
						format = (string)attribute.Model.UiControl.Attributes[CMS.Ui.DataDriven.Render.ADefaultRenderer.FORMAT];
					}
				}

				if (!string.IsNullOrEmpty(format))
				{
					if (attribute.Value is DateTime)
					{
						Func<DateTime, DateTime> utcToLocal = (DateTime dateTime) =>
						{
							return (dateTime.Kind == DateTimeKind.Unspecified)
								? DateTimeUtil.AsLocalDt(dateTime)
								: DateTimeUtil.ToLocalDt(dateTime);
						};
						// Only dates strictly between DateTimeUtil.MIN_VALUE and MAX_VALUE are
						// shown. Unspecified-kind values go through AsLocalDt and the others
						// through ToLocalDt; dates outside the range show empty.
						value = (((DateTime)attribute.Value).Ticks > CMS.Business.Util.DateTimeUtil.MIN_VALUE.Ticks
						 && ((DateTime)attribute.Value).Ticks < CMS.Business.Util.DateTimeUtil.MAX_VALUE.Ticks)
							? utcToLocal((DateTime)attribute.Value).ToString(format)
							: string.Empty;
					}
					else if (attribute.Value is bool)
					{
						// The format holds tokens such as "[1:Yes][0:No]"; the lazy pattern finds
						// the token for the value, and the brackets and "1:" prefix are stripped,
						// so true gives "Yes". With no token the text is empty, and the configured
						// timeout bounds the match.
						System.Text.RegularExpressions.Regex regEx =
							 new System.Text.RegularExpressions.Regex(string.Format("\\[{0}:.*?\\]", (((bool)attribute.Value) ? "1" : "0")),
								System.Text.RegularExpressions.RegexOptions.Singleline
								| System.Text.RegularExpressions.RegexOptions.ExplicitCapture
								| System.Text.RegularExpressions.RegexOptions.IgnoreCase,
								CMS.Config.CMSConfigurationSettings.RegexTimeout);
						System.Text.RegularExpressions.Match match = regEx.Match(format);
						value = match.Value.Trim(new char[] { '[', ']' }).Replace(string.Format("{0}:", ((bool)attribute.Value) ? "1" : "0"), string.Empty);
					}
					else
					{
						// Other values are rendered through a DevExpress TextEdit that uses the
						// format as an edit mask and as the display format, and Text is read back;
						// numeric types get a numeric mask.
						DevExpress.XtraEditors.TextEdit entryBox = new DevExpress.XtraEditors.TextEdit();
						entryBox.EditValue = attribute.Value;
						entryBox.Properties.Mask.EditMask = format;
						if (attribute.Value is double || attribute.Value is decimal || attribute.Value is short
							|| attribute.Value is int || attribute.Value is long || attribute.Value is float
							|| attribute.Value is UInt16 || attribute.Value is UInt32 || attribute.Value is UInt64)
						{
							entryBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
						}
						else if (attribute.Value is DateTime)
						{
							entryBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
						}
						entryBox.Properties.Mask.UseMaskAsDisplayFormat = true;
						value = entryBox.Text;
					}
				}
				else
				{
					if (attribute.Value is DateTime)
					{

						Func<DateTime, DateTime> utcToLocal = (DateTime dateTime) =>
						{
							return (dateTime.Kind == DateTimeKind.Unspecified)
								? DateTimeUtil.AsLocalDt(dateTime)
								: DateTimeUtil.ToLocalDt(dateTime);
						};

						value = (((DateTime)attribute.Value).Ticks > CMS.Business.Util.DateTimeUtil.MIN_VALUE.Ticks
						 && ((DateTime)attribute.Value).Ticks < CMS.Business.Util.DateTimeUtil.MAX_VALUE.Ticks)
							? utcToLocal((DateTime)attribute.Value).ToString()
							: string.Empty;
					}
					else
					{
						// Without a format, non-date values use their own ToString.
						value = (attribute.Value == null) ? string.Empty : attribute.Value.ToString();
					}
				}
				return value;
			}
		}
		/// <summary>
		/// Returns the subitem for the first column whose Tag role matches the attribute, or null
		/// when there is no view or no match.
		/// </summary>
		private CMS.Ui.Forms.TreeListViewSubItem GetColumnByAttribute(Business.DataDriven.IDataDrivenAttribute attribute)
		{
			if (treeListView == null)
				return null;
			foreach (DotNetLib.Windows.Forms.ContainerListViewColumnHeader header in treeListView.Columns)
			{
				if ((header.Tag as string) != null
					&& CMS.Business.DataDriven.EntityUtil.IsAttribute((string)header.Tag, attribute, false))
				{
					return this.SubItems[header.Index] as CMS.Ui.Forms.TreeListViewSubItem;
				}
			}
			return null;
		}

		#region IDropTarget Members
		private string CurrentOwnerURI()
		{
			// With this machine's name, OwnerURI returns just the user's friendly name.
			return OwnerURI(CMS.Ui.Util.Authentication.Instance.LoggedOnUser, System.Environment.MachineName);
		}
		protected string OwnerURI(int ownerID, string machineName)
		{
			return OwnerURI(GetDocumentOwner(ownerID), machineName);
		}
		/// <summary>
		/// Empty for a null or -1 owner. The friendly name alone is returned when the machine is
		/// empty or matches this machine ignoring case; otherwise the machine is appended, e.g.
		/// "User[HOST2]".
		/// </summary>
		protected string OwnerURI(CMS.Business.User.IUserInfo ownerInfo, string machineName)
		{
			if (ownerInfo == null)
				return string.Empty;
			if (ownerInfo.ID == -1)
				return string.Empty;
			if (machineName.Equals(string.Empty) || machineName.ToLower().Equals(System.Environment.MachineName.ToLower()))
				return ownerInfo.FriendlyName;
			return string.Format("{0}[{1}]", ownerInfo.FriendlyName, machineName);
		}
		/// <summary>
		/// Owner -1 maps to EmptyUser. Otherwise the local business adapter is tried first, then
		/// the remote session. An unknown ID shows an error box, logs a warning and returns
		/// EmptyUser.
		/// </summary>
		protected CMS.Business.User.IUserInfo GetDocumentOwner(int ownerid)
		{
			if (ownerid == -1)
				return CMS.Business.User.UserInfo.EmptyUser;
			CMS.Business.User.IUserInfo userInfo = CMS.Ui.Util.BusinessAdapter.Instance.User.GetUserByID(ownerid);
			if (userInfo == null)
			{
				userInfo = CMS.Ui.User.UserSessionProxy.Instance.RemoteSession.GetUserByID(ownerid);
				if (userInfo == null)
				{
					System.Windows.Forms.MessageBox.Show(
						string.Format("An unidentified User ({0}) is associated with a document within this archive.", ownerid), CMS.Business.Domain.DomainManager.Instance.Domain,
						 System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					CMSLogger.Logger.WarnFormat("An unidentified User ({0}) is associated with a document within this archive.", ownerid);
					return CMS.Business.User.UserInfo.EmptyUser;
				}
			}
			return userInfo;
		}
		/// <summary>
		/// The drop-target handlers are empty, so drag and drop over document rows has no effect
		/// here.
		/// </summary>
		public void OnDragDrop(System.Windows.Forms.DragEventArgs e)
		{
		}

		public void OnDragEnter(System.Windows.Forms.DragEventArgs e)
		{
		}

		public void OnDragLeave(System.EventArgs e)
		{
		}

		public void OnDragOver(System.Windows.Forms.DragEventArgs e)
		{
		}
		#endregion

		/// <summary>
		/// Equal only to another document node whose document has the same ID; nodes without a
		/// document equal nothing.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!(obj is DocumentTreeListNode) )
			{
				return false;
			}
			DocumentTreeListNode node = obj as DocumentTreeListNode;
			if (node.Document == null || this.Document == null)
			{
				return false;
			}
			if (node.Document.ID == this.Document.ID)
			{
				return true;
			}
			return false;
		}
		public override int GetHashCode()
		{
			// Uses the document ID, which matches the ID test in Equals.
			return this.Document.ID;
		}
	}
}
