using System;

namespace IxmeVex.AML.Jalravel.Interface
{
    [Serializable]
    public class PrescribedTransactionCriteria
    {
        /// <summary>Only the transactions not yet complete; false gives all.</summary>
        public bool PendingOnly { get; set; }
    }

    /// <summary>The prescribed-transaction reports: cash, and international funds transfers.</summary>
    public enum report_type
    {
        cash_document,
        ifttt_document
    }

    [Serializable]
    public class PrintXMLReportCriteria
    {
        public report_type ReportType { get; set; }
    }

    /// <summary>Attribute names of the "Prescribed Transaction" model.</summary>
    public static class PrescribedTransactionRoles
    {
        public const string ISCOMPLETE = "iscomplete";
    }

    /// <summary>What the user may do in the unusual activities view (the view's Tag).</summary>
    [Serializable]
    public class UnusualActivitiesPermissionData
    {
        public bool MarkAsReportedActivity { get; set; }

        public bool MarkAsSuspiciousActivity { get; set; }
    }

    /// <summary>What the user may do in the prescribed transactions view (the view's Tag).</summary>
    [Serializable]
    public class PrescribedTransactionsPermissionData
    {
        public bool ViewPrescribedTransactions { get; set; }

        public bool EditPrescribedTransactions { get; set; }

        public bool ReportPrescribedTransactions { get; set; }
    }
}
