/*
 * Provides the entry list view's helpers that get the grid row for a row handle and decide whether
 * the current user may manage that entry. It also defines the serializable settings the view
 * keeps. An entry passes the check when the presenter allows managing others' entries, when the
 * entry has no employee, or when its employee ID matches the signed-in identity's.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.Accounting.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.XtraBars.Docking;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class WorkItemEntryListView : BaseView, IWorkItemEntryListView, IItemListView, IRibbonTabPageView, IAvailableTimeEntryView
    {

        private FormattedWorkItemEntry GetSelectedEntry(int rowHandle)
        {
            // The cast assumes every grid row is a FormattedWorkItemEntry.
            return (FormattedWorkItemEntry)entryListDataGridView.GetRow(rowHandle);
        }

        private bool CanManageEntryInList(FormattedWorkItemEntry se)
        {
            // The checks short-circuit left to right, so Employee is read only when it is
            // non-null; se itself must not be null.
            return _presenter.CanManageOthersEntries || se.Employee == null || se.Employee.EmployeeID == _presenter.Identity.Employee.EmployeeID;
        }

        private FormattedWorkItemEntry GetSelectedEntryNBFV(int rowHandle)
        {
            return (FormattedWorkItemEntry)entryListDataGridView.GetRow(rowHandle);
        }

        private bool CanManageEntryInListNBFV(FormattedWorkItemEntry se)
        {
            return _presenter.CanManageOthersEntries || se.Employee == null || se.Employee.EmployeeID == _presenter.Identity.Employee.EmployeeID;
        }
    }

    [DataContract]
    class WorkItemEntryListViewConfig : BaseConfig
    {
        public WorkItemEntryListViewConfig()
        {
            MatterDockPanelVisibility = DockVisibility.AutoHide;
            DetailPaneHeight = 224;
        }

        [DataMember]
        public DockVisibility MatterDockPanelVisibility { get; set; }

        /// <summary>
        /// The constructor leaves both layout arrays null.
        /// </summary>
        [DataMember]
        public byte[] EmployeeViewLayout { get; set; }

        [DataMember]
        public byte[] MatterViewLayout { get; set; }

        [DataMember]
        public int DetailPaneHeight { get; set; }
    }
}
