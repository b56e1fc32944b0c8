/*
 * Collects the parameters for the matters-opened report: an assessment month, a grouping, and
 * included or excluded matter labels. OnLoad sets the current month, fills the grouping list with
 * MatterCategory as the default, and binds the matter labels fetched from the accounting service.
 * GetCriteria reads the controls back into a MattersOpenedReportCriteria, so it relies on OnLoad
 * having filled them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;

using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views.MatterLabelUserControls;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;

using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.BusinessCore.Interface.Constants;
using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    [SmartPart()]
    public class MattersOpenedReportParameterView : ReportParameterView
    {
        #region Form Members

        private MattersOpenedReportCriteria criteria = null;
        private FormattedClient selectedClient = null;

        #endregion

        #region Constructor

        public MattersOpenedReportParameterView()
        {
            this.InitializeComponent();
        }

        #endregion 

        #region Service References

        [ServiceDependency]
        public IAccountingService AccountingService
        {
            get;
            set;
        }
		
		#endregion
		
		#region Form Bindings

        /// <summary>
        /// Sets the defaults before base.OnLoad runs. The start date is day 1 of today's month.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this.startDateEdit.DateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

            var items = EnumUtils.ToBindingList<MattersOpenedReportGroupBy, MattersOpenedReportGroupByEnumInfo>();
            this.groupingComboBoxEdit.Properties.Items.Clear();
            this.groupingComboBoxEdit.Properties.Items.AddRange(items.ToArray());
            // Picks the entry whose InternalValue is MatterCategory, or null if the list has no
            // such entry.
            this.groupingComboBoxEdit.EditValue = items.FirstOrDefault(ei => (MattersOpenedReportGroupBy)ei.InternalValue == MattersOpenedReportGroupBy.MatterCategory); //set the default grouping

            // Offers only labels of the matter label type to the filter control.
            var labels = AccountingService.FindLabels(new LabelCriteria() { Type = (short)LANBEREX.Accounting.Interface.Constants.LabelType.Matter }).ToList();
            this.matterLabelFilterUserControl1.BindMatterLabels(labels);

            base.OnLoad(e);
        }
        #endregion

        #region Report Criteria
        public MattersOpenedReportCriteria GetCriteria()
        {
            // With no grouping selected, it falls back to MatterCategory, the same value OnLoad
            // sets as the default.
            var reportGroupBy = (MattersOpenedReportGroupByEnumInfo)this.groupingComboBoxEdit.SelectedItem;
            var groupBy = reportGroupBy == null ? MattersOpenedReportGroupBy.MatterCategory : (MattersOpenedReportGroupBy)reportGroupBy.InternalValue;

            // DateAsAt is cut to the first of the chosen month, so the 17th becomes the 1st. The
            // false and true arguments pick the included and excluded label lists and their
            // operators.
            var criteria = new MattersOpenedReportCriteria()
            {
                DateAsAt = new DateTime(this.startDateEdit.DateTime.Year, this.startDateEdit.DateTime.Month, 1),
                GroupBy = groupBy,
                IncludedMatterLabelIds = this.matterLabelFilterUserControl1.GetMatterLabels(false),
                IncludedMatterLabelsOperator = this.matterLabelFilterUserControl1.GetMatterLabelsOperator(false),
                ExcludedMatterLabelIds = this.matterLabelFilterUserControl1.GetMatterLabels(true),
                ExcludedMatterLabelsOperator = this.matterLabelFilterUserControl1.GetMatterLabelsOperator(true)
            };

            return criteria;
        }

        #endregion

        #region Component Designer generated code

        private IContainer components;
        private BindingSource divisionsBindingSource;
        private BindingSource matterCategoryBindingSource;
        private BindingSource statusBindingSource;
        private DateEdit startDateEdit;
        private LabelControl dateRangeLabel;
        private ComboBoxEdit groupingComboBoxEdit;
        private LabelControl labelControl3;
        private MatterLabelFilterUserControl matterLabelFilterUserControl1;

        /// <summary>
        /// Disposes the designer components only when called from Dispose, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the binding sources, editors and label filter are set up between
        /// BeginInit and EndInit so their property changes apply together. The "yyyy MMM" formats
        /// show and edit only the year and month.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            CompareAgainstControlValidationRule compareAgainstControlValidationRule1 = new CompareAgainstControlValidationRule();
            this.divisionsBindingSource = new BindingSource(this.components);
            this.matterCategoryBindingSource = new BindingSource(this.components);
            this.statusBindingSource = new BindingSource(this.components);
            this.startDateEdit = new DateEdit();
            this.dateRangeLabel = new LabelControl();
            this.groupingComboBoxEdit = new ComboBoxEdit();
            this.labelControl3 = new LabelControl();
            this.matterLabelFilterUserControl1 = new MatterLabelFilterUserControl();
            ((ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((ISupportInitialize)(this.matterCategoryBindingSource)).BeginInit();
            ((ISupportInitialize)(this.statusBindingSource)).BeginInit();
            ((ISupportInitialize)(this.startDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((ISupportInitialize)(this.startDateEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.groupingComboBoxEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof(Division);
            // 
            // matterCategoryBindingSource
            // 
            this.matterCategoryBindingSource.DataSource = typeof(PropertyValue);
            // 
            // statusBindingSource
            // 
            this.statusBindingSource.DataSource = typeof(MatterStatusTypeInfo);
            // 
            // startDateEdit
            // 
            this.startDateEdit.EditValue = null;
            this.startDateEdit.Location = new Point(103, 9);
            this.startDateEdit.Name = "startDateEdit";
            this.startDateEdit.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.startDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] {
                new EditorButton()});
            this.startDateEdit.Properties.DisplayFormat.FormatString = "yyyy MMM";
            this.startDateEdit.Properties.DisplayFormat.FormatType = FormatType.DateTime;
            this.startDateEdit.Properties.EditFormat.FormatString = "yyyy MMM";
            this.startDateEdit.Properties.EditFormat.FormatType = FormatType.DateTime;
            this.startDateEdit.Size = new Size(100, 20);
            this.startDateEdit.TabIndex = 54;
            compareAgainstControlValidationRule1.CompareControlOperator = CompareControlOperator.Less;
            compareAgainstControlValidationRule1.ErrorText = "Start date needs to be earlier than end date";
            this.ValidationProvider.SetValidationRule(this.startDateEdit, compareAgainstControlValidationRule1);
            // 
            // dateRangeLabel
            // 
            this.dateRangeLabel.Location = new Point(3, 12);
            this.dateRangeLabel.Name = "dateRangeLabel";
            this.dateRangeLabel.Size = new Size(94, 13);
            this.dateRangeLabel.TabIndex = 55;
            this.dateRangeLabel.Text = "Assessment Month:";
            // 
            // groupingComboBoxEdit
            // 
            this.groupingComboBoxEdit.EditValue = "";
            this.groupingComboBoxEdit.Location = new Point(303, 9);
            this.groupingComboBoxEdit.Name = "groupingComboBoxEdit";
            this.groupingComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.groupingComboBoxEdit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.groupingComboBoxEdit.Size = new Size(194, 20);
            this.groupingComboBoxEdit.TabIndex = 57;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new Point(240, 12);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new Size(48, 13);
            this.labelControl3.TabIndex = 56;
            this.labelControl3.Text = "Group By:";
            // 
            // matterLabelFilterUserControl1
            // 
            this.matterLabelFilterUserControl1.Location = new Point(-5, 34);
            this.matterLabelFilterUserControl1.Name = "matterLabelFilterUserControl1";
            this.matterLabelFilterUserControl1.Size = new Size(355, 60);
            this.matterLabelFilterUserControl1.TabIndex = 58;
            // 
            // MattersOpenedReportParameterView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.matterLabelFilterUserControl1);
            this.Controls.Add(this.groupingComboBoxEdit);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.dateRangeLabel);
            this.Controls.Add(this.startDateEdit);
            this.MinimumSize = new Size(500, 100);
            this.Name = "MattersOpenedReportParameterView";
            this.Size = new Size(528, 100);
            ((ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((ISupportInitialize)(this.matterCategoryBindingSource)).EndInit();
            ((ISupportInitialize)(this.statusBindingSource)).EndInit();
            ((ISupportInitialize)(this.startDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((ISupportInitialize)(this.startDateEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.groupingComboBoxEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
