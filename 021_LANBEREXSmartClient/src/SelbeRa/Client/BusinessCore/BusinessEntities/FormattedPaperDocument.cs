/*
 * Decorates a PaperDocument for display. When the inner document is decorated, formatted client
 * and matter wrappers are built. Display names and status flags are derived from them and from the
 * document's dates, and packet details are kept as plain settable properties.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace SelbeRa.Client.BusinessCore.BusinessEntities
{
    public class FormattedPaperDocument : LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities.PaperDocumentDecorator
    {
        FormattedClient formattedClient;
        FormattedMatter formattedMatter;
        public FormattedPaperDocument(PaperDocument inner) : base(inner)
        {
        }
        /// <summary>
        /// A missing client or matter leaves its wrapper null, so Client, ClientName, Matter and
        /// MatterDetails then return null.
        /// </summary>
        protected override void OnDecorate(PaperDocument inner)
        {
            PaperDocument paperDocument = inner;
            if (paperDocument.Client != null) formattedClient = new FormattedClient(paperDocument.Client);
            if (paperDocument.Matter != null) formattedMatter = new FormattedMatter(paperDocument.Matter);
        }
        public FormattedClient Client { get { return formattedClient; } }

        public virtual string ClientName
        {
            get
            {
                return formattedClient != null ? formattedClient.SortName : null;

            }
        }

        public FormattedMatter Matter { get { return formattedMatter; } }

        public virtual string MatterDetails { get { return formattedMatter != null ? formattedMatter.DisplayName : null; } }

        public virtual bool IsDispatched
        {
            get { return SentOutOn != null; }
            // Setting false clears SentOutOn. Setting true changes nothing, because only a date
            // marks the document as dispatched.
            set { if (value == false) SentOutOn = null; }
        }

        public virtual bool IsCheckedOut
        {
            get { return CheckOutOn != null; }
        }

        public string CheckOutEmployeeName
        {
            // Returns null when no employee is assigned.
            get { return Employee != null ? Employee.Entity.FullName : null; }
        }

        public string PacketNumber { get; set; }
        public string PacketName { get; set; }
        public string PacketLocation { get; set; }
    }
}
