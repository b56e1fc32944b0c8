using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using CMS.Business.Plugin;
using CMS.Business.Util;
using CMS.Business.Domain;
using CMS.Business.Doc;
using CMS.Config;
using CMS.Business.User;
using CMS.Ui.MenuCommands;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Ui.Desktop;

namespace CMS.Ui.SnapIn
{
	/// <summary>
	/// Manages the Snap In plugins
	/// </summary>
	public class SnapInManager
	{
		/// <summary>
		/// The single instance is created on first use of the class, and its constructor runs every
		/// plug-in load, so the first access pays for all plug-in discovery.
		/// </summary>
		private static SnapInManager instance = new SnapInManager();

		public static SnapInManager Instance
		{
			get
			{
				return instance;
			}
		}

		/// <summary>
		/// Every cache is keyed by the plug-in's full type name, so a second plug-in of the same
		/// type replaces the first rather than being added twice.
		/// </summary>
		private Hashtable snapInCache = new Hashtable();
		private Hashtable toolSnapInCache = new Hashtable();
		private Dictionary<string,INavigatorSnapIn> navSnapInCache = new Dictionary<string,INavigatorSnapIn>();
		private Dictionary<string,IEditDocumentSnapIn> _editDocumentSnapInCache = new Dictionary<string,IEditDocumentSnapIn>();
		private Dictionary<string,IAddToDocumentSnapIn> _addToDocumentSnapInCache = new Dictionary<string,IAddToDocumentSnapIn>();
		private Dictionary<string, GalteDorOnPortalDocumentSnapIn> _shareOnPortalSnapInCache = new Dictionary<string,GalteDorOnPortalDocumentSnapIn>();

		/// <summary>
		/// Constructor
		/// </summary>
		private SnapInManager()
		{
			// Only the edit-document and add-to-document loads catch their own exceptions. A
			// failure in any other load escapes the constructor, and then the static initializer
			// fails.
			LoadAllSnapIns();
			LoadAllToolSnapIns();
			LoadAllNavigatorSnapIns();
			LoadAllEditDocumentSnapIns();
			LoadAllAddToDocumentSnapIns();
			LoadShareOnPortalSnapIns();
		}

		/// <summary>
		/// Gets the list of all ISnapIn objects
		/// </summary>
		public ArrayList SnapIns
		{
			get
			{
				// This returns a copy, so callers can change the list without touching the cache.
				// The order follows the hashtable and is not sorted.
				return new ArrayList(this.snapInCache.Values);
			}
		}

		/// <summary>
		/// Gets the list of Tool Snap Ins that are supported
		/// </summary>
		public List<IToolSnapIn> ToolSnapIns
		{
			get
			{
				List<IToolSnapIn> list = new List<IToolSnapIn>();
				foreach(IToolSnapIn toolSnapIn in this.toolSnapInCache.Values)
				{
					// Support is checked against the logged-on user on every read, so the result
					// can differ between users and is not cached.
					if(toolSnapIn.IsSupported(CMS.Ui.Util.Authentication.Instance.LoggedOnUser))
					{
						list.Add(toolSnapIn);
					}
				}
				list.Sort(new ToolSnapInComparer());
				return(list);
			}
		}

		/// <summary>
		/// Gets a list of all supported NavigatorSnapIn instances that
		/// apply for the logged in user
		/// </summary>
		public List<INavigatorSnapIn> NavigatorSnapIns
		{
			get
			{
				List<INavigatorSnapIn> snaps = new List<INavigatorSnapIn>();
				foreach(INavigatorSnapIn snapIn in this.navSnapInCache.Values)
				{
					if(snapIn.IsSupported(CMS.Ui.Util.Authentication.Instance.LoggedOnUser))
					{
						snaps.Add(snapIn);
					}
				}

				snaps.Sort(new NavigatorSnapInComparer());

				return snaps;
			}
		}

		/// <summary>
		/// Gets a list of all supported EditDocumentSnapIn instances that
		/// apply for the logged on user
		/// </summary>
		/// <param name="documents"></param>
		/// <returns></returns>
		public List<IEditDocumentSnapIn> GetEditDocumentSnapIns(List<IDocumentInfo> documents)
		{
			List<IEditDocumentSnapIn> snaps = new List<IEditDocumentSnapIn>();
			foreach(IEditDocumentSnapIn snapIn in this._editDocumentSnapInCache.Values)
			{
				if(snapIn.IsSupported(documents, CMS.Ui.Util.Authentication.Instance.LoggedOnUser))
				{
					snaps.Add(snapIn);
				}
			}

			// Add-to-document and share-on-portal lists are not sorted, so their order follows
			// dictionary enumeration.
			snaps.Sort(new EditDocumentSnapInComparer());
			return snaps;
		}

