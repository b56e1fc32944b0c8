/*
 * Supplies pages of database log entries to a paged list view. A logging session resolved at
 * construction returns entries in the from–to range for the log selected in the view. When the
 * view holds search text, a search is used instead of a plain listing. Each message becomes a
 * two-column row holding the message and its local date, with the message object as tag. Sorting
 * and context menus are not provided.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Business.Config;
using CMS.Business.Relations;
using CMS.Business.Localisation;
using CMS.Business.Notification;

using CMS.Ui.SnapIn;
using CMS.Ui.Notification;
using CMS.Ui.Status;
using CMS.Ui.Util;
using CMS.Ui.Desktop;
using CMS.Ui.Forms;

using CMS.Logging.DB;

namespace CMS.Ui
{
    public class DatabaseLogFormController : IDatabaseLogFormController, IPagedListViewController
    {
        private IDBLoggingMmgtSession _loggingSession =  null;
        public DatabaseLogFormController()
        {
            // Resolved by interface type and the name "DBLoggingMgmtSession".
            _loggingSession = (IDBLoggingMmgtSession) SessionResolver.Resolve(typeof (IDBLoggingMmgtSession), "DBLoggingMgmtSession");
        }

        #region IDatabaseLogFormController Members

        /// <summary>
        /// Must be set by the creator before GetItems runs, since GetItems reads the search text
        /// and log name from it.
        /// </summary>
        public IDatabaseLogView View
        {
            get;
            set;
        }

        #region IPagedListViewDataProvider Members

        public int PageSize
        {
            // The list view requests 30 rows at a time.
            get { return 30; }
        }

        /// <summary>
        /// These columns match the two values added per row in GetItems, message first and then
        /// date.
        /// </summary>
        public Dictionary<string, string> GetColumnHeaders()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("Message", "Message");
            dict.Add("Date", "Date");
            return dict;
        }

        /// <summary>
        /// Column clicks are ignored, so rows keep the order the session returns.
        /// </summary>
        public void OnColumnClicked(string columnName, string columnText, PagedListViewSortOrder sortOrder)
        {
        }

        public List<ICommand> GetMenuCommands(List<object> selectedItemss)
        {
            // Always empty, so selected rows offer no context commands.
            return new List<ICommand>();
        }

        public PagedListViewCollection GetItems(int from, int to)
        {
            PagedListViewCollection plvc = null;
            try
            {
                IPagedCollection<IOELogMessage> coll = null;
                // Null or empty search text selects the plain listing.
                if (string.IsNullOrEmpty(View.SearchText))
                {
                    coll = _loggingSession.GetLogsEntries(View.SelectedLogName, from, to, Authentication.Instance.LoggedOnUser);
                }
                else
                {
                    coll = _loggingSession.SearchLogMessages(View.SelectedLogName, from, to, View.SearchText, Authentication.Instance.LoggedOnUser);
                }
                List<IPagedListViewItem> items = new List<IPagedListViewItem>();
                foreach (IOELogMessage message in coll.Items)
                {
                    IPagedListViewItem item = new PagedListViewItem();
                    item.Tag = message;
                    item.Values = new List<string>();
                    item.Values.Add(message.Message);
                    // Converted to local time, then formatted with the current culture's default
                    // format.
                    item.Values.Add(DateTimeUtil.ToLocalDt(message.Date).ToString()); 
                    items.Add(item);
                }
                // coll.Total is the count across all pages, which the list view uses for paging.
                plvc = new PagedListViewCollection(items, coll.Total);
            }
            catch (CMS.Business.Exceptions.NotAuthorizedException ex)
            {
                // Authorization failures are logged as warnings and rethrown. Other exceptions
                // propagate without logging.
                CMSLogger.Logger.Warn(ex);
                throw;
            }
            return plvc;
        }
        #endregion

        #endregion
    }
}
