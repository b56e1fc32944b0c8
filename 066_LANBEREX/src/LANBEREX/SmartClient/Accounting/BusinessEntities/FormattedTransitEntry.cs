/*
 * Adds nothing to TransitEntryDecorator and serves only as the formatted type wrapping a
 * TransitEntry.
 */
using LANBEREX.Accounting.Interface;

using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
	public class FormattedTransitEntry : TransitEntryDecorator
	{
		public FormattedTransitEntry(TransitEntry inner) : base(inner)
		{ }
	}
}
