/*
 * Wraps a Ledger and, once at decoration, builds a FormattedMatter from the first non-null
 * accounting matter (office, then trust, then disbursement) and a FormattedSupplier from the
 * supplier. The wrappers are not rebuilt afterwards. DisplayName and ToString both return the
 * ledger title.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
	[DataContract]
	public class FormattedLedger : LedgerDecorator
	{
        FormattedMatter formattedMatter;
        FormattedSupplier formattedSupplier;
        
        public FormattedLedger(Ledger inner) : base(inner)
        {
        }
        
        protected override void OnDecorate(Ledger inner)
        {
            base.OnDecorate(inner);

            // Only the first non-null accounting matter is considered. If it has no Matter, Matter
            // stays null even when a later accounting matter has one.
            var accountingMatter = OfficeAccountingMatter ?? TrustAccountingMatter ?? DisbursementAccountingMatter;
            if (accountingMatter != null && accountingMatter.Matter != null)
            {
                formattedMatter = new FormattedMatter(accountingMatter.Matter);
            }
            if (base.Supplier != null)
            {
                formattedSupplier = new FormattedSupplier(base.Supplier);
            }
        }
        
        public virtual FormattedMatter Matter
        {
            get { return formattedMatter; }
        }

        /// <summary>
        /// Returns the wrapper made at decoration, or null when the ledger had no supplier at that
        /// time.
        /// </summary>
        public FormattedSupplier Supplier
        {
            get { return formattedSupplier; }
        }

        public virtual string DisplayName
        {
            get { return Inner.Title; }
        }

        public override string ToString()
        {
            // Lets list controls show the ledger title. Returns null when Title is null.
            return DisplayName;
        }
	}
}
