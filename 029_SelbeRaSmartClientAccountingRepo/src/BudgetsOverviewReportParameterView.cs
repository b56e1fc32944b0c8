/*
 * Shows one year-only date editor and turns it into budgets overview report criteria. OnLoad seeds
 * the editor with today's date. GetCriteria later parses the editor's text rather than its date
 * value, which works because InitializeComponent gives the editor "yyyy" display, edit and mask
 * formats.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.Views;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace SelbeRa.SmartClient.Accounting.Report
{
    [SmartPart]
    public class BudgetsOverviewReportParameterView : ReportParameterView
    {
        public BudgetsOverviewReportParameterView()
        {
            this.InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // With the yyyy formats, today's date shows as just the current year, which becomes
            // the default financial year start.
            this.financialYearDateEdit.EditValue = DateTime.Today;
        }

        public BudgetsOverviewReportCriteria GetCriteria()
        {
            // If the editor text is empty or not a plain number, the current year (the initial
            // default) is used.
            int year;
            if (!Int32.TryParse(this.financialYearDateEdit.Text, out year))
            {
                year = DateTime.Today.Year;
            }
            return new BudgetsOverviewReportCriteria()
            {
                FinancialYearStart = year,
            };
        }

        /// <summary>
        /// Disposes the designer-created components, the binding source among them, then lets the
        /// base view dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.divisionsBindingSource = new BindingSource(this.components);
            this.labelControl1 = new LabelControl();
            this.financialYearDateEdit = new DateEdit();
            ((ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((ISupportInitialize)(this.divisionsBindingSource)).BeginInit();
            ((ISupportInitialize)(this.financialYearDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((ISupportInitialize)(this.financialYearDateEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // divisionsBindingSource
            // 
            this.divisionsBindingSource.DataSource = typeof(Division);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new Point(6, 6);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(97, 13);
            this.labelControl1.TabIndex = 12;
            this.labelControl1.Text = "Financial Year Start:";
            // 
            // financialYearDateEdit
            // 
            this.financialYearDateEdit.EditValue = null;
            this.financialYearDateEdit.Location = new Point(131, 3);
            this.financialYearDateEdit.Name = "financialYearDateEdit";
            this.financialYearDateEdit.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.financialYearDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.financialYearDateEdit.Properties.CalendarTimeProperties.CloseUpKey = new KeyShortcut(Keys.F4);
            this.financialYearDateEdit.Properties.CalendarTimeProperties.PopupBorderStyle = PopupBorderStyles.Default;
            this.financialYearDateEdit.Properties.DisplayFormat.FormatString = "yyyy";
            this.financialYearDateEdit.Properties.DisplayFormat.FormatType = FormatType.DateTime;
            this.financialYearDateEdit.Properties.EditFormat.FormatString = "yyyy";
            this.financialYearDateEdit.Properties.EditFormat.FormatType = FormatType.DateTime;
            this.financialYearDateEdit.Properties.Mask.EditMask = "yyyy";
            this.financialYearDateEdit.Size = new Size(100, 20);
            this.financialYearDateEdit.TabIndex = 14;
            // 
            // BudgetsOverviewReportParameterView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.financialYearDateEdit);
            this.Controls.Add(this.labelControl1);
            this.MinimumSize = new Size(604, 50);
            this.Name = "BudgetsOverviewReportParameterView";
            this.Size = new Size(604, 50);
            ((ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((ISupportInitialize)(this.divisionsBindingSource)).EndInit();
            ((ISupportInitialize)(this.financialYearDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((ISupportInitialize)(this.financialYearDateEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private IContainer components;
        private BindingSource divisionsBindingSource;
        private LabelControl labelControl1;
        private DateEdit financialYearDateEdit;
    }
}
