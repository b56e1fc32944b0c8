namespace CMS.EvlaLin.UI.Services.Socks5Proxy.Enums
{
    /// <summary>
    /// Numeric values are the SOCKS5 address type codes and must not be renumbered; there is no
    /// 0x02.
    /// </summary>
    enum AddressType
    {
        /// <summary>
        /// 4-byte IPv4 (BND.ADDR)
        /// </summary>
        IPv4 = 0x01,

        /// <summary>
        /// Domain name
        /// </summary>
        DomainName = 0x03,

        /// <summary>
        /// 16-byte IPv6 (BND.ADDR)
        /// </summary>
        IPv6 = 0x04
    }
}
