/*
 * Plain serializable data holders: a filter for overlay history by model name, status, latest-only
 * and failure flags; one overlay history record; and a migration key value with an optional label.
 */
using System;

namespace CMS.Business.DataDriven
{
    [Serializable]
    public class OverlayHistoryQuery
    {
        public string ModelName { get; set; }
        public string Status { get; set; }
        public bool Latest { get; set; }
        public bool IncludeFailures { get; set; }
    }

    [Serializable]
    public class OverlayHistory
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public DateTime CreatedOn { get; set; }
        public int CreatedByUserId { get; set; }
        public int DocId { get; set; }
        public string Message { get; set; }
        public bool Published { get; set; }
        public string Status { get; set; }
    }

    [Serializable]
    public class MigrationKeyDetail
    {
        public string Value { get; set; }
        public string LabelValue { get; set; }

        /// <summary>
        /// label defaults to null, which makes ToString return the bare value.
        /// </summary>
        public MigrationKeyDetail(string value, string label = null)
        {
            Value = value;
            LabelValue = label;
        }

        /// <summary>
        /// With a label the result is "label | (value)": Value "42" with LabelValue "Home" gives
        /// "Home | (42)". A null or empty label returns Value alone.
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(LabelValue))
                return LabelValue + " | (" + Value + ")";

            return Value;
        }
    }
}
