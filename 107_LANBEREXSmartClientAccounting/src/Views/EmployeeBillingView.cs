/*
 * Shows an employee's billing settings (fee targets, fee reallocation, rate set, billing grades,
 * budgets and signature) and coordinates them with three child views for rate definitions, budgets
 * and billing grades. OnLoad creates those children in the presenter's WorkItem and docks them
 * into panels. The presenter must then call OnUpdateLookUp before OnUpdateData, because
 * OnUpdateData reads the rate sets stored by the lookup call and hands the employee to the
 * children. Edits set a shared isDirty flag, which DetectChanges combines with the children's own
 * dirty state. Commit validates, writes values back to the employee and the children, saves any
 * new signature and, when something changed, publishes a global event carrying the employee.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraNavBar;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public partial class EmployeeBillingView : BaseView, IRibbonTabPageView, IEmployeeBillingView, ICommitableView
    {
        #region Fields

        /// <summary>
        /// Injected through the Presenter setter, which also points the presenter back at this
        /// view. OnLoad, Commit and the signature save all go through it, so it must be set before
        /// the view loads.
        /// </summary>
        private EmployeeBillingViewPresenter _presenter;
        /// <summary>
        /// The three child views are created in OnLoad and are null until then, which is why Commit
        /// and DetectChanges check them before use.
        /// </summary>
        private RateDefinitionListView _rateDefinitionListView;
        private BudgetEditView _budgetEditView;
        private EmployeeBillingGradeListView _billingGradeEditView;
        /// <summary>
        /// The employee being edited, set by OnUpdateData and also used as the data source of
        /// employeeBindingSource. Commit writes the rate set and reallocation choice into it and
        /// sends it with the change event.
        /// </summary>
        private FormattedEmployee _employee;
        private IList<EmployeeBudget> _allEmployeeBudgets;
        private FeeEarnerBudgetType _selectedBudgetType;
        private IList<UIAccountBudget> _selectedBudgets;
        /// <summary>
        /// Rate sets received by OnUpdateLookUp. OnUpdateData searches them to choose which rate
        /// set to show, so they must be filled first.
        /// </summary>
        private IList<UIRateSet> _rateSets;
        /// <summary>
        /// The image chosen for the signature. Commit saves it only when signatureButtonEdit also
        /// has non-blank text, and passes signatureImageFileName to the presenter as its name.
        /// </summary>
        private Image signatureImage;
        private string signatureImageFileName;
        /// <summary>
        /// Set by this view's own edit handlers and cleared on load and after each successful
        /// commit. The child views keep their own dirty state.
        /// </summary>
        private bool isDirty;
        /// <summary>
        /// Set once the unsaved-changes prompt has been shown on close, and reset to false on each
        /// load.
        /// </summary>
        private bool changesNotSavedWarned;

        private IContainer components;
        private BindingSource employeeBindingSource;
        private CheckEdit timedChargeableCheckEdit;
        private SpinEdit timedChargeableFixedDailySpinEdit;
        private PanelControl panelControl1;
        private BindingSource rateDefinitionBindingSource;
        private LabelControl timedChargeableFixedDailyUnitsLabel;
        private CheckEdit amountChargeableCheckEdit;
        private BindingSource jobTitlesBindingSource;
        private PanelControl billingRateConfigPanel;
        private LabelControl timedNonchargeableFixedDailyUnitsLabel;
        private CheckEdit amountNonchargeableCheckEdit;
        private CheckEdit timedNonchargeableCheckEdit;
        private SpinEdit timedNonchargeableFixedDailySpinEdit;
        private CheckEdit reallocateFeesCheckEdit;
        private NavBarControl navBarControl;
        private NavBarGroup budgetNavBarGroup;
        private NavBarGroupControlContainer navBarGroupControlContainer1;
        private NavBarGroupControlContainer feeTargetsNavBarGroupControlContainer;
        private NavBarGroupControlContainer reallocateFeesNavBarGroupControlContainer;
        private NavBarGroupControlContainer navBarGroupControlContainer3;
        private NavBarGroup feeTargetsNavBarGroup;
        private NavBarGroup reallocateFeesNavBarGroup;
        private NavBarGroup billingRatesNavBarGroup;
        private PanelControl budgetPanelControl;
        private LookUpEdit budgetTypeLookUpEdit;
        private BindingSource budgetTypeBindingSource;
        private LabelControl labelControl3;
        private NavBarGroupControlContainer navBarGroupControlContainer4;
        private LabelControl labelControl4;
        private LookUpEdit lookUpEdit1;
        private NavBarGroup costCentreNavBarGroup;
        private LabelControl labelControl5;
        private BindingSource costCentreBindingSource;
        private LabelControl labelControl6;
        private LookUpEdit setLookUpEdit;
        private BindingSource rateSetBindingSource;
        private NavBarGroupControlContainer navBarGroupControlContainer5;
        private NavBarGroup signatureNavBarGroup;
        private ButtonEdit signatureButtonEdit;
        private PictureBox signaturePictureBox;
        private LabelControl labelControl20;
        private NavBarGroupControlContainer navBarGroupControlContainer6;
        private TextEdit ledesTitleTextEdit;
        private LabelControl labelControl7;
        private NavBarGroup ledesNavBarGroup;
        private PanelControl billingGradeConfigPanel;
        private AccordionControl feeTargetsAccordionControl;
        private AccordionControl reallocateFeesAccordionControl;
        private AccordionControlElement timedChargeableAccordionControlElement;
        private AccordionContentContainer timedChargeableAccordionContent;
        /// <summary>
        /// Holds the timed chargeable target mode as OnUpdateData assigns it: 0 for a fixed daily
        /// target, 1 for a per-weekday breakdown, 2 for a weekly target.
        /// </summary>
        private RadioGroup timedChargeableRadioGroup;
        private AccordionControlElement accordionControlElement2;
        private AccordionContentContainer amountChargeableAccordionContent;
        private AccordionContentContainer timedNonchargeableAccordionContent;
        private AccordionContentContainer amountNonchargeableAccordionContent;
        private AccordionControlElement amountChargeableAccordionControlElement;
        private AccordionControlElement accordionControlElement6;
        private AccordionControlElement timedNonchargeableAccordionControlElement;
        private AccordionControlElement accordionControlElement7;
        private AccordionControlElement amountNonchargeableAccordionControlElement;
        private AccordionControlElement accordionControlElement8;
        private PanelControl timedChargeableVarDailyPanel;
        private SpinEdit timedChargeableWeeklySpinEdit;
        private LabelControl timedChargeableWeeklyUnitsLabel;
        private LabelControl timedChargeableVarDailyUnitsLabel;
        private LabelControl timedChargeableSunLabel;
        private LabelControl timedChargeableSatLabel;
        private LabelControl timedChargeableFriLabel;
        private LabelControl timedChargeableThursLabel;
        private LabelControl timedChargeableWedLabel;
        private LabelControl timedChargeableTuesLabel;
        private LabelControl timedChargeableMonLabel;
        private SpinEdit timedChargeableSunSpinEdit;
        private SpinEdit timedChargeableSatSpinEdit;
        private SpinEdit timedChargeableFriSpinEdit;
        private SpinEdit timedChargeableThursSpinEdit;
        private SpinEdit timedChargeableWedSpinEdit;
        private SpinEdit timedChargeableTuesSpinEdit;
        private SpinEdit timedChargeableMonSpinEdit;
        private SpinEdit amountChargeableFixedDailySpinEdit;
        private RadioGroup timedNonchargeableRadioGroup;
        private SpinEdit timedNonchargeableWeeklySpinEdit;
        private LabelControl timedNonchargeableWeeklyUnitsLabel;
        private PanelControl timedNonchargeableVarDailyPanel;
        private LabelControl timedNonchargeableVarDailyUnitsLabel;
        private LabelControl timedNonchargeableSunLabel;
        private LabelControl timedNonchargeableSatLabel;
        private LabelControl timedNonchargeableFriLabel;
        private LabelControl timedNonchargeableThursLabel;
        private LabelControl timedNonchargeableWedLabel;
        private LabelControl timedNonchargeableTuesLabel;
        private LabelControl timedNonchargeableMonLabel;
        private SpinEdit timedNonchargeableSunSpinEdit;
        private SpinEdit timedNonchargeableSatSpinEdit;
        private SpinEdit timedNonchargeableFriSpinEdit;
        private SpinEdit timedNonchargeableThursSpinEdit;
        private SpinEdit timedNonchargeableWedSpinEdit;
        private SpinEdit timedNonchargeableTuesSpinEdit;
        private SpinEdit timedNonchargeableMonSpinEdit;
        private SpinEdit amountNonchargeableFixedDailySpinEdit;
        private TextEdit timedChargeableVarDailyTotalTextEdit;
        private TextEdit timedNonchargeableVarDailyTotalTextEdit;
        private LabelControl amountChargeableFixedDailyLabel;
        private LabelControl amountNonchargeableFixedDailyLabel;
        private LabelControl labelControl1;

        #endregion

        #region Constructor

        public EmployeeBillingView()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// ObjectBuilder supplies a newly created presenter here because of the CreateNew
        /// attribute. The setter links presenter and view in both directions.
        /// </summary>
        [CreateNew]
        public EmployeeBillingViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        #endregion

        #region Event Handlers

        #region Form
        /// <summary>
        /// Builds each child view through the presenter's WorkItem so it is registered there, then
        /// docks it to fill its host panel.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.changesNotSavedWarned = false;
            _rateDefinitionListView = _presenter.WorkItem.SmartParts.AddNew<RateDefinitionListView>();
            _rateDefinitionListView.Dock = DockStyle.Fill;
            billingRateConfigPanel.Controls.Add(_rateDefinitionListView);

            _budgetEditView = _presenter.WorkItem.SmartParts.AddNew<BudgetEditView>();
            _budgetEditView.Dock = DockStyle.Fill;
            budgetPanelControl.Controls.Add(_budgetEditView);

            _billingGradeEditView = _presenter.WorkItem.SmartParts.AddNew<EmployeeBillingGradeListView>();
            _billingGradeEditView.Dock = DockStyle.Fill;
            billingGradeConfigPanel.Controls.Add(_billingGradeEditView);

            // The cost centre group is shown only when the accounting configuration uses matter
            // cost centres. LayoutChanged makes the nav bar recalculate its layout after the
            // visibility change.
            costCentreNavBarGroup.Visible = _presenter.AccountingConfig.CostCentre.UseMatterCostCentres;
            navBarControl.LayoutChanged();

            // Each accordion section opens to match its check box, so a target type that is
            // switched off starts collapsed.
            timedChargeableAccordionControlElement.Expanded = timedChargeableCheckEdit.Checked;
            amountChargeableAccordionControlElement.Expanded = amountChargeableCheckEdit.Checked;
            timedNonchargeableAccordionControlElement.Expanded = timedNonchargeableCheckEdit.Checked;
            amountNonchargeableAccordionControlElement.Expanded = amountNonchargeableCheckEdit.Checked;
            // The flag is cleared last, so nothing done during load counts as a user change.
            isDirty = false;
        }

        /// <summary>
        /// Returns false without writing anything when the billing grade view fails validation, so
        /// the caller can keep the editor open. Otherwise it pushes all edits and returns true.
        /// </summary>
        public bool Commit()
        {
            if (_billingGradeEditView != null && !_billingGradeEditView.ValidateChildren())
            {
                return false;
            }
            // The rate set and reallocation choice come straight from the editors. The cast
            // expects the lookup's value to be a nullable long rate set ID.
            if (_employee != null)
            {
                _employee.RateSetID = (long?)setLookUpEdit.EditValue;
                _employee.ReallocateFees = reallocateFeesCheckEdit.Checked;
            }
            if (_rateDefinitionListView != null)
            {
                _rateDefinitionListView.Commit();
            }
            if (_billingGradeEditView != null)
            {
                _billingGradeEditView.Commit();
            }
            // A signature is saved only when the button edit has text and an image is loaded. The
            // image is re-encoded in its own format into a byte array. Clearing the text
            // afterwards stops a later commit from saving the same image again.
            if (!string.IsNullOrWhiteSpace(signatureButtonEdit.Text) && signatureImage != null)
            {
                MemoryStream buffer = new MemoryStream();
                signatureImage.Save(buffer, signatureImage.RawFormat);
                this._presenter.SaveSignature(buffer.ToArray(), this.signatureImageFileName);
                signatureButtonEdit.Text = String.Empty;
            }
            this.PersistSelectedBudget();

            // The change event fires only when this view or the budget view reports changes. For
            // example, toggling reallocation alone publishes it, while changes made only in the
            // rate definition or grade views do not.
            if (isDirty || (this._budgetEditView != null && this._budgetEditView.IsDirty))
            {
                var args = new EntityCommittingEventArgs<FormattedEmployee>(_employee);
                this.WorkItem.EventTopics["BusinessCore.EmployeeAttributeChangedInBilling"].Fire(this, args, this.WorkItem, PublicationScope.Global);
            }
            // Reset after every successful commit, whether or not the event fired.
            this.isDirty = false;
            return true;
        }

        /// <summary>
        /// Runs when the employee editor is about to close. If anything is dirty, it asks whether
        /// to save, with No as the default button. Answering Yes commits, and a failed commit
        /// cancels the close so the grades can be corrected. Answering No lets the close go ahead
        /// without committing.
        /// </summary>
        [EventSubscription("BusinessCore.EmployeeEditQueryClose")]
        public void OnEmployeeEditClosing(object sender, CancelEventArgs e)
        {
            if (this.DetectChanges())
            {
                DialogResult msgResult = MessageBox.Show("You have unsaved changes. Would you like to save them?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                changesNotSavedWarned = true;
                if (msgResult == DialogResult.Yes)
                {
                    if (!this.Commit())
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Ignores changes whose old value is null, so the first value that arrives when the
        /// employee is bound does not mark the view dirty. Later edits do.
        /// </summary>
        private void ledesTitleTextValueChangingHandler(object sender, ChangingEventArgs e)
        {
            if (e.OldValue != null)
            {
                this.isDirty = true;
            }
        }
        #endregion
        #endregion

        #region Methods

        /// <summary>
        /// True when this view's flag or any of the three children reports changes. Children that
        /// have not been created yet count as clean.
        /// </summary>
        private bool DetectChanges()
        {
            bool isDirtySomewhere = false;

            if (this.isDirty ||
                (this._billingGradeEditView != null && this._billingGradeEditView.IsDirty()) ||
                (this._rateDefinitionListView != null && this._rateDefinitionListView.IsDirty()) ||
                (this._budgetEditView != null && this._budgetEditView.IsDirty))
            {
                isDirtySomewhere = true;
            }
            return isDirtySomewhere;
        }

        public void Cancel()
        {
        }

        /// <summary>
        /// Loads an employee into the view and its children. OnLoad must already have created the
        /// children and OnUpdateLookUp must have filled _rateSets, since neither is null-checked
        /// here.
        /// </summary>
        public void OnUpdateData(FormattedEmployee employee, IList<EmployeeBudget> budgets)
        {
            employeeBindingSource.DataSource = _employee = employee;
            _allEmployeeBudgets = budgets;
            reallocateFeesCheckEdit.Checked = _employee.ReallocateFees;
            // Chooses the timed chargeable mode by priority: a weekly target wins, then a per-day
            // breakdown whose values sum above zero, then a fixed daily target. For example, with
            // no weekly value and per-day values 7, 7, 7, 7, 7, 0, 0, the sum is 35, so mode 1 is
            // picked. If every day is zero, the check falls through to the daily target. Checking
            // the box also runs its CheckedChanged handler, which keeps the values and expands the
            // section.
            if (_employee.WeeklyTargetUnits != null)
            {
                timedChargeableRadioGroup.EditValue = 2;
                this.timedChargeableCheckEdit.Checked = true;
            }
            else if (_employee.ByDayTargetUnits.ToDictionary().Select(day => day.Value).Sum() > 0)
            {
                timedChargeableRadioGroup.EditValue = 1;
                this.timedChargeableCheckEdit.Checked = true;
            }
            else if (_employee.DailyTargetUnits != null)
            {
                timedChargeableRadioGroup.EditValue = 0;
                this.timedChargeableCheckEdit.Checked = true;
            }

            // The check boxes are only ever set to true here. None is unchecked when the employee
            // has no value for it.
            if (_employee.DailyTargetAmount != null)
            {
                amountChargeableCheckEdit.Checked = true;
            }

            // Same priority order, applied to the non-chargeable unit targets.
            if (_employee.WeeklyNonChargeableTargetUnits != null)
            {
                timedNonchargeableRadioGroup.EditValue = 2;
                this.timedNonchargeableCheckEdit.Checked = true;
            }
            else if (_employee.ByDayNonChargeableTargetUnits.ToDictionary().Select(day => day.Value).Sum() > 0)
            {
                timedNonchargeableRadioGroup.EditValue = 1;
                this.timedNonchargeableCheckEdit.Checked = true;
            }
            else if (_employee.DailyNonChargeableTargetUnits != null)
            {
                timedNonchargeableRadioGroup.EditValue = 0;
                this.timedNonchargeableCheckEdit.Checked = true;
            }

            if (_employee.DailyNonChargeableTargetAmount != null)
            {
                amountNonchargeableCheckEdit.Checked = true;
            }
            

            CalculateTimedChargeableVarDailyTotal();
            CalculateTimedNonchargeableVarDailyTotal();

            // Selects the employee's own rate set, or the one named Default when the employee has
            // none. When nothing matches, FirstOrDefault yields the default value of RateSetID.
            setLookUpEdit.EditValue = _rateSets.Where(rs => _employee.RateSetID != null ? _employee.RateSetID == rs.RateSetID : rs.SetName == "Default").Select(rs => rs.RateSetID).FirstOrDefault();
            this._rateDefinitionListView.SetContextEmployee(employee);
            this._billingGradeEditView.SetContext(employee.EmployeeID);
            LoadBudgets();
            LoadSignature();
        }

        /// <summary>
        /// Fills the three lookups from the presenter and keeps the rate sets for OnUpdateData.
        /// </summary>
        void IEmployeeBillingView.OnUpdateLookUp(IList<FeeEarnerBudgetTypeInfo> budgetTypes, IList<UICostCentre> costCentres, IList<UIRateSet> rateSets)
        {
            budgetTypeBindingSource.DataSource = budgetTypes;
            costCentreBindingSource.DataSource = costCentres;
            rateSetBindingSource.DataSource = rateSets;
            this._rateSets = rateSets;
        }

        /// <summary>
        /// Any change to this box marks the view dirty, including a change made when OnUpdateData
        /// loads the employee's value.
        /// </summary>
        private void reallocateFeesCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.isDirty = true;
        }

        /// <summary>
        /// When the box is checked and no mode is picked, mode 0 is chosen. Unchecking sets every
        /// timed chargeable editor (daily, each weekday and weekly) to null so no old target
        /// remains, while checking leaves their values as they are. The section then expands or
        /// collapses with the box.
        /// </summary>
        private void timedChargeableCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (timedChargeableCheckEdit.Checked && timedChargeableRadioGroup.EditValue == null)
            {
                timedChargeableRadioGroup.EditValue = 0;
            }
            this.timedChargeableFixedDailySpinEdit.EditValue = this.timedChargeableCheckEdit.Checked ? this.timedChargeableFixedDailySpinEdit.EditValue : null;
            this.timedChargeableMonSpinEdit.EditValue = this.timedChargeableCheckEdit.Checked ? this.timedChargeableMonSpinEdit.EditValue : null;
            this.timedChargeableTuesSpinEdit.EditValue = this.timedChargeableCheckEdit.Checked ? this.timedChargeableTuesSpinEdit.EditValue : null;
            this.timedChargeableWedSpinEdit.EditValue = this.timedChargeableCheckEdit.Checked ? this.timedChargeableWedSpinEdit.EditValue : null;
            this.timedChargeableThursSpinEdit.EditValue = this.timedChargeableCheckEdit.Checked ? this.timedChargeableThursSpinEdit.EditValue : null;
            this.timedChargeableFriSpinEdit.EditValue = this.timedChargeableCheckEdit.Checked ? this.timedChargeableFriSpinEdit.EditValue : null;
            this.timedChargeableSatSpinEdit.EditValue = this.timedChargeableCheckEdit.Checked ? this.timedChargeableSatSpinEdit.EditValue : null;
            this.timedChargeableSunSpinEdit.EditValue = this.timedChargeableCheckEdit.Checked ? this.timedChargeableSunSpinEdit.EditValue : null;
            this.timedChargeableWeeklySpinEdit.EditValue = this.timedChargeableCheckEdit.Checked ? this.timedChargeableWeeklySpinEdit.EditValue : null;
            timedChargeableAccordionControlElement.Expanded = timedChargeableCheckEdit.Checked;
        }

        /// <summary>
        /// Same rules as the chargeable handler, applied to the non-chargeable unit editors.
        /// </summary>
        private void timedNonchargeableCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (timedNonchargeableCheckEdit.Checked && timedNonchargeableRadioGroup.EditValue == null)
            {
                timedNonchargeableRadioGroup.EditValue = 0;
            }
            this.timedNonchargeableFixedDailySpinEdit.EditValue = this.timedNonchargeableCheckEdit.Checked ? this.timedNonchargeableFixedDailySpinEdit.EditValue : null;
            this.timedNonchargeableMonSpinEdit.EditValue = this.timedNonchargeableCheckEdit.Checked ? this.timedNonchargeableMonSpinEdit.EditValue : null;
            this.timedNonchargeableTuesSpinEdit.EditValue = this.timedNonchargeableCheckEdit.Checked ? this.timedNonchargeableTuesSpinEdit.EditValue : null;
            this.timedNonchargeableWedSpinEdit.EditValue = this.timedNonchargeableCheckEdit.Checked ? this.timedNonchargeableWedSpinEdit.EditValue : null;
            this.timedNonchargeableThursSpinEdit.EditValue = this.timedNonchargeableCheckEdit.Checked ? this.timedNonchargeableThursSpinEdit.EditValue : null;
            this.timedNonchargeableFriSpinEdit.EditValue = this.timedNonchargeableCheckEdit.Checked ? this.timedNonchargeableFriSpinEdit.EditValue : null;
            this.timedNonchargeableSatSpinEdit.EditValue = this.timedNonchargeableCheckEdit.Checked ? this.timedNonchargeableSatSpinEdit.EditValue : null;
            this.timedNonchargeableSunSpinEdit.EditValue = this.timedNonchargeableCheckEdit.Checked ? this.timedNonchargeableSunSpinEdit.EditValue : null;
            this.timedNonchargeableWeeklySpinEdit.EditValue = this.timedNonchargeableCheckEdit.Checked ? this.timedNonchargeableWeeklySpinEdit.EditValue : null;
            timedNonchargeableAccordionControlElement.Expanded = timedNonchargeableCheckEdit.Checked;
        }

        /// <summary>
        /// Unchecking clears the daily chargeable amount, while checking keeps whatever value it
        /// already has.
        /// </summary>
        private void amountChargeableCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.amountChargeableFixedDailySpinEdit.EditValue = this.amountChargeableCheckEdit.Checked ? this.amountChargeableFixedDailySpinEdit.EditValue : null;
            amountChargeableAccordionControlElement.Expanded = amountChargeableCheckEdit.Checked;
        }
        #endregion
    }
}
