/*
 * Serializable types for a dictation activity report: a result object with the rows plus acting
 * person, transcriber and department text, one row per dictation, and the criteria that select
 * them. A row keeps IDs and display names side by side for the creator, dictator, transcriber and
 * completer.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Dictation;

namespace CMSIrelandLegalServerLibrary.Reporting
{
    [Serializable]
    public class DictationActivityReportData
    {
        public DictationActivityReportData()
        {
            // The constructor leaves no property null: Rows is an empty list and the three text
            // properties are empty strings.
            Rows = new List<DictationActivityReportDataRow>();
            ActingPersons = String.Empty;
            Transcribers = String.Empty;
            Departments = String.Empty;
        }

        public List<DictationActivityReportDataRow> Rows { get; set; }
        public String ActingPersons { get; set; }
        public String Transcribers { get; set; }
        public String Departments { get; set; }
    }

    [Serializable]
    public class DictationActivityReportDataRow
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int CreatedById { get; set; }
        public string CreatedByName { get; set; }
        public int TranscriberID { get; set; }
        public int CompletedByID { get; set; }
        public int DictatorID { get; set; }
        public string DictatorName { get; set; }
        public string TranscriberName { get; set; }
        public string CompletedByName { get; set; }
        public int LengthSeconds { get; set; }
        public DictationStatus Status { get; set; }
        public string MatterReference { get; set; }
        public string MatterName { get; set; }
        public string ActingPerson { get; set; }
        public string ActingPersonDepartment { get; set; }
    }

    [Serializable]
    public class DictationActivityReportCriteria
    {
        public DateTime PeriodStart { get; set; }
        public DateTime PeriodEnd { get; set; }
        /// <summary>
        /// Chooses which date PeriodStart and PeriodEnd are compared against: the completion date
        /// when true.
        /// </summary>
        public bool SearchOnCompletionDate { get; set; }
        /// <summary>
        /// These three filter lists have no initialiser, so they are null until a caller sets them.
        /// </summary>
        public List<int> TranscriberIds { get; set; }
        public List<int> ActingPersonIds { get; set; }
        public List<String> DepartmentNames { get; set; }
    }
}
