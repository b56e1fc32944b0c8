/*
 * Decorates a TransitCheque for UI binding. It wraps the cheque's client and matter in their
 * formatted types and overrides the display and status properties to read from those wrappers or
 * from the cheque's dates. It also adds packet fields that are only set from outside.
 */
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.SmartClient.BusinessCore.BusinessEntities
{
    public class UITransitMoney : LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.TransitChequeDecorator
    {
        public UITransitMoney(TransitCheque inner): base(inner)
        {}

        /// <summary>
        /// Creates a formatted wrapper only for a client or matter that is present. A missing one
        /// leaves its field null, and ClientName or MatterDetails then returns null.
        /// </summary>
        protected override void OnDecorate(TransitCheque inner)
		{
            TransitCheque transitCheque = inner;
            if (transitCheque.Client != null)
            {
                this.formattedClient = new FormattedClient(transitCheque.Client);
            }
			
			if( transitCheque.Matter != null )
			{
                this.formattedMatter = new FormattedMatter(transitCheque.Matter);
            }
        }

        FormattedClient formattedClient;

        public FormattedClient Client
        {
            get { return this.formattedClient; }
        }

        public override string ClientName
        {
            get { return formattedClient == null ? null : formattedClient.FullName; }
        }

        FormattedMatter formattedMatter;

        public FormattedMatter Matter
        {
            get { return this.formattedMatter; }
        }

        public override string MatterDetails
        {
            get { return formattedMatter == null ? null : formattedMatter.DisplayName; }
        }

        /// <summary>
        /// Dispatch status comes from whether SentOutOn has a value. Setting false clears that
        /// date, so the getter then reports false. Setting true does nothing, because a send date
        /// cannot be made up here.
        /// </summary>
        public override bool IsDispatched
        {
            get
            {
                return base.SentOutOn.HasValue;
            }
            set
            {
                if(value == false)
                {
                    base.SentOutOn = null;
                }
            }
        }

        /// <summary>
        /// True exactly when the cheque has a check-out date.
        /// </summary>
        public override bool IsCheckedOut
        {
            get
            {
                return base.CheckOutOn.HasValue;
            }
        }

        /// <summary>
        /// Gives null when no employee is attached, rather than failing on the nested Entity
        /// access.
        /// </summary>
        public string CheckOutEmployeeName
        {
            get
            {
                if(this.Employee != null)
                {
                    return this.Employee.Entity.FullName;
                }
                else
                {
                    return null;
                }                
            }
        }

        /// <summary>
        /// The packet fields are plain storage. Nothing in this class sets them, so callers must
        /// fill them in.
        /// </summary>
        public string PacketNumber
        {
            get;
            set;
        }

        public string PacketName
        {
            get;
            set;
        }

        public string PacketLocation
        {
            get;
            set;
        }
    }
}
