/*
 * Lists every active client that has no open case and, once the user confirms, marks those clients
 * closed. Invoke resets the shared state and calls ArchiveClients, which builds and shows a modal
 * form. While that form is open, the OK and Cancel handlers do the work and close it with a dialog
 * result. ArchiveClients then turns that result into the message and return value that Invoke
 * hands back.
 */
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Ui.Controls.Dialog;
using CMS.Ui.Forms;
using CMS.Ui.Images;
using CMS.Ui.Notification;
using CMS.Ui.SnapIn;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CMS.Ui
{
    public class ArchiveClientsSnapIn : ISnapIn
    {
        #region ISnapIn Members
        /// <summary>
        /// Created by ArchiveClients and closed by both button handlers, so it must exist before
        /// the dialog opens.
        /// </summary>
        private CMSForm _form = null;
        /// <summary>
        /// Clients found to have no open case; filled once per Invoke and archived in one pass by
        /// Ok_Click.
        /// </summary>
        private List<IClientInfoDescriptor> _clientsToArchive = new List<IClientInfoDescriptor>();
        private bool result = true;
        private string _msg = string.Empty;
        public string Product
        {
            get
            {
                return "Archive Clients";
            }
        }

        public string Title
        {
            get
            {
                return "Archive Clients";
            }
        }

        public int Group
        {
            get
            {
                return 1;
            }
        }
        public int Importance
        {
            get
            {
                return 2;
            }
        }

        public string IconName
        {
            get
            {
                return string.Empty;
            }
        }

        public bool IsSupported(object obj, CMS.Business.User.IUserInfo userInfo)
        {
            // Archiving is offered only when this configuration flag is set; a missing setting
            // counts as false.
            bool oldArchiveEnabled = CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.archive.clients.old", false);

            // Matches only when the caller passes the Type object for IClientInfo itself, compared
            // by reference, not an instance of a client.
            return obj != null && obj == typeof(IClientInfo) && oldArchiveEnabled;

        }

        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
        {
            // A fresh list per call keeps clients from an earlier run from being archived again.
            _clientsToArchive = new List<IClientInfoDescriptor>();
            _msg = "Reconcile All - Operation Cancelled by the User";
            result = false;
            // The call runs on this thread and returns only after the modal dialog has closed and
            // the outcome fields are set.
            var threadState = new object[] { obj, userInfo };
            ArchiveClients(threadState);

            msg = _msg;
            return result;
        }
        #endregion

        #region Private Functions
        private void ArchiveClients(object threadState)
        {
            try
            {
                _form = new CMS.Ui.Forms.CMSForm();
                _form.Text = DomainManager.Instance.Domain;

                BaseListView _clientsListView = new CMS.Ui.Forms.BaseListView();
                CMS.Ui.Controls.Dialog.CMSTitleControl _messageLabel = new Ui.Controls.Dialog.CMSTitleControl();
                _messageLabel.Title = "Archive Clients";
                _messageLabel.Description = "The following clients have no active cases and are available to be archived";
                _messageLabel.Dock = DockStyle.Top;
                _form.Controls.Add(_messageLabel);


                // Anchoring on all four sides lets the list stretch when the form is later resized
                // to 600x600; its starting width copies the title control's.
                _clientsListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                _clientsListView.Width = _messageLabel.Width;
                ColumnHeader _ch = new ColumnHeader();
                _ch.Text = "Client";
                _ch.Width = _clientsListView.Width;
                _clientsListView.Columns.Add(_ch);

                _clientsListView.GridLines = true;

                // Stacks the list directly under the title; the button bar is then placed directly
                // under the list.
                _clientsListView.Location = new Point(_messageLabel.Location.X, _messageLabel.Location.Y + _messageLabel.Height);
                _form.Controls.Add(_clientsListView);

                CMS.Ui.Controls.Dialog.CMSButtonControl _okCancelButtonBar = new CMS.Ui.Controls.Dialog.CMSButtonControl();
                _okCancelButtonBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

                // The bar's second and third buttons serve as OK and Cancel, and their click
                // handlers are what close the dialog.
                Button _Ok = _okCancelButtonBar.GetButton2();
                _Ok.Visible = true;
                _Ok.Click += new EventHandler(Ok_Click);
                _Ok.Text = "OK";

                Button _Cancel = _okCancelButtonBar.GetButton3();
                _Cancel.Visible = true;
                _Cancel.Click += new EventHandler(Cancel_Click);
                _Cancel.Text = "Cancel";


                _okCancelButtonBar.Width = _clientsListView.Width;
                _okCancelButtonBar.Location = new Point(_clientsListView.Location.X, _clientsListView.Location.Y + _clientsListView.Height);
                _form.Controls.Add(_okCancelButtonBar);

                // A client qualifies only if none of its cases is open. A client with no cases at
                // all also qualifies, because hasActiveCase stays false.
                List<IClientInfoDescriptor> clientInfoDescriptors = CMS.Ui.Util.BusinessAdapter.Instance.Client.GetActiveClientDescriptors();
                foreach (IClientInfoDescriptor clientInfoDescriptor in clientInfoDescriptors)
                {
                    if (clientInfoDescriptor == null)
                        continue;

                    List<ICaseInfoDescriptor> caseDescriptors = CMS.Ui.Util.BusinessAdapter.Instance.Case.GetCaseDescriptorsByClientID(clientInfoDescriptor.ID);
                    bool hasActiveCase = false;
                    foreach (ICaseInfoDescriptor caseDescriptor in caseDescriptors)
                    {
                        if (caseDescriptor.Closed == false)
                        {
                            hasActiveCase = true;
                            break;
                        }
                    }

                    if (!hasActiveCase)
                    {
                        ListViewItem _lvi = new ListViewItem(clientInfoDescriptor.Name);
                        _lvi.ImageIndex = CMSImageList.Instance.Client;
                        _clientsListView.Items.Add(_lvi);
                        _clientsToArchive.Add(clientInfoDescriptor);
                    }

                }

                _form.StartPosition = FormStartPosition.CenterScreen;
                _form.Size = new Size(600, 600);

                // Cancel_Click, a No answer in Ok_Click and closing the window all give a non-OK
                // result, and this path still returns true, only with a cancel message.
                if (_form.ShowDialog() != DialogResult.OK)
                {
                    _msg = "Operation cancelled by user";
                    result = true;
                
                    return;
                }
                
                _msg = "Success";
                result = true;
            }
            catch (Exception)
            {
                // Errors while building the form or querying clients end here with a false result.
                // Errors during archiving are caught inside Ok_Click instead.
                _msg = "An unexpected error occurred";
                result = false;
            }
        }
        #endregion

        #region Event Handlers
        private void Cancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close makes ShowDialog return Cancel to ArchiveClients.
            _form.DialogResult = DialogResult.Cancel;
            _form.Close();
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // The count is the number of candidates, because every listed client is archived
                // and no per-row selection is used.
                if (MessageBox.Show("Are you sure to wish to archive " + _clientsToArchive.Count.ToString() + " clients?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    _form.DialogResult = DialogResult.Cancel;
                    _form.Close();
                    return;
                }

                int _archivedClients = 0;
                foreach (IClientInfoDescriptor clientToArchive in _clientsToArchive)
                {
                    IClientInfo _clientInfo = CMS.Ui.Util.BusinessAdapter.Instance.Client.GetClientByID(clientToArchive.ID);
                    // Closed is set on both the loaded client and the descriptor, and the
                    // descriptor is the object sent with the notification below.
                    _clientInfo.Closed = true;
                    clientToArchive.Closed = true;
                    
                    // A failed update skips both the notification and the counter. For example, if
                    // two of five updates return false, the summary reports 3 out of 5.
                    if (!CMS.Ui.Util.BusinessAdapter.Instance.Client.UpdateClient(ref _clientInfo, Util.Authentication.Instance.LoggedOnUser))
                        continue;

                    EventSinkResponse.Instance.Respond(
                                new Notification.LocalObjectEventArgs(NotificationClass.CLIENT,
                                    NotificationType.UPDATE, clientToArchive));

                    _archivedClients++;
                }

                MessageBox.Show("Successfully archived " + _archivedClients.ToString() + " clients out of " + _clientsToArchive.Count.ToString(), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                // Only a completed loop reaches here, making ShowDialog return OK so that
                // ArchiveClients reports success.
                _form.DialogResult = DialogResult.OK;
                _form.Close();
            }
            catch (Exception _ex)
            {
                // On an exception the form stays open with no dialog result set, and clients
                // updated before the failure remain closed.
                CMS.Business.Util.CMSLogger.Logger.Error(_ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion
    }
}
