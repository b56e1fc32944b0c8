using System.Runtime.Serialization;

namespace IxmeVex.Infrastructure.Licensing.Interface
{
    /// <summary>
    /// Details of the licensing server, as returned by ILicensingService.GetServerInfo and kept by the
    /// provisioning service in Config\LicensingSettings.xml.
    /// </summary>
    [DataContract]
    public class LicensingServerInfo
    {
    }
}
