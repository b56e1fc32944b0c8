/*
 * Lets the user edit the public holidays in a grid and save them as a global setting. LoadSettings
 * reads the holidays from the accounting service into a BindingList that the grid edits. Commit
 * writes that list back through the configuration service and then reloads it, so LoadSettings
 * must have run before Commit.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The public holidays settings page: the firm's public holidays (location, date, description)
    /// edited in place; Commit stores them as the public holiday calendar that budgets and business
    /// days are counted against.
    /// </summary>
    [SmartPart]
    public class PublicHolidayConfigView : BaseView, ISettingsItemView
    {
        /// <summary>
        /// Holds the rows the grid edits between LoadSettings and Commit; a BindingList lets the
        /// grid show added and removed rows.
        /// </summary>
        private BindingList<PublicHolidayInfo> holidays;
        private readonly GridControl holidayGridControl = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView holidayGridView = new GridView();

        public PublicHolidayConfigView()
        {
            holidayGridControl.MainView = holidayGridView;
            holidayGridView.GridControl = holidayGridControl;
            // Columns bind by field name to the PublicHolidayInfo properties.
            holidayGridView.Columns.AddVisible("HolidayDate", "Date");
            holidayGridView.Columns.AddVisible("Description", "Description");
            holidayGridView.Columns.AddVisible("Location", "Location");
            Controls.Add(holidayGridControl);
        }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        public void LoadSettings()
        {
            holidays = new BindingList<PublicHolidayInfo>(AccountingService.GetPublicHolidayConfig().HolidayList.ToList());
            holidayGridControl.DataSource = holidays;
        }

        public bool Commit()
        {
            // CloseEditor posts the value of a cell still being edited, so it is included in the
            // save.
            holidayGridView.CloseEditor();
            // Rows are saved sorted by date, whatever order they were entered in.
            var config = new PublicHolidayConfig { HolidayList = holidays.OrderBy(h => h.HolidayDate).ToList() };
            ConfigurationService.SaveConfig(ConfigScopeType.Global, ConfigurationNames.PublicHolidayConfig, "Global", ConfigurationUtils.Pack(config), null);
            // Reloading rebinds the grid to the saved list, now in date order.
            LoadSettings();
            // Always reports success once the save call returns.
            return true;
        }

        public void Cancel()
        {
        }
    }
}
