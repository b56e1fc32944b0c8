/*
 * Opens data-driven cases, clients and other infos in forms, and saves the edits the user accepts.
 * Each open method shows a wait cursor and branches on the DD_MDI_FORM setting. When it is on, the
 * form becomes a maximized MDI child of the desktop parent and the method returns at once. When it
 * is off, a centered modal dialog is shown. Accept clicks, and on the MDI client path a close with
 * OK, go to the update helpers, which save the info and write the result back to the form. A
 * static cache also records, per class name, whether a UI control's renderer type can be created.
 */
using CMS.Business.Archive;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Doc;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Business.Security.Shared;

using CMS.Config;

using CMS.Ui.Archive.Beta;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Desktop;
using CMS.Ui.Forms;
using CMS.Ui.Notification;
using CMS.Ui.Util;

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections.Concurrent;

using CMS.Business.Case;
using CMS.Business.Domain;
using CMS.Ui.Client.MenuItems;

namespace CMS.Ui.DataDriven
{
    public class DataDrivenUiUtil
    {
        /// <summary>
        /// Shared failure message shown by both `OpenClient` and `OpenInfo`.
        /// </summary>
        private const string CLIENT_ERROR_TEXT = "An unexpected problem occurred while attempting to modify the Client. Please try again and if the problem persists contact a member of technical support.";

        /// <summary>
        /// Keyed by the control's raw ClassName. Each name is resolved once, and the true or false
        /// result is never removed here.
        /// </summary>
        private static ConcurrentDictionary<string, bool> ValidUiControlCache = new ConcurrentDictionary<string, bool>();

