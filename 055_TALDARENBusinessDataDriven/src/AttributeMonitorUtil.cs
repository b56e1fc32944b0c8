using System.Collections.Generic;

using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Security;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Process-wide singleton that resolves the monitor session once and groups monitor lists.
    /// </summary>
    public class AttributeMonitorUtil
    {
        #region instance

        /// <summary>AttributeMonitorUtil
        ///
        /// Singleton 
        /// </summary>
        private static AttributeMonitorUtil instance = new AttributeMonitorUtil();

         
        /// <summary>Instance
        ///
        /// Read only property for instance
        /// </summary>
        public static AttributeMonitorUtil Instance { get { return instance; } }
        #endregion

        /// <summary>Session
        /// session - data member holds onto the instance of 
        ///           the session object being used by this service. 
        /// </summary>
        public IDataDrivenAttributeMonitorMgmtSession Session { get { return this.session; } }
        /// <summary>
        /// Stays null if the resolver returns nothing or an object of another type; Ping then
        /// reports false.
        /// </summary>
        private IDataDrivenAttributeMonitorMgmtSession session = null;

        /// <summary>ping
        /// 
        /// Indicates a succesful ping on the session object
        /// </summary>
        private bool ping = false;

        /// <summary>Singleton
        /// 
        /// Private ctor
        /// </summary>
        private AttributeMonitorUtil()
        {
            // Runs once, during static initialisation; a failure here surfaces as a type
            // initialisation error on first use of Instance.
            session = SessionResolver.Resolve(typeof(IDataDrivenAttributeMonitorMgmtSession), AttributeMonitorDDModelConstants.SESSION_NAME) as IDataDrivenAttributeMonitorMgmtSession;

        }

        /// <summary>
        /// used to determine if the attribute monitor service is available
        /// </summary>
        /// <returns>true if the attribute monitor service is reachable</returns>
        public bool Ping()
        {
            // Without a session the service counts as unreachable and no call is attempted.
            if (session == null)
            {
                return false;
            }

            // Only a successful result is cached; a failed ping is retried on the next call.
            if (this.ping)
            {
                //pinged already 
                return ping;
            }

            //should only be done once.
            ping = session.Ping(); //make the ping to the program
            return ping;
        }

        /// <summary>
        /// SortByModel
        /// </summary>
        /// <param name="monitors"></param>
        /// <returns></returns>
        public Dictionary<string, List<IAttributeMonitorInfo>> SortByModel(List<IAttributeMonitorInfo> monitors)
        {
            // Each key maps to monitors in input order; an empty input gives an empty dictionary,
            // and a null MonitorModel makes the Add or lookup throw.
            Dictionary<string, List<IAttributeMonitorInfo>> sortedResults = new Dictionary<string, List<IAttributeMonitorInfo>>();

            foreach (IAttributeMonitorInfo monitor in monitors)
            {
                List<IAttributeMonitorInfo> list;
                // For example, monitors with models A, B, A give {A: [1st, 3rd], B: [2nd]}.
                if (!sortedResults.ContainsKey(monitor.MonitorModel))
                {
                    list = new List<IAttributeMonitorInfo>();
                    sortedResults.Add(monitor.MonitorModel, list);
                }
                else
                {
                    list = sortedResults[monitor.MonitorModel];
                }
                list.Add(monitor);
            }
            return sortedResults;
        }

        /// <summary>
        /// SortByAttribute
        /// </summary>
        /// <param name="monitors"></param>
        /// <returns></returns>
        public Dictionary<string, List<IAttributeMonitorInfo>> SortByAttribute(List<IAttributeMonitorInfo> monitors)
        {
            Dictionary<string, List<IAttributeMonitorInfo>> sortedResults = new Dictionary<string, List<IAttributeMonitorInfo>>();

            foreach (IAttributeMonitorInfo monitor in monitors)
            {
                List<IAttributeMonitorInfo> list;
                // Same grouping as SortByModel but keyed on MonitorAttribute; a null attribute
                // throws.
                if (!sortedResults.ContainsKey(monitor.MonitorAttribute))
                {
                    list = new List<IAttributeMonitorInfo>();
                    sortedResults.Add(monitor.MonitorAttribute, list);
                }
                else
                {
                    list = sortedResults[monitor.MonitorAttribute];
                }
                list.Add(monitor);
            }
            return sortedResults;
        }
    }
}
