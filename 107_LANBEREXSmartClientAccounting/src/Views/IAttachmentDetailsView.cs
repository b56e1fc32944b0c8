/*
 * Attachment panel contract: it takes storage rows and a context, and CommitAttachmentData returns
 * a string.
 */
using System.Collections.Generic;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IAttachmentDetailsView
    {
        void UpdateData(IList<AttachmentViewDataRow> storageList);
        void SetContext(AttachmentViewContext context);
        string CommitAttachmentData();
    }
}
