using System;
using System.Linq;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// IAttributeMonitorInfo
    /// 
    /// Interface for an attribute monitor
    /// </summary>
    public interface IAttributeMonitorInfo
        : IDataDrivenInfo
    {
        /// <summary>
        /// Sets/gets the MonitorModel from/on the info model
        /// </summary>
        String MonitorModel { get; set; }

        /// <summary>
        /// Sets/gets the MonitorAttribute from/on the info model
        /// </summary>
        String MonitorAttribute { get; set; }

        /// <summary>
        /// Sets/gets the Value from/on the info model
        /// </summary>
        String Value { get; set; }

        /// <summary>
        /// Sets/gets the Count from/on the info model
        /// </summary>
        Int32 Count { get; set; }
    }
}