		/// <summary>
		/// Gets a list of all sandard IAddToDocumentSnapIn instance
		/// that applyfor the logged one user.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public List<IAddToDocumentSnapIn> AddToDocumentSnapIns(object obj)
		{
			List<IAddToDocumentSnapIn> snaps = new List<IAddToDocumentSnapIn>();
			foreach(IAddToDocumentSnapIn snapIn in this._addToDocumentSnapInCache.Values)
			{
				if(snapIn.IsSupported(obj, CMS.Ui.Util.Authentication.Instance.LoggedOnUser))
				{
					snaps.Add(snapIn);
				}
			}

			return(snaps);
		}

		/// <summary>
		/// Gets a list of all ShareOnPortalDocumentSnapIn instances that
		/// applyfor the logged on user.
		/// </summary>
		/// <param name="documents"></param>
		/// <returns></returns>
		public List<GalteDorOnPortalDocumentSnapIn> ShareOnPortalSnapIns(List<IDocumentInfo> documents)
		{
			List<GalteDorOnPortalDocumentSnapIn> snaps = new List<GalteDorOnPortalDocumentSnapIn>();
			foreach(GalteDorOnPortalDocumentSnapIn snapIn in this._shareOnPortalSnapInCache.Values)
			{
				if(snapIn.IsSupported(documents, CMS.Ui.Util.Authentication.Instance.LoggedOnUser))
				{
					snaps.Add(snapIn);
				}
			}

			return(snaps);
		}

		/// <summary>
		/// Loads all snapin plugins
		/// </summary>
		private void LoadAllSnapIns()
		{
			PluginManager pm = new PluginManager();
			pm.PluginType = typeof(ISnapIn);
			pm.InterfacePlugin = true;

			ArrayList snapIns = pm.GetPlugins();

			foreach(ISnapIn snapIn in snapIns)
			{
				// An indexer assignment rather than Add, so a duplicate type name overwrites the
				// earlier entry instead of throwing.
				this.snapInCache[snapIn.GetType().ToString()] = snapIn;
			}
		}

		private void LoadAllEditDocumentSnapIns()
		{
			try
			{
				PluginManager pm = new PluginManager();
				pm.PluginType = typeof(IEditDocumentSnapIn);
				pm.InterfacePlugin = true;

				ArrayList snapIns = pm.GetPlugins();

				foreach(IEditDocumentSnapIn snapIn in snapIns)
				{
					this._editDocumentSnapInCache[snapIn.GetType().ToString()] = snapIn;
				}
			}
			catch(Exception e)
			{
				CMSLogger.Logger.Error(e);
			}
		}

		private void LoadAllAddToDocumentSnapIns()
		{
			try
			{
				PluginManager pm = new PluginManager();
				pm.PluginType = typeof(IAddToDocumentSnapIn);
				pm.InterfacePlugin = true;

				ArrayList snapIns = pm.GetPlugins();

				foreach(IAddToDocumentSnapIn snapIn in snapIns)
				{
					this._addToDocumentSnapInCache[snapIn.GetType().ToString()] = snapIn;
				}
			}
			catch(Exception e)
			{
				CMSLogger.Logger.Error(e);
			}
		}

		private void LoadAllToolSnapIns()
		{
			PluginManager pm = new PluginManager();
			pm.PluginType = typeof(IToolSnapIn);
			pm.InterfacePlugin = true;

			ArrayList snapIns = pm.GetPlugins();

			foreach(IToolSnapIn snapIn in snapIns)
			{
				// Tool snap-ins that are also IDDAutoDisplayToolSnapin never reach the cache, so
				// they never appear in ToolSnapIns.
				if(snapIn is IDDAutoDisplayToolSnapin)
				{
					// don't load this snapin
					continue;
				}
				this.toolSnapInCache[snapIn.GetType().ToString()] = snapIn;
			}
		}

		private void LoadShareOnPortalSnapIns()
		{
			CMSLogger.Logger.Warn("******* LoadShareOnPortalSnapIns 1");
			PluginManager pm = new PluginManager();
			pm.PluginType = typeof(GalteDorOnPortalDocumentSnapIn);
			pm.InterfacePlugin = true;

			ArrayList snapIns = pm.GetPlugins();
			if(snapIns.Count == 0)
				CMSLogger.Logger.Warn("There is no GalteDorOnPortalDocumentSnapIn");

			foreach(GalteDorOnPortalDocumentSnapIn snapIn in snapIns)
			{
				this._shareOnPortalSnapInCache[snapIn.GetType().ToString()] = snapIn;
				CMSLogger.Logger.Warn("******* LoadShareOnPortalSnapIns 2");
			}
		}

