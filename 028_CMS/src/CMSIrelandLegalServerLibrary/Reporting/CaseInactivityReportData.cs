/*
 * Serializable data for a case inactivity report: one object per report whose Rows list carries,
 * per case, its client, reference, fee earner, acting person, closed flag, comment and separate
 * last-change dates for properties and documents.
 */
using System;
using System.Collections.Generic;

namespace CMSIrelandLegalServerLibrary.Reporting
{
    [Serializable]
    public class CaseInactivityReportData
    {
        public CaseInactivityReportData()
        {
            // Rows starts as an empty list, so callers can add rows or loop over it without a null
            // check.
            Rows = new List<CaseInactivityReportRow>();
        }

        public List<CaseInactivityReportRow> Rows { get; set; }
    }

    [Serializable]
    public class CaseInactivityReportRow
    {
        public string ClientName { get; set; }
        public string Name { get; set; }
        public string Reference { get; set; }
        public string FeeEarner { get; set; }
        public DateTime LastModifiedPropertiesDate { get; set; }
        public DateTime LastModifiedDocumentsDate { get; set; }
        public bool Closed { get; set; }
        public string ActingPerson { get; set; }
        public int ActingPersonID { get; set; }
        public string Comment { get; set; }
    }
}
