using System.Collections.Generic;
using CMS.Business.DataDriven;

namespace IxmeVex.AML.Jalravel.Interface
{
    /// <summary>
    /// The CMS server's anti-money-laundering session, published as "AMLMgmtSession": unusual activities and
    /// prescribed transactions as data-driven records, and the prescribed-transaction reports as XML. The client
    /// resolves it by name (SessionResolver); its server side is not in the tree.
    /// </summary>
    public interface IAMLMgmtSession
    {
        /// <summary>A new, unsaved record of the "Unusual Activity" model.</summary>
        IDataDrivenInfo CreateUnusualActivityInfo();

        /// <summary>Saves a new unusual activity and gives it as stored.</summary>
        IDataDrivenInfo CreateUnusualActivityInfo(IDataDrivenInfo unusualActivity);

        List<IDataDrivenInfo> GetUnusualActivities(bool pendingOnly);

        List<IDataDrivenInfo> FindPrescribedTransactions(PrescribedTransactionCriteria criteria);

        /// <summary>The completed prescribed transactions of the report's kind as an XML document; empty when there are none.</summary>
        string PrintPTReportXML(PrintXMLReportCriteria criteria);
    }

    /// <summary>An unusual activity as the server sends it in its notifications.</summary>
    public interface IDataDrivenUnusualActivityInfo : IDataDrivenInfo
    {
    }

    /// <summary>What an unusual activity is recorded against (its "objecttype" attribute).</summary>
    public enum UnusualObjectTypeEnums
    {
        Client = 1
    }
}
