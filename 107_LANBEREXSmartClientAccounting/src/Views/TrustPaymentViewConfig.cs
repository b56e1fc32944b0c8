/*
 * Holds the view's settings as a serializable data contract, extending BaseConfig with one
 * byte-array property for the allocation grid layout.
 */
namespace LANBEREX.SmartClient.Accounting.Views {
    using System.Windows.Forms;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Views.Base;
    using Microsoft.Practices.CompositeUI;

    using LANBEREX.Infrastructure.Interface.Configuration;

    using System.Runtime.Serialization;


    [DataContract]
    internal class TrustPaymentViewConfig : BaseConfig {

        #region Properties
        /// <summary>
        /// Null until assigned; the internal setter lets only this assembly change it, while
        /// serialization still includes it.
        /// </summary>
        [DataMember]
        public byte[] AllocationGridLayout { get; internal set; }
        #endregion
    }

}
