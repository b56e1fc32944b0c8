/*
 * Decorates an Address with display strings: the suburb alone, plus single-line and multiline
 * renderings that PersonUtils builds from the wrapped Address.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.BusinessCore.Library;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.BusinessCore.BusinessEntities
{
    public class FormattedAddress : AddressDecorator
    {
        /// <summary>
        /// Wraps a new, empty Address, so the display strings reflect whatever an empty Address
        /// yields.
        /// </summary>
        public FormattedAddress()
            : base(new Address())
        { }

        public FormattedAddress(Address inner)
            : base(inner)
        { }

        public string ShortDisplayName
        {
            get
            {
                return Suburb;
            }
        }

        public string FullAddressDisplay
        {
            get
            {
                return PersonUtils.GetSingleLineAddress(Inner);
            }
        }

        public string MultiLineAddressDisplay
        {
            get
            {
                return PersonUtils.GetMultilineAddress(Inner);
            }
        }

        /// <summary>
        /// ToString gives the multiline rendering, not the single-line one.
        /// </summary>
        public override string ToString()
        {
            return MultiLineAddressDisplay;
        }
    }
}
