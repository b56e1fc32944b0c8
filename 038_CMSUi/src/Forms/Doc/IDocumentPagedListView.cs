/*
 * View contract for a paged document search. A caller fills the user drop-downs through write-only
 * list setters, listens for Search and ClearEvent, and reads the criteria back through getters.
 * The criteria cover archive and library, document id, name, extension, content, status and size.
 * They also cover owner and editors, created and modified date ranges, and email addresses, dates,
 * priority, subject and attachment state.
 */
using CMS.Business.DataDriven.Archive;
using CMS.Business.User;
using System;
using System.Collections.Generic;

namespace CMS.Ui.Forms.Doc
{
    public interface IDocumentPagedListView
    {
        List<IUserInfo> OwnerUserList { set; }
        List<IUserInfo> CreatedByUserList { set; }
        List<IUserInfo> LastModifiedByUserList { set; }

        // Search
        event EventHandler Search;
        //Clear search
        event EventHandler ClearEvent;

        #region get Methods

        ArchiveType ArchiveType { get; }

        IDocumentLibraryInfoDescriptor Library { get; }

        int InfoId { get; }

        int DocumentId { get; }

        String DocumentName { get; }

        String DocumentExtension { get; }

        String DocumentContent { get; }

        int DocumentStatus { get; }

        /// <summary>
        /// Size is read as an int array rather than a single number.
        /// </summary>
        int[] DocumentSize { get; }

        IUserInfo Owner { get; }

        IUserInfo CreatedBy { get; }

        IUserInfo LastModifiedBy { get; }

        /// <summary>
        /// Dates come in start and end pairs, each pair bounding one date field.
        /// </summary>
        DateTime CreatedStartDate { get; }

        DateTime CreatedEndDate { get; }

        DateTime ModifiedStartDate { get; }

        DateTime ModifiedEndDate { get; }

        /// <summary>
        /// Two EmailAddress criteria, each carrying its own address role.
        /// </summary>
        EmailAddress EmailAddress1 { get; }

        EmailAddress EmailAddress2 { get; }

        DateTime EmailSendStartDate { get; }

        DateTime EmailSendEndDate { get; }

        DateTime EmailReceivedStartDate { get; }

        DateTime EmailReceivedEndDate { get; }

        string EmailPriority { get; }

        string EmailSubject { get; }

        EmailAttachment EmailHasAttachment { get; }

        #endregion

        /// <summary>
        /// Exposes the search text box itself rather than only its text.
        /// </summary>
        ISearchTextBox SearchBox
        {
            get;
        }

        /// <summary>
        /// Clearing is offered both as this method and as the ClearEvent notification.
        /// </summary>
        void ClearSearch();
    }
}