		private void LoadAllNavigatorSnapIns()
		{
			PluginManager pm = new PluginManager();
			pm.PluginType = typeof(INavigatorSnapIn);
			pm.InterfacePlugin = true;

			ArrayList snapIns = pm.GetPlugins();

			foreach(INavigatorSnapIn snapIn in snapIns)
			{
				this.navSnapInCache[snapIn.GetType().ToString()] = snapIn;
			}
		}

		/// <summary>
		/// Gets the list of CMSMenuCommands based on the selected object.  This
		/// will look up all the SnapIns and determine all that are supported and
		/// and append the respective commands to the toolbar.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public List<CMS.Ui.MenuCommands.CMSMenuCommand> GetSnapInMenuCommands(object obj, List<CMSMenuCommand> mergeMenuCommands)
		{
			// This wraps the ArrayList overload, and the cast to CMSMenuCommand[] throws if any
			// merged entry is not a CMSMenuCommand.
			List<CMSMenuCommand> snapinCmds = new List<CMSMenuCommand>((CMSMenuCommand[])GetSnapInMenuCommands(obj, new ArrayList(mergeMenuCommands)).ToArray(typeof(CMSMenuCommand)));
			return(snapinCmds);
		}

		/// <summary>
		/// Gets the list of CMSMenuCommands based on the selected object.  This
		/// will look up all the SnapIns and determine all that are supported and
		/// and append the respective commands to the toolbar.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public ArrayList GetSnapInMenuCommands(object obj, ArrayList mergeMenuCommands)
		{
			// The returned list is the same mergeMenuCommands instance, changed in place, and is
			// not a copy.
			ArrayList cmds = GetSnapInMenuCommands(obj);
			if(cmds == null || cmds.Count == 0)
			{
				return(mergeMenuCommands);
			}

			ArrayList newCmds = new ArrayList();
			// for each top level snap in command, see if there is a matching top level
			// command in the list of menu commands.  If so add it's MenuCommands to
			// the existing commands.  If not, add it to the new commands.
			foreach(CMSMenuCommand cmd in cmds)
			{
				bool found = false;
				foreach(CMSMenuCommand curCmd in mergeMenuCommands)
				{
					// The match is on exact, case-sensitive menu text. A match appends the
					// snap-in's sub-commands to the existing top-level command.
					if(String.Compare(curCmd.Text, cmd.Text, false) == 0)
					{
						// The sub-commands are copied into a separate list first, so the source
						// collection is not enumerated while commands are moved.
						List<CMSMenuCommand> subCmds = new List<CMSMenuCommand>();
						foreach(CMSMenuCommand snapCmd in cmd.MenuCommands)
						{
							subCmds.Add(snapCmd);
						}

						foreach(CMSMenuCommand subCmd in subCmds)
						{
							curCmd.MenuCommands.Add(subCmd);
						}
						found = true;
						break;
					}
				}
				if(!found)
				{
					newCmds.Add(cmd);
				}
			}

			// A separator goes in only when both existing and new top-level commands are present.
			// With an empty merge list, the new commands are added without one.
			if(newCmds.Count != 0)
			{
				if(mergeMenuCommands.Count != 0)
				{
					mergeMenuCommands.Add(new SeparatorMenuCommand());
				}
				mergeMenuCommands.AddRange(newCmds);
			}
			return(mergeMenuCommands);
		}

