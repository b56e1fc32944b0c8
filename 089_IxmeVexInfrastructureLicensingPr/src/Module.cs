/*
 * Exposes a single ProvisioningService instance to the host through the service module life cycle.
 * AddServices creates the instance and registers and starts it in the managed container as
 * IProvisioningService. Load then hands that same object to the console control service, so Load
 * depends on AddServices having run first. The private helpers read and write licensing server
 * settings from a relative config path, and a failed read falls back to a default object.
 */
using System;
using System.IO;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Unity;
using Unity;
using IxmeVex.Infrastructure.Licensing.Interface;
using SelbeRa.Service.Infrastructure.Interface;

namespace IxmeVex.Infrastructure.Licensing.Provisioning
{
    public class Module : IServiceModule, IDisposable
    {
        /// <summary>
        /// A relative path, so FileInfo resolves it against the process's current working directory
        /// rather than the application folder.
        /// </summary>
        private const string LicensingConfigFile = "Config\\LicensingSettings.xml";

        private ProvisioningService _provisioningService;

        private readonly TimeSpan LicensingCheckInterval = new TimeSpan(23, 0, 0);

        #region Injected and Bootstrapper-initialised service/component dependencies

        [Dependency]
        public virtual ManagedContainer ManagedContainer { get; set; }

        #endregion

        #region IServiceModule Members

        public void Initialize()
        {
        }

        public void AddServices()
        {
            // The instance is kept in a field so that Load registers the very object that was
            // started here.
            _provisioningService = new ProvisioningService();
            ManagedContainer.Services.RegisterAndStart<IProvisioningService>(_provisioningService);
        }

        public void Load()
        {
            // If AddServices has not run, _provisioningService is still null when it is registered
            // here.
            ManagedContainer.Services.Get<IConsoleControlService>().RegisterModule(_provisioningService);
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion


        /// <summary>
        /// Any failure, such as a missing or malformed file, returns a new default
        /// LicensingServerInfo, so callers never receive null.
        /// </summary>
        private LicensingServerInfo GetServerInfo()
        {
            var fileInfo = new FileInfo(LicensingConfigFile);

            try
            {
                using (var fileStream = fileInfo.OpenText())
                {
                    return SerializationUtils.GetObject<LicensingServerInfo>(fileStream.ReadToEnd());
                }
            }
            catch
            {
                return new LicensingServerInfo();
            }
        }

        private void SaveServerInfo(LicensingServerInfo serverInfo)
        {
            var fileInfo = new FileInfo(LicensingConfigFile);

            // FileMode.Create truncates an existing file, so the new serialized text fully
            // replaces the old content.
            using (StreamWriter sw = new StreamWriter(fileInfo.Open(FileMode.Create)))
            {
                sw.Write(SerializationUtils.GetString(serverInfo));
            }
        }

    }
}
