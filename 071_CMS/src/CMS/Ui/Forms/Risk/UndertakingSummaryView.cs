/*
 * Wraps an undertaking list view with a status filter combo and implements IDescriptorSummaryView
 * mostly by forwarding calls to that list. The combo's status decides which undertakings are
 * reloaded through the controller and which items RemoveListItem drops. The starting status comes
 * from configuration. SetController must be called before filter changes do anything.
 * SetCaseDescriptor scopes reloads to one case's undertakings; without it, all undertakings are
 * used.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Util;
using CMS.Ui.DataDriven;
using CMS.Ui.Forms.DataDriven;
using CMS.Business.DataDriven;
using CMS.Business.Security;
using CMS.Config;
using CMS.Ui.Forms.Security;
using CMS.Ui.Util;
using CMS.Business.Localisation;
using CMS.Ui.MenuCommands;
using CMS.Ui.Search;
using CMS.Ui.Forms.Util;
using CMS.Business.Security.Shared;
using CMS.Business.Undertaking.Shared;
using CMS.Business.Risk;

namespace CMS.Ui.Forms.Risk
{
    public partial class UndertakingSummaryView : UserControl, IDescriptorSummaryView
    {

        private Forms.Risk.Audit.UndertakingListView _undertakingsListView = null;
        private IDescriptorSummaryController _controller = null;
        /// <summary>
        /// Current filter text: "Complied With", "Outstanding", "Off", or null if the configured
        /// value matched no combo item.
        /// </summary>
        private string status = null;
        private ICaseInfoDescriptor CaseDescriptor = null;

        public UndertakingSummaryView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The forwarding members depend on the list view supplied here. CustomInitializeComponent
        /// runs after InitializeComponent because it uses the designer's controls.
        /// </summary>
        public UndertakingSummaryView(Forms.Risk.Audit.UndertakingListView undertakingsListView)
        {
            _undertakingsListView = undertakingsListView;
            InitializeComponent();
            CustomInitializeComponent();
        }


        /// <summary>
        /// The list view gets the controller, and this view keeps it too for reloading on filter
        /// changes.
        /// </summary>
        public void SetController(IDescriptorSummaryController controller)
        {
            _undertakingsListView.SetController(controller);
            _controller = controller;
            
        }

        public void AddHeader(string headerName)
        {
            _undertakingsListView.AddHeader(headerName);
        }

        public List<IDataDrivenAttributeModel> AddHeaders(IDataDrivenModel model)
        {
            return _undertakingsListView.AddHeaders(model);
        }

        public void ResizeColumns()
        {
            _undertakingsListView.ResizeColumns();
        }

        public bool CreateItem(IDataDrivenInfo ddObject)
        {
             return _undertakingsListView.CreateItem(ddObject);
        }

        public bool OpenItem(IDataDrivenInfo ddObject)
        {
            return _undertakingsListView.OpenItem(ddObject);
        }

        public void AddListItem(string[] row, IDDInfoDescriptor sOid)
        {
            _undertakingsListView.AddListItem(row, sOid);
        }


        public void UpdateListItem(string[] row, IDDInfoDescriptor oid)
        {
            _undertakingsListView.UpdateListItem(row, oid);
        }

        public void DeleteListItem(IDDInfoDescriptor sOid)
        {
            _undertakingsListView.DeleteListItem(sOid);
        }

        public void DisplayMessage(string message, DDViewMessageType messageType)
        {
            _undertakingsListView.DisplayMessage(message, messageType);
        }

        public string[] ConstructRow(IDDInfoDescriptor oid, List<IDataDrivenAttributeModel> aModelList)
        {
            return _undertakingsListView.ConstructRow(oid, aModelList);
        }

        /// <summary>
        /// Null or "Off" keeps every item. Otherwise, an item is removed when its summary "status"
        /// differs. For example, with the filter on "Outstanding", an item marked "Complied With"
        /// is removed and an "Outstanding" one stays.
        /// </summary>
        public void RemoveListItem(IDDInfoDescriptor oid)
        {
            //if status is off always display every undertaking
            if (status == null || status == "Off")
            {
                return;
            }

            if (status != (Convert.ToString(oid.SummaryAttributes["status"])))
            {
                _undertakingsListView.RemoveListItem(oid);
            }
        }

        public void ClearItems()
        {
            _undertakingsListView.ClearItems();
        }

        /// <summary>
        /// The configured filter is applied to the combo. If the value is not one of the three
        /// items, nothing is selected and status stays null. Selecting here fires the change
        /// handler, but no controller is set yet, so it returns without reloading.
        /// </summary>
        private void CustomInitializeComponent()
        {
            
            undertakingsFilterComboBox.SelectedItem = CMSConfigurationSettings.GetConfigString("cms.risk.mon.doc.filter", "Off");
            status = undertakingsFilterComboBox.SelectedItem as string;

            //put lists onto the form for display
            _undertakingsListView.Dock = DockStyle.Fill;
            this.SetStyle(ControlStyles.DoubleBuffer,true);
            undertakingsSummaryListViewPanel.Controls.Add(_undertakingsListView);
            label1.Text = Local.Instance.GetText(200214);
        }

        public void SetCaseDescriptor(ICaseInfoDescriptor caseDes)
        {
            CaseDescriptor = caseDes;
        }

        /// <summary>
        /// Each path builds a fresh descriptor list and calls ClearItems before Reload, so the list
        /// shows only the new result.
        /// </summary>
        private void undertakingsFilterComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changes made before SetController, including the initial selection from
            // configuration, are ignored.
            if (_controller == null)
            {
                return;
            }
            ComboBox sender2 = (ComboBox)sender;
            status = (string)sender2.SelectedItem;

            if (CaseDescriptor != null)
            {
                // With a case set, that case's undertakings are fetched under "le.undertakings".
                // "Off" keeps them all, and any other status keeps only those whose "Status"
                // attribute equals the selected text.
                if (status.Equals("Off"))
                {
                    List<IUndertakingDescriptor> res = BusinessAdapter.Instance.Undertaking.GetUndertakings(CaseDescriptor.ID, "le.undertakings");
                    List<IDDInfoDescriptor> newres = new List<IDDInfoDescriptor>();

                    foreach (IUndertakingDescriptor un in res)
                    {
                        newres.Add(new UndertakingInfoDescriptor(un));
                    }

                    _controller.ClearItems();
                    _controller.Reload(newres);
                }
                else
                {
                    List<IUndertakingDescriptor> res1 = BusinessAdapter.Instance.Undertaking.GetUndertakings(CaseDescriptor.ID, "le.undertakings");
                    List<IDDInfoDescriptor> newres1 = new List<IDDInfoDescriptor>();

                    foreach (IUndertakingDescriptor un in res1)
                    {
                        if (status == System.Convert.ToString(un.SummaryAttributes["Status"]))
                        {
                            newres1.Add(new UndertakingInfoDescriptor(un));
                        }
                    }
                    _controller.ClearItems();
                    _controller.Reload(newres1);
                }
            }
            else
            {
                // Without a case, "Off" loads every undertaking and any other status is filtered
                // by the business layer's FilterOnStatus.
                if (status.Equals("Off"))
                {
                    List<IUndertakingDescriptor> res = BusinessAdapter.Instance.Undertaking.GetUndertakings();
                    List<IDDInfoDescriptor> newres = new List<IDDInfoDescriptor>();

                    foreach (IUndertakingDescriptor un in res)
                    {
                        newres.Add(new UndertakingInfoDescriptor(un));
                    }

                    _controller.ClearItems();
                    _controller.Reload(newres);
                }
                else
                {
                    List<IUndertakingDescriptor> res1 = BusinessAdapter.Instance.Undertaking.FilterOnStatus(status);
                    List<IDDInfoDescriptor> newres1 = new List<IDDInfoDescriptor>();

                    foreach (IUndertakingDescriptor un in res1)
                    {
                        newres1.Add(new UndertakingInfoDescriptor(un));
                    }

                    _controller.ClearItems();
                    _controller.Reload(newres1);
                }
            }

        }
    }
}
