/*
 * Serializable data for a client-level inactivity report, with a Rows list holding each client's
 * reference, closed flag and separate last-change dates for properties and documents.
 */
using System;
using System.Collections.Generic;

namespace CMSIrelandLegalServerLibrary.Reporting
{
    [Serializable]
    public class ClientInactivityReportData
    {
        public ClientInactivityReportData()
        {
            // Starts empty rather than null, so a report with no rows still has a list to add to
            // or loop over.
            Rows = new List<ClientInactivityReportRow>();
        }

        public List<ClientInactivityReportRow> Rows { get; set; }
    }

    [Serializable]
    public class ClientInactivityReportRow
    {
        public string ClientName { get; set; }
        public string Reference { get; set; }
        public DateTime LastModifiedPropertiesDate { get; set; }
        public DateTime LastModifiedDocumentsDate { get; set; }
        public bool Closed { get; set; }
    }
}
