using System;
using System.IO;
using System.Runtime.Serialization;
using SelbeRa.ApplicationUpdater.Interface;

namespace SelbeRa.ApplicationUpdater.Client
{
    /// <summary>
    /// The manifests of the packages installed on this machine, one file per application in the
    /// updater's folder (%LOCALAPPDATA%\EvlaLinUpdater); the update service compares its latest
    /// package with the one installed.
    /// </summary>
    public static class ManifestStore
    {
        private static readonly DataContractSerializer Serializer = new DataContractSerializer(typeof(PackageManifest));

        private static string Folder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EvlaLinUpdater"); }
        }

        /// <summary>The manifest of the application's installed package; null when none was installed through the updater.</summary>
        public static PackageManifest GetCurrentManifest(string applicationCode)
        {
            string path = GetPath(applicationCode);
            if (!File.Exists(path))
            {
                return null;
            }
            using (Stream stream = File.OpenRead(path))
            {
                return (PackageManifest)Serializer.ReadObject(stream);
            }
        }

        /// <summary>Keeps the manifest as the application's installed package.</summary>
        public static void SaveManifest(string applicationCode, PackageManifest manifest)
        {
            Directory.CreateDirectory(Folder);
            using (Stream stream = File.Create(GetPath(applicationCode)))
            {
                Serializer.WriteObject(stream, manifest);
            }
        }

        private static string GetPath(string applicationCode)
        {
            if (string.IsNullOrEmpty(applicationCode) || applicationCode.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                throw new ArgumentException("The application code is not a file name.", "applicationCode");
            }
            return Path.Combine(Folder, applicationCode + ".manifest");
        }
    }
}
