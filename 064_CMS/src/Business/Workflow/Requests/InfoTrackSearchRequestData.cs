using System;

namespace CMS.Business.Workflow.Requests
{
    /// <summary>
    /// Search payload. It starts with no case and a zero duration.
    /// </summary>
    [Serializable]
    public class InfoTrackSearchRequestData
    {
        public int? CaseID { get; set; }
        public TimeSpan Duration = TimeSpan.Zero;
    }
}
