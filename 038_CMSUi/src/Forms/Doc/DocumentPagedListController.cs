/*
 * Builds a search query string from the criteria fields of an IDocumentPagedListView and runs it
 * through the view's search box. The constructor subscribes to the view's Search and ClearEvent
 * and fills its three user lists. OnSearch calls BuildSearchText, which collects one clause for
 * each criterion that is set, through the static Add helpers, and joins the clauses with AND.
 * Clearing resets the view's criteria and then empties the box.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Search;
using CMS.Business.User;
using CMS.Ui.User;

namespace CMS.Ui.Forms.Doc
{
    /// <summary>
    /// Runs the advanced document search of an IDocumentPagedListView: the view's users are the
    /// active users; its Search turns the criteria that are set into a query of the document
    /// index's fields (each ANDed) and runs it through the view's search box, whose results page;
    /// its ClearEvent empties the criteria and the box.
    /// </summary>
    public class DocumentPagedListController
    {
        private readonly IDocumentPagedListView view;

        public DocumentPagedListController(IDataDrivenModel model, IDocumentPagedListView view)
        {
            this.view = view;
            view.Search += new EventHandler(OnSearch);
            view.ClearEvent += new EventHandler(OnClear);

            // One list instance is shared by all three user pickers.
            List<IUserInfo> users = UserSessionProxy.Instance.ActiveUsers;
            view.OwnerUserList = users;
            view.CreatedByUserList = users;
            view.LastModifiedByUserList = users;
        }

        /// <summary>
        /// The query for the view's criteria; criteria left empty add nothing.
        /// </summary>
        private string BuildSearchText()
        {
            List<string> clauses = new List<string>();
            // The type clause is always present, so the query is never empty even when no
            // criterion is set.
            clauses.Add(string.Format("TYPE:{0}", DefaultInfoTypes.Instance.DocumentType));

            // Client and case archives are scoped by InfoId only when it is positive, and a
            // library archive uses the selected library's ID. In any other case no scope clause is
            // added.
            if ((view.ArchiveType == ArchiveType.Client || view.ArchiveType == ArchiveType.Case) && view.InfoId > 0)
            {
                clauses.Add(string.Format("{0}:{1}", DocumentSearchFields.INFOID, view.InfoId));
            }
            else if (view.ArchiveType == ArchiveType.Library && view.Library != null)
            {
                clauses.Add(string.Format("{0}:{1}", DocumentSearchFields.INFOID, view.Library.ID));
            }
            if (view.DocumentId > 0)
            {
                clauses.Add(string.Format("ID:{0}", view.DocumentId));
            }
            AddWords(clauses, DocumentSearchFields.FULL_DOCUMENT_NAME, view.DocumentName);
            AddWords(clauses, DocumentSearchFields.EXTENSION, view.DocumentExtension);
            AddWords(clauses, DocumentSearchFields.CONTENT, view.DocumentContent);
            // -1 is the status value that adds no status clause.
            if (view.DocumentStatus != -1)
            {
                clauses.Add(string.Format("{0}:{1}", DocumentSearchFields.STATUS, view.DocumentStatus));
            }
            // The size range needs exactly two bounds. For example, {100, 5000} gives the SIZE
            // field followed by :[100 TO 5000]; an array of any other length is ignored.
            if (view.DocumentSize != null && view.DocumentSize.Length == 2)
            {
                clauses.Add(string.Format("{0}:[{1} TO {2}]", DocumentSearchFields.SIZE, view.DocumentSize[0], view.DocumentSize[1]));
            }
            AddUser(clauses, DocumentSearchFields.OWNER, view.Owner);
            AddUser(clauses, DocumentSearchFields.CREATED_BY, view.CreatedBy);
            AddUser(clauses, DocumentSearchFields.LAST_MODIFIED_BY, view.LastModifiedBy);
            AddDates(clauses, DocumentSearchFields.CREATED, view.CreatedStartDate, view.CreatedEndDate);
            AddDates(clauses, DocumentSearchFields.MODIFIED, view.ModifiedStartDate, view.ModifiedEndDate);

            AddAddress(clauses, view.EmailAddress1);
            AddAddress(clauses, view.EmailAddress2);
            AddDates(clauses, EmailSearchFields.SENT_DATE, view.EmailSendStartDate, view.EmailSendEndDate);
            AddDates(clauses, EmailSearchFields.RECEIEVED_DATE, view.EmailReceivedStartDate, view.EmailReceivedEndDate);
            AddWords(clauses, EmailSearchFields.PRIORITY, view.EmailPriority);
            AddWords(clauses, EmailSearchFields.SUBJECT, view.EmailSubject);
            // None adds nothing; otherwise the clause ends in True for Yes and False for No, as
            // bool.ToString renders them.
            if (view.EmailHasAttachment != EmailAttachment.None)
            {
                clauses.Add(string.Format("{0}:{1}", EmailSearchFields.ATTACHMENTS, view.EmailHasAttachment == EmailAttachment.Yes));
            }
            // With only a document ID of 42 set, the result is the TYPE clause followed by AND
            // ID:42.
            return string.Join(" AND ", clauses.ToArray());
        }

        private void OnSearch(object sender, EventArgs e)
        {
            // The box's text is set first so that DoSearch is called with the new query in place.
            view.SearchBox.Text = BuildSearchText();
            view.SearchBox.DoSearch();
        }

        private void OnClear(object sender, EventArgs e)
        {
            view.ClearSearch();
            view.SearchBox.Text = string.Empty;
        }

        /// <summary>
        /// Each non-empty text becomes one group that the parser opens and closes with brackets,
        /// added with the ALL_WORDS append type.
        /// </summary>
        private static void AddWords(List<string> clauses, string field, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            SearchTextParser parser = new SearchTextParser();
            parser.OpenBracket();
            parser.Add(field, text, SearchFieldsAppendType.ALL_WORDS);
            parser.CloseBracket();
            clauses.Add(parser.Text);
        }

        private static void AddUser(List<string> clauses, string field, IUserInfo user)
        {
            if (user != null)
            {
                clauses.Add(string.Format("{0}:{1}", field, user.ID));
            }
        }

        private static void AddDates(List<string> clauses, string field, DateTime start, DateTime end)
        {
            // The clause is skipped only when both ends sit at the DateTime extremes. If just one
            // end is set, the other is written as 00010101 or 99991231, which keeps the range open
            // on that side.
            if (start <= DateTime.MinValue && end >= DateTime.MaxValue)
            {
                return;
            }
            // Invariant culture keeps yyyyMMdd in Gregorian digits whatever the user's culture is.
            clauses.Add(string.Format("{0}:[{1} TO {2}]", field,
                start.ToString("yyyyMMdd", CultureInfo.InvariantCulture), end.ToString("yyyyMMdd", CultureInfo.InvariantCulture)));
        }

        private static void AddAddress(List<string> clauses, EmailAddress address)
        {
            if (string.IsNullOrEmpty(address.Address))
            {
                return;
            }
            // From, CC and BCC have their own fields; every other address type searches the To
            // field.
            string field = address.AddressType == EmailAddressType.From ? EmailSearchFields.FROM_ADDRESS
                : address.AddressType == EmailAddressType.CC ? EmailSearchFields.CC_ADDRESS
                : address.AddressType == EmailAddressType.BCC ? EmailSearchFields.BCC_ADDRESS
                : EmailSearchFields.TO_ADDRESS;
            // Double quotes are removed because the address is wrapped in quotes, and an inner
            // quote would end the phrase early.
            clauses.Add(string.Format("{0}:\"{1}\"", field, address.Address.Replace("\"", string.Empty)));
        }
    }
}
