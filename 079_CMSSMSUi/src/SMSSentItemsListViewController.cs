/*
 * Feeds the paged list on the Sent Messages tab. It provides five column headers and turns each
 * page of sent messages from the SMS management session into rows whose values follow the same
 * order as the headers. It offers no context-menu commands, ignores column clicks and uses a fixed
 * page size of 30.
 */
using System.Collections.Generic;

using CMS.Business;
using CMS.Business.Util;
using CMS.Ui;
using CMS.Ui.Forms;
using CMS.SMS.Shared;

namespace CMS.SMS.Ui
{
    public class SMSSentItemsListViewController : IPagedListViewController
    {
       	#region Member variables

		private ISMSMgmtSession _session = null;
        private ISMSSender _senderSession = null;

        #endregion

        #region Constructors/Destructors
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public SMSSentItemsListViewController( ISMSMgmtSession session, ISMSSender senderSession )
		{
            this._session = session;
            this._senderSession = senderSession;
        }

		#endregion

        #region IPagedListViewController Members

        /// <summary>
        /// Keys pair with display texts. The five values added per row in GetItems follow this
        /// order: Message, Recipient, Sent, ReceiptStatus, SentBy.
        /// </summary>
        public Dictionary<string, string> GetColumnHeaders()
        {
            Dictionary<string, string> columns = new Dictionary<string, string>();
            columns.Add( "Message", "Message" );
            columns.Add( "Recipient", "Recipient" );
            columns.Add( "Sent", "Sent" );
            columns.Add( "ReceiptStatus", "Receipt Status");
            columns.Add( "SentBy", "Sent By" );

            
            return columns;
        }

        /// <summary>
        /// The bounds go straight to the session, and the session's Total, not the number of rows
        /// returned, is passed on so the list can size its paging.
        /// </summary>
        public CMS.Ui.Forms.PagedListViewCollection GetItems( int from, int to )
        {
            List<IPagedListViewItem> items = new List<IPagedListViewItem>();
            IPagedCollection<ISMSMessage> smses = _session.GetSMSMessages(from,to);
          
            foreach( ISMSMessage sms in smses.Items )
            {
                PagedListViewItem item = new PagedListViewItem();
                // The tag keeps the full ISMSMessage so the selected items can be mapped back to
                // their messages.
                item.Tag = sms;
                item.Values = new List<string>();
                item.Values.Add( sms.Message );
                item.Values.Add(sms.RecipientList);
                // The stored sent time is converted to local time before it is formatted for
                // display.
                item.Values.Add(DateTimeUtil.ToString(DateTimeUtil.ToLocalDt(sms.SentTime), true));
                item.Values.Add( sms.ReceiptStatus );
                item.Values.Add (sms.SentByFriendlyName);
                items.Add(item);
            }

            return new CMS.Ui.Forms.PagedListViewCollection(items, smses.Total);
        }

        /// <summary>
        /// Returns an empty list whatever the selection.
        /// </summary>
        public List<ICommand> GetMenuCommands( List<object> selectedItems )
        {
            List<ICommand> commands = new List<ICommand>(0);
            return commands;
        }

        /// <summary>
        /// Empty, so clicking a column does not re-sort the list.
        /// </summary>
        public void OnColumnClicked( string columnName, string columnText, PagedListViewSortOrder sortOrder )
        {
        }

        public int PageSize
        {
            get { return 30; }
        }

        #endregion
    }
}
