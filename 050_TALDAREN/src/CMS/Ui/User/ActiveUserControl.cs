/*
 * Shows the sessions of logged-on users in a list, with each row carrying its UserLogonSession in
 * Tag, and lets an operator message or log off the selected ones. The list is filled from
 * BusinessAdapter at construction and again on F5. ACTIVEUSER notifications then keep it current
 * by adding a row on logon and dropping rows on logoff. Both send handlers read session ids from
 * the selected rows' Tag, so every row added must keep a session there.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Security.Shared;
using CMS.Ui.Notification;
using CMS.Ui.Util;

namespace CMS.Ui.User
{
      public partial class ActiveUserControl : System.Windows.Forms.UserControl, INotificationSink
      {
            /// <summary>
            /// InitializeComponent must run first so the list view exists. Key handlers are
            /// attached last, and only to the child controls present at that point.
            /// </summary>
            public ActiveUserControl()
            {
                  InitializeComponent();

                  CustomInitializeComponent();

                  RegisterForKeyDown(this.Controls);
            }

            /// <summary>
            /// Adds one row per session with five cells in header order: user, machine,
            /// application, logon time, last ping time. It then sizes the columns to the headers
            /// and then to the content. Because OnKeyDown calls this again on F5, the Register call
            /// also repeats on every refresh.
            /// </summary>
            private void CustomInitializeComponent()
            {
                  Dictionary<string, UserLogonSession> activeSessions = BusinessAdapter.Instance.User.GetLoggedOnUsers();
                  foreach (string sessionId in activeSessions.Keys)
                  {
                        UserLogonSession session = activeSessions[sessionId];
                        ListViewItem listItem = new ListViewItem(
                              new string[] { 
                                    session.UserFriendlyName, 
                                    session.MachineName,
                                    session.ApplicationName,
                                    session.LogonTime.ToString(),
                                    session.LastPingTime.ToString()
                              });
                        listItem.Tag = session;

                        _activeUsersListView.Items.Add(listItem);
                  }

                  _activeUsersListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                  _activeUsersListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);

                  BusinessAdapter.Instance.Notification.Register(this, NotificationClass.ACTIVEUSER.ToString(), NotificationType.ALL);
            }

            #region Event handlers

            private void _sendMessageButton_Click(object sender, EventArgs e)
            {
                  // Empty text is accepted only for a logoff message. With the box ticked and no
                  // text, a shutdown message with empty text and the picker time is sent.
                  if (!_logoffCheckBox.Checked && string.IsNullOrEmpty(_messageTextBox.Text))
                  {
                        MessageBox.Show("Please enter message text if you want to send a general message to users", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                  }

                  UserStatusMessage status = UserStatusMessage.GENERIC_USER_MESSAGE;
                  object variable = null;
                  if (_logoffCheckBox.Checked)
                  {
                        status = UserStatusMessage.USER_SHUTDOWN_MESSAGE;
                        // The picker's DateTime is boxed as the message variable; a generic
                        // message sends null instead.
                        variable = _shutdownTime.Value;
                  }

                  UserMessage message = new UserMessage(status, _messageTextBox.Text, variable);
                  List<string> sessionIdList = new List<string>();
                  // Tag holds the UserLogonSession set when the row was added. With no rows
                  // selected, an empty id list is still passed on.
                  foreach (ListViewItem listItem in _activeUsersListView.SelectedItems)
                  {
                        sessionIdList.Add((listItem.Tag as UserLogonSession).SessionId);
                  }

                  // The success box shows only after SendUserMessage returns; any exception is
                  // logged and reported as a warning.
                  try
                  {
                        BusinessAdapter.Instance.User.SendUserMessage(message, sessionIdList);
                        MessageBox.Show("Message sent to selected users.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                  }
                  catch (Exception ex)
                  {
                        CMSLogger.Logger.Error("Failed to send user message", ex);
                        MessageBox.Show("Failed to send the message at this time.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                  }
            }

            private void _logoffUsers_Click(object sender, EventArgs e)
            {
                  DialogResult result = MessageBox.Show("Are you sure you want to issue shutdown messages to selected logged on users?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                  if (result == DialogResult.No)
                  {
                        return;
                  }

                  try
                  {
                        List<string> sessionIdList = new List<string>();
                        foreach (ListViewItem listItem in _activeUsersListView.SelectedItems)
                        {
                              sessionIdList.Add((listItem.Tag as UserLogonSession).SessionId);
                        }

                        BusinessAdapter.Instance.User.SendUserMessage(new UserMessage(UserStatusMessage.USER_UNEXPECTED_LOGOFF_MESSAGE, string.Empty, null), sessionIdList);

                        // This loop runs only after the send succeeded. Each event is an
                        // ACTIVEUSER USER_LOGOFF carrying the row's session, which is the kind
                        // OnEvent handles by removing rows with that SessionId.
                        foreach (ListViewItem listItem in _activeUsersListView.SelectedItems)
                        {
                              EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.ACTIVEUSER, NotificationType.USER_LOGOFF, listItem.Tag as UserLogonSession));
                        }
                  }
                  catch (Exception ex)
                  {
                        CMSLogger.Logger.Error("Failed to logoff users", ex);
                        MessageBox.Show("Failed to logoff users at this time.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                  }
            }

            private void _logoffCheckBox_CheckedChanged(object sender, EventArgs e)
            {
                  // The designer starts the picker disabled, which matches the unticked box.
                  _shutdownTime.Enabled = _logoffCheckBox.Checked;
            }

            private void selectAllCheckBox_CheckedChanged(object sender, EventArgs e)
            {
                  if (_selectAllCheckBox.Checked)
                  {
                        // BeginUpdate and EndUpdate hold off repainting while the rows are
                        // selected one by one.
                        _activeUsersListView.BeginUpdate();
                        foreach (ListViewItem listItem in _activeUsersListView.Items)
                        {
                              listItem.Selected = true;
                        }
                        _activeUsersListView.EndUpdate();
                  }
                  else
                  {
                        _activeUsersListView.SelectedItems.Clear();
                  }

                  // By default the list view hides its selection highlight while unfocused, so
                  // focus is moved back to show the result.
                  _activeUsersListView.Focus();
            }

            private void RegisterForKeyDown(Control.ControlCollection controls)
            {
                  // Walks the control tree depth-first so a key press in any nested control
                  // reaches OnKeyDown. The user control itself is not hooked here.
                  foreach (Control control in controls)
                  {
                        control.KeyDown += new KeyEventHandler(OnKeyDown);
                        if (control.Controls != null && control.Controls.Count > 0)
                        {
                              RegisterForKeyDown(control.Controls);
                        }
                  }
            }

            public void OnKeyDown(object sender, KeyEventArgs e)
            {
                  // Only Ctrl is excluded, so Shift+F5 or Alt+F5 also reload. The current
                  // selection is lost along with the cleared rows.
                  if (!e.Control && e.KeyCode == Keys.F5)
                  {
                        _activeUsersListView.Items.Clear();
                        CustomInitializeComponent();
                  }
            }

            #endregion

            #region INotificationSink members

            public void OnEvent(CMS.Business.Notification.ObjectEventArgs newEvent)
            {
                  if (newEvent == null)
                  {
                        CMSLogger.Logger.Warn("A null event has been passed to the event");
                        return;
                  }
                  try
                  {
                        // Events of other classes, or events whose object is not a session, are
                        // ignored.
                        if (NotificationHelper.IsNotEqual(NotificationClass.ACTIVEUSER, newEvent.EventClass))
                        {
                              return;
                        }
                        if (!(newEvent.EventObject is UserLogonSession))
                        {
                              return;
                        }
                        UserLogonSession logonSession = newEvent.EventObject as UserLogonSession;
                        if (newEvent.EventType == NotificationType.USER_LOGON)
                        {
                              // Only four cells are given, so a row added on logon has no Last
                              // Ping Time text until the list is reloaded.
                              ListViewItem listItem = new ListViewItem(
                                    new string[] { 
                                          logonSession.UserFriendlyName, 
                                          logonSession.MachineName,
                                          logonSession.ApplicationName,
                                          logonSession.LogonTime.ToString()
                                    });
                              listItem.Tag = logonSession;

                              _activeUsersListView.Items.Add(listItem);

                              _activeUsersListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
                              _activeUsersListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                        }
                        else if (newEvent.EventType == NotificationType.USER_LOGOFF)
                        {
                              foreach (ListViewItem listItem in _activeUsersListView.Items)
                              {
                                    // Rows are matched by SessionId, not by object identity, so a
                                    // different session object with the same id still removes the
                                    // row.
                                    if ((listItem.Tag as UserLogonSession).SessionId == logonSession.SessionId)
                                    {
                                          listItem.Remove();
                                    }
                              }
                        }
                  }
                  catch (Exception ex)
                  {
                        // Any failure while updating the list is logged with the event key and not
                        // rethrown.
                        CMSLogger.Logger.Error(string.Format("Firing Internal Event [{0}]", newEvent.EventKey), ex);
                  }
            }

            #endregion
      }
}
