using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The billing rates of a rate set, a client, a matter or an employee (or all of them): a grid of
    /// the rate definitions, edited in place and saved by Commit.
    /// </summary>
    [SmartPart]
    public class RateDefinitionListView : BaseView, IRateDefinitionListView
    {
        private RateDefinitionListViewPresenter _presenter;
        private readonly GridControl rateGridControl = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView rateGridView = new GridView();
        private ItemTrackingList<FormattedRateDefinition> _rateDefinitions;
        private RateDefinitionCriteria _criteria;

        public RateDefinitionListView()
        {
            rateGridControl.MainView = rateGridView;
            rateGridView.GridControl = rateGridControl;
            Controls.Add(rateGridControl);
        }

        [CreateNew]
        public RateDefinitionListViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        public void SetContextClient(FormattedClient client)
        {
            _presenter.SetContext(client);
            Load(new RateDefinitionCriteria());
        }

        public void SetContextMatter(FormattedMatter matter)
        {
            _presenter.SetContext(matter);
            Load(new RateDefinitionCriteria());
        }

        public void SetContextEmployee(FormattedEmployee employee)
        {
            _presenter.SetContext(employee);
            Load(new RateDefinitionCriteria());
        }

        /// <summary>All the rates, of no client, matter or employee in particular.</summary>
        public void SetGlobalContext()
        {
            Load(new RateDefinitionCriteria());
        }

        /// <summary>The rates of one rate set; new rates join that set.</summary>
        public void SetRateSet(long rateSetID)
        {
            Load(new RateDefinitionCriteria { RateSetID = rateSetID });
        }

        private void Load(RateDefinitionCriteria criteria)
        {
            _criteria = criteria;
            _presenter.LoadData(criteria);
        }

        public void OnUpdateData(ItemTrackingList<FormattedRateDefinition> rateDefinitions, IList<FormattedTaskType> taskTypes, UIProperty jobTitle, IList<string> matterCategories, IList<FormattedBillingGrade> billingGrades)
        {
            _rateDefinitions = rateDefinitions;
            rateGridControl.DataSource = rateDefinitions;
        }

        /// <summary>Whether the rates were changed and not saved.</summary>
        public bool IsDirty()
        {
            return _rateDefinitions != null && _rateDefinitions.HasChanges;
        }

        /// <summary>
        /// Whether another set may be shown: yes when nothing is unsaved, else the user chooses to
        /// save the changes first (yes), drop them (no) or stay (cancel).
        /// </summary>
        public bool CanChangeRateSet()
        {
            if (!IsDirty())
                return true;
            switch (MessageBox.Show("Save the changes to the billing rates first?", "Billing Rates", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    Commit();
                    return true;
                case DialogResult.No:
                    _rateDefinitions.RejectChanges();
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>Adds a copy of every rate of another set to the set shown (saved by Commit).</summary>
        public void CopyFrom(long sourceRateSetID)
        {
            if (_rateDefinitions == null || _criteria == null)
                return;
            foreach (var source in _presenter.GetRateDefinitions(new RateDefinitionCriteria { RateSetID = sourceRateSetID }))
            {
                RateDefinition copy = source.Inner.Clone();
                copy.RateTypeID = 0;
                copy.RateSetID = _criteria.RateSetID;
                _rateDefinitions.Add(new FormattedRateDefinition(copy));
            }
        }

        public void Commit()
        {
            _presenter.Commit();
        }

        public void Print()
        {
            _presenter.PrintingService.ShowPrintPreview("Billing Rates", rateGridControl);
        }
    }
}