		/// <summary>
		/// Gets the list of CMSMenuCommands based upon the passed in object from
		/// all applicable SnapIn Plugins
		/// </summary>
		/// <returns></returns>
		public ArrayList GetSnapInMenuCommands(object obj)
		{
			// Create a HashTable with each key being a unique Product.  The values will
			// be a collection ISnapIns that have been added. Per the SnapIn spec, the menu
			// commands will be ordered alphabetically by Product name and within each
			// menu grouped by the Group.
			Hashtable table = new Hashtable();
			// Snap-ins are grouped by Product. The hashtable gives no key order, so the product
			// menus are not sorted alphabetically here.
			foreach(ISnapIn snapIn in this.snapInCache.Values)
			{
				if(snapIn.IsSupported(obj, CMS.Ui.Util.Authentication.Instance.LoggedOnUser))
				{
					ArrayList list = table[snapIn.Product] as ArrayList;
					if(list == null)
					{
						list = new ArrayList();
						table[snapIn.Product] = list;
					}
					list.Add(snapIn);
				}
			}

			if(table.Keys.Count == 0)
			{
				// no snapins matched.
				return(new ArrayList());
			}

			// We have a group of lists now.  Walk each list and create a menu command
			ArrayList cmds = new ArrayList();
			foreach(string product in table.Keys)
			{
				ArrayList snapInList = table[product] as ArrayList;
				if(snapInList == null || snapInList.Count == 0)
				{
					continue;
				}

				// sort the snaps by group, importance, and title
				snapInList.Sort(new SnapInComparer());
				// Snap-ins with an empty Product are flattened into the top level instead of
				// getting a titled submenu.
				if(product == String.Empty)
				{
					// top level
					SnapInProductMenuCommand menu = new SnapInProductMenuCommand(product, snapInList, obj);
					// only add the sub commands since the top top level menu has no command.
					cmds.AddRange(menu.MenuCommands);
				}
				else
				{
					cmds.Add(new SnapInProductMenuCommand(product, snapInList, obj));
				}
			}

			return(cmds);
		}

		/// <summary>
		/// Reloads the Snapins from the plugins directory
		/// </summary>
		public void ReloadSnapInCache()
		{
			// This reload uses the generic PluginManager, while the loads use the non-generic one.
			// Only the ISnapIn cache is rebuilt; the other caches keep their earlier contents.
			PluginManager<ISnapIn> pm = new PluginManager<ISnapIn>();
			pm.PluginType = typeof(ISnapIn);
			pm.InterfacePlugin = true;
			pm.ReloadPlugins();
			// LoadAllSnapIns does not clear snapInCache, so it is cleared here first.
			this.snapInCache.Clear();
			LoadAllSnapIns();
		}
	}

	/// <summary>
	/// Sorts the list of snapins by group, importance,
	/// and title
	/// </summary>
	public class SnapInComparer : IComparer
	{
		/// <summary>
		/// The order is by Group, then Importance, then Title. A non-ISnapIn or null argument
		/// compares as equal.
		/// </summary>
		public int Compare(object x, object y)
		{
			ISnapIn a = x as ISnapIn;
			ISnapIn b = y as ISnapIn;

			if(a == null || b == null)
			{
				return(0);
			}

			int ans = a.Group.CompareTo(b.Group);
			if(ans != 0)
			{
				return(ans);
			}

			ans = a.Importance.CompareTo(b.Importance);
			if(ans != 0)
			{
				return(ans);
			}

			// Title.CompareTo is culture-sensitive and throws a NullReferenceException if a's
			// Title is null.
			return(a.Title.CompareTo(b.Title));
		}
	}

	/// <summary>
	/// Compares two ITool Snapins for sorting
	/// </summary>
	public class ToolSnapInComparer : IComparer<IToolSnapIn>
	{
		public int Compare(IToolSnapIn x, IToolSnapIn y)
		{
			if(x == null || y == null)
			{
				return(0);
			}

			int ans = x.Group.CompareTo(y.Group);
			if(ans != 0)
			{
				return(ans);
			}

			ans = x.Importance.CompareTo(y.Importance);
			if(ans != 0)
			{
				return (ans);
			}

			return(x.Title.CompareTo(y.Title));
		}
	}

	/// <summary>
	/// NavigatorSnapInComparer compares two INavigatorSnapIn
	/// instances.
	/// </summary>
	public class NavigatorSnapInComparer : IComparer<INavigatorSnapIn>
	{
		public int Compare(INavigatorSnapIn x, INavigatorSnapIn y)
		{
			if(x == null || y == null)
			{
				return(0);
			}

			// Navigator snap-ins are ordered by Importance and then Title only, with no Group.
			int ans = x.Importance.CompareTo(y.Importance);
			if(ans != 0)
			{
				return(ans);
			}

			return(x.Title.CompareTo(y.Title));
		}
	}

	/// <summary>
	/// EditDocumentSnapInComparer compares two IEditDocumentSnapIn
	/// instances.
	/// </summary>
	public class EditDocumentSnapInComparer : IComparer<IEditDocumentSnapIn>
	{
		public int Compare(IEditDocumentSnapIn x, IEditDocumentSnapIn y)
		{
			if(x == null || y == null)
			{
				return(0);
			}

			int ans = x.Group.CompareTo(y.Group);
			if(ans != 0)
			{
				return(ans);
			}

			ans = x.Importance.CompareTo(y.Importance);
			if(ans != 0)
			{
				return (ans);
			}

			return(x.Title.CompareTo(y.Title));
		}
	}
}
