/*
 * Gives the control report parameter screens a shared base. The constructor adds a journal look-up
 * and a from/to date pair through the base view's helpers. OnLoad fills the look-up with journals
 * of the JournalType the subclass passed, and GetCriteria turns the choices into a journal ID and
 * a date range. The subclasses differ only in that journal type.
 */
using System;
using DevExpress.XtraEditors;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Library.DataTypes;
using Microsoft.Practices.CompositeUI.SmartParts;
using SelbeRa.SmartClient.Accounting.Report.Views;

namespace IxmeVex.Accounting.Ireland.Client.Views
{
    /// <summary>
    /// The control reports' parameters: a journal of the report's kind and the period of its transactions.
    /// </summary>
    public abstract class ControlReportParameterView : PlainReportParameterView
    {
        private readonly JournalType journalType;
        private readonly LookUpEdit journalLookUpEdit;
        private readonly DateEdit startDateEdit;
        private readonly DateEdit endDateEdit;

        protected ControlReportParameterView(JournalType journalType)
        {
            this.journalType = journalType;
            journalLookUpEdit = AddLookUp("Journal:");
            // The period defaults to the base view's MonthStart through today.
            startDateEdit = AddDate("From:", MonthStart);
            endDateEdit = AddDate("To:", DateTime.Today);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Journals are bound after the base load has run, each time the view loads.
            BindJournals(journalLookUpEdit, journalType);
        }

        protected override bool ValidateParameters()
        {
            // The non-short-circuit & runs both checks, so each editor can show its own error. For
            // example, no journal and a bad period are both flagged at once.
            return ValidateChoice(journalLookUpEdit, "journal") & ValidatePeriod(startDateEdit, endDateEdit);
        }

        public ControlReportCriteria GetCriteria()
        {
            // The unboxing cast needs a chosen journal, because a null EditValue throws here. Call
            // this only after ValidateParameters has returned true.
            return new ControlReportCriteria
            {
                JournalID = (long)journalLookUpEdit.EditValue,
                DateRange = new Range<DateTime>(startDateEdit.DateTime, endDateEdit.DateTime)
            };
        }
    }

    /// <summary>The office control report's parameters: an office journal.</summary>
    [SmartPart]
    public class OfficeControlReportParameterView : ControlReportParameterView
    {
        /// <summary>
        /// JournalType.Office makes the look-up list only office journals.
        /// </summary>
        public OfficeControlReportParameterView()
            : base(JournalType.Office)
        {
        }
    }

    /// <summary>The client control report's parameters: a client (trust) journal.</summary>
    [SmartPart]
    public class ClientControlReportParameterView : ControlReportParameterView
    {
        public ClientControlReportParameterView()
            : base(JournalType.Trust)
        {
        }
    }

    /// <summary>The controlled monies control report's parameters: a controlled money journal.</summary>
    [SmartPart]
    public class ControlledMoniesControlReportParameterView : ControlReportParameterView
    {
        public ControlledMoniesControlReportParameterView()
            : base(JournalType.ControlledMoney)
        {
        }
    }
}
