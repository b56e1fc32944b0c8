using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace IxmeVex.Accounting.Ireland.Client.Views
{
    /// <summary>
    /// The Irish matter's financial summary tab, first of its accounting tabs, in its plainest form: its balances,
    /// the ageing of its unpaid invoices and its property values, which the presenter loads when the tab is shown
    /// and saves with the matter; Print Summary, Pre-Bill and Combined Ledger go through the presenter.
    /// </summary>
    [SmartPart]
    public class MatterCoverView : BaseView, IMatterCoverView
    {
        private MatterCoverViewPresenter _presenter;
        private readonly BindingSource summaryBindingSource = new BindingSource();
        private readonly BindingSource ageingBindingSource = new BindingSource();
        private readonly BindingSource propertyValueBindingSource = new BindingSource();
        private readonly GridView propertyValueView;

        public MatterCoverView()
        {
            var buttons = new PanelControl { Dock = DockStyle.Top, Height = 28 };
            AddButton(buttons, "Print Summary", () => _presenter.PrintSummary());
            AddButton(buttons, "Pre-Bill", () => _presenter.PrintPreBillReport());
            AddButton(buttons, "Combined Ledger", () => _presenter.PrintCombinedLedgerReport());
            propertyValueView = Grid(propertyValueBindingSource, "Properties", DockStyle.Fill, true, "Property", "PropertyValue");
            Controls.Add(propertyValueView.GridControl.Parent);
            Controls.Add(Grid(ageingBindingSource, "Debtors", DockStyle.Bottom, false, "Name", "Value").GridControl.Parent);
            Controls.Add(Grid(summaryBindingSource, "Summary", DockStyle.Left, false, "Name", "Value", "Tax").GridControl.Parent);
            Controls.Add(buttons);
        }

        [CreateNew]
        public MatterCoverViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        /// <summary>Whether the tab is shown: only then does the presenter save the property values with the matter.</summary>
        public bool IsPageActive { get; set; }

        public BarCheckItem TabBarItem => null;

        public void OnPageActivate()
        {
            IsPageActive = true;
            _presenter.LoadMatterSummary();
        }

        public void OnPageDeactivate()
        {
            IsPageActive = false;
        }

        public void OnPageLoad()
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!DesignMode)
                _presenter.OnViewReady();
        }

        /// <summary>The presenter keeps the matter and its accounting side; this plain view shows neither's own fields.</summary>
        public void SetContextMode(FormattedMatter formattedMatter)
        {
        }

        public void UpdateData(FormattedAccountingMatter formattedAccountingMatter)
        {
        }

        public void UpdateData(IList<AmountSummaryItem> matterSummaryItems, IList<NameValuePair> invoiceAgedSummary,
            IList<FormattedMatterPropertyValue> matterPropertyValues, IList<UIDebtorPlan> debtorPlans, IList<UIRateSet> rateSets,
            IList<UICostCentre> costCentres, IList<ReportVariationInfo> invoiceTemplates, IList<FormattedDiscount> discounts,
            IList<UILabel> labels)
        {
            summaryBindingSource.DataSource = matterSummaryItems;
            ageingBindingSource.DataSource = invoiceAgedSummary;
            propertyValueBindingSource.DataSource = matterPropertyValues;
        }

        /// <summary>Ends the edit of the property value being typed, so that it is in the list the presenter saves.</summary>
        public void Commit()
        {
            propertyValueView.CloseEditor();
            propertyValueBindingSource.EndEdit();
        }

        private static GridView Grid(BindingSource source, string caption, DockStyle dock, bool editable, params string[] fields)
        {
            var view = new GridView();
            var grid = new GridControl { Dock = DockStyle.Fill, MainView = view, DataSource = source };
            foreach (string field in fields)
                view.Columns.AddVisible(field);
            view.OptionsBehavior.Editable = editable;
            var group = new GroupControl { Text = caption, Dock = dock, Width = 360, Height = 140 };
            group.Controls.Add(grid);
            return view;
        }

        private static void AddButton(PanelControl panel, string caption, Action action)
        {
            var button = new SimpleButton { Text = caption, Dock = DockStyle.Left, Width = 120 };
            button.Click += (s, e) => action();
            panel.Controls.Add(button);
            panel.Controls.SetChildIndex(button, 0);
        }
    }
}
