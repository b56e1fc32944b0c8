namespace LANBEREX.Infrastructure.Library.WCF
{
    /// <summary>
    /// How a SecuredNetTcpBinding secures its channel: not at all, or with the Windows (SSPI)
    /// credentials of the caller.
    /// </summary>
    public enum ServiceSecurityMode
    {
        None,
        Sspi
    }
}
