using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;


using CMS.Business.Plugin;
using CMS.Ui.MenuCommands;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Business.Util;
using CMS.Business.Domain;

namespace CMS.Ui.GroupAction
{
    /// <summary>
    /// Group action manager class
    /// </summary>
    public class GroupActionManager
    {
        #region Private fields

        /// <summary>
        /// Keyed by the plugin's full type name. Two plugins of the same type would make Add throw
        /// during loading.
        /// </summary>
        private Dictionary<string, IGroupAction> groupActionCache = new Dictionary<string, IGroupAction>();

        #endregion

        #region Public fields

        /// <summary>
        /// Gets the singleton instance.
        /// </summary>
        public static GroupActionManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Gets all cached group-actions.
        /// </summary>
        public ArrayList GroupActions
        {
            // A copy is returned, so callers cannot change the cache.
            get { return new ArrayList(groupActionCache.Values); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Private constructor. Create the singleton instance of this class.
        /// </summary>
        private GroupActionManager()
        {
            // Plugins are loaded once, when the static instance is created.
            LoadAllGroupActions();
        }

        #endregion

        /// <summary>
        /// Load all plugin modules for group-action
        /// </summary>
        private void LoadAllGroupActions()
        {
            PluginManager pm = new PluginManager();
            pm.PluginType = typeof(IGroupAction);
            pm.InterfacePlugin = true;

            ArrayList list = pm.GetPlugins();

            // Each plugin returned is cast to IGroupAction.
            foreach (IGroupAction groupAction in list)
            {
                // Add to cache
                groupActionCache.Add(groupAction.GetType().ToString(), groupAction);
            }
        }

        /// <summary>
        /// Get group-action menu commands and merage into a specified parent menu command.
        /// </summary>
        /// <param name="obj">obj could be CMSDataGridList or IList</param>
        /// <param name="mergeMenuCommands">parent menu command.</param>
        /// <returns>A arraylist of group-action menu commands.</returns>
        public ArrayList GetGroupActionMenuCommands(object obj, ArrayList mergeMenuCommands)
        {
            ArrayList rets = GetGroupActionMenuCommands(obj);

            ArrayList noMergeMenuCommands = new ArrayList();

            // Get the Group-Action menu items that can't be merge to parent menu.
            if (rets != null && rets.Count != 0)
            {
                // A group-action menu whose text exactly matches an existing parent entry gives
                // its children to that entry. Any other menu is added on its own.
                foreach (CMSMenuCommand menuCommand1 in rets)
                {
                    bool merge = false;
                    // Try to merge menu for matching title
                    foreach (CMSMenuCommand menuCommand2 in mergeMenuCommands)
                    {
                        if (menuCommand2.Text == menuCommand1.Text)
                        {
                            // Merge menu command
                            foreach (CMSMenuCommand menuCommand in menuCommand1.MenuCommands)
                            {
                                menuCommand2.MenuCommands.Add(menuCommand);
                            }
                            merge = true;
                            break;
                        }
                    }

                    if (merge == false)
                    {
                        noMergeMenuCommands.Add(menuCommand1);
                    }
                }
            }

            // A separator is added only when the parent already has entries, so a menu never
            // starts with one.
            if (noMergeMenuCommands.Count != 0)
            {
                // Add a separator
                if (mergeMenuCommands.Count != 0)
                    mergeMenuCommands.Add(new SeparatorMenuCommand());

                // Add group-action menu commands
                mergeMenuCommands.AddRange(noMergeMenuCommands);
            }

            return mergeMenuCommands;
        }

        /// <summary>
        /// Get GroupAction menu commands
        /// </summary>
        /// <param name="obj">obj could be OrganisationUnitInfo or CMSDataGridList or IList</param>
        public ArrayList GetGroupActionMenuCommands(object obj)
        {
            // This is to categorise these group actions by product name
            Hashtable htProduct = new Hashtable();

            // Find out group actions that support this obj
            // and add them into hashtable.
            // the key is product name of group action and
            // value is a list of group actions.

            // Loop through all group-action plugins
            foreach (IGroupAction ga in groupActionCache.Values)
            {
                // nagotiate with the user instance
                // wrnning: we assume that the group-action
                // will check user instance itself.
                if (ga.IsSupported(obj, Authentication.Instance.LoggedOnUser))
                {
                    // add into hashtable.
                    ArrayList als = htProduct[ga.Product] as ArrayList;
                    // Actions are grouped into one list per Product value.
                    if (als == null)
                    {
                        als = new ArrayList();
                        htProduct[ga.Product] = als;
                    }

                    als.Add(ga);
                }
            }

            // Check whether hash is null or has no item
            if (htProduct.Keys.Count == 0)
            {
                return new ArrayList();
            }

            // Order all group-actions, put them into one list and return
            ArrayList ret = new ArrayList();

            // Hashtable enumeration order is not defined, so the order of product menus can vary.
            foreach (String en in htProduct.Keys)
            {
                ArrayList als = htProduct[en] as ArrayList;

                if (als == null || als.Count == 0)
                    continue;

                // Order all menus by grouping id
                als.Sort(new GroupActionComparer());

                // Actions with an empty product name go straight to the top level instead of a
                // titled submenu.
                if (en == String.Empty)
                {
                    // Just add group-actions fro a product
                    GroupActionProductMenuCommand gapmc = new GroupActionProductMenuCommand(en, als, obj);

                    // Get all menu commands and add to return
                    ret.AddRange(gapmc.MenuCommands);
                }
                else
                {
                    // Create new group-action group with product's name for other
                    // always, not depending of the number of group-actions within product group
                    ret.Add(new GroupActionProductMenuCommand(en, als, obj));
                }
            }

            return ret;
        }

        // Define a static instance of this class, so other class can reference this class
        private static GroupActionManager instance = new GroupActionManager();
    }

    /// <summary>
    /// Comparer class for sorting group-actions
    /// </summary>
    public class GroupActionComparer : IComparer
    {
        /// <summary>
        /// Compare method
        /// </summary>
        public int Compare(System.Object x, System.Object y)
        {
            IGroupAction a = x as IGroupAction;
            IGroupAction b = y as IGroupAction;

            // A null or non-IGroupAction entry compares as equal to anything.
            if (a == null || b == null)
                return 0;

            // Compare by group id
            int ret = a.Group.CompareTo(b.Group);

            if (ret != 0)
                return ret;

            // Compare by importance
            ret = a.Importance.CompareTo(b.Importance);

            if (ret != 0)
                return ret;

            // Compare by title
            return a.Title.CompareTo(b.Title);
        }
    }

    /// <summary>
    /// Menu command class for groupaction product in context menu
    /// </summary>
    public class GroupActionProductMenuCommand : CMSMenuCommand
    {
        public GroupActionProductMenuCommand(string title, ArrayList groupActions, Object invokeObject)
        {
            this.Text = title;

            if (groupActions.Count == 0)
                return;

            // This relies on the list being sorted by Group. Example: groups 1, 1, 2 give A, B,
            // separator, C.
            int gid = (groupActions[0] as IGroupAction).Group;

            foreach (IGroupAction groupAction in groupActions)
            {
                if (gid != groupAction.Group)
                {
                    this.MenuCommands.Add(new SeparatorMenuCommand());
                    gid = groupAction.Group;
                }

                this.MenuCommands.Add(new GroupActionMenuCommand(groupAction, invokeObject));
            }
        }
    }

    /// <summary>
    /// Menu command class for groupaction in context menu
    /// </summary>
    public class GroupActionMenuCommand : CMSMenuCommand
    {
        #region Private fields

        IGroupAction groupAction = null;
        Object invokeObject = null;

        #endregion

        #region Public properties

        public Object InvokeObject
        {
            get { return invokeObject; }
            set { invokeObject = value; }
        }

        #endregion

        public GroupActionMenuCommand(IGroupAction groupAction, Object invokeObject)
        {
            this.Text = groupAction.Title;
            this.groupAction = groupAction;
            this.invokeObject = invokeObject;
            this.ImageIndex = CMSImageList.Instance.GroupActionIcon(groupAction.IconName);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Cursor.Current = Cursors.WaitCursor;
            string returnMsg = string.Empty;
            bool success = false;
            try
            {
                // The plugin may replace invokeObject through ref. The new value is kept for later
                // clicks on this command.
                success = groupAction.Invoke(ref invokeObject, Authentication.Instance.LoggedOnUser, out returnMsg);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to run group-action command.", ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;

                // report return message
                if (!success)
                {
                    // A failure always shows a message, using a generic text when the plugin gave
                    // none. Success shows one only when a message was returned.
                    if (string.IsNullOrEmpty(returnMsg))
                    {
                        returnMsg = "The operation terminated due to an unexpected problem.";
                    }

                    MessageBox.Show(returnMsg, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (!string.IsNullOrEmpty(returnMsg))
                {
                    MessageBox.Show(returnMsg, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
    }
}
