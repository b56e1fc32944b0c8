/*
 * A dialog that picks the matter a timesheet entry is recorded against. InitializeData loads every
 * matter descriptor once. ShowCases then rebuilds the list from that cache whenever the filter
 * text changes, so typing never fetches again. OK or a double-click closes the dialog, and Case
 * returns the selected matter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Ui.Forms;

namespace CMS.Ui.Forms.Util
{
    /// <summary>
    /// Picks the matter a timesheet entry is recorded against: the matters, narrowed by the typed
    /// name or reference; OK takes the selected one as Case.
    /// </summary>
    public class TimesheetCaseSelectorDialog : CMSForm
    {
        private readonly TextBox filterText = new TextBox();
        private readonly ListBox caseList = new ListBox();
        private readonly Button okButton = new Button();
        private readonly Button cancelButton = new Button();
        /// <summary>
        /// Empty until InitializeData runs. Until then the list shows nothing.
        /// </summary>
        private List<ICaseInfoDescriptor> cases = new List<ICaseInfoDescriptor>();

        public TimesheetCaseSelectorDialog()
        {
            Text = DomainManager.Instance.Domain + " - Select " + DomainManager.Instance.CaseSingular;
            ClientSize = new System.Drawing.Size(360, 320);
            StartPosition = FormStartPosition.CenterParent;
            filterText.Dock = DockStyle.Top;
            caseList.Dock = DockStyle.Fill;
            caseList.DisplayMember = "Name";
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            okButton.SetBounds(190, 6, 75, 23);
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.SetBounds(275, 6, 75, 23);
            buttons.Controls.Add(okButton);
            buttons.Controls.Add(cancelButton);
            // The Fill list is added first so that the Top filter box and the Bottom button strip
            // are docked before it, leaving the list the middle.
            Controls.Add(caseList);
            Controls.Add(filterText);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            // The list is refiltered on every keystroke.
            filterText.TextChanged += (sender, e) => ShowCases();
            // Setting DialogResult on a modal form closes it as if OK were pressed, even when
            // nothing is selected.
            caseList.DoubleClick += (sender, e) => { DialogResult = DialogResult.OK; };
        }

        /// <summary>
        /// Loads the matters to choose from.
        /// </summary>
        public void InitializeData()
        {
            // This must be called before the dialog is shown. The fetched list replaces any
            // earlier one.
            cases = DDCaseMgmtSession.Session.GetAllCaseDescriptors();
            ShowCases();
        }

        public ICaseInfoDescriptor Case
        {
            get { return caseList.SelectedItem as ICaseInfoDescriptor; }
            set
            {
                // A null value leaves the current selection unchanged.
                if (value == null) return;
                // The list is matched by ID, not by reference. If the matter is absent or filtered
                // out, FirstOrDefault gives null and the selection is cleared.
                caseList.SelectedItem = caseList.Items.Cast<ICaseInfoDescriptor>().FirstOrDefault(c => c.ID == value.ID);
            }
        }

        private void ShowCases()
        {
            // The filter is trimmed, so a filter of only spaces shows every matter.
            string filter = filterText.Text.Trim();
            // BeginUpdate and EndUpdate stop the list repainting once for each item during the
            // rebuild.
            caseList.BeginUpdate();
            caseList.Items.Clear();
            foreach (ICaseInfoDescriptor caseDes in cases)
            {
                // A matter stays in the list when its name or reference contains the filter,
                // ignoring case. A null field counts as empty. For example, "smi" keeps "Smith v
                // Jones".
                if (filter.Length == 0
                    || (caseDes.Name ?? string.Empty).IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0
                    || (caseDes.Reference ?? string.Empty).IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    caseList.Items.Add(caseDes);
                }
            }
            caseList.EndUpdate();
        }
    }
}