        public static bool IsValidUiControl(IUIControl uiControl)
        {
            if (uiControl==null)
            {
                return false;
            }

            // The check and the later store are not one atomic step, so concurrent callers may
            // both evaluate a name, and the later write wins.
            if (!ValidUiControlCache.ContainsKey(uiControl.ClassName))
            {
                bool ok = false;
                string className = uiControl.ClassName;

                if (!string.IsNullOrWhiteSpace(className))
                {

                    // A name without an assembly part is qualified with the UI library, so
                    // "X.Renderer" becomes "X.Renderer,CMSUiLibrary".
                    if (className.IndexOf(',') == -1)
                    {
                        className = string.Format("{0},CMSUiLibrary", className);
                    }

                    try
                    {
                        // With throwOnError true, an unknown type throws into the empty catch and
                        // leaves ok false. A type that cannot be created is handled the same way.
                        Type type = Type.GetType(className, true);

                        IRenderer renderer = Activator.CreateInstance(type) as IRenderer;

                        // Valid only when the instance is an `IRenderer` that is not an
                        // `IVisualisationRenderer`.
                        if ((renderer != null) && !(renderer is IVisualisationRenderer))
                        {
                            ok = true;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // Stored under the original ClassName, not the qualified one, so the lookup below
                // finds it.
                ValidUiControlCache[uiControl.ClassName] = ok;
            }

            return ValidUiControlCache[uiControl.ClassName];
        }
        #region DataDriven Cases
        public static void OpenCase(string category, string instance, ICaseInfoDescriptor caseDes)
        {
            OpenCase(caseDes, null);
        }

        public static void OpenInfoAction(IDDInfoDescriptor desc)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;


                // Branch order decides the action. When the accounts explorer offers a menu
                // command, it handles client and case descriptors. Otherwise a case opens its case
                // form, and a client opens the client form only when the double-click setting is
                // false. Example: a client descriptor, no menu command and the key unset gives the
                // default true, so the document explorer opens for its ID.
                if ((desc is IClientInfoDescriptor || desc is ICaseInfoDescriptor) && CMS.Ui.Forms.AccountsExplorerMenuFactory.Instance.HasMenuCommand)
                {
                    CMS.Ui.Forms.AccountsExplorerMenuFactory.Instance.GetAccountMenuCommand(desc).OnForceClick();
                }
                else if (desc is ICaseInfoDescriptor)
                {
                    OpenCase(desc as ICaseInfoDescriptor);
                }
                else if (desc is IClientInfoDescriptor && !CMSConfigurationSettings.GetConfigBoolean(UiConstants.CLIENT_DBLCLICK_OPEN_DOC_EXPLR_KEY, true))
                {
                    DataDrivenUiUtil.OpenClient(desc as IClientInfoDescriptor);
                }
                else
                {
                    DocumentExplorerForm.ShowInstance(desc.ID);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }


        public static void OpenCase(ICaseInfoDescriptor caseDes, IDocumentInfo docInfo = null)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // When a form already exists for this case ID it is shown again. The case is not
                // reloaded, the recently-used list is not updated and no notification is raised.
                DataDrivenCaseForm form = DataDrivenCaseForm.HasInstance(caseDes.ID);
                if (form != null)
                {
                    InternalOpenCase(form, docInfo);
                    return;
                }


                long t0 = DateTime.Now.Ticks;

                IDataDrivenModel model = DDMdlCache.Instance.GetModel(caseDes.ModelId);
                if (model==null)
                {
                    CMSLogger.Logger.ErrorFormat("There is no model {0}", caseDes.ModelId);
                    return;
                }
                // Models with zero or one group pass a null attribute list. Larger models fetch
                // only the first group's attributes.
                List<string> attrs = model.Groups.Count <= 1 ? null : EntityUtil.GetGroupAttributes(model, model.Groups[0], true);

                IDataDrivenCaseInfo caseInfo = DDCaseMgmtSession.Session.GetCaseByCaseID(caseDes.ID, attrs, true, false);

                // A null result means the lookup failed; the user is told and no form opens.
                if (caseInfo == null)
                {
                    MessageBox.Show("Failed to lookup the " + DomainManager.Instance.CaseSingular + " at this time. Please try again and if the problem persists contact a member of technical support.", DomainManager.Instance.Domain + " - Update", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                InternalOpenCase(caseInfo, docInfo);

            
                // These run only after `InternalOpenCase` returns. In the modal path that is after
                // the dialog closes, because ShowDialog blocks. They add the case to the
                // recently-used list and raise a local CREATE event for it.
                CaseRecentlyUsedSingleton.Instance.Manager.Add(caseDes);
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.CREATE, caseDes));
            }           
            catch (Exception ex)
            {
                // Any failure is logged and shown to the user; the finally block still restores
                // the cursor.
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("An unexpected problem occurred while attempting to modify the " + DomainManager.Instance.CaseSingular + ". Please try again and if the problem persists contact a member of technical support.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Opens a case form for a given case
        /// </summary>
        /// <param name="caseInfo">CaseInfo to open</param>
        public static void OpenCase(IDataDrivenCaseInfo caseInfo)
        {
            InternalOpenCase(caseInfo, null);

        }


        #endregion
        #region DataDriven Clients

        public static void OpenClient(IClientInfoDescriptor clientDes)
        {
            // Both descriptor overloads load the full info by model ID and primary key. When the
            // result is not an `IClientInfo`, the info overload returns without showing anything.
            OpenClient(EntityUtil.Instance.FindByPrimaryKey(clientDes.ModelId, clientDes.ID), string.Empty);
        }

        public static void OpenClient(IClientInfoDescriptor clientDes, string selectedTab)
        {
            OpenClient(EntityUtil.Instance.FindByPrimaryKey(clientDes.ModelId, clientDes.ID), selectedTab);
        }
        public static void OpenClient(IDataDrivenInfo info, string selectedTab = "")
        {
            IClientInfo clientInfo = info as IClientInfo;
            if (clientInfo == null)
                return;

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The form is display-only when the logged-on user lacks UPDATE on "Clients".
                bool displayOnly = !RoleController.Instance.HasPermission("Clients", new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID);

                if (CMSConfigurationSettings.GetConfigBoolean(UiConstants.DD_MDI_FORM, false))
                {
                    DataDrivenInfoForm form = DataDrivenClientForm.Instance(clientInfo, displayOnly);

                    // The form is attached only when it is not already a child, so a form returned
                    // again is not reparented.
                    if (!DesktopMdiParent.Instance.MdiParent.Contains(form))
                    {
                        form.MdiParent = DesktopMdiParent.Instance.MdiParent;
                    }

                    // Removing before adding leaves exactly one close handler when the same form
                    // object comes back.
                    form.FormClosed -= OnFormClosed;
                    form.FormClosed += new FormClosedEventHandler(OnFormClosed);

                    FormWindowState parentWindowState = FormWindowState.Minimized;
                    FormWindowState latestWindowState = FormWindowState.Maximized;
                    if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null)
                    {
                        parentWindowState = latestWindowState = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
                    }
                    
                    form.FeatureName = "Clients";
                    // The form is maximized whatever the state of the active child.
                    form.WindowState = FormWindowState.Maximized;
                   
                    if (!string.IsNullOrEmpty(selectedTab))
                        form.OpenTab(selectedTab);
                    form.Show();
                    form.BringToFront();
                    
                    // The accept handler is attached after Show on every call. Any earlier
                    // handler is removed first, so a reused instance holds only one.
                    form.AcceptClicked -= OnUpdateClientClicked;
                    form.AcceptClicked += new EventHandler(OnUpdateClientClicked);
                }
                else
                {
                    // Without MDI, each call builds a new modal form. Saving happens only through
                    // the accept handler, because no close handler is attached in this branch.
                    DataDrivenClientForm form = new DataDrivenClientForm();
                    form.FeatureName = "Clients";
                    form.DisplayOnly = displayOnly;
                    form.DataDrivenInfo = clientInfo;
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.AcceptClicked += new EventHandler(OnUpdateClientClicked);
                    form.DisplayOnly = !RoleController.Instance.HasPermission("Clients", new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID);
                    if (!string.IsNullOrEmpty(selectedTab))
                        form.OpenTab(selectedTab);
                    form.ShowDialog();
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to open/modify client.", e);
                ReportError(CLIENT_ERROR_TEXT);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion

        #region Data Driven Infos

        public static void OpenInfo(IDataDrivenInfo info, string selectedTab)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (CMSConfigurationSettings.GetConfigBoolean(UiConstants.DD_MDI_FORM, false))
                {
                    // Unlike the client path, this passes false without a permission check and
                    // sets no feature name.
                    DataDrivenInfoForm form = DataDrivenInfoForm.Instance(info, false);

                    if (!DesktopMdiParent.Instance.MdiParent.Contains(form))
                    {
                        form.MdiParent = DesktopMdiParent.Instance.MdiParent;
                    }

                    form.FormClosed -= OnFormClosed;
                    form.FormClosed += new FormClosedEventHandler(OnFormClosed);

                    FormWindowState parentWindowState = FormWindowState.Minimized;
                    FormWindowState latestWindowState = FormWindowState.Maximized;
                    if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null)
                    {
                        parentWindowState = latestWindowState = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
                    }
                    form.WindowState = FormWindowState.Maximized;
                    if (!string.IsNullOrEmpty(selectedTab))
                        form.OpenTab(selectedTab);
                    form.Show();
                    form.BringToFront();
                    form.AcceptClicked -= OnUpdateInfoClicked;
                    form.AcceptClicked += new EventHandler(OnUpdateInfoClicked);
                }
                else
                {
                    DataDrivenInfoForm form = new DataDrivenInfoForm();
                    form.DataDrivenInfo = info;
                    form.StartPosition = FormStartPosition.CenterParent;
                    // The same accept handler routes client infos to the client update.
                    form.AcceptClicked += new EventHandler(OnUpdateInfoClicked);
                    if (!string.IsNullOrEmpty(selectedTab))
                        form.OpenTab(selectedTab);
                    form.ShowDialog();
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to open/modify info.", e);
                ReportError(CLIENT_ERROR_TEXT);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #region Private Methods
        private static void OnUpdateClientClicked(object sender, EventArgs e)
        {
            DataDrivenForm dataDrivenForm = sender as DataDrivenForm;
            // The form's info is saved as a client. The form is given the returned client only
            // when the update action succeeds and returns one.
            IClientInfo clientInfo = dataDrivenForm.DataDrivenInfo as IClientInfo;
            if (UpdateClient(ref clientInfo))
            {
                dataDrivenForm.DataDrivenInfo = clientInfo;
            }
           
        }
        private static void OnUpdateInfoClicked(object sender, EventArgs e)
        {
            DataDrivenForm dataDrivenForm = sender as DataDrivenForm;
            IDataDrivenInfo info = dataDrivenForm.DataDrivenInfo;
            // Client infos go to the client path and return before the notification below, so they
            // raise no UPDATE here. Other infos are saved through the entity session.
            if (info is IClientInfo)
            {
                OnUpdateClientClicked(sender, e);
                return;
            }
            else
            {
                if (EntityUtil.Instance.Session.Update(ref info))
                {
                    dataDrivenForm.DataDrivenInfo = info;
                }
              
            }

            // The UPDATE event is raised for the info's model whether or not the save succeeded.
            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(info.ModelId, NotificationType.UPDATE, info));
        }

        private static void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            DataDrivenForm dataDrivenForm = sender as DataDrivenForm;
            // The handler detaches itself, so each attached handler runs only once per form.
            dataDrivenForm.FormClosed -= OnFormClosed;
            // Only a close with OK saves, and the form's info is treated as a client.
            if (dataDrivenForm.DialogResult == DialogResult.OK)
            {
                IClientInfo clientInfo = dataDrivenForm.DataDrivenInfo as IClientInfo;
                if (UpdateClient(ref clientInfo))
                {
                    dataDrivenForm.DataDrivenInfo = clientInfo;
                }
            }
        }
        /// <summary>
        /// Returns true only when the action runs successfully and yields a non-null client. Only
        /// then is the caller's reference replaced.
        /// </summary>
        private static bool UpdateClient(ref IClientInfo clientInfo)
        {
            _StandardClientUpdateAction client = new _StandardClientUpdateAction(clientInfo);
            if (client.Run())
            {
                if (client.Client != null)
                {
                    clientInfo = client.Client;
                    return true;
                }
            }
            return false;
        }

        private static void ReportError(string errorText)
        {
            MessageBox.Show(errorText, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private static DataDrivenCaseForm InternalOpenCase(IDataDrivenCaseInfo caseInfo, IDocumentInfo docInfo)
        {
            DataDrivenCaseForm caseForm = null;

            // Open cases need UPDATE on "Cases", and closed cases need UPDATE on "Cases- Edit
            // Archived". Example: a closed case and a user who has only "Cases" UPDATE gives
            // editMode false, so the form opens read-only.
            bool editMode = ((caseInfo as ICaseInfo).Closed == false && RoleController.Instance.HasPermission("Cases", new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID))
                            || ((caseInfo as ICaseInfo).Closed == true && RoleController.Instance.HasPermission("Cases- Edit Archived", new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID));

            if (CMSConfigurationSettings.GetConfigBoolean(UiConstants.DD_MDI_FORM, false))
            {
                caseForm = DataDrivenCaseForm.Instance(caseInfo, !editMode);
            }
            else
            {
                caseForm = new DataDrivenCaseForm(!editMode);
                caseForm.Case = caseInfo;
            }

            InternalOpenCase(caseForm, docInfo);

            return caseForm;
        }

        /// <summary>
        /// Reads the same setting as the caller, so a form built for MDI is also shown as an MDI
        /// child.
        /// </summary>
        private static void InternalOpenCase(DataDrivenCaseForm form, IDocumentInfo docInfo)
        {
            if (CMSConfigurationSettings.GetConfigBoolean(UiConstants.DD_MDI_FORM, false))
            {
                if (!DesktopMdiParent.Instance.MdiParent.Contains(form))
                {
                    form.MdiParent = DesktopMdiParent.Instance.MdiParent;
                }

                FormWindowState parentWindowState = FormWindowState.Minimized;
                FormWindowState latestWindowState = FormWindowState.Maximized;
                if (DesktopMdiParent.Instance.MdiParent.ActiveMdiChild != null)
                {
                    parentWindowState = latestWindowState = DesktopMdiParent.Instance.MdiParent.ActiveMdiChild.WindowState;
                }

                // With a document to locate, the title becomes the case name, its reference and,
                // in parentheses, the name of the client found by the case's ClientId.
                if (docInfo != null)
                {
                    IDataDrivenInfo client = EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.CLIENT, form.Case.ClientId);
                    form.Text = string.Format("{0} {1} ({2})", form.Case.Name, form.Case.Reference, client.Name);
                }

                form.WindowState = FormWindowState.Maximized;
                form.Show();
                form.BringToFront();

                if (docInfo != null)
                {
                    // The document is located only after the form is shown. The modal path below
                    // does not use docInfo.
                    form.LocateDocument(docInfo);
                }
            }
            else
            {
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog();
            }
           
        }
        #endregion
    }
}
