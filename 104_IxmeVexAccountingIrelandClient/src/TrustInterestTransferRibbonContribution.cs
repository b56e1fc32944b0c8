/*
 * Hosts the designer-built Trust ribbon page, then swaps the Trust Interest group caption for a
 * localized resource string.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace IxmeVex.Accounting.Ireland.Client
{
    public partial class TrustInterestTransferRibbonContribution : XtraUserControl
    {
        public TrustInterestTransferRibbonContribution()
        {
            InitializeComponent();
            calcInterestRibbonPageGroup.Text = SelbeRa.Accounting.Resources.UIResources.TrustInterest;
        }
    }
}
