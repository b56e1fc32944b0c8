namespace IxmeVex.Infrastructure.Licensing.Interface
{
    /// <summary>
    /// A class implementing this interface provides a service that needs licensing information.
    /// </summary>
    public interface ILicensedService
    {

        /// <summary>
        /// Called when an existing license is changed.
        /// </summary>
        void OnChanged(LicenseDataSet license);

        /// <summary>
        /// Called when the license expires.
        /// </summary>
        void OnExpired(LicenseDataSet license);

        /// <summary>
        /// Gets the license that will be used in the case that no license server or license is available.
        /// For instance, when a license is required for checking for updates, and there is no internet access
        /// the call would fail and deny users service. Calling this method at that time will give the service
        /// the opportunity to provide a fallback.
        /// 
        /// If this setting is null, the fallback will not be used.
        /// </summary>
        /// <returns>a fallback license</returns>
        LicenseDataSet GetGraceLicense();
    }
}
