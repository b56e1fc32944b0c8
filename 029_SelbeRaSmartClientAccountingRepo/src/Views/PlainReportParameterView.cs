using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using SelbeRa.SmartClient.Accounting.Report.Properties;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    /// <summary>
    /// The parameter views that were not shipped, in their plainest form: a column of labelled editors (dates,
    /// check boxes, look-ups); a period's start must be set and come before its end.
    /// </summary>
    public class PlainReportParameterView : ReportParameterView
    {
        private readonly TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };

        protected PlainReportParameterView()
        {
            Controls.Add(table);
        }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        protected T Add<T>(string caption, T editor) where T : Control
        {
            table.Controls.Add(new LabelControl { Text = caption, AutoSize = true });
            table.Controls.Add(editor);
            return editor;
        }

        protected DateEdit AddDate(string caption, DateTime value)
        {
            return Add(caption, new DateEdit { DateTime = value });
        }

        protected CheckEdit AddCheck(string caption)
        {
            return Add(string.Empty, new CheckEdit { Text = caption });
        }

        protected LookUpEdit AddLookUp(string caption)
        {
            return Add(caption, new LookUpEdit());
        }

        /// <summary>Lists the general ledger journals (of one kind, where it is given) in the look-up, the first chosen.</summary>
        protected void BindJournals(LookUpEdit edit, LANBEREX.Accounting.Interface.Constants.JournalType? type = null)
        {
            var journals = AccountingService.FindJournals(type).Select(j => j.Journal).ToList();
            edit.Properties.DisplayMember = "JournalName";
            edit.Properties.ValueMember = "JournalID";
            edit.Properties.DataSource = journals;
            edit.EditValue = journals.Count > 0 ? journals[0].JournalID : null;
        }

        /// <summary>A look-up's choice: required.</summary>
        protected bool ValidateChoice(LookUpEdit edit, string what)
        {
            if (edit.EditValue != null)
                return true;
            ErrorProvider.SetError(edit, "Please specify a valid " + what);
            return false;
        }

        /// <summary>The period from start to end: both set, the start no later than the end.</summary>
        protected bool ValidatePeriod(DateEdit start, DateEdit end)
        {
            if (start.EditValue == null)
                ErrorProvider.SetError(start, Resources.Validation_StartDateNotSpecified);
            else if (end.EditValue == null)
                ErrorProvider.SetError(end, Resources.Validation_EndDateNotSpecified);
            else if (start.DateTime > end.DateTime)
                ErrorProvider.SetError(start, Resources.Validation_StartDateMustBeEarlierThanEndDate);
            else
                return true;
            return false;
        }

        public override bool ValidateChildren()
        {
            ErrorProvider.ClearErrors();
            return base.ValidateChildren() && ValidateParameters();
        }

        /// <summary>The view's own checks.</summary>
        protected virtual bool ValidateParameters()
        {
            return true;
        }

        protected static DateTime MonthStart
        {
            get { return new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1); }
        }
    }
}
