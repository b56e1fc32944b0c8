using System.Collections.Generic;

using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Ui.Controls.Contact.Viewers;
using CMS.Ui.Forms;
using CMS.Ui.MenuCommands;
namespace CMS.Ui.Controls.Contact.TreeNodes
{
	/// <summary>
	/// Base class for the nodes of the contact tree.
	/// </summary>
	public abstract class ContactBaseTreeNode : System.Windows.Forms.TreeNode
	{

		#region members

		/// <summary>
		/// Flag indicating that this node has been loaded
		/// </summary>
		private bool _loaded = false;

		#endregion

		#region Properties
		/// <summary>
		/// Flag indicating that this node has been loaded
		/// </summary>
		public bool Loaded
		{
			get 
			{
				return this._loaded;
			} 
			set
			{
				this._loaded = value;
			}
		}
		#endregion


		#region Methods

		public virtual void Load()
		{	
		}
		/// <summary>
		/// Each call rebuilds the menu through InitializeContextMenuItems and skips null slots, so
		/// subclasses can leave slots empty for commands that do not apply.
		/// </summary>
		public virtual CMSMenuCommand[] GetContextMenuItems
			(CMS.Ui.Forms.BaseTreeView innerTreeView)
		{
			this.InitializeContextMenuItems(innerTreeView);
			List<CMSMenuCommand> cmds = new System.Collections.Generic.List<CMSMenuCommand>();
			
			// InitializeContextMenuItems must set defaultContextMenuItems; if it is still null
			// here, the foreach throws.
			foreach (CMSMenuCommand cmd in this.defaultContextMenuItems)
			{
				if (cmd != null)
					cmds.Add(cmd);
			}

			return cmds.ToArray();
		}

		/// <summary>
		/// Same as the overload above, but the properties view is passed on so commands can refresh
		/// it.
		/// </summary>
		public virtual CMSMenuCommand[] GetContextMenuItems
			(CMS.Ui.Forms.BaseTreeView innerTreeView, IContactPropertiesView propView)
		{
			this.InitializeContextMenuItems(innerTreeView, propView);
			List<CMSMenuCommand> cmds = new System.Collections.Generic.List<CMSMenuCommand>();
			
			foreach (CMSMenuCommand cmd in this.defaultContextMenuItems)
			{
				if (cmd != null)
					cmds.Add(cmd);
			}

			return cmds.ToArray();
		}
		/// <summary>
		/// Helper method for the subclasses
		/// </summary>
		protected abstract void InitializeContextMenuItems(CMS.Ui.Forms.BaseTreeView innerTreeView);
		protected abstract void InitializeContextMenuItems(CMS.Ui.Forms.BaseTreeView innerTreeView, IContactPropertiesView propView);
		
		#endregion

		
		#region "ctors"
		/// <summary>
		/// Image index 0 is used both normally and when selected; the tree view argument is not
		/// used by this base class.
		/// </summary>
		public ContactBaseTreeNode(string text, BaseTreeView innerTreeView) : 
			base(text, 0, 0)
		{}
		#endregion


		/// <summary>
		/// The default items to be shown in the context menu of this node
		/// (if any)
		/// </summary>
		protected CMSMenuCommand[] defaultContextMenuItems = null;


		/// <summary>
		/// The default items listed in the context menu for references nodes
		/// (if any)
		/// </summary>
		protected CMSMenuCommand[] referenceContextMenuItems = null;

		/// <summary>
		/// The items listed in the context menu for reference nodes
		/// (if any)
		/// </summary>
		public virtual CMSMenuCommand[] ReferenceContextMenuItems
		{
			get
			{
				List<CMSMenuCommand> cmds = new System.Collections.Generic.List<CMSMenuCommand>();

				// Throws if a subclass never sets referenceContextMenuItems; null entries are
				// skipped as in the default menu.
				foreach (CMSMenuCommand cmd in this.referenceContextMenuItems)
				{
					if (cmd != null)
						cmds.Add(cmd);
				}

				return cmds.ToArray();
			}
		}
	}
}
