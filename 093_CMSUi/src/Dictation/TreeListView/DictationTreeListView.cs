using System;
using System.Collections;
using CMS.Business.Dictation;
using CMS.Business.User;
using System.Windows.Forms;

namespace CMS.Ui.Dictation.TreeListView
{
	/// <summary>
	/// Tree list view that groups dictations by user.
	/// </summary>
	public class DictationTreeListView : CMS.Ui.Forms.OldListView.BaseTreeListView
	{
		#region Fields

		private ArrayList userMenuCommands			= null;
		private ArrayList dictationMenuCommands		= null;
		internal bool dictationDesktop = false;

		#endregion

		#region Constructors/Destructors

		public DictationTreeListView()
			: this(false)
		{
		}

		public DictationTreeListView(bool dictDesktop)
		{
			// When true, this view is shown as the dictation desktop; the shown code only stores
			// the flag.
			dictationDesktop = dictDesktop;
		}
		#endregion

		/// <summary>
		/// Must be called before any node is added, since new nodes take their command lists from
		/// the fields set here.
		/// </summary>
		public void CustomInitializeComponent()
		{
			this.Comparer			= new DictationTreeListNodeComparer();

			StateImageList	        = SmallImageList = Images.CMSImageList.Instance.Icons;

			dictationMenuCommands	= CreateDictationMenuCommands();
			userMenuCommands		= CreateUserMenuCommands();
		}

		#region Context Menu Commands

		private ArrayList CreateDictationMenuCommands()
		{
			System.Collections.ArrayList listMenuCommands = new System.Collections.ArrayList();

			// All dictation nodes share this one list instance, so a change to it affects every
			// node.
			listMenuCommands.Add(new CMS.Ui.Dictation.MenuCommands.ChangeStatusDictationMenuCommand(DictationStatus.InProgress	, this));
			listMenuCommands.Add(new CMS.Ui.Dictation.MenuCommands.ChangeStatusDictationMenuCommand(DictationStatus.Complete	, this));
			listMenuCommands.Add(new CMS.Ui.MenuCommands.SeparatorMenuCommand());
			listMenuCommands.Add(new CMS.Ui.Dictation.MenuCommands.RenameDictationMenuCommand(this));
			listMenuCommands.Add(new CMS.Ui.Dictation.MenuCommands.ModifyDictationMenuCommand(this));
			listMenuCommands.Add(new CMS.Ui.Dictation.MenuCommands.DeleteDictationMenuCommand(this));
			listMenuCommands.Add(new CMS.Ui.Dictation.MenuCommands.ViewDictationHistoryMenuCommand(this));
			listMenuCommands.Add(new CMS.Ui.MenuCommands.SeparatorMenuCommand());
			listMenuCommands.Add(new CMS.Ui.Dictation.MenuCommands.HearDictationMenuCommand(this));

			return listMenuCommands;
		}

		public ArrayList CreateUserMenuCommands()
		{
			System.Collections.ArrayList listMenuCommands = new System.Collections.ArrayList();

			listMenuCommands.Add(new CMS.Ui.Dictation.MenuCommands.CreateDictationMenuCommand(this));
			listMenuCommands.Add(new CMS.Ui.MenuCommands.SeparatorMenuCommand());
			listMenuCommands.Add(new CMS.Ui.Dictation.MenuCommands.ViewCompletedDictationsMenuCommand(this));

			return listMenuCommands;
		}

		#endregion

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown (e);

			if (e.KeyCode == Keys.F2)
			{
				// F2 builds a fresh rename command each time instead of reusing the one in the
				// context menu list.
				MenuCommands.RenameDictationMenuCommand command = new MenuCommands.RenameDictationMenuCommand(this);
				command.OnForceClick();
			}
		}

		public void AddUser(IUserInfo userInfo)
		{
			UserTreeListNode userNode = new UserTreeListNode(userInfo);
			userNode.MenuCommands = userMenuCommands;

			this.Nodes.Add(userNode);
		}

		public void AddDictation(DictationInfo dictationInfo)
		{
			// Processing on this dictation
			ArrayList dictations		= new System.Collections.ArrayList();
			dictations.Add(dictationInfo);


			AddDictationRange(dictations);
		}

		public void AddDictationRange(ArrayList dictations)
		{
			// The user node is created on demand. If the dictation is already listed under that
			// user, it is skipped rather than added twice.
			foreach( DictationInfo dictationInfo in dictations )
			{
				// if no dictation user then no actions can be taken place
				UserTreeListNode userNode = GetUserTreeListNode(dictationInfo.User, true);

				// if there is no valid user node to append dictation info onto then stop
				if (userNode == null)
					continue;

				// if the dictation is already listed then continue
				if (userNode.Contains(dictationInfo))
					continue;

				DictationTreeListNode dictationNode = new DictationTreeListNode(dictationInfo);
				dictationNode.MenuCommands = dictationMenuCommands;

				userNode.Nodes.Add(dictationNode);

				// The list is re-sorted after each insert, so adding n dictations sorts n times.
				this.SortTreeListNodes(userNode.Nodes);
			}
		}

