/*
 * Wraps an AccountingEvent through AccountingEventDecorator, adding no members of its own.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using SelbeRa.Accounting.Resources;

namespace SelbeRa.SmartClient.Accounting.Interface.BusinessEntities
{
	public class UIAccountingEvent : AccountingEventDecorator
	{
		public UIAccountingEvent(AccountingEvent inner)
			: base(inner)
		{
		}
	}
}
