/*
 * Categories of reusable auto text, numbered from 1, so the default value 0 matches no member. The
 * office categories give literal display names only, while the three trust categories add a
 * resource key for the display name.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    public enum AutoTextCategory
    {
        [EnumInfo("Office Receipt Reason")]
        OfficeReceiptReason = 1,

        [EnumInfo("Office Receipt Memo")]
        OfficeReceiptMemo = 2,

        [EnumInfo("Office Payment Reason")]
        OfficePaymentReason = 3,

        [EnumInfo("Trust Receipt Reason", DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.TrustReceiptReason")]
        TrustReceiptReason = 4,

        [EnumInfo("Trust Receipt Memo", DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.TrustReceiptMemo")]
        TrustReceiptMemo = 5,

        [EnumInfo("Trust Payment Reason", DisplayNameKey = "SelbeRa.Accounting.Resources::UIResources.TrustPaymentReason")]
        TrustPaymentReason = 6,

		[EnumInfo("Invoice Item Title")]
		InvoiceItemTitle = 7,
    }
}
