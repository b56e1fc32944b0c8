/*
 * Builds the "Create <case>" menu, whose submenu lists the case categories and case instances the
 * user can create. The item is enabled only when remote configuration allows case creation and the
 * logged-on user has the CREATE permission on "Cases". The submenu is built in the constructor and
 * rebuilt from scratch each time the popup opens. InitializeCaseMenuItems takes the category
 * commands from CaseCategoryMenuCommandFactory and either flattens a lone category or prunes,
 * sorts and regroups them. Case models are looked up in the data-driven model cache to decide
 * which instances stay under their category and which move to the top level.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using CMS.Ui.Plugin;
using CMS.Ui.Case.MenuCommands;
using CMS.Ui.DataDriven.MenuCommands;
using CMS.Ui.MenuCommands;
using CMS.Ui.Util;
using CMS.Ui.Images;

using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Util;
using CMS.Business.Plugin;
using CMS.Business.Domain;
using CMS.Business.Security.Shared;

using CMS.Config;

using CMS.Ui.Client.TreeView.TreeNodes;

namespace CMS.Ui.Client.MenuItems
{
    public class CreateCaseMenuItem : BaseClientMenuCommand
    {
        /// <summary>
        /// Only used by OnClick, which forwards the click to it when it is not null.
        /// </summary>
        private CMSMenuCommand singleDeployment = null;

        private IClientProvider _clientProvider = null;
        /// <summary>
        /// Replacing the provider changes which client the next rebuild in OnPopupStart passes to
        /// the factory.
        /// </summary>
        public IClientProvider ClientDescriptor
        {
            get { return _clientProvider; }
            set { _clientProvider = value; }
        }

        public CreateCaseMenuItem(IClientProvider clientDes)
        {           
            _clientProvider = clientDes;

            Text = "Create " + DomainManager.Instance.CaseSingular;

            bool enabled = RemoteConfigProxy.AllowCaseCreate;
            // Both conditions must hold, so a user with CREATE permission still gets a disabled
            // item when AllowCaseCreate is false, and no submenu is built.
            Enabled = enabled && RoleController.Instance.HasPermission("Cases", new string[] { "CREATE" }, Authentication.Instance.LoggedOnUser.ID);    
            if (Enabled)
            {
                InitializeCaseMenuItems(_clientProvider);                
            }
        }
        
        /// <summary>
        /// The submenu is rebuilt before the base popup logic runs, so categories, models and
        /// configuration are read again on every open.
        /// </summary>
        public override void OnPopupStart()
        {
            InitializeCaseMenuItems(_clientProvider);                

            base.OnPopupStart();
        }
        
        protected void InitializeCaseMenuItems(IClientProvider clientProvider)
        {
            MenuCommands.Clear(); // remove the previous menu commands ready to be re-initialized

            //Get all
            CaseCategoryMenuCommandFactory factory = new CaseCategoryMenuCommandFactory();
            // Each element is treated as a category command whose MenuCommands holds its case
            // instance commands.
            ArrayList commands = factory.CreateAll(clientProvider);
            
            if ( commands.Count == 1 )
            {
                //if there's only the default browser category in the commands then by-pass this level
                
                // copy to a new list first so the source category menu commands menu command collection isn't changed
                List<CMSMenuCommand> menuCommands = new List<CMSMenuCommand>();
                // Exactly one category means its children become this item's direct children and
                // the category level is not shown.
                foreach (CMSMenuCommand command in ( commands[0] as CMSMenuCommand ).MenuCommands)
                {
                    menuCommands.Add(command);
                }
                foreach (CMSMenuCommand command in menuCommands)
                {
                    MenuCommands.Add(command);
                }
            }
            else
            {              
                // Collects instances taken out of their categories; after sorting they are
                // appended to the top level after all non-empty categories.
                List<CMSMenuCommand> caseInstanceCurrentCategories = new List<CMSMenuCommand>();
                
                // remove sub categories
                foreach( CMSMenuCommand category in commands )
                {
                    List<CMSMenuCommand> removeCatSub = new List<CMSMenuCommand>();
                    // iterate menus in category
                    foreach( CaseInstanceMenuCommand instance in category.MenuCommands )
                    {                        
                        // The setting is read again for each instance and defaults to true; when
                        // it is false, every instance leaves its category, which later drops out
                        // as empty.
                        if (!CMSConfigurationSettings.GetConfigBoolean("cms.use.case.category.hierarchy", true))
                        {
                            // remove sub categories only if the categories are not displayed hierarchically
                            removeCatSub.Add(instance);
                        }
                        else
                        {
                            // Instances that are not data-driven commands stay in their category.
                            DataDrivenInstanceMenuCommand iCmd = (object)instance as DataDrivenInstanceMenuCommand;
                            if(iCmd == null)
                            {
                                continue;
                            }
                            
                            // because a case's category and instance are not stored directly with the
                            // case instance menu command we need to search through all the case category models.
                            IDataDrivenCaseModel caseModel = null;
                            foreach (IDataDrivenModel model in DDMdlCache.Instance.GetModels( true ).Values)
                            {
                                if( !( model is IDataDrivenCaseModel ) )
                                {
                                    continue;
                                }
                                IDataDrivenCaseModel caseModelTemp = (IDataDrivenCaseModel)model;
                                // Both category and instance must match, ignoring case; the first
                                // matching case model in the cache wins.
                                if( String.Compare( caseModelTemp.Category, iCmd.Category, true) == 0 && 
                                    String.Compare( caseModelTemp.Instance, iCmd.Instance, true ) == 0 )
                                {
                                    caseModel = caseModelTemp;
                                    break;
                                }
                            }
                            
                            // model is mandatory
                            if(caseModel == null)
                            {
                                // With no matching model, the instance is left in its category.
                                continue;
                            }
                            
                            // cache this value for the next statement
                            string dontShowInCategory = caseModel.Attributes["category.hierarchy"];
                            // A missing or empty attribute keeps the instance in its category; any
                            // other value except "True" (any case) moves it, so "false" or "no"
                            // moves it while "TRUE" keeps it.
                            if ( !String.IsNullOrEmpty(dontShowInCategory) )
                            {
                                if( String.Compare ( dontShowInCategory, bool.TrueString, true ) != 0 )
                                {
                                    removeCatSub.Add(instance);
                                }
                            }
                        }
                    }
                    // Removal waits until the inner loop ends so the collection is not changed
                    // while the foreach over it is running.
                    foreach (CMSMenuCommand remove in removeCatSub)
                    {
                        category.MenuCommands.Remove(remove);
                    }
                    caseInstanceCurrentCategories.AddRange(removeCatSub);
                }
                                
                //sorting the instance list in an category
                foreach (CMSMenuCommand category in commands)
                {
                    // Children are copied out, cleared and added back sorted by Text, so each
                    // category's instances are alphabetical.
                    List<CMSMenuCommand> temp = new List<CMSMenuCommand>();
                    foreach (CMSMenuCommand instance in category.MenuCommands)
                    {
                        temp.Add(instance);
                    }
                    category.MenuCommands.Clear();
                    temp.Sort(new SortMenuCommandComparer());
                    category.MenuCommands.AddRange(temp.ToArray());
                    // Categories left empty by the pruning above are not added to the menu.
                    if (category.MenuCommands.Count != 0)
                    {
                        MenuCommands.Add(category);
                    }
                }
                
                //sorting the category list
                caseInstanceCurrentCategories.Sort(new SortMenuCommandComparer());              
                // Pulled-out instances are sorted alphabetically and added after the categories,
                // so they show at the end of the menu.
                foreach (CMSMenuCommand command in caseInstanceCurrentCategories)
                {
                    MenuCommands.Add(command);
                }
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // Nothing in this class assigns singleDeployment, so only the base click handling runs
            // unless it is set.
            if (singleDeployment == null)
                return;
            singleDeployment.OnForceClick();
        }

        /// <summary>
        /// Orders menu commands by their Text with String.Compare, which is culture-sensitive and
        /// case-sensitive and sorts a null Text first.
        /// </summary>
        public class SortMenuCommandComparer : IComparer<CMSMenuCommand>
        {
            public int Compare(CMSMenuCommand x, CMSMenuCommand y)
            {
                return String.Compare(x.Text, y.Text);
            }
        }
    }
}