		public void UpdateDictation(DictationInfo dictationInfo)
		{
			// Processing on this dictation
			ArrayList dictations		= new System.Collections.ArrayList();
			dictations.Add(dictationInfo);

			this.UpdateDictationRange(dictations);
		}

		public void UpdateDictationRange(ArrayList dictations)
		{
			foreach( DictationInfo dictationInfo in dictations )
			{
				DictationTreeListNode dictationNode = GetDictationTreeListNode(dictationInfo);

				if (dictationNode == null)
					continue;

				UserTreeListNode userNode = dictationNode.ParentNode() as UserTreeListNode;

				if (userNode == null) 
					continue;

				// If the userNode is the same then only update otherwise remove and add otherwise
				// the treeview would be mess
				if (userNode.User.ID == dictationInfo.User.ID)
				{
					// update
					dictationNode.Dictation = dictationInfo;

					this.SortTreeListNodes(userNode.Nodes);
				}
				else
				{
					// remove
					RemoveDictation(dictationNode.Dictation);

					// add
					AddDictation(dictationInfo);
				}
			}
		}

		public void RemoveDictation(DictationInfo dictationInfo)
		{
			// Processing on this dictation
			ArrayList dictations		= new System.Collections.ArrayList();
			dictations.Add(dictationInfo);

			this.RemoveDictationRange(dictations);
		}

		public void RemoveDictationRange(ArrayList dictations)
		{
			foreach( DictationInfo dictationInfo in dictations )
			{
				DictationTreeListNode dictationNode = GetDictationTreeListNode(dictationInfo);

				if (dictationNode == null)
					continue;

                (dictationNode.ParentNode() as BaseTreeListNode).Nodes.Remove(dictationNode);

				// The view is refreshed after each removal rather than once for the whole range.
				this.Refresh();
			}
		}

		/// <summary>
		/// Given the specified userInfo get the correct User Node to either
		/// have child dictations added to or have other operations performed on it.
		/// </summary>
		/// <param name="userInfo"></param>
		/// <param name="create">Determines whether the user node should be created if it is
		/// not listed on the tree.</param>
		/// <returns></returns>
		private UserTreeListNode GetUserTreeListNode(IUserInfo userInfo, bool create)
		{
			UserTreeListNode userNode	= null;

			foreach( UserTreeListNode node in this.Nodes)
			{
				if (node.User.ID == userInfo.ID)
				{
					userNode			= node;
					break;
				}
			}

			// If the user node is still null at this stage and this create
			// the node should be added to the node list.
			if (userNode == null & create)
			{
				userNode				= new UserTreeListNode(userInfo);
				userNode.MenuCommands	= userMenuCommands;

				this.Nodes.Add(userNode);

				// Only the logged-on user's group starts expanded; other users' groups are created
				// collapsed.
				if (userNode.User.ID == Ui.Util.Authentication.Instance.LoggedOnUser.ID)
					userNode.Expand();
			}
			return userNode;
		}

		private DictationTreeListNode GetDictationTreeListNode(DictationInfo dictationInfo)
		{
			// Every top-level node is cast to UserTreeListNode and every child to
			// DictationTreeListNode. Any other node type placed here would throw an
			// InvalidCastException.
			foreach( UserTreeListNode userNode in this.Nodes)
			{
				foreach( DictationTreeListNode dictationNode in userNode.Nodes )
				{
						if (dictationNode.Dictation.ID == dictationInfo.ID)
							return dictationNode;
				}
			}

			return null;
		}
	}

	/// <summary>
	/// BaseTreeListNode represents a generic node for the DictationTreeListView.
	/// </summary>
	public class BaseTreeListNode : CMS.Ui.Forms.OldListView.TreeListNode
	{
		protected System.Collections.ArrayList menuCommands						= null;

		public virtual System.Collections.ArrayList MenuCommands
		{
			get { return this.menuCommands; }
			set { this.menuCommands = value; }
		}

		public BaseTreeListNode()
		{
			this.SubItems.Add(string.Empty);
			this.SubItems.Add(string.Empty);
			this.SubItems.Add(string.Empty);
			this.SubItems.Add(string.Empty);
			this.SubItems.Add(string.Empty);

			// Check to see if we have to autopopulate
			if (Config.CMSConfigurationSettings.GetConfigBoolean("cms.dictation.autopopulate", true))
			{
				this.SubItems.Add(string.Empty);
				this.SubItems.Add(string.Empty);
			}

			menuCommands							= new System.Collections.ArrayList();
		}
	}
}
