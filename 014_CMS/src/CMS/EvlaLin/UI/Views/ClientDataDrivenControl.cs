/*
 * Shows an editable data-driven form for the documents-side client linked to the accounts client
 * being edited, and saves it when the user accepts or when the accounts editor commits.
 * OnClientChanged loads the client once, by its mapped ID, into both the control and ddInfo, which
 * holds the last loaded or saved copy. Cancel restores ddInfo. Accept saves through
 * ClientMgmtSession, runs the post-update hooks and broadcasts an update notification. The first
 * title change appends an asterisk to the parent's caption, and a save or cancel clears the flag
 * that blocks further asterisks. The commit handler runs the same accept path, then hands the
 * accounts editor a client loaded by its accounts ID.
 */
using System;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using CMS.Config;
using System.Deployment.Application;
using IxmeVex.Jalravel.Interface.Services;
using CMS.Business;
using CMS.Business.Client;
using CMS.Ui.DataDriven.Forms;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Interface.EventArgs;
using CMS.Business.DataDriven;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using CMS.Ui.Notification;
using CMS.Business.Notification;
using System.Drawing;
using System.Threading.Tasks;
using System.ComponentModel;
using CMS.Business.Util;
using CMS.Ui.Util;
using CMS.Ui.DataDriven.Hooks;

namespace CMS.EvlaLin.UI.Views
{
    [SmartPart]
    public class ClientDataDrivenControl : BaseView
    {
        public static readonly string TITLE = "Client Properties";
      
        /// <summary>
        /// An inner subclass that also exposes the base control's accept and cancel handlers.
        /// </summary>
        private IntegratedDataDrivenControl control;
        public DataDrivenControlEx DataDrivenControl { get { return control; } }

        /// <summary>
        /// The last loaded or saved client data; Cancel resets the control to it.
        /// </summary>
        private IDataDrivenInfo ddInfo;
        /// <summary>
        /// Set by the first TitleChanged, so only one asterisk is appended. Cleared by Cancel and
        /// by a successful Accept.
        /// </summary>
        private bool titleChanged = false;
        private bool dragResize = false;

        [ServiceDependency]
        public IIntegrationService IntegrationService { get; set; }

        [ServiceDependency]
        public IBusinessCoreClientService BusinessCoreService { get; set; }

        private FormWindowState lastWindowState = FormWindowState.Minimized;
        /// <summary>
        /// The size seen at the last OnSizeChanged. Draw runs only when the size differs from it,
        /// and because it starts as Empty, the first non-empty size draws.
        /// </summary>
        private Size lastWindowSize = Size.Empty;

        public ClientDataDrivenControl()
        {
            this.control = new IntegratedDataDrivenControl();
            control.TitleText = TITLE;
            control.AcceptClicked += new EventHandler(OnAcceptClicked);
            control.CancelClicked += new EventHandler(OnCancelClicked);
            control.TitleChanged += new EventHandler(OnTitleChanged);
            control.InitialisationCompleted += new EventHandler(OnInitialisationCompleted);
        }

        /// <summary>
        /// Sets the view height to the lowest child bottom across all panels; for example, a child
        /// at Y 300 with height 20 gives 320 plus FORM_MINIMUM_PADDING. The width is kept, and the
        /// minimum size is fixed at 200 by 200.
        /// </summary>
        private void OnInitialisationCompleted(object sender, EventArgs e)
        {
            int largestBottom = 0;
            foreach (DataDrivenPanel panel in control.DataDrivenPanels)
            {
                foreach (Control child in panel.Controls)
                {
                    int childBottom = child.Location.Y + child.Height + DataDrivenForm.FORM_MINIMUM_PADDING;
                    largestBottom = (largestBottom < childBottom) ? childBottom : largestBottom;
                }
            }
            this.Size = new Size(this.Width, largestBottom);
            this.MinimumSize = new Size(200,200);
        }

