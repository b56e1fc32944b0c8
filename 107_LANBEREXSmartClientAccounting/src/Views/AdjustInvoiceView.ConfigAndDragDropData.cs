/*
 * Declares two private nested types for the view: a serializable config that adds a grid layout
 * stored as bytes, and a holder that pairs a grid hit-test result with invoice items.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class AdjustInvoiceView : WizardPageView, IAdjustInvoiceView
    {

        [DataContract]
        private class AdjustInvoiceViewConfig : BaseConfig
        {
            /// <summary>
            /// Under DataContract, only members marked DataMember are serialized, so this attribute
            /// is what puts the layout bytes into the saved config.
            /// </summary>
            [DataMember]
            public byte[] GridViewLayout { get; set; }
        }

        /// <summary>
        /// Plain holder with no logic; callers set both properties.
        /// </summary>
        private class DragDropData
        {
            public GridHitInfo HitInfo { get; set; }

            public IList<FormattedInvoiceItem> Items { get; set; }
        }
    }
}
