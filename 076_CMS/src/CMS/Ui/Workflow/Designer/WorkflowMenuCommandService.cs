/*
 * Builds and shows the workflow designer's context menus from commands already registered with
 * this service. ShowContextMenu picks an item list by menu ID, wraps each registered command in a
 * MenuItem whose Tag holds that command, and shows the menu over the WorkflowView at the requested
 * point. Clicking an item invokes its command through OnMenuClicked. Each list builder offers
 * items only while every selected component is an activity, and only for command IDs that
 * FindCommand returns. In read-only mode the selection menu is never shown, while the page layout,
 * zoom and pan menus still are.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;

using System.ComponentModel.Design.Serialization;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel;

namespace CMS.Ui.Workflow.Designer
{
    internal sealed class WorkflowMenuCommandService : MenuCommandService
    {
        /// <summary>
        /// Set from the constructor argument; when true, the Cut, Copy, Paste and Delete selection
        /// menu is suppressed.
        /// </summary>
        private bool readOnly = true;

        /// <summary>
        /// The provider given to the base is what GetService later queries for the selection
        /// service and the WorkflowView.
        /// </summary>
        public WorkflowMenuCommandService(IServiceProvider serviceProvider, bool readOnly)
            : base(serviceProvider)
        {
            this.readOnly = readOnly;
        }

        /// <summary>
        /// x and y are screen coordinates, which are converted to the WorkflowView's client
        /// coordinates before the menu is shown.
        /// </summary>
        public override void ShowContextMenu(CommandID menuID, int x, int y)
        {
            MenuItem[] menuItems = null;
            // selection menu
            if (menuID == WorkflowMenuCommands.SelectionMenu && !readOnly)
            {
                // Built only when not read-only. A read-only selection request falls through the
                // other IDs, matches none, and shows nothing.
                menuItems = GetSelectionMenuItems();
            }
            // page layout menu
            else if (menuID == WorkflowMenuCommands.PageLayoutMenu)
            {
                menuItems = GetPrintPreviewMenuItems();
            }
            // zoom menu
            else if (menuID == WorkflowMenuCommands.ZoomMenu)
            {
                menuItems = GetZoomMenuItems();
            }
            // pan menu
            else if (menuID == WorkflowMenuCommands.PanMenu)
            {
                menuItems = GetPanMenuItems();
            }

            // An unknown menu ID, or a list in which no command is registered, shows no menu.
            if (menuItems == null || menuItems.Length == 0)
            {
                return;
            }

            ContextMenu contextMenu = new ContextMenu();
            if (menuItems.Length != 0)
            {
                foreach (MenuItem item in menuItems)
                {
                    contextMenu.MenuItems.Add(item);
                }
            }

            // Without a WorkflowView service the menu is built but never shown.
            WorkflowView workflowView = GetService(typeof(WorkflowView)) as WorkflowView;
            if (workflowView != null)
            {
                contextMenu.Show(workflowView, workflowView.PointToClient(new Point(x, y)));
            }
        }

        /// <summary>
        /// Runs the MenuCommand stored in the clicked item's Tag; items that carry no command do
        /// nothing.
        /// </summary>
        private void OnMenuClicked(object sender, EventArgs e)
        {
            MenuItem item = sender as MenuItem;
            if (item != null && item.Tag is MenuCommand)
            {
                MenuCommand menuCommand = item.Tag as MenuCommand;
                menuCommand.Invoke();
            }
        }

        /// <summary>
        /// Offers Cut, Copy, Paste and Delete for the current selection.
        /// </summary>
        private MenuItem[] GetSelectionMenuItems()
        {
            List<MenuItem> creationMenuItems = new List<MenuItem>();

            // determine if any non activities are selected.
            // if only activities are selected, create menus
            bool onlyActivitiesSelected = true;
            // A missing selection service or an empty selection counts as activities-only, so the
            // items are still offered.
            ISelectionService selectionService = GetService(typeof(ISelectionService)) as ISelectionService;
            if (selectionService != null)
            {
                foreach (object component in selectionService.GetSelectedComponents())
                {
                    if (!(component is Activity))
                    {
                        onlyActivitiesSelected = false;
                        break;
                    }
                }
            }

            // add our selection commands
            if (onlyActivitiesSelected)
            {
                Dictionary<CommandID, string> commandHash = new Dictionary<CommandID, string>();
                // add our selection commands
                commandHash.Add(StandardCommands.Cut, "Cut");
                commandHash.Add(StandardCommands.Copy, "Copy");
                commandHash.Add(StandardCommands.Paste, "Paste");
                commandHash.Add(StandardCommands.Delete, "Delete");
                foreach (CommandID commandID in commandHash.Keys)
                {
                    // Commands that are not registered with this service are skipped, so the menu
                    // may hold fewer items than the dictionary lists.
                    MenuCommand menuCommand = base.FindCommand(commandID);
                    if (menuCommand != null)
                    {
                        // The dictionary value becomes the visible label, and Tag carries the
                        // command for OnMenuClicked.
                        MenuItem menuItem = new MenuItem(commandHash[commandID], new EventHandler(OnMenuClicked));
                        menuItem.Tag = menuCommand;
                        creationMenuItems.Add(menuItem);
                    }
                }
            }

            return creationMenuItems.ToArray();
        }

        /// <summary>
        /// Builds the page layout menu from Default, Print Preview and Print, using the same
        /// selection check and command lookup as the selection menu.
        /// </summary>
        private MenuItem[] GetPrintPreviewMenuItems()
        {
            List<MenuItem> creationMenuItems = new List<MenuItem>();

            // determine if any non activities are selected.
            // if only activities are selected, create menus
            bool onlyActivitiesSelected = true;
            ISelectionService selectionService = GetService(typeof(ISelectionService)) as ISelectionService;
            if (selectionService != null)
            {
                foreach (object component in selectionService.GetSelectedComponents())
                {
                    if (!(component is Activity))
                    {
                        onlyActivitiesSelected = false;
                        break;
                    }
                }
            }

            // add our selection commands
            if (onlyActivitiesSelected)
            {
                Dictionary<CommandID, string> commandHash = new Dictionary<CommandID, string>();
                // add our selection commands
                commandHash.Add(WorkflowMenuCommands.DefaultPage, "Default");
                commandHash.Add(WorkflowMenuCommands.PrintPreviewPage, "Print Preview");
                commandHash.Add(WorkflowMenuCommands.Print, "Print");
                foreach (CommandID commandID in commandHash.Keys)
                {
                    MenuCommand menuCommand = base.FindCommand(commandID);
                    if (menuCommand != null)
                    {
                        MenuItem menuItem = new MenuItem(commandHash[commandID], new EventHandler(OnMenuClicked));
                        menuItem.Tag = menuCommand;
                        creationMenuItems.Add(menuItem);
                    }
                }
            }

            return creationMenuItems.ToArray();
        }

        /// <summary>
        /// Serves the pan menu with Zoom In, Zoom Out, Pan and the default filter command, using
        /// the same selection check and lookup.
        /// </summary>
        private MenuItem[] GetPanMenuItems()
        {
            List<MenuItem> creationMenuItems = new List<MenuItem>();

            // determine if any non activities are selected.
            // if only activities are selected, create menus
            bool onlyActivitiesSelected = true;
            ISelectionService selectionService = GetService(typeof(ISelectionService)) as ISelectionService;
            if (selectionService != null)
            {
                foreach (object component in selectionService.GetSelectedComponents())
                {
                    if (!(component is Activity))
                    {
                        onlyActivitiesSelected = false;
                        break;
                    }
                }
            }

            // add our selection commands
            if (onlyActivitiesSelected)
            {
                Dictionary<CommandID, string> commandHash = new Dictionary<CommandID, string>();
                // add our selection commands
                commandHash.Add(WorkflowMenuCommands.ZoomIn, "Zoom In");
                commandHash.Add(WorkflowMenuCommands.ZoomOut, "Zoom Out");
                commandHash.Add(WorkflowMenuCommands.Pan, "Pan");
                commandHash.Add(WorkflowMenuCommands.DefaultFilter, "Default");
                foreach (CommandID commandID in commandHash.Keys)
                {
                    MenuCommand menuCommand = base.FindCommand(commandID);
                    if (menuCommand != null)
                    {
                        MenuItem menuItem = new MenuItem(commandHash[commandID], new EventHandler(OnMenuClicked));
                        menuItem.Tag = menuCommand;
                        creationMenuItems.Add(menuItem);
                    }
                }
            }

            return creationMenuItems.ToArray();
        }

        /// <summary>
        /// Serves the zoom menu with fixed levels from 400% down to 50% plus Fit (ShowAll), using
        /// the same selection check and lookup.
        /// </summary>
        private MenuItem[] GetZoomMenuItems()
        {
            List<MenuItem> creationMenuItems = new List<MenuItem>();

            // determine if any non activities are selected.
            // if only activities are selected, create menus
            bool onlyActivitiesSelected = true;
            ISelectionService selectionService = GetService(typeof(ISelectionService)) as ISelectionService;
            if (selectionService != null)
            {
                foreach (object component in selectionService.GetSelectedComponents())
                {
                    if (!(component is Activity))
                    {
                        onlyActivitiesSelected = false;
                        break;
                    }
                }
            }

            // add our selection commands
            if (onlyActivitiesSelected)
            {
                Dictionary<CommandID, string> commandHash = new Dictionary<CommandID, string>();
                // add our selection commands
                commandHash.Add(WorkflowMenuCommands.Zoom400Mode, "400%");
                commandHash.Add(WorkflowMenuCommands.Zoom300Mode, "300%");
                commandHash.Add(WorkflowMenuCommands.Zoom200Mode, "200%");
                commandHash.Add(WorkflowMenuCommands.Zoom150Mode, "150%");
                commandHash.Add(WorkflowMenuCommands.Zoom100Mode, "100%");
                commandHash.Add(WorkflowMenuCommands.Zoom75Mode, "75%");
                commandHash.Add(WorkflowMenuCommands.Zoom50Mode, "50%");
                commandHash.Add(WorkflowMenuCommands.ShowAll, "Fit");
                foreach (CommandID commandID in commandHash.Keys)
                {
                    MenuCommand menuCommand = base.FindCommand(commandID);
                    if (menuCommand != null)
                    {
                        MenuItem menuItem = new MenuItem(commandHash[commandID], new EventHandler(OnMenuClicked));
                        menuItem.Tag = menuCommand;
                        creationMenuItems.Add(menuItem);
                    }
                }
            }

            return creationMenuItems.ToArray();
        }
    }
}
