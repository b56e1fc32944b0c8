/*
 * Unlink-office-receipt event whose payload holds one value: the LedgerEntryID of the entry to
 * unlink.
 */
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.Accounting.Interface.AccountingEvents
{
	public class UnlinkOfficeReceiptEvent : AccountingEvent<UnlinkOfficeReceiptEventData>
	{
		public UnlinkOfficeReceiptEvent()
			: base(AccountingEventType.UnlinkOfficeReceipt)
		{ }
	}

	public class UnlinkOfficeReceiptEventData
	{
        public long LedgerEntryID { get; set; }
	}
}