        /// <summary>
        /// The control is attached from a Task that Invokes back onto the UI thread, so the attach
        /// runs only after OnLoad returns and the UI thread processes messages again. AutoDraw is
        /// enabled before the control is added.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            var invokeTask = new System.Threading.Tasks.Task(() => {
                this.Invoke(new Action(() => {
                    control.AutoDraw = true;

                    control.SuspendLayout();
                    control.Size = this.Size;
                    this.Controls.Add(control);
                    control.Dock = System.Windows.Forms.DockStyle.Fill;
                    control.ResumeLayout();
                }));
            });
            invokeTask.Start();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            try
            {
                base.OnSizeChanged(e);

                if (dragResize)
                {
                    return;
                }
            
                // Drawing is skipped during disposal, but lastWindowSize is updated even when
                // nothing is drawn. Any exception here is logged, not rethrown.
                if (control != null && !this.Disposing && !this.IsDisposed)
                {
                    if (lastWindowSize != this.Size)
                    {
                        control.Draw();
                    }
                }

                lastWindowSize = Size;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }
        
        /// <summary>
        /// The event may arrive off the UI thread, so the title update is invoked on the control's
        /// thread when required.
        /// </summary>
        private void OnTitleChanged(object sender, EventArgs e)
        {
            if (titleChanged)
            {
                return;
            }

            titleChanged = true;
            if (control.InvokeRequired)
            {
                control.Invoke(new Action(UpdateTitle));
            }
            else
            {
                UpdateTitle();
            }
        }

        private void UpdateTitle()
        {
            if (control.Parent != null)
            {
                // Appends an asterisk to the hosting form's caption; for example, Client
                // Properties becomes Client Properties*.
                control.Parent.Text = control.Parent.Text + "*";
            }
        }

        /// <summary>
        /// Reloads the control from ddInfo, clears the dirty flag and resets the parent caption to
        /// TITLE. A wait cursor is shown meanwhile.
        /// </summary>
        private void OnCancelClicked(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                control.DataDrivenInfo = ddInfo;
                control.IsDirty = false;
                titleChanged = false;
                if (control.Parent != null)
                {
                    control.Parent.Text = TITLE;
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Change tracking is switched off before the save, and the finally block switches it back
        /// on whether or not the save succeeded. If the client no longer exists in the session, a
        /// warning is shown and nothing is saved.
        /// </summary>
        private void OnAcceptClicked(object sender, EventArgs e)
        {
            IClientInfo ci = (IClientInfo)control.DataDrivenInfo;
            control?.UnregisterFromChanges();
            if (ClientMgmtSession.Session.GetClientDescriptor(ci.ID) == null)
            {
                MessageBox.Show(CMS.Ui.Global.Strings.Get(CMS.Resources.StringResources.CAPTION_CLIENT_HAS_BEEN_DELETED), string.Concat(Business.Domain.DomainManager.Instance.Domain, " - Client Details"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                bool saved = false;
                try
                {
                    // UpdateClient receives ci by ref. Whatever instance it leaves there is the
                    // one that gets hooked, broadcast, stored in ddInfo and used for the caption.
                    if (ClientMgmtSession.Session.UpdateClient(
                           ref ci, Authentication.Instance.LoggedOnUser))
                    {
                        saved = true;
                        DDHooksHelper.RunPostUpdateHooks(ci, Authentication.Instance.LoggedOnUser, typeof(IDDGuiCrudHook));
                        // The update notification carries a descriptor keyed by the client's
                        // unique Guid.
                        Guid key = EntityUtil.ParseClientUniqueId(ci);
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CLIENT, NotificationType.UPDATE, new ClientInfoDescriptor(ci, key)));
                    }
                }
                finally
                {
                    // This runs even when the save fails; only a successful save sets the form to
                    // the returned ci and marks it clean, so a failed save leaves the edits unsaved.
                    if (saved)
                    {
                        control.DataDrivenInfo = ddInfo = ci;
                        control.IsDirty = false;
                        titleChanged = false;
                    }
                    control.RegisterForChanges();
                    if (saved && control.Parent != null)
                    {
                        try
                        {
                            control.Parent.Text = ci.Name;
                        }
                        catch (Exception ex)
                        {
                            CMSLogger.Logger.Error(ex);
                        }
                    }
                }
            }
        }
        

        /// <summary>
        /// Marks the commit as handled, then runs the same accept path as the button. If the form
        /// is still dirty afterwards, the save did not complete and Handled goes back to false.
        /// Otherwise e.State is replaced with the accounts client, using e.State's own ClientID
        /// when it is non-zero, or else the ID mapped back from the documents client. When no ID
        /// can be found, an exception is thrown.
        /// </summary>
        [EventSubscription("BusinessCore.ClientEditClientCommit", ThreadOption.UserInterface)]
        public void OnClientEditClientCommit(object sender, CommitEventArgs<FormattedClient> e)
        {
            e.Handled = true;
            control.AcceptButtonClicked(sender, EventArgs.Empty);
            if (DataDrivenControl.IsDirty)
            {
                e.Handled = false;
            }
            else
            {
                //Accounts expects a valid client object
                //This should be the client created by the integration service
                Nullable<long> accountsID = null;
                if (e.State.ClientID != 0)
                {
                    accountsID = e.State.ClientID;
                }
                else
                {
                    accountsID = IntegrationService.GetEvlaLinID("Client", control.DataDrivenInfo.ID);
                }

                if (accountsID == null)
                {
                    throw new ApplicationException("The accounting system failed to create the client.");
                }
                else
                {
                    e.State = BusinessCoreService.GetClientByID(accountsID.Value);
                }
            }
        }

        [EventSubscription("BusinessCore.ClientEditClientChanged", ThreadOption.UserInterface)]
        public void OnClientChanged(object sender, EventArgs<FormattedClient> e)
        {
            int? evlaLinID = IntegrationService.GetJalravelID("Client", e.Data.ClientID);
            // Loads only while the control holds no data, so later change events leave the loaded
            // client in place. The close button is hidden first.
            if (evlaLinID != null && control.DataDrivenInfo == null)
            {
                control.ShowCloseButton = false;
                DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT).MakeInstance(false);
                control.DataDrivenInfo = ddInfo = EntityUtil.Instance.FindByPrimaryKey(KnownDataDrivenEntities.CLIENT, evlaLinID.Value, null);
            }
        }

        //OnCancel - We need to stop the grid from requerying the client as this causes the client grid not to refresh correctly
        //When we call a cancel
        [EventSubscription("BusinessCore.ClientEditQueryClose", ThreadOption.UserInterface)]
        public void OnClientEditClosing(object sender, CancelEventArgs e)
        {
            // Asks for confirmation only when there are unsaved changes, close warnings are on and
            // the client still exists. Answering No cancels the close and returns with change
            // tracking still registered; in every other case tracking is unregistered.
            if (control.IsDirty && control.WarnOnClose)
            {
                IClientInfo ci = control.DataDrivenInfo as IClientInfo;
                if (ClientMgmtSession.Session.GetClientDescriptor(ci.ID) != null)
                {
                    if (MessageBox.Show("Are you sure you want to cancel? This will result in your changes being lost.", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
            if(control != null)
            {
                control.UnregisterFromChanges();
            }
        }
        
        /// <summary>
        /// Exposes the base control's protected accept and cancel click handlers, so the commit
        /// handler can run the accept path without a button click.
        /// </summary>
        private class IntegratedDataDrivenControl : DataDrivenControlEx
        {
            public IntegratedDataDrivenControl() { }

            public void AcceptButtonClicked(object sender, EventArgs e)
            {
                this.AcceptButton_Click(sender, e);
            }

            public void CancelButtonClicked(object sender, EventArgs e)
            {
                CancelButton_Click(sender, e);
            }
        }
    }
}
