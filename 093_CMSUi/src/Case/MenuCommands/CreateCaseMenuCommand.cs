using System;
using System.Collections.Generic;

using CMS.Business.Case;
using CMS.Ui.MenuCommands;
using CMS.Ui.Plugin;
using CMS.Security;
using CMS.Ui.Util;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Security.Shared;
using CMS.Ui.Desktop;
using CMS.Ui.Client.MenuItems;
using CMS.Business.Domain;
using CMS.Ui.DataDriven.MenuCommands;
using CMS.Config;
using CMS.Ui.Forms.Navigator;
using CMS.Business.DataDriven.Case;
using CMS.Shared;

namespace CMS.Ui.Case.MenuCommands
{
    /// <summary>
    /// </summary>
    public class CreateCaseMenuCommand : CaseMenuCommand
    {
        // Value is need only this way in the hierarchy based menu initialization
        private IClientProvider _clientProvder = null;

        /// <summary>
        /// </summary>
        public CreateCaseMenuCommand()
        {
            // The submenu is rebuilt whenever the command is created and again on each popup.
            // Access is controlled by the CREATE permission on "Cases".
            Text = "Create " + DomainManager.Instance.CaseSingular;
            Enabled = RoleController.Instance.HasPermission("Cases", new string[] { "CREATE" }, Authentication.Instance.LoggedOnUser.ID);
            InitializeCaseMenuItems();

            // The command is hidden when no category yields any create items.
            Visible = MenuCommands.Count != 0;
        }

        /// <summary>
        /// </summary>
        public CreateCaseMenuCommand(IClientProvider clientProvider)
        {
            // The client provider is handed to the category factory, so the sub-items can be tied
            // to that client.
            _clientProvder = clientProvider;
            Text = "Create " + DomainManager.Instance.CaseSingular;
            Enabled = RoleController.Instance.HasPermission("Cases", new string[] { "CREATE" }, Authentication.Instance.LoggedOnUser.ID);
            InitializeCaseMenuItems();

            Visible = MenuCommands.Count != 0;
        }

        /// <summary>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Execute(object sender, EventArgs e)
        {
            //Processed through the pop up hook on sub menu items
        }

        /// <summary>
        /// </summary>
        public override void OnPopupStart()
        {
            // The items are rebuilt before the base popup handling runs, so the config and model
            // changes show on every open.
            InitializeCaseMenuItems();
            base.OnPopupStart();
        }


        /// <summary>
        /// </summary>
        protected void InitializeCaseMenuItems()
        {
            // The list is cleared first, so repeated rebuilds do not duplicate entries.
            MenuCommands.Clear();

            CaseCategoryMenuCommandFactory commandFactory = new CaseCategoryMenuCommandFactory();
            System.Collections.ArrayList menuItems = commandFactory.CreateAll(_clientProvder);

            // With exactly one category, its items replace the category level itself.
            if (menuItems.Count == 1)
            {
                //If only one category defined don't display the category command instead move
                //the sub menu items up a level
                foreach (CMSMenuCommand menuCmd in ((CMSMenuCommand)menuItems[0]).MenuCommands)
                {
                    MenuCommands.Add(menuCmd);
                }
            }
            else
            {
                //Check configuration file to see if sub items can be displayed at root level
                List<CMSMenuCommand> tobeRoot = new List<CMSMenuCommand>();
                // For each category, items flagged to leave the hierarchy are moved out and
                // gathered for the root level.
                foreach (CMSMenuCommand menuCmd in menuItems)
                {
                    List<CMSMenuCommand> itemsToBeremoved = new List<CMSMenuCommand>();

                    // The cast assumes every child is a CaseInstanceMenuCommand. Any other type
                    // throws an InvalidCastException here.
                    foreach (CaseInstanceMenuCommand item in menuCmd.MenuCommands)
                    {
                        // When the global hierarchy setting is false, every item goes to the root.
                        // The default is true.
                        if (!CMSConfigurationSettings.GetConfigBoolean("cms.use.case.category.hierarchy", true))
                        {
                            itemsToBeremoved.Add(item);
                            continue;
                        }

                        //Need to check if inheritance, then look up category to find out if inheritance
                        //is turned off
                        DataDrivenInstanceMenuCommand ddiMenuCmd = item as DataDrivenInstanceMenuCommand;
                        // Items that are not data-driven instance commands always stay in their
                        // category.
                        if (ddiMenuCmd == null)
                        {
                            continue;
                        }

                        IDataDrivenCaseModel model = null;
                        // Category and instance are matched case-insensitively, and the first
                        // matching case model wins.
                        foreach (IDataDrivenModel m in DDMdlCache.Instance.GetModels(true).Values)
                        {
                            IDataDrivenCaseModel temp = m as IDataDrivenCaseModel;

                            //Just move on if the model type is not a case but continue to look
                            if (temp == null)
                            {
                                continue;
                            }

                            //match on category and instance from instance menu item
                            if (string.Compare(temp.Category, ddiMenuCmd.Category, true) == 0 && string.Compare(temp.Instance, ddiMenuCmd.Instance, true) == 0)
                            {
                                model = temp;
                                break;
                            }
                        }

                        //Couldn't find case model so move on
                        if (model == null)
                        {
                            // When no model matches, the item stays in its category.
                            continue;
                        }

                        //All related case models should hav same category isolated from one another
                        string hierarchy = model.Attributes["category.hierarchy"];
                        //if config item is not specified ignore over rides
                        if (!string.IsNullOrEmpty(hierarchy) && string.Compare(hierarchy, Boolean.TrueString, true) != 0)
                        {
                            // A blank attribute keeps the item. Any value other than "true" (in
                            // any case) moves it to the root.
                            itemsToBeremoved.Add(item);
                        }
                    }

                    //Process remove outside foreach
                    foreach (CMSMenuCommand remCmd in itemsToBeremoved)
                    {
                        // Removal happens after the enumeration, because changing the collection
                        // inside the loop would break it.
                        menuCmd.MenuCommands.Remove(remCmd);
                    }

                    //Add all the items that will be moved to the root to their collection
                    tobeRoot.AddRange(itemsToBeremoved);
                }

                //Add all the case categories that have at least one menu command
                foreach (CMSMenuCommand menuCommand in menuItems)
                {
                    // A category left empty after the moves is dropped. The root items are added
                    // after the categories.
                    if (menuCommand.MenuCommands.Count != 0)
                    {
                        MenuCommands.Add(menuCommand);
                    }
                }

                //Add all the items that need to be added at the root level
                foreach (CMSMenuCommand c in tobeRoot)
                {
                    MenuCommands.Add(c);
                }
            }
        }
    }
}
