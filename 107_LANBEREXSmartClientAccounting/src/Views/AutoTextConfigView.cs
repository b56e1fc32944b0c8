/*
 * Edits the auto text records in a grid and saves the changes as one batch. LoadSettings fetches
 * every record with an empty criteria object, remembers their IDs and binds the grid. Commit
 * finishes any open cell edit, works out which remembered IDs have left the list, sends the whole
 * list plus those IDs to the service, and reloads. Cancel only reloads, which drops unsaved edits.
 * LoadSettings must run before Commit, since Commit reads both loadedIDs and autoTexts.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The auto text settings page: the texts that the receipt and payment screens offer by
    /// shortcut (type, name, description, shortcut), added, edited and removed in place; Commit
    /// saves the changes and deletes the removed ones.
    /// </summary>
    [SmartPart]
    public class AutoTextConfigView : BaseView, ISettingsItemView
    {
        private BindingList<AutoText> autoTexts;
        /// <summary>
        /// IDs as of the last load. Commit compares the current rows against this to find the ones
        /// removed.
        /// </summary>
        private long[] loadedIDs;
        private readonly GridControl autoTextGridControl = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView autoTextGridView = new GridView();

        public AutoTextConfigView()
        {
            autoTextGridControl.MainView = autoTextGridView;
            autoTextGridView.GridControl = autoTextGridControl;
            autoTextGridView.Columns.AddVisible("Type", "Type");
            autoTextGridView.Columns.AddVisible("Name", "Name");
            autoTextGridView.Columns.AddVisible("Description", "Description");
            autoTextGridView.Columns.AddVisible("Shortcut", "Shortcut");
            Controls.Add(autoTextGridControl);
        }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        public void LoadSettings()
        {
            autoTexts = new BindingList<AutoText>(AccountingService.FindAutoText(new AutoTextCriteria()).ToList()) { AllowNew = true, AllowRemove = true };
            loadedIDs = autoTexts.Select(a => a.AutoTextID).ToArray();
            autoTextGridControl.DataSource = autoTexts;
        }

        public bool Commit()
        {
            // Pushes a cell still being edited into its AutoText first; without this the last
            // typed value would be left out of the save.
            autoTextGridView.CloseEditor();
            // Set difference of IDs. For example, loaded {3, 5, 8} with row 5 removed from the
            // grid gives deleted {5}. Only IDs present at the last load can appear here.
            long[] deleted = loadedIDs.Except(autoTexts.Select(a => a.AutoTextID)).ToArray();
            AccountingService.SaveAutoText(autoTexts.ToList(), deleted);
            // Reloading resets the baseline, so the next Commit does not send the same deletions
            // again.
            LoadSettings();
            return true;
        }

        public void Cancel()
        {
            LoadSettings();
        }
    }
}
