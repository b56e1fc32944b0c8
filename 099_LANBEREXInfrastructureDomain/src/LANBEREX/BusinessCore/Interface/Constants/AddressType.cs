namespace LANBEREX.BusinessCore.Interface.Constants
{
    /// <summary>
    /// Common Address Types.
    /// Addresses are an aggregate, no support is provided for specific custom types.
    /// The address type is used to control search and display behaviours. Invoicing, Name searching, Client profiles and clearing house cases.
    /// </summary>
    public class AddressType
    {
        //physical address, receives mail directly, hearing location for a person i.e. unit is both Residential and Physical, receives mail when billing.
        public const string Physical = "Physical";
        //Postal addres, receives mail directly, only location for a person, Web address if street number is not present.
        public const string Postal = "Postal";

        //billing address - billing postal address if no physical. there is no direct mail step in the workflow it can only be reached through invoicing
        public const string Billing = "Billing";

        //other locations that are not displayed in addresses
        public const string Other = "Other";
    }
}
