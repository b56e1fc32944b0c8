using System;
using System.Collections.Generic;

namespace CMS.Business.DataDriven
{
    /// <summary>IDataDrivenAttributeMonitorMgmtSession
    /// 
    /// </summary>
    public interface IDataDrivenAttributeMonitorMgmtSession
    {
        /// <summary>Ping
        ///
        /// Pings the service to determine if it is reachable.
        ///
        /// </summary>		
        Boolean Ping();      
        /// <summary>FindByModel
        ///
        /// Finds all AttributeMonitorInfo's associated with the given model.
        /// </summary>
        /// <param name="model">model</param>
        /// <returns>A list of associated IAttributeMonitorInfo</returns>
        List<IAttributeMonitorInfo> FindByModel(String model);

        /// <summary>FindByAttribute
        ///
        /// Finds all AttributeMonitorInfo's with the given attribute
        /// </summary>
        /// <param name="model">model</param>
        /// <param name="attribute">attribute</param>
        /// <returns>A list of associated AttributeMonitorInfo</returns>
        List<IAttributeMonitorInfo> FindByAttribute(String model, String attribute);

        /// <summary>FindAll
        ///
        /// Finds all AttributeMonitorInfo's in the database.
        /// </summary>
        /// <returns>A list of all AttributeMonitorInfo</returns>
        List<IAttributeMonitorInfo> FindAll();
    }
}
