using System;
using System.Linq;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Attributes for a Watched Document object
    /// </summary>
    public interface IWatchedDocumentInfo
        : IDataDrivenInfo
    {        
        /// <summary>
        /// Sets/gets the Status from/on the info model
        /// </summary>
        string Status { get; set; }

        /// <summary>
        /// Sets/gets the DateOfUpdate from/on the info model
        /// </summary>
        DateTime DateOfUpdate { get; set; }
    }
}
