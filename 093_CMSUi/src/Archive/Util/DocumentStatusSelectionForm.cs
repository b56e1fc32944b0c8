/*
 * A fixed dialog whose drop-down lists every status from the cache as an id-and-text pair; the
 * caller reads Status after Find closes it with OK. Find is always enabled, so OK can close the
 * dialog with no status chosen, which Status then reports as -1.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CMS.Ui.Doc;

namespace CMS.Ui.Archive.Util
{
    /// <summary>
    /// Picks one of the document statuses (DocumentStatusesUiCache); Status is its id, -1 while
    /// none is chosen.
    /// </summary>
    public class DocumentStatusSelectionForm : Form
    {
        private readonly ComboBox statusComboBox = new ComboBox();
        private readonly Button findButton = new Button();
        private readonly Button cancelButton = new Button();

        public DocumentStatusSelectionForm()
        {
            Text = CMS.Business.Domain.DomainManager.Instance.Domain + " - Find Documents By Status";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 76);
            Label statusLabel = new Label { Text = "Status", TextAlign = ContentAlignment.MiddleRight };
            statusLabel.SetBounds(8, 12, 48, 20);
            statusComboBox.SetBounds(60, 12, 228, 21);
            statusComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            // The items are KeyValuePair<int, string>, so "Value" shows each status's text while
            // the id stays in Key.
            statusComboBox.DisplayMember = "Value";
            foreach (KeyValuePair<int, string> status in DocumentStatusesUiCache.Instance.Statuses)
            {
                // Statuses are listed in the order the cache enumerates them.
                statusComboBox.Items.Add(status);
            }

            findButton.Text = "&Find";
            findButton.DialogResult = DialogResult.OK;
            findButton.SetBounds(132, 44, 75, 23);
            cancelButton.Text = "&Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.SetBounds(213, 44, 75, 23);
            Controls.AddRange(new Control[] { statusLabel, statusComboBox, findButton, cancelButton });
            AcceptButton = findButton;
            CancelButton = cancelButton;
        }

        /// <summary>The chosen status's id; -1 when none is chosen.</summary>
        public int Status
        {
            get
            {
                // With nothing selected, SelectedItem is null, which fails the type test and gives
                // -1.
                return statusComboBox.SelectedItem is KeyValuePair<int, string> ? ((KeyValuePair<int, string>)statusComboBox.SelectedItem).Key : -1;
            }
            set
            {
                // Cleared first, so an id that is not in the list leaves nothing selected and
                // Status reads -1.
                statusComboBox.SelectedIndex = -1;
                for (int i = 0; i < statusComboBox.Items.Count; i++)
                {
                    // The loop does not stop at a match, so if ids repeat, the last matching item
                    // is selected.
                    if (((KeyValuePair<int, string>)statusComboBox.Items[i]).Key == value)
                    {
                        statusComboBox.SelectedIndex = i;
                    }
                }
            }
        }
    }
}
