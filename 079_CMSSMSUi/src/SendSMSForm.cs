/*
 * Shows a modal, checkbox list of SMS recipients with a message box and a character counter,
 * acting as the view that an SMS controller drives. Each recipient is wrapped in a list item that
 * rewrites its number into international form and colours it by compatibility, and rows with
 * incompatible numbers cannot be checked. Users can add recipients from an entity search and edit
 * or remove them from a right-click menu. Pressing Send raises the Send event, and
 * SelectedRecipients and Message expose the checked recipients and the typed text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.SMS.Shared;
using CMS.SMS.Shared.Neon;
using CMS.Ui.Forms;
using CMS.Business.Domain;
using CMS.Business.Util;
using Crownwood.DotNetMagic.Menus;
using CMS.Business.DataDriven;
using CMS.Ui.Forms.Entity;

namespace CMS.SMS.Ui
{
    public partial class SendSMSForm : Form, ISendSMSView
    {
        /// <summary>
        /// List row for one recipient: column 0 holds the normalised number, column 1 the name, and
        /// column 2 a status message set by Enabled.
        /// </summary>
        private class RecipientListViewItemWrapper : ListViewItem
        {
            private ListViewItem.ListViewSubItem _numberSubItem = null;
            private Boolean _enabled;
            private SMSRecipient _recipient;
            private string countryCodePrefix = null;
            /// <summary>
            /// These are stripped from numbers that start with '+', before the sender's own prefix
            /// is added back.
            /// </summary>
            private List<string> knownCountryCodePrefixes = new List<string> { "+44", "+353" };


            public RecipientListViewItemWrapper(SMSRecipient recipient)
            {
                _recipient = recipient;

                NeonSMSSender sender = new NeonSMSSender();
                countryCodePrefix = sender.CountryCodePrefix;

                // Numbers that already carry the sender's prefix or start with 00 are shown
                // unchanged.
                if (_recipient.Number.StartsWith(countryCodePrefix) || _recipient.Number.StartsWith("00"))
                {
                    Text = _recipient.Number;
                }
                else if (_recipient.Number.StartsWith("+"))
                {
                    string alteredNumber = _recipient.Number;
                    foreach (string knownCountryCode in knownCountryCodePrefixes)
                    {
                        // Replace removes every occurrence, not just a leading one; e.g.
                        // +353871234567 becomes 871234567, which then gains the sender's prefix
                        // below.
                        alteredNumber = alteredNumber.Replace(knownCountryCode, string.Empty);
                    }
                    // A '+' number that contains none of the listed prefixes keeps its '+' and is
                    // left as it is.
                    Text = alteredNumber.StartsWith("+") ? alteredNumber : countryCodePrefix + alteredNumber.TrimStart(new char[] { '0' });
                }
                else
                {
                    // Local numbers lose their leading zeros before the prefix is added, so
                    // 0871234567 becomes the prefix followed by 871234567.
                    Text = countryCodePrefix + _recipient.Number.TrimStart(new char[] { '0' });
                }

                // The recipient object itself is rewritten, so the normalised number is what
                // SelectedRecipients later hands back.
                _recipient.Number = Text;
                _numberSubItem = SubItems[0]; // For colouring

                SubItems.Add(new ListViewItem.ListViewSubItem());
                SubItems.Add(new ListViewItem.ListViewSubItem());

                SubItems[1].Text = recipient.RecipientName;
                SubItems[2].Text = string.Empty;

                // Without this, the item's style would override the per-column ForeColor that
                // Enabled sets.
                UseItemStyleForSubItems = false;
            }

            public Boolean Enabled
            {
                get
                {
                    return _enabled;
                }
                set
                {
                    // Only the colour and the status column change here; blocking the checkbox is
                    // left to OnRecipientItemCheck, which reads this flag.
                    _enabled = value;
                    if (_enabled)
                    {
                        _numberSubItem.ForeColor = Color.Green;
                        SubItems[2].Text = string.Empty;
                    }
                    else
                    {
                        _numberSubItem.ForeColor = Color.Red;
                        SubItems[2].Text = "Number in incorrect format";
                    }
                }
            }

            public SMSRecipient Recipient
            {
                get
                {
                    return _recipient;
                }
            }
        }

        private BaseListView _recipientsListView = null;
        private SMSNumberExtracter _numberExtracter = null;

        public SendSMSForm(SMSNumberExtracter numberExtracter)
        {
            _numberExtracter = numberExtracter;
            // The designer controls must exist before CustomInitalizeComponent configures them and
            // hooks their events.
            InitializeComponent();
            CustomInitalizeComponent();
        }

        #region ISendSMSView implementation

        public List<SMSRecipient> SelectedRecipients
        {
            get
            {
                List<SMSRecipient> recipients = new List<SMSRecipient>();
                // Only checked rows count. The cast holds because AddRecipients is the only code
                // shown that adds items.
                foreach (RecipientListViewItemWrapper listViewItem in _recipientsListView.CheckedItems)
                {
                    recipients.Add(listViewItem.Recipient);
                }
                return recipients;
            }
        }

        public string Message
        {
            get { return _txtMessage.Text; }
        }

        public void DisplayRemainingCredits(string message)
        {
            _lblRemainingCreditsCount.Text = message;
        }
        #endregion

        public void CloseView()
        {
            Close();
        }

        private void OnRecipientItemCheck(object sender, ItemCheckEventArgs e)
        {
            RecipientListViewItemWrapper recipientListViewItemWrapper
                    = _recipientsListView.Items[e.Index] as RecipientListViewItemWrapper;

            // Vetoes checking a row whose number is incompatible; unchecking such a row still goes
            // through.
            if (recipientListViewItemWrapper != null && !recipientListViewItemWrapper.Enabled)
            {
                e.NewValue = CheckState.Unchecked;
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            for (int i = 0; i < _recipientsListView.Columns.Count; i++)
            {
                // The columns share the width equally by integer division; e.g. 496 pixels over
                // three columns gives 165 each.
                _recipientsListView.Columns[i].Width = _recipientsListView.Width / _recipientsListView.Columns.Count;
            }
        }

        private void CustomInitalizeComponent()
        {
            ToolTip toolTip = new ToolTip();
            toolTip.SetToolTip(_btnAddRecipient, "Add a recipient to the list");
            toolTip.SetToolTip(_btnSend, "Send the SMS to the selected recipients");

            Text = "Send SMS";
            // Enter sends and Escape closes; AcceptsReturn below keeps Enter inside the message
            // box as a new line instead.
            AcceptButton = _btnSend;
            CancelButton = _btnClose;

            AutoScroll = true;

            // Recipient list
            _recipientsListView = new BaseListView();
            _recipientsListView.FullRowSelect = true;
            _recipientsListView.ItemCheck += new ItemCheckEventHandler(OnRecipientItemCheck);
            _recipientsListView.MouseUp += new MouseEventHandler(OnRecipientListViewMouseUp);

            _recipientsListView.CheckBoxes = true;
            _recipientsListView.View = View.Details;

            ColumnHeader phoneNumberColumnHeader = new ColumnHeader();
            phoneNumberColumnHeader.Text = "Number";
            _recipientsListView.Columns.Add(phoneNumberColumnHeader);

            ColumnHeader recipientNameColumnHeader = new ColumnHeader();
            recipientNameColumnHeader.Text = "Name";
            _recipientsListView.Columns.Add(recipientNameColumnHeader);

            ColumnHeader informationColumnHeader = new ColumnHeader();
            informationColumnHeader.Text = "Information";
            _recipientsListView.Columns.Add(informationColumnHeader);

            _recipientsListView.Dock = DockStyle.Fill;
            _pnlRecipients.Controls.Add(_recipientsListView);

            _btnClose.Click += new EventHandler(OnCloseClick);
            _btnSend.Click += new EventHandler(OnSendClick);
            _btnAddRecipient.Click += new EventHandler(OnAddRecipientClick);

            // The length cap is 2000 while the counter shows /140, so longer messages are allowed,
            // not blocked.
            _txtMessage.MaxLength = 2000;
            _txtMessage.KeyUp += new KeyEventHandler(OnMessageKeyUp);

            _txtMessage.AcceptsReturn = true;
        }

        private void OnRecipientListViewMouseUp(object sender, MouseEventArgs e)
        {
            // Only a right-click with at least one row selected opens the menu, and the menu is
            // rebuilt on each such click.
            if (e.Button != MouseButtons.Right || _recipientsListView.SelectedItems.Count == 0)
            {
                return;
            }

            MenuCommand removeCommand = new MenuCommand();
            removeCommand.Text = "Remove";
            removeCommand.Click += new EventHandler(OnRemoveRecipientClick);

            MenuCommand editNumberCommand = new MenuCommand();
            editNumberCommand.Text = "Edit Number";
            editNumberCommand.Click += new EventHandler(OnEditNumberClicked);

            PopupMenu popupMenu = new PopupMenu();
            popupMenu.MenuCommands.Add(editNumberCommand);
            popupMenu.MenuCommands.Add(removeCommand);
            popupMenu.Style = LookAndFeel.Style;
            
            popupMenu.TrackPopup(_recipientsListView.PointToScreen(new Point(e.X, e.Y)));
        }

        private void OnEditNumberClicked(object sender, EventArgs e)
        {
            if (_recipientsListView.SelectedItems.Count == 0)
            {
                return;
            }

            // Only the first selected row is edited, even when several are selected.
            RecipientListViewItemWrapper recipientListViewItemWrapper
                  = _recipientsListView.SelectedItems[0] as RecipientListViewItemWrapper;
            if (recipientListViewItemWrapper == null) return;

            CMS.Ui.Forms.Util.SingleInputForm formEditNumber = new CMS.Ui.Forms.Util.SingleInputForm();
            formEditNumber.Title = "Edit Number";
            formEditNumber.Description = "Edit recipient number.";
            formEditNumber.Value = recipientListViewItemWrapper.Recipient.FormatterNumber;

            DialogResult x = formEditNumber.ShowDialog(this);
            if (x != DialogResult.OK) return;

            // The typed number skips the wrapper's normalisation and is displayed through
            // FormatterNumber instead.
            recipientListViewItemWrapper.Recipient.Number = formEditNumber.Value;
            recipientListViewItemWrapper.SubItems[0].Text = recipientListViewItemWrapper.Recipient.FormatterNumber;
            // The chained assignment sets Enabled first, so OnRecipientItemCheck sees the new
            // compatibility when Checked changes.
            recipientListViewItemWrapper.Checked = recipientListViewItemWrapper.Enabled = recipientListViewItemWrapper.Recipient.Compatible;

        }

        private void OnRemoveRecipientClick(object sender, EventArgs e)
        {
            // Always removing index 0 avoids enumerating SelectedItems while it shrinks.
            while (_recipientsListView.SelectedItems.Count > 0)
            {
                _recipientsListView.Items.Remove(_recipientsListView.SelectedItems[0]);
            }
        }

        private void OnAddRecipientClick(object sender, EventArgs e)
        {
            try
            {
                var entitySearchForm = new CMS.Ui.Forms.Entity.EntitySearchForm(false);
                entitySearchForm.StartPosition = FormStartPosition.CenterScreen;
                // Cancelling, or confirming with no entity chosen, returns silently.
                if (entitySearchForm.ShowDialog() != DialogResult.OK) return;
                if (entitySearchForm.SelectedEntity == null) return;

                List<SMSRecipient> phoneNumbers = _numberExtracter.ExtractPhoneNumbers(entitySearchForm.SelectedEntity);
                if (phoneNumbers.Count == 0)
                {
                    MessageBox.Show(string.Format("No numbers found for {0}",
                                entitySearchForm.SelectedEntity.Name), DomainManager.Instance.Domain,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                AddRecipients(phoneNumbers);
            }
            catch (Exception ex)
            {
                // Failures are only logged; the user sees no message.
                CMSLogger.Logger.Error(ex);
            }
        }

        public void AddRecipients(List<SMSRecipient> recipients)
        {
            // No duplicate check is made, so adding the same entity twice lists its numbers twice.
            foreach (SMSRecipient recipient in recipients)
            {
                RecipientListViewItemWrapper clientNumberListItem = new RecipientListViewItemWrapper(recipient);
                // Enabled must be set before Checked; when the item is added the handler cannot
                // find it by index yet, so Checked follows compatibility directly.
                clientNumberListItem.Enabled = recipient.Compatible;
                clientNumberListItem.Checked = recipient.Compatible;
                _recipientsListView.Items.Add(clientNumberListItem);
            }
        }

        private void OnMessageKeyUp(object sender, EventArgs e)
        {
            // Recounted after each key release; e.g. 150 characters shows 150/140.
            _lblRemainingCharacters.Text = string.Format("{0}/140", _txtMessage.Text.Length);
        }

        public void DisplayInformationMessage(string message)
        {
            MessageBox.Show(this, message, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void DisplayErrorMessage(string errorMessage)
        {
            MessageBox.Show(this, errorMessage, DomainManager.Instance.Domain,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void SetCursorToWait()
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        public void SetCursorToNormal()
        {
            Cursor.Current = Cursors.Default;
        }

        private void OnCloseClick(object sender, EventArgs e)
        {
            Close();
        }

        public event Action Send;
        private void OnSendClick(object sender, EventArgs e)
        {
            // With no subscriber, the click does nothing.
            if (Send != null)
            {
                Send();
            }
        }
    }
}
