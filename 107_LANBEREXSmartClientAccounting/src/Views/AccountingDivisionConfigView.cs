/*
 * Loads every accounting division from the accounting service into an editable grid and saves the
 * whole array back. LoadSettings builds the array, Commit ends the open cell edit and then saves
 * and reloads, and Cancel reloads to throw edits away. The grid binds straight to the array, so
 * edits live only in those objects until they are saved.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The divisions settings page: each division's accounting (its office and trust journals,
    /// invoice footer, lockdown date and posting period) edited in place; Commit saves them.
    /// </summary>
    [SmartPart]
    public class AccountingDivisionConfigView : BaseView, ISettingsItemView
    {
        /// <summary>
        /// The objects the grid edits. The array is replaced on every load.
        /// </summary>
        private AccountingDivision[] divisions;
        private readonly GridControl divisionGridControl = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView divisionGridView = new GridView();

        public AccountingDivisionConfigView()
        {
            divisionGridControl.MainView = divisionGridView;
            divisionGridView.GridControl = divisionGridControl;
            // This nested field path works only because LoadSettings attaches each division object
            // to its accounting division.
            divisionGridView.Columns.AddVisible("Division.DivisionName", "Division");
            divisionGridView.Columns.AddVisible("OfficeJournalID", "Office Journal");
            divisionGridView.Columns.AddVisible("TrustJournalID", "Trust Journal");
            divisionGridView.Columns.AddVisible("InvoiceFooter", "Invoice Footer");
            divisionGridView.Columns.AddVisible("LockdownDate", "Lockdown Date");
            divisionGridView.Columns.AddVisible("PostingPeriod", "Posting Period");
            Controls.Add(divisionGridControl);
        }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        public void LoadSettings()
        {
            divisions = AccountingService.FindAccountingDivisions().Select(a =>
            {
                // Attaches the division that came back alongside each accounting division, so the
                // nested division name column has something to read.
                a.AccountingDivision.Division = a.Division;
                return a.AccountingDivision;
            }).ToArray();
            divisionGridControl.DataSource = divisions;
        }

        public bool Commit()
        {
            // Writes the value still in an open cell to its division before the save.
            divisionGridView.CloseEditor();
            AccountingService.SaveAccountingDivisions(divisions);
            // Reloads after saving so the grid shows what was stored. Commit always reports
            // success.
            LoadSettings();
            return true;
        }

        public void Cancel()
        {
            // Fetching again replaces the edited array, which discards unsaved changes.
            LoadSettings();
        }
    }
}
