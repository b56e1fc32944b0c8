using System;
using System.Collections.Generic;

namespace CMS.Business.DataDriven.Archive
{
    /// <summary>
    /// The ids of the workflows linked to a subject (a document library).
    /// </summary>
    [Serializable]
    public class WorkflowLinkList : List<int>
    {
    }

    /// <summary>
    /// The workflow side of the library session: which workflows are linked to a library.
    /// </summary>
    public interface IWorkflowLinkMgmtSession
    {
        WorkflowLinkList GetWorkflowLinksForSubject(int subjectId);
    }
}
