/*
 * Handles the client screens on the desktop: opening a client from the tree, creating or editing a
 * client in a data-driven form, building the client context menu and searching for existing
 * clients by name or reference. A new client goes through PreformCreate, then the pre-create
 * hooks, then the form, then CreateClient. CreateClient builds the factory type named on the
 * client model, which by default is StandardClientCreateAction; that factory asks about duplicates
 * and then runs _StandardClientCreateAction. A client that already has an ID goes to
 * _StandardClientUpdateAction instead. Each action queues two thread-pool work items, one that
 * saves through the client session and one that animates a ProgressWindow, and they share a
 * completion flag and the clientInfo field. After the save, the action sends a notification and
 * runs the post hooks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Config;
using CMS.Business;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Business.Search;
using CMS.Business.Client;
using CMS.Business.Doc;
using CMS.Business.DataDriven;

using CMS.Ui.Util;
using CMS.Ui.Forms;
using CMS.Ui.Client.TreeView.TreeNodes;
using CMS.Business.Localisation;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.DataDriven;
using CMS.Ui.DataDriven.Hooks;
using CMS.Ui.Notification;
using CMS.Ui.Desktop;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Archive.Beta;
using CMS.Ui.Forms.Security;

using CMS.Security;

namespace CMS.Ui.Client.MenuItems
{
    /// <summary>
    /// All members are static, so tree nodes, menus and factories call it without an instance; the
    /// only state it keeps is the cached create-case menu item.
    /// </summary>
    public static class ClientUiController
    {
        /// <summary>
        /// Built the first time a menu is made for an open client while case creation is allowed,
        /// then reused. Later builds only point its client descriptor at the new client, so a menu
        /// still holding the item sees whichever client was built last.
        /// </summary>
        private static CreateCaseMenuItem _createCaseMenuItem;

        /// <summary>
        /// Performs a standard action when a client tree node is double clicked.
        /// </summary>
        /// <param name="node"></param>
        public static void PerformClientTreeNodeDoubleClick(CMS.Ui.Case.TreeNodes.InfoTreeNode node)
        {
            // Any exception from the three branches is logged here and never reaches the
            // double-click handler.
            try
            {
                // Only one branch runs, because each returns. The document explorer comes first
                // when this setting is true (the default), then the accounts explorer command if
                // that factory has one, then the data-driven client view.
                if (CMSConfigurationSettings.GetConfigBoolean(UiConstants.CLIENT_DBLCLICK_OPEN_DOC_EXPLR_KEY, true))
                {
                    // The wait cursor covers the document explorer load and is put back once
                    // ShowInstance returns.
                    Cursor.Current = Cursors.WaitCursor;

                    DocumentExplorerForm.ShowInstance(node.InfoDescriptor.ID);

                    Cursor.Current = Cursors.Default;
                    return;
                }

                if (AccountsExplorerMenuFactory.Instance.HasMenuCommand)
                {
                    AccountsExplorerMenuFactory.Instance.GetAccountMenuCommand(node.InfoDescriptor).OnForceClick();
                    return;
                }

                // The as-cast gives null when the node's descriptor is not an
                // IClientInfoDescriptor, and that null is what OpenClient receives.
                DataDrivenUiUtil.OpenClient(node.InfoDescriptor as IClientInfoDescriptor);
            }
            catch (Exception error)
            {
                CMSLogger.Logger.Error(error);
            }
        }


        /// <summary>
        /// Performs the action to use if a client is being created.
        /// </summary>
        /// <returns></returns>
        public static bool PreformCreate()
        {
            // When the "cms.imanage.cancelled" flag is set, creation stops before any model is
            // loaded and the caller gets false.
            if (CMSConfigurationSettings.GetConfigBoolean("cms.imanage.cancelled", false))
            {
                MessageBox.Show("This feature is not available whilst you are not logged into iManage.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            // The "oe.client" model is tried first and "client" is the fallback. If neither
            // exists, the CMSException is not caught here and goes to the caller.
            IDataDrivenModel model = DDMdlCache.Instance.GetModel("oe.client");

            if (model == null)
            {
                model = DDMdlCache.Instance.GetModel("client");

                if (model == null)
                {
                    throw new CMSException("Failed to create the appropriate data driven client model");
                }
            }

            // The new instance must implement IClientInfo; otherwise the as-cast gives null and a
            // CMSException is thrown.
            IClientInfo pendingClient = DDMdlCache.Instance.MakeInstance(model, true) as IClientInfo;

            if (pendingClient == null)
            {
                throw new CMSException("Failed to create the appropriate data driven client");
            }

            // Only hooks of type IDDGuiCrudHook run, against the unsaved client and the logged-on
            // user. A false result shows an error and returns false before any form opens.
            bool successfulPreHooks = DDHooksHelper.RunPreCreateHooks(pendingClient, Authentication.Instance.LoggedOnUser, typeof(IDDGuiCrudHook));

            if (!successfulPreHooks)
            {
                MessageBox.Show("Failed to pre create the Client.", DomainManager.Instance.Domain + " - Create Client Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            DataDrivenForm ddForm = new DataDrivenForm();
            ddForm.FeatureName = "Clients";
            ddForm.DataDrivenInfo = pendingClient;
            ddForm.StartPosition = FormStartPosition.CenterParent;

            // In MDI mode the form is shown without blocking inside the desktop MDI parent, and
            // the method returns true once it is visible. The save then happens later in
            // OnFormClosed; the modal path below saves in this method.
            if (CMSConfigurationSettings.GetConfigBoolean(UiConstants.DD_MDI_FORM, false))
            {
                ddForm.MdiParent = DesktopMdiParent.Instance.MdiParent;
                ddForm.FormClosed += new FormClosedEventHandler(OnFormClosed);

                // The form opens minimized and is then maximized when there is no active MDI
                // child. If the active child is, for example, Normal, both states become Normal,
                // so the new form matches the current layout.
                FormWindowState showState = FormWindowState.Minimized;
                FormWindowState finalState = FormWindowState.Maximized;

                if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null)
                {
                    showState = finalState = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
                }

                ddForm.WindowState = showState;

                try
                {
                    // The window state is applied only after Show and BringToFront. Any exception
                    // while showing is logged and reported as false.
                    ddForm.Show();
                    ddForm.BringToFront();
                    ddForm.WindowState = finalState;
                }
                catch (Exception error)
                {
                    CMSLogger.Logger.Error(error);
                    return false;
                }

                return true;
            }

            // Cancel returns true, because the user chose not to save and nothing failed. Only
            // other results go on to save.
            if (ddForm.ShowDialog() == DialogResult.Cancel)
            {
                return true;
            }

            // The client is read back from the form rather than taken from pendingClient.
            IClientInfo savedClient = ddForm.DataDrivenInfo as IClientInfo;

            // An ID of -1 marks a record that has not been saved yet and is sent to create; any
            // other ID is sent to update.
            if (savedClient.ID == -1)
            {
                return CreateClient(savedClient);
            }
            else
            {
                return UpdateClient(savedClient);
            }
        }

        /// <summary>
        /// Handles the MDI path only. The handler removes itself so each form is handled once, and
        /// only an OK result saves. Unlike the modal path it always calls CreateClient and never
        /// checks the ID.
        /// </summary>
        private static void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            DataDrivenForm ddForm = sender as DataDrivenForm;

            ddForm.FormClosed -= OnFormClosed;

            if (ddForm.DialogResult != DialogResult.OK)
            {
                return;
            }

            CreateClient(ddForm.DataDrivenInfo as IClientInfo);
        }

        /// <summary>
        /// Picks the create behaviour from the client model, so a model can swap in its own factory
        /// without changing this code.
        /// </summary>
        private static bool CreateClient(IClientInfo clientInfo)
        {
            //Parse the IGuiClientCreateFactory on the client model attributes.  This allows different
            //create actions to be performed.
            string clientCreateFactory = "CMS.Ui.Client.MenuItems.StandardClientCreateAction";

            // The model attribute "guiclientcreatefactory" holds a type name; for example
            // "CMS.Ui.Client.MenuItems.NoDupSearchClientCreateAction" selects the factory that
            // skips the duplicate checks.
            if (clientInfo.Model.Attributes.ContainsKey("guiclientcreatefactory"))
            {
                clientCreateFactory = clientInfo.Model.Attributes["guiclientcreatefactory"];
            }

            // Type.GetType finds a type given only by its namespace-qualified name in the calling
            // assembly or mscorlib, so a type elsewhere needs an assembly-qualified name. The type
            // also needs a public parameterless constructor and must implement IClientGuiFacory,
            // or activation or the cast throws.
            IClientGuiFacory factory = (IClientGuiFacory)Activator.CreateInstance(Type.GetType(clientCreateFactory));

            if (factory == null)
            {
                throw new CMSException("Failed to created client create factory - " + clientCreateFactory);
            }

            return factory.CreateClient(clientInfo);
        }

        /// <summary>
        /// Updates the client
        /// </summary>
        /// <param name="clientInfo"></param>
        /// <returns></returns>
        private static bool UpdateClient(IClientInfo clientInfo)
        {
            // Updates always use the standard action; no factory from the model is looked up.
            _StandardClientUpdateAction action = new _StandardClientUpdateAction(clientInfo);

            return action.Run();
        }

        /// <summary>
        /// Check the owner of all documents contained in the info descriptor
        /// is the current user.
        /// </summary>
        /// <param name="infoDes"></param>
        /// <returns></returns>
        public static bool UserOwnsAllDocuments(IDDInfoDescriptor infoDes)
        {
            // Any exception, including one from fetching the documents, is logged and gives false,
            // so a failure counts as the user not owning the documents.
            try
            {
                List<IDocumentInfo> documents = BusinessAdapter.Instance.Document.GetDocuments(infoDes);

                // Returns false at the first document owned by another user ID; an empty document
                // list gives true.
                foreach (IDocumentInfo document in documents)
                {
                    if (document.Owner != Authentication.Instance.LoggedOnUser.ID)
                    {
                        return false;
                    }
                }
            }
            catch (Exception error)
            {
                CMSLogger.Logger.Error(error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets a list of client menu commands.
        /// </summary>
        /// <param name="clientDes"></param>
        /// <param name="myClients"></param>
        /// <returns></returns>
        public static List<CMSMenuCommand> GetClientMenuCommands(IClientInfoDescriptor clientDes, bool myClients, string context)
        {
            // Separators group the entries, and closed or locked-down clients get a shorter list.
            List<CMSMenuCommand> menuCommands = new List<CMSMenuCommand>();

            // The first entry is always the properties command: the accounts explorer command when
            // that factory has one, otherwise ClientPropertiesMenuCommand.
            menuCommands.Add(AccountsExplorerMenuFactory.Instance.HasMenuCommand ? AccountsExplorerMenuFactory.Instance.GetAccountMenuCommand(clientDes) : new ClientPropertiesMenuCommand(clientDes));

            // A locked-down client gets only properties, open-location (in the SEARCH context
            // only) and the document explorer, with no separators.
            if (InfoSecurityLockdown.Instance.IsLockedDown(clientDes.ModelId, clientDes.ID))
            {
                // String.Compare with ignoreCase true, so "search" or "Search" also match.
                if (String.Compare(context, "SEARCH", true) == 0)
                {
                    menuCommands.Add(new OpenClientLocationMenuCommand(clientDes));
                }

                menuCommands.Add(new DocumentExplorerMenuCommand(clientDes));
                return menuCommands;
            }

            if (String.Compare(context, "SEARCH", true) == 0)
            {
                menuCommands.Add(new OpenClientLocationMenuCommand(clientDes));
            }

            menuCommands.Add(new SeparatorMenuCommand());

            menuCommands.Add(new DocumentExplorerMenuCommand(clientDes));
            menuCommands.Add(new ActivityExplorerMenuCommand(clientDes));

            // Closed clients lose the booklet editor, the users list and the whole block further
            // down, but keep delete and get reopen in place of close.
            if (!clientDes.Closed)
            {
                menuCommands.Add(new BookletEditorMenuCommand(clientDes));
            }

            menuCommands.Add(new SeparatorMenuCommand());

            // Admin mode normally means having the Administrator role. When the accounts explorer
            // factory has a command, it means the user's name is exactly "Admin" instead, and the
            // role no longer counts.
            bool adminMode = Authentication.Instance.LoggedOnUser.HasRole("Administrator");

            if (AccountsExplorerMenuFactory.Instance.HasMenuCommand)
            {
                adminMode = Authentication.Instance.LoggedOnUser.Name == "Admin";
            }

            if (adminMode)
            {
                // The command sets its own Enabled from the Administrator role. A user named
                // "Admin" without that role therefore sees it disabled.
                menuCommands.Add(new SetClientSecurityMenuCommand(clientDes));
            }

            menuCommands.Add(new DeleteClientMenuItem(clientDes));

            menuCommands.Add(clientDes.Closed ? new ReopenClientMenuItem(clientDes) : new CloseClientMenuItem(clientDes));

            // The users list shows by default and can be turned off with
            // "cms.showfeeearners.display".
            if (CMSConfigurationSettings.GetConfigBoolean("cms.showfeeearners.display", true) && !clientDes.Closed)
            {
                menuCommands.Add(new SeparatorMenuCommand());
                menuCommands.Add(new ShowClientUsersMenuItem(clientDes));
            }

            if (!clientDes.Closed)
            {
                if (RemoteConfigProxy.AllowCaseCreate)
                {
                    menuCommands.Add(new SeparatorMenuCommand());

                    // The ClientProvider is built only once, for the first client. After that,
                    // only the descriptor's Client property is reassigned.
                    if (null == _createCaseMenuItem)
                    {
                        ClientProvider provider = new ClientProvider(clientDes);
                        _createCaseMenuItem = new CreateCaseMenuItem(provider);
                    }
                    else
                    {
                        _createCaseMenuItem.ClientDescriptor.Client = clientDes;
                    }

                    menuCommands.Add(_createCaseMenuItem);
                }

                //Seperator
                menuCommands.Add(new SeparatorMenuCommand());

                //New diary entry
                menuCommands.Add(new ClientDiaryMenuItem(clientDes));

                //Email
                menuCommands.Add(new EmailClientMenuItem(clientDes));

                //Web Browser
                if (String.IsNullOrWhiteSpace(CMSConfigurationSettings.GetConfigString("cms.client.webbrowser.urls", "")))
                {
                    // The web browser entry is added only when the "cms.client.webbrowser.urls"
                    // setting is empty or only whitespace.
                    menuCommands.Add(new WebBrowserClientMenuItem(clientDes));
                }

                // After this separator comes a single toggle: myClients true gives the remove
                // item, false gives the add item.
                menuCommands.Add(new SeparatorMenuCommand());

                //Add or remove from my clients
                menuCommands.Add(!myClients ? new AddToMyClientsMenuItem(clientDes) : new RemoveFromMyClientsMenuItem(clientDes));
            }


            return menuCommands;
        }

        /// <summary>
        /// Returns Empty when the client has no reference and search results when a searchable
        /// reference attribute exists. It returns null when there is no such attribute, its
        /// searchName is empty, or an exception occurs. StandardClientCreateAction treats null the
        /// same as no matches.
        /// </summary>
        public static ISearchPagedResult GetExistingClientsByReference(IClientInfo clientInfo)
        {
            try
            {
                if (String.IsNullOrEmpty(clientInfo.Reference))
                {
                    return SearchPagedResult.Empty;
                }

                // The reference attribute is found by its ClientAttributeRoles.REFERENCE role, not
                // by a fixed attribute name.
                IDataDrivenAttribute attribute = EntityUtil.GetAttribute(ClientAttributeRoles.REFERENCE, clientInfo);

                if (attribute != null)
                {
                    // The attribute model's "searchName" value names the index field. The query is
                    // an exact-phrase match on that field only, limited to the client type.
                    string attributeField = attribute.Model.Attributes["searchName"];

                    if (!String.IsNullOrEmpty(attributeField) && !String.IsNullOrEmpty(clientInfo.Reference))
                    {
                        SearchTextParser parser = new SearchTextParser();

                        parser.Add(attributeField, clientInfo.Reference, SearchFieldsAppendType.EXACT_PHRASE);

                        List<SearchType> searchForTypes = new List<SearchType>();

                        searchForTypes.Add(new SearchType(DefaultInfoTypes.Instance.ClientType));

                        List<string> fieldsToSearch = new List<string>();

                        fieldsToSearch.Add(attributeField);

                        ISearchDetails details = new SearchDetails(parser.Text, searchForTypes, fieldsToSearch);

                        return SearchMgmtSessionSingleton.Session.Search(details, false);
                    }
                }
            }
            catch (Exception error)
            {
                CMSLogger.Logger.Error("Failed to get existing clients by reference", error);
            }

            return null;
        }

        /// <summary>
        /// Same contract as the reference search: Empty for a blank name, search results when the
        /// "name" attribute has a searchName, and null otherwise or on error.
        /// </summary>
        public static ISearchPagedResult GetExistingClientsByName(IClientInfo clientInfo)
        {
            try
            {
                if (String.IsNullOrEmpty(clientInfo.Name))
                {
                    return SearchPagedResult.Empty;
                }

                SearchTextParser parser = new SearchTextParser();

                // Unlike the reference search, the attribute is looked up by the literal name
                // "name".
                IDataDrivenAttribute attrName = EntityUtil.GetAttribute("name", clientInfo);

                // client name search should be a fields match
                if (attrName != null)
                {
                    string clientNameAttr = attrName.Model.Attributes["searchName"];

                    if (!String.IsNullOrEmpty(clientNameAttr))
                    {
                        parser.Add(clientNameAttr, clientInfo.Name, SearchFieldsAppendType.EXACT_PHRASE);

                        List<SearchType> searchForTypes = new List<SearchType>();

                        searchForTypes.Add(new SearchType(DefaultInfoTypes.Instance.ClientType));

                        ISearchDetails details = new SearchDetails(parser.Text, searchForTypes, new List<string>(){ clientNameAttr});

                        return SearchMgmtSessionSingleton.Session.Search(details, false);
                    }
                }
            }
            catch (Exception error)
            {
                CMSLogger.Logger.Error("Failed to get existing clients by name", error);
            }

            return null;
        }
    }

    /// <summary>
    /// Default create factory. It warns about possible duplicates by name and then by reference
    /// before saving.
    /// </summary>
    public class StandardClientCreateAction : IClientGuiFacory
    {
        #region IClientGuiFacory Members

        public bool CreateClient(IClientInfo clientInfo)
        {
            ISearchPagedResult result = ClientUiController.GetExistingClientsByName(clientInfo);

            // A null result, from a failed search or a missing searchable attribute, skips the
            // prompt.
            if (result != null && result.TotalResults > 0)
            {
                // Answering No returns true without saving: the user backed out, so the caller
                // sees no failure. Yes continues to the next check or the save.
                if (MessageBox.Show("A Client by the name of '" + clientInfo.Name + "' has already been created. Are you sure the client you are creating is a new one?", DomainManager.Instance.Domain + " - Create Client", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return true;
                }
            }

            result = ClientUiController.GetExistingClientsByReference(clientInfo);

            if (result != null && result.TotalResults > 0)
            {
                if (MessageBox.Show("A Client with the reference '" + clientInfo.Reference + "' has already been created. Are you sure the client you are creating is a new one?", DomainManager.Instance.Domain + " - Create Client", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return true;
                }
            }

            // Both checks passed or were confirmed, so the client is saved with a progress window.
            _StandardClientCreateAction clientCreateAction = new _StandardClientCreateAction(clientInfo);

            return clientCreateAction.Run();
        }

        #endregion
    }

    /// <summary>
    /// Does not search for duplicate Client records during client creation.
    /// </summary>
    public class NoDupSearchClientCreateAction : IClientGuiFacory
    {
        #region IClientGuiFacory Members

        public bool CreateClient(IClientInfo clientInfo)
        {
            _StandardClientCreateAction clientCreateAction = new _StandardClientCreateAction(clientInfo);

            return clientCreateAction.Run();
        }

        #endregion
    }

    /// <summary>
    /// Used once per save. Its two fields are shared between the calling UI thread and two
    /// thread-pool work items.
    /// </summary>
    public class _StandardClientCreateAction
    {
        /// <summary>
        /// Initialises a new instance of CreateClientAction with the
        /// specifed client details.
        /// </summary>
        /// <param name="client">The client to create.</param>
        public _StandardClientCreateAction(IClientInfo clientInfo)
        {
            this.clientInfo = clientInfo;
        }

        /// <summary>
        /// Runs the Create Client Action.
        /// </summary>
        public bool Run()
        {
            // CanCancel is false, so the user cannot abort; the window stays up until the progress
            // loop finishes and ends it.
            ProgressWindow progressWindow = new ProgressWindow();

            progressWindow.DialogResult = DialogResult.None;
            progressWindow.CanCancel = false;
            progressWindow.Text = String.Format("Saving {0}", clientInfo.Name);

            // Both work items receive the same one-element array, so they act on the same window.
            object[] window = { progressWindow };

            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(_ShowProgress), window);
            // The two work items run at the same time, and the queue order does not decide which
            // starts first.
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(_CreateClient), window);

            // Wait for loading to be done.
            try
            {
                clientCreated = false;
                // ShowDialog blocks this thread until the progress window closes, while both work
                // items run.
                progressWindow.ShowDialog();
            }
            finally
            {
                clientCreated = false;
            }

            // The save work item sets clientInfo to null when the session returns false or throws,
            // and that is the only way the failure reaches this thread.
            if (clientInfo == null)
            {
                return false;
            }

            // The unique ID is read from clientInfo after the save, because the session call can
            // replace the object through its ref parameter.
            Guid uniqueId = EntityUtil.ParseClientUniqueId(clientInfo);

            // The new client is opened in the accounts explorer when that factory has a command,
            // otherwise in the data-driven client view.
            if (AccountsExplorerMenuFactory.Instance.HasMenuCommand)
            {
                AccountsExplorerMenuFactory.Instance.GetAccountMenuCommand(new ClientInfoDescriptor(clientInfo, uniqueId)).OnForceClick();
            }
            else
            {
                DataDrivenUiUtil.OpenClient(clientInfo, String.Empty);
            }

            // Sends a CLIENT CREATE notification carrying a descriptor of the saved client.
            EventSinkResponse.Instance.Respond
            (
                new LocalObjectEventArgs
                (
                    CMS.Business.Notification.NotificationClass.CLIENT,
                    CMS.Business.Notification.NotificationType.CREATE,
                    new ClientInfoDescriptor(clientInfo, uniqueId)
                )
            );

            // Post-create hooks run after the client is saved, opened and announced. If they fail,
            // the user sees an error and gets false, but the saved client is not undone here.
            bool successfulPostHooks = DDHooksHelper.RunPostCreateHooks(clientInfo, Authentication.Instance.LoggedOnUser, typeof(IDDGuiCrudHook));
            if (!successfulPostHooks)
            {
                MessageBox.Show("Failed to post create the Client.", DomainManager.Instance.Domain + " - Create Client Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Finds the attribute model whose Identifier is "Client:UniqueID" and reads the value at
        /// the same index in clientInfo.Attributes. This relies on the two lists sharing positions,
        /// and gives Guid.Empty when no such model exists.
        /// </summary>
        private static Guid ParseClientUniqueId(IClientInfo clientInfo)
        {
            Guid clientUniqueId = Guid.Empty;

            const string clientIdentifier = "Client:UniqueID";

            int returnIndex = clientInfo.Model.AttributeModels.FindIndex(c => c.Identifier == clientIdentifier);

            if (returnIndex != -1)
                clientUniqueId = (Guid)clientInfo.Attributes[returnIndex].Value;

            return clientUniqueId;
        }

        #region Implementation

        /// <summary>
        /// Runs on a thread-pool thread and saves through the client session.
        /// </summary>
        private void _CreateClient(object data)
        {
            try
            {

                ProgressWindow progressWindow = (data as object[])[0] as ProgressWindow;

                if (progressWindow == null)
                {
                    return;
                }

                progressWindow.SetText(String.Format("Saving {0}", clientInfo.Name));

                // The session can replace clientInfo through ref. A false result sets it to null
                // so that Run reports failure.
                if (!ClientMgmtSessionSingleton.Session.CreateClient(ref clientInfo, Authentication.Instance.LoggedOnUser))
                {
                    clientInfo = null;

                    clientCreated = false;

                    Cursor.Current = Cursors.Default;

                    MessageBox.Show("Failed to create the Client.", DomainManager.Instance.Domain + " - Create Client Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception error)
            {
                clientInfo = null;
                MessageBox.Show(error.Message, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CMSLogger.Logger.Error(error);
            }
            finally
            {
                // The flag is set in every outcome, including the early return, so the progress
                // loop always stops.
                clientCreated = true;
            }
        }

        /// <summary>
        /// Runs on its own thread-pool thread and steps the progress bar until the save finishes.
        /// </summary>
        private void _ShowProgress(object data)
        {
            ProgressWindow progressWindow = (data as object[])[0] as ProgressWindow;

            if (progressWindow == null || progressWindow.IsAborting || progressWindow.IsDisposed)
            {
                return;
            }

            // Begin from step 0
            int step = 0;
            // The step wraps before the maximum: it goes 0, 1, ... 98, then resets at 99 to 0.
            // That is 99 steps per sweep, or about 29.7 seconds at 300 ms each.
            int maximum = 100;

            progressWindow.Begin(step, maximum);

            // Loop until all possible steps are made
            while (!clientCreated && progressWindow.DialogResult != DialogResult.OK && !progressWindow.IsAborting && !progressWindow.IsDisposed)
            {
                // Reset step count if maximum steps have been reached
                if (step == maximum - 1)
                {
                    step = 0;
                }

                // Progress to step
                progressWindow.StepTo(step++);

                // The loop stops once clientCreated is true, the dialog result is OK, or the
                // window is aborting or disposed. The 300 ms sleep sets both the animation speed
                // and how soon completion is noticed.
                System.Threading.Thread.Sleep(300);
            }

            // End is called only on a window that has not been disposed.
            if (!progressWindow.IsDisposed)
            {
                progressWindow.End();
            }
        }

        #endregion

        #region Member Variables

        /// <summary>
        /// Written by the save thread and read by the progress thread; it is a plain bool with no
        /// locking.
        /// </summary>
        private bool clientCreated = false;
        /// <summary>
        /// Holds the client to save, is replaced by the session through ref, and is set to null to
        /// signal failure.
        /// </summary>
        private IClientInfo clientInfo = null;

        #endregion
    }

    /// <summary>
    /// Runs the same save-and-progress pattern as the create action. After saving it does not open
    /// the client, and it sends an UPDATE notification and runs the post-update hooks.
    /// </summary>
    public class _StandardClientUpdateAction
    {
        /// <summary>
        /// Gets and sets the data driven Client.
        /// </summary>
        public IClientInfo Client
        {
            // Reassigning Client before Run changes which record is saved and announced.
            get
            {
                return clientInfo;
            }

            set
            {
                clientInfo = value;
            }
        }

        /// <summary>
        /// Initialises a new instance of StandardClientUpdateAction with the
        /// specifed client details.
        /// </summary>
        /// <param name="client">The client to update.</param>
        public _StandardClientUpdateAction(IClientInfo clientInfo)
        {
            this.clientInfo = clientInfo;
        }

        /// <summary>
        /// Runs the Update Client Action.
        /// </summary>
        /// <returns></returns>
        public bool Run()
        {
            ProgressWindow progressWindow = new ProgressWindow();

            progressWindow.DialogResult = DialogResult.None;
            progressWindow.CanCancel = false;
            progressWindow.Text = String.Format("Saving {0}", clientInfo.Name);

            object[] window = { progressWindow };

            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(_ShowProgress), window);
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(_UpdateClient), window);

            // Wait for loading to be done.
            try
            {
                clientUpdated = false;
                progressWindow.ShowDialog();
            }
            finally
            {
                clientUpdated = false;
            }

            // A null clientInfo means the save work item failed and has already told the user.
            if (clientInfo == null)
            {
                return false;
            }

            // The unique ID is taken from the object returned by the session, which may differ
            // from the one passed in.
            Guid uniqueId = EntityUtil.ParseClientUniqueId(clientInfo);

            // Sends a CLIENT UPDATE notification carrying a descriptor of the saved client.
            EventSinkResponse.Instance.Respond
            (
                new LocalObjectEventArgs
                (
                    CMS.Business.Notification.NotificationClass.CLIENT,
                    CMS.Business.Notification.NotificationType.UPDATE,
                    new ClientInfoDescriptor(clientInfo, uniqueId)
                )
            );

            // Post-update hooks see the saved client. If they fail, the user sees an error and
            // gets false, but the update stays.
            bool successfulPostHooks = DDHooksHelper.RunPostUpdateHooks(clientInfo, Authentication.Instance.LoggedOnUser, typeof(IDDGuiCrudHook));
            if (!successfulPostHooks)
            {
                MessageBox.Show("Failed to post update the Client.", DomainManager.Instance.Domain + " - Update Client Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        #region Implementation

        /// <summary>
        /// Runs on a thread-pool thread. On failure it sets clientInfo to null, and it sets the
        /// completion flag in every case.
        /// </summary>
        private void _UpdateClient(object data)
        {
            try
            {

                ProgressWindow progressWindow = (data as object[])[0] as ProgressWindow;

                if (progressWindow == null)
                {
                    return;
                }

                progressWindow.SetText(String.Format("Saving {0}", clientInfo.Name));

                // The session can replace clientInfo through ref; a false result sets it to null.
                if (!ClientMgmtSessionSingleton.Session.UpdateClient(ref clientInfo, Authentication.Instance.LoggedOnUser))
                {
                    clientInfo = null;

                    Cursor.Current = Cursors.Default;

                    MessageBox.Show("Failed to update the Client.", DomainManager.Instance.Domain + " - Update Client Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception error)
            {
                clientInfo = null;
                MessageBox.Show(error.Message, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CMSLogger.Logger.Error(error);
            }
            finally
            {
                // Setting the flag in finally ends the progress loop whatever happened.
                clientUpdated = true;
            }
        }

        /// <summary>
        /// Same animation as the create action: about 300 ms per step, wrapping from 98 back to 0,
        /// until clientUpdated is true or the window closes.
        /// </summary>
        private void _ShowProgress(object data)
        {
            ProgressWindow progressWindow = (data as object[])[0] as ProgressWindow;

            if (progressWindow == null || progressWindow.IsAborting || progressWindow.IsDisposed)
            {
                return;
            }

            // Begin from step 0
            int step = 0;
            int maximum = 100;

            progressWindow.Begin(step, maximum);

            // Loop until all possible steps are made
            while (!clientUpdated && progressWindow.DialogResult != DialogResult.OK && !progressWindow.IsAborting && !progressWindow.IsDisposed)
            {
                // Reset step count if maximum steps have been reached
                if (step == maximum - 1)
                {
                    step = 0;
                }

                // Progress to step
                progressWindow.StepTo(step++);

                System.Threading.Thread.Sleep(300);
            }

            if (!progressWindow.IsDisposed)
            {
                progressWindow.End();
            }
        }

        #endregion

        #region Member Variables

        /// <summary>
        /// Shared between the save thread and the progress thread without locking.
        /// </summary>
        private bool clientUpdated = false;
        /// <summary>
        /// Holds the client to save, is replaced through ref by the session, and is null after a
        /// failed save.
        /// </summary>
        private IClientInfo clientInfo = null;

        #endregion
    }

    /// <summary>
    /// myClients is always false here, so open clients get the add-to-my-clients entry.
    /// </summary>
    public class ClientMenuFactory
    {
        #region ClientMenuFactory
        /// <summary>
        /// The functions allows you to get the menu commands for a client
        /// normal or one that has been detached.
        /// </summary>
        /// <param name="oid"></param>
        /// <returns></returns>
        public List<ICMSMenuCommand> GetMenuCommands(IDDInfoDescriptor oid, string context)
        {
            List<ICMSMenuCommand> commands = new List<ICMSMenuCommand>();

            List<CMSMenuCommand> clientCommands = ClientUiController.GetClientMenuCommands(oid as IClientInfoDescriptor, false, context);

            // Copied item by item because List<CMSMenuCommand> cannot be used as
            // List<ICMSMenuCommand>.
            foreach (CMSMenuCommand command in clientCommands)
            {
                commands.Add(command);
            }

            return commands;
        }
        #endregion
    }
    
    /// <summary>
    /// A class representing the user interface action to modify client security.
    /// </summary>
    public class SetClientSecurityMenuCommand : BaseClientMenuCommand
    {
        /// <summary>
        /// Initialises a new instance of SetClientSecurityMenuCommand with
        /// the specified client details.
        /// </summary>
        /// <param name="clientDes">The client description.</param>
        public SetClientSecurityMenuCommand(IClientInfoDescriptor clientDes)
        {
            // The menu text comes from the localisation table.
            this.Text = Local.Instance.GetText(200088);
            this.clientInfoDes = clientDes;

            // Enabled depends only on the Administrator role, not on the name-based admin rule the
            // menu builder can use.
            this.Enabled = Authentication.Instance.LoggedOnUser.HasRole("Administrator");
            ImageIndex = CMSImageList.Instance.ModifyCase;
        }

        /// <summary>
        /// Performs the user interface action to modify client security.
        /// </summary>
        /// <param name="e">Standard Click EventArgs.</param>
        protected override void OnClick(EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                CaseSecurityForm securityForm = new CaseSecurityForm();
                securityForm.InfoDes = this.clientInfoDes;
                securityForm.StartPosition = FormStartPosition.CenterScreen;

                // Permissions are written only when the dialog returns OK. The blacklist and
                // whitelist are saved for this client under the logged-on user's ID.
                if (securityForm.ShowDialog() == DialogResult.OK)
                {
                    // The wait cursor is set again for the save after the dialog closes, and
                    // finally puts back the default cursor on every path.
                    Cursor.Current = Cursors.WaitCursor;

                    CasePermissions permissions = new CasePermissions();
                    permissions.Blacklisted = securityForm.Blacklisted;
                    permissions.Whitelisted = securityForm.Whitelisted;

                    BusinessAdapter.Instance.Security.SetPermissions(clientInfoDes, permissions, Authentication.Instance.LoggedOnUser.ID);
                }
            }
            catch (Exception error)
            {
                // Errors are only logged; the user gets no message.
                CMSLogger.Logger.Error(error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

    }
}
