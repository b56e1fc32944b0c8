/*
 * Declares a private, data-contract-serializable settings class nested in the view, adding one
 * optional supplier identifier to the base configuration.
 */
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.Accounting
{
  public partial class ImportBankTransactionsView : BaseView, IImportBankTransactionsView
  {

    #region Inner classes: ImportBankTransactionsViewConfig

    /// <summary>
    /// Under DataContract serialization only DataMember-marked properties are written; SupplierID
    /// is nullable, so an unset supplier is stored as null.
    /// </summary>
    [DataContract]
    private class ImportBankTransactionsViewConfig : BaseConfig
    {
      ///<summary> Supplier Billing Id </summary>
      [DataMember]
      public long? SupplierID { get; set; }
    }

    #endregion

  }
}
