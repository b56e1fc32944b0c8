/*
 * Collects referrer-report options from DevExpress editors and turns them into a
 * ReferrerReportCriteria. The constructor ties each option check box to the Enabled state of the
 * editor it governs and seeds the activity period. OnLoad attaches client and employee selectors
 * to the two button edits. ValidateChildren flags unusable entries, and GetCriteria reads the same
 * controls again to build the criteria. GetCriteria repeats the days parse rather than relying on
 * validation, so it still returns criteria when called without validating first.
 */
#region Using Directives

using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.SmartParts;
using System;

#endregion

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    [SmartPart]
    public class ReferrerReportParameterView : ReportParameterView
    {
        #region Constructors (1) 

        /// <summary>
        /// Each binding links a check box's Checked to its target's Enabled with OnPropertyChanged,
        /// so ticking or clearing a box enables or disables the target at once instead of when
        /// focus leaves the box.
        /// </summary>
        public ReferrerReportParameterView()
        {
            InitializeComponent();
            clientOpenedBetweenCheckEdit.DataBindings.Add("Checked", clientOpenedPeriodPanelControl, "Enabled", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            clientCheckEdit.DataBindings.Add("Checked", clientButtonEdit, "Enabled", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            feeEarnerCheckEdit.DataBindings.Add("Checked", feeEarnerButtonEdit, "Enabled", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            matterOpenWithinCheckEdit.DataBindings.Add("Checked", matterOpenWithinDaysTextEdit, "Enabled", false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

            // The activity period defaults to the start of the current month through today; on the
            // 17th it runs from midnight on the 1st to midnight today.
            activityMinDateEdit.DateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 0, 0, 0, DateTimeKind.Local);
            activityMaxDateEdit.DateTime = DateTime.Today;
        }

        #endregion Constructors 

        #region Event Handlers (1) 

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Each selector is given the button edit whose EditValue GetCriteria later casts to
            // FormattedEmployee or FormattedClient.
            EmployeeSelector selector = new EmployeeSelector(feeEarnerButtonEdit);
            WorkItem.Items.Add(selector);

            ClientSelector clientSelector = new ClientSelector(clientButtonEdit);
            WorkItem.Items.Add(clientSelector);
        }

        #endregion Event Handlers 

        #region Methods (4) 

        // Public Methods (2) 

        public override bool ValidateChildren()
        {
            // Errors are cleared before base validation, and every check below runs even after an
            // earlier one fails, so all problems are marked in one pass. With the days box
            // checked, "abc" fails, but "-5" passes because TryParse accepts a sign.
            this.ErrorProvider.ClearErrors();

            bool validationResult = base.ValidateChildren();

            if (feeEarnerCheckEdit.Checked &&
                (feeEarnerButtonEdit.EditValue == null))
            {
                ErrorProvider.SetError(feeEarnerButtonEdit, "Please specify a valid fee earner");
                validationResult = false;
            }

            if ((clientCheckEdit.Checked) &&
                (clientButtonEdit.EditValue == null))
            {
                ErrorProvider.SetError(clientButtonEdit, "Please specify a valid client");
                validationResult = false;
            }

            int result;
            if (matterOpenWithinCheckEdit.Checked &&
                !Int32.TryParse(matterOpenWithinDaysTextEdit.Text, out result))
            {
                ErrorProvider.SetError(matterOpenWithinDaysTextEdit, "Please specify days as a whole number");
                validationResult = false;
            }

            return validationResult;
        }

        /// <summary>
        /// Builds criteria only from ticked options; unticked ones leave their properties at the
        /// defaults of ReferrerReportCriteria, while the activity period and bonus flag are always
        /// set.
        /// </summary>
        public ReferrerReportCriteria GetCriteria()
        {
            ReferrerReportCriteria criteria = new ReferrerReportCriteria();
            criteria.ActivityPeriod = new Range<DateTime?>(activityMinDateEdit.DateTime, activityMaxDateEdit.DateTime);
            if (clientOpenedBetweenCheckEdit.Checked)
            {
                // Either end may be null when its editor is empty, giving an open-ended range.
                criteria.ClientOpenPeriod = new Range<DateTime?>(clientOpenDateEdit1.EditValue as DateTime?, clientOpenDateEdit2.EditValue as DateTime?);
            }
            if (clientCheckEdit.Checked && clientButtonEdit.EditValue != null)
            {
                // Assumes the selector stored a FormattedClient; any other non-null value throws
                // InvalidCastException.
                criteria.ClientID = ((FormattedClient)(clientButtonEdit.EditValue)).ClientID;
            }
            if (feeEarnerCheckEdit.Checked && feeEarnerButtonEdit.EditValue != null)
            {
                criteria.FeeEarnerID = ((FormattedEmployee)(feeEarnerButtonEdit.EditValue)).EmployeeID;
            }

            int result;
            // An unparsable days value is left unset here rather than reported; ValidateChildren
            // is where it gets flagged.
            if (matterOpenWithinCheckEdit.Checked &&
                Int32.TryParse(matterOpenWithinDaysTextEdit.Text, out result))
            {
                criteria.MatterOpenedWithinDays = result;
            }

            criteria.OnlyShowClientsAttractingBonus = bonusAttractingClientCheckEdit.Checked;

            // Index 0 is the first combo item, "Referrer, Client, then by Matter"; any other
            // index, including -1 for no selection, falls to ClientMatter.
            if (groupingComboBoxEdit.SelectedIndex == 0)
            {
                criteria.Grouping = ReferrerReportGrouping.MarketingSourceClientMatter;
            }
            else
            {
                criteria.Grouping = ReferrerReportGrouping.ClientMatter;
            }

            return criteria;
        }

        // Protected Methods (1) 

        protected override void Dispose(bool disposing)
        {
            // The components container is only disposed when disposing is true, that is from
            // Dispose() rather than from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Private Methods (1) 

        private void InitializeComponent()
        {
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.activityMinDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.activityMaxDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.clientCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.bonusAttractingClientCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.clientOpenedPeriodPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.clientOpenDateEdit1 = new DevExpress.XtraEditors.DateEdit();
            this.clientOpenDateEdit2 = new DevExpress.XtraEditors.DateEdit();
            this.clientOpenedBetweenCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.feeEarnerButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.feeEarnerCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.matterOpenWithinCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.matterOpenWithinDaysTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.groupingComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.activityMinDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityMinDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityMaxDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityMaxDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bonusAttractingClientCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientOpenedPeriodPanelControl)).BeginInit();
            this.clientOpenedPeriodPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clientOpenDateEdit1.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientOpenDateEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientOpenDateEdit2.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientOpenDateEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientOpenedBetweenCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterOpenWithinCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterOpenWithinDaysTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(14, 16);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(94, 13);
            toolTipTitleItem1.Text = "Assessment Period";
            toolTipItem1.LeftIndent = 6;
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.labelControl1.SuperTip = superToolTip1;
            this.labelControl1.TabIndex = 54;
            this.labelControl1.Text = "Assessment Period:";
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.activityMinDateEdit);
            this.panelControl1.Controls.Add(this.activityMaxDateEdit);
            this.panelControl1.Location = new System.Drawing.Point(168, 13);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(180, 20);
            this.panelControl1.TabIndex = 58;
            // 
            // activityMinDateEdit
            // 
            this.activityMinDateEdit.EditValue = null;
            this.activityMinDateEdit.Location = new System.Drawing.Point(0, 0);
            this.activityMinDateEdit.Name = "activityMinDateEdit";
            this.activityMinDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.activityMinDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.activityMinDateEdit.Properties.NullText = "[Anytime]";
            this.activityMinDateEdit.Size = new System.Drawing.Size(87, 20);
            this.activityMinDateEdit.TabIndex = 0;
            // 
            // activityMaxDateEdit
            // 
            this.activityMaxDateEdit.EditValue = null;
            this.activityMaxDateEdit.Location = new System.Drawing.Point(93, 0);
            this.activityMaxDateEdit.Name = "activityMaxDateEdit";
            this.activityMaxDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.activityMaxDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.activityMaxDateEdit.Properties.NullText = "[Anytime]";
            this.activityMaxDateEdit.Size = new System.Drawing.Size(87, 20);
            this.activityMaxDateEdit.TabIndex = 1;
            // 
            // clientCheckEdit
            // 
            this.clientCheckEdit.Location = new System.Drawing.Point(378, 13);
            this.clientCheckEdit.Name = "clientCheckEdit";
            this.clientCheckEdit.Properties.Caption = "Show Only Client:";
            this.clientCheckEdit.Size = new System.Drawing.Size(123, 19);
            this.clientCheckEdit.TabIndex = 55;
            // 
            // clientButtonEdit
            // 
            this.clientButtonEdit.Enabled = false;
            this.clientButtonEdit.Location = new System.Drawing.Point(534, 13);
            this.clientButtonEdit.Name = "clientButtonEdit";
            this.clientButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientButtonEdit.Size = new System.Drawing.Size(180, 20);
            this.clientButtonEdit.TabIndex = 56;
            // 
            // bonusAttractingClientCheckEdit
            // 
            this.bonusAttractingClientCheckEdit.Location = new System.Drawing.Point(12, 91);
            this.bonusAttractingClientCheckEdit.Name = "bonusAttractingClientCheckEdit";
            this.bonusAttractingClientCheckEdit.Properties.Caption = "Only show clients attracting Introduction Bonus";
            this.bonusAttractingClientCheckEdit.Size = new System.Drawing.Size(311, 19);
            toolTipTitleItem2.Text = "Show only clients attracting Introduction Bonus";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "You may mark a client as one that attracts Introduction Bonus on the client\'s Prop" +
    "erties tab.";
            superToolTip3.Items.Add(toolTipTitleItem2);
            superToolTip3.Items.Add(toolTipItem3);
            this.bonusAttractingClientCheckEdit.SuperTip = superToolTip3;
            this.bonusAttractingClientCheckEdit.TabIndex = 57;
            // 
            // clientOpenedPeriodPanelControl
            // 
            this.clientOpenedPeriodPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.clientOpenedPeriodPanelControl.Controls.Add(this.clientOpenDateEdit1);
            this.clientOpenedPeriodPanelControl.Controls.Add(this.clientOpenDateEdit2);
            this.clientOpenedPeriodPanelControl.Location = new System.Drawing.Point(168, 39);
            this.clientOpenedPeriodPanelControl.Name = "clientOpenedPeriodPanelControl";
            this.clientOpenedPeriodPanelControl.Size = new System.Drawing.Size(180, 20);
            this.clientOpenedPeriodPanelControl.TabIndex = 58;
            // 
            // clientOpenDateEdit1
            // 
            this.clientOpenDateEdit1.EditValue = null;
            this.clientOpenDateEdit1.Location = new System.Drawing.Point(0, 0);
            this.clientOpenDateEdit1.Name = "clientOpenDateEdit1";
            this.clientOpenDateEdit1.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.clientOpenDateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.clientOpenDateEdit1.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientOpenDateEdit1.Properties.NullText = "[Anytime]";
            this.clientOpenDateEdit1.Size = new System.Drawing.Size(87, 20);
            this.clientOpenDateEdit1.TabIndex = 0;
            // 
            // clientOpenDateEdit2
            // 
            this.clientOpenDateEdit2.EditValue = null;
            this.clientOpenDateEdit2.Location = new System.Drawing.Point(93, 0);
            this.clientOpenDateEdit2.Name = "clientOpenDateEdit2";
            this.clientOpenDateEdit2.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.clientOpenDateEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.clientOpenDateEdit2.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.clientOpenDateEdit2.Properties.NullText = "[Anytime]";
            this.clientOpenDateEdit2.Size = new System.Drawing.Size(87, 20);
            this.clientOpenDateEdit2.TabIndex = 1;
            // 
            // clientOpenedBetweenCheckEdit
            // 
            this.clientOpenedBetweenCheckEdit.Location = new System.Drawing.Point(12, 40);
            this.clientOpenedBetweenCheckEdit.Name = "clientOpenedBetweenCheckEdit";
            this.clientOpenedBetweenCheckEdit.Properties.Caption = "Client Opened Between:";
            this.clientOpenedBetweenCheckEdit.Size = new System.Drawing.Size(150, 19);
            this.clientOpenedBetweenCheckEdit.TabIndex = 55;
            // 
            // feeEarnerButtonEdit
            // 
            this.feeEarnerButtonEdit.Enabled = false;
            this.feeEarnerButtonEdit.Location = new System.Drawing.Point(534, 39);
            this.feeEarnerButtonEdit.Name = "feeEarnerButtonEdit";
            this.feeEarnerButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.feeEarnerButtonEdit.Size = new System.Drawing.Size(180, 20);
            this.feeEarnerButtonEdit.TabIndex = 56;
            // 
            // feeEarnerCheckEdit
            // 
            this.feeEarnerCheckEdit.Location = new System.Drawing.Point(378, 39);
            this.feeEarnerCheckEdit.Name = "feeEarnerCheckEdit";
            this.feeEarnerCheckEdit.Properties.Caption = "Show Only Fee-Earner:";
            this.feeEarnerCheckEdit.Size = new System.Drawing.Size(150, 19);
            this.feeEarnerCheckEdit.TabIndex = 55;
            // 
            // matterOpenWithinCheckEdit
            // 
            this.matterOpenWithinCheckEdit.Location = new System.Drawing.Point(12, 65);
            this.matterOpenWithinCheckEdit.Name = "matterOpenWithinCheckEdit";
            this.matterOpenWithinCheckEdit.Properties.Caption = "Matters Opened Within:";
            this.matterOpenWithinCheckEdit.Size = new System.Drawing.Size(150, 19);
            toolTipTitleItem3.Text = "Matters Opened Within ... days of client creation";
            toolTipItem2.LeftIndent = 6;
            superToolTip2.Items.Add(toolTipTitleItem3);
            superToolTip2.Items.Add(toolTipItem2);
            this.matterOpenWithinCheckEdit.SuperTip = superToolTip2;
            this.matterOpenWithinCheckEdit.TabIndex = 55;
            // 
            // matterOpenWithinDaysTextEdit
            // 
            this.matterOpenWithinDaysTextEdit.EditValue = "365";
            this.matterOpenWithinDaysTextEdit.Location = new System.Drawing.Point(168, 65);
            this.matterOpenWithinDaysTextEdit.Name = "matterOpenWithinDaysTextEdit";
            this.matterOpenWithinDaysTextEdit.Size = new System.Drawing.Size(87, 20);
            this.matterOpenWithinDaysTextEdit.TabIndex = 59;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(261, 68);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(106, 13);
            this.labelControl2.TabIndex = 54;
            this.labelControl2.Text = "days of client creation";
            // 
            // groupingComboBoxEdit
            // 
            this.groupingComboBoxEdit.EditValue = "Referrer, Client, then by Matter";
            this.groupingComboBoxEdit.Location = new System.Drawing.Point(476, 91);
            this.groupingComboBoxEdit.Name = "groupingComboBoxEdit";
            this.groupingComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.groupingComboBoxEdit.Properties.Items.AddRange(new object[] {
            "Referrer, Client, then by Matter",
            "Client, then by Matter"});
            this.groupingComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.groupingComboBoxEdit.Size = new System.Drawing.Size(238, 20);
            this.groupingComboBoxEdit.TabIndex = 63;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(380, 94);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(48, 13);
            this.labelControl3.TabIndex = 62;
            this.labelControl3.Text = "Group By:";
            // 
            // ReferrerReportParameterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.groupingComboBoxEdit);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.matterOpenWithinDaysTextEdit);
            this.Controls.Add(this.clientOpenedPeriodPanelControl);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.clientOpenedBetweenCheckEdit);
            this.Controls.Add(this.feeEarnerCheckEdit);
            this.Controls.Add(this.matterOpenWithinCheckEdit);
            this.Controls.Add(this.clientCheckEdit);
            this.Controls.Add(this.feeEarnerButtonEdit);
            this.Controls.Add(this.clientButtonEdit);
            this.Controls.Add(this.bonusAttractingClientCheckEdit);
            this.MinimumSize = new System.Drawing.Size(752, 130);
            this.Name = "ReferrerReportParameterView";
            this.Size = new System.Drawing.Size(752, 130);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.activityMinDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityMinDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityMaxDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.activityMaxDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bonusAttractingClientCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientOpenedPeriodPanelControl)).EndInit();
            this.clientOpenedPeriodPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clientOpenDateEdit1.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientOpenDateEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientOpenDateEdit2.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientOpenDateEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clientOpenedBetweenCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.feeEarnerCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterOpenWithinCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matterOpenWithinDaysTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupingComboBoxEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Methods 

        #region Fields (19) 

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        /// <summary>
        /// The activity pair is read through DateTime by GetCriteria; both editors show "[Anytime]"
        /// when empty.
        /// </summary>
        private DevExpress.XtraEditors.DateEdit activityMinDateEdit;
        private DevExpress.XtraEditors.DateEdit activityMaxDateEdit;
        private DevExpress.XtraEditors.CheckEdit clientCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit clientButtonEdit;
        private DevExpress.XtraEditors.CheckEdit bonusAttractingClientCheckEdit;
        private DevExpress.XtraEditors.PanelControl clientOpenedPeriodPanelControl;
        /// <summary>
        /// The client-opened pair allows null input, so either end of that range can be cleared.
        /// </summary>
        private DevExpress.XtraEditors.DateEdit clientOpenDateEdit1;
        private DevExpress.XtraEditors.DateEdit clientOpenDateEdit2;
        private DevExpress.XtraEditors.CheckEdit clientOpenedBetweenCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit feeEarnerButtonEdit;
        private DevExpress.XtraEditors.CheckEdit feeEarnerCheckEdit;
        private DevExpress.XtraEditors.CheckEdit matterOpenWithinCheckEdit;
        /// <summary>
        /// Starts at "365" and is parsed as an Int32 only when matterOpenWithinCheckEdit is ticked.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit matterOpenWithinDaysTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ComboBoxEdit groupingComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;

        #endregion Fields 
    }
}
