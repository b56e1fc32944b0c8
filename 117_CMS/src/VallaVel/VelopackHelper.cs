using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using CMS.Business.Configuration;
using CMS.Business.Util;
using CMS.Config;
using Newtonsoft.Json.Linq;

namespace VallaVel
{
    /// <summary>
    /// Helper for checking and downloading updates with Velopack awareness.
    /// </summary>
    public class VelopackHelper
    {
        private readonly string assetsContainer = "asset-feed";
        private readonly string packagesContainer = "release-installers";
        private string releaseFile = "releases.channel.json";

        /// <summary>
        /// Relative to LocalAppData. The trailing separator matters because the folder is joined by
        /// Path.Combine and also checked with a prefix test.
        /// </summary>
        private readonly string velopackAssetsFolder = "IxmeVex\\AutoUpdater\\velopack-asset-feed\\";
        private readonly string velopackPackagesFolder = "IxmeVex\\AutoUpdater\\velopack-release-installers\\";
        private readonly HttpClient httpClient = new HttpClient();

        // File upgrade codes are assigned to items that are considered part of an installer as a whole
        // Items with a different file upgrade code do not get the benefits of major upgrade self healing
        // For this installer to auto-update properly, there must be no (or equal) major and minor version differences between files with different upgrade codes
        private readonly Dictionary<string, string> upgradeCodes = new Dictionary<string, string>() {
            { "Production", "{4CD739E7-EBDB-4F24-BA8B-8FC6626F2BD4}" },
            { "Staging", "{5CD739E7-EBDB-4F24-BA8B-8FC6626F2BD4}" },
            { "Development", "{7CD739E7-EBDB-4F24-BA8B-8FC6626F2BD4}" }
        };
        /// <summary>
        /// Keyed by environment name. Each value is an installer upgrade code, so editing one
        /// breaks upgrades of installs made under the old code.
        /// </summary>
        public Dictionary<string, string> UpgradeCodes { get { return upgradeCodes; } }

        private readonly Dictionary<string, string> addInsUpgradeCodes = new Dictionary<string, string>() {
            { "ExcelAddIn", "{66483A57-01CF-466E-9CAD-F358CA693EA6}" },
            { "OutlookAddIn", "{B2455219-BEC3-4339-A315-980E5006341C}" },
            { "WordAddIn", "{5BD0E763-B652-4930-B103-75FAF095DE95}" }
        };
        public Dictionary<string, string> AddInsUpgradeCodes { get { return addInsUpgradeCodes; } }

        public static readonly string SkipAddInsInstallConfigKey = "cms.velopack.addins.skipinstall";

        public string VelopackAssetsFolder { get { return velopackAssetsFolder; } }
        public string VelopackPackagesFolder { get { return velopackPackagesFolder; } }

        public string AssetsURL { get; set; }
        public bool Enabled { get { return IsEnabled(); } }
        public string PackagesURL { get; set; }
        public string LocalAppData { get; set; }

        // Flag to determine if an ongoing download is in progress
        public bool DownloadInProgress { get; set; }

        // Singleton instance
        private static readonly Lazy<VelopackHelper> instance =
            new Lazy<VelopackHelper>(() => new VelopackHelper());

        /// <summary>
        /// Lazy creation means the constructor runs on first use, and that constructor calls the
        /// remote configuration session, so first access needs that session to be resolvable.
        /// </summary>
        public static VelopackHelper Instance => instance.Value;

        private VelopackHelper()
        {
            // Assets URL
            LocalAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\";

            // Setup the remote configuration session
            IRemoteConfiguration remoteConfigurationSession = SessionResolver.Resolve<IRemoteConfiguration>(ConfigurationMgmtSessionName.NAME);
            string domain = remoteConfigurationSession.GetConfigString("cms.velopack.endpoint", "");
            CMSLogger.Logger.InfoFormat("Velopack Endpoint: {0}", domain);
            // When no endpoint is configured, AssetsURL and PackagesURL stay null, and
            // CheckForClientInstallerVersionsSafely then fails inside its try and only logs the
            // error.
            if (!string.IsNullOrEmpty(domain)) 
            {
                // The filename changes based on the channel
                string channel = GetChannel();

                // Build the Release Filename
                releaseFile = releaseFile.Replace("channel", channel);

                // Remove trailing slash from domain
                domain = domain.TrimEnd('/');

                // Does the domain start with https:// if not prepend it
                string fullDomain;
                if (domain.StartsWith("https://"))
                    fullDomain = domain;
                else
                    fullDomain = "https://" + domain;

                // Both URLs end with "/" because file names are appended straight onto them.
                AssetsURL = fullDomain + "/" + assetsContainer + "/";
                PackagesURL = fullDomain + "/" + packagesContainer + "/";

                CMSLogger.Logger.InfoFormat("Assets URL: {0}", AssetsURL);
                CMSLogger.Logger.InfoFormat("Packages URL: {0}", PackagesURL);
            }

            // Set the defaults for the flag to determine if an ongoing download is in progress
            DownloadInProgress = false;
        }

        #region Methods for determining if Velopack enabled
        public static string GetChannel()
        {
            // Determine the Current Assembly Version
            var assembly = Assembly.GetExecutingAssembly();
            var semVer = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
            string? informationalVersion = semVer?.InformationalVersion ?? "Unknown";
            var fileVersionAttribute = assembly.GetCustomAttribute<AssemblyFileVersionAttribute>();
            string fileVersion = fileVersionAttribute?.Version ?? "0.0.0.0";

            // Write the numbers joined with a dot
            string majorMinorString = string.Join(".", fileVersion.Split('.').Take(2));

            // Determine if its a valid release build (match informationalVersion to the regex pattern)
            string pattern = "^.*ci-\\d{4,6}";
            // The pattern needs "ci-" followed by at least four digits anywhere after the start.
            // "Stable" is matched without regard to case.
            bool isRelease = informationalVersion.Equals("Stable", StringComparison.OrdinalIgnoreCase) || System.Text.RegularExpressions.Regex.IsMatch(informationalVersion, pattern);

            // Create the version string
            if (isRelease)
                return majorMinorString.ToLower() + "-alpha";
            else
                return "release";
        }

        /// <summary>
        /// Never throws, because every failure is logged. The release file must be downloaded
        /// first, because TryDownloadFileAsync reads the local copy.
        /// </summary>
        public async Task CheckForClientInstallerVersionsSafely()
        {
            try
            {
                // Ensure directories exist
                CreateDirectories();

                // Download the release.channel.json file
                Uri assetFileUrl = new Uri(AssetsURL + releaseFile);
                // DownloadFileAsync swallows its own errors, so when a download fails, the older
                // cached release file, if there is one, is read next.
                await DownloadFileAsync(assetFileUrl, Path.Combine(LocalAppData, velopackAssetsFolder, releaseFile));

                await TryDownloadFileAsync(PackagesURL);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Error checking client installer versions", ex);
            }
        }

        private void CreateDirectories()
        {
            string assetsFolder = Path.Combine(LocalAppData, velopackAssetsFolder);
            string packagesFolder = Path.Combine(LocalAppData, velopackPackagesFolder);
            CMSLogger.Logger.InfoFormat("Velopack: Asset Folder: {0}", assetsFolder);
            CMSLogger.Logger.InfoFormat("Velopack: Velopack Folder: {0}", packagesFolder);
            if (!Directory.Exists(assetsFolder))
                Directory.CreateDirectory(assetsFolder);

            if (!Directory.Exists(packagesFolder))
                Directory.CreateDirectory(packagesFolder);
        }

        #endregion
         
        public static bool IsEnabled()
        {
            bool enabled = CMSConfigurationSettings.GetConfigBoolean("cms.velopack.enabled", false);

            return enabled;
        }

        /// <summary>
        /// Errors are logged and not rethrown, so callers cannot tell whether the download
        /// succeeded. FileMode.Create truncates any existing file at the destination.
        /// </summary>
        private async Task DownloadFileAsync(Uri fileUrl, string destinationPath)
        {
            try
            {
                CMSLogger.Logger.InfoFormat("Velopack: Downloading from {0} into {1}", fileUrl, destinationPath);

                // Send an HTTP GET request to the download URL
                using (HttpResponseMessage response = await httpClient.GetAsync(fileUrl, HttpCompletionOption.ResponseHeadersRead))
                {
                    response.EnsureSuccessStatusCode();

                    // Ensure the directory path exists, or create it
                    Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));

                    // Open the HTTP response stream
                    using (Stream contentStream = await response.Content.ReadAsStreamAsync())
                    // Open a file stream to save the file to the specified path
                    using (Stream fileStream = new FileStream(destinationPath, FileMode.Create, FileAccess.Write, FileShare.None, 8192, true))
                    {
                        // The stream is copied as it arrives, so a failure partway through removes
                        // the partial file at destinationPath.
                        try
                        {
                            await contentStream.CopyToAsync(fileStream);
                        }
                        catch
                        {
                            fileStream.Dispose();
                            File.Delete(destinationPath);
                            throw;
                        }
                    }
                }
            }
            catch (TaskCanceledException ex)
            {
                CMSLogger.Logger.Error("Velopack: Download canceled.", ex);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Velopack: Error downloading file.", ex);
            }
        }

        // THis will check the Velopack releases file, cycles the release installers in the file and checkiung if we have them local
        // If we don't it will download them. Good for offline mode caching.
        public async Task<bool> TryDownloadFileAsync(string packagesUrl)
        {
            try
            {
                // Set the flag to determine if an ongoing download is in progress
                DownloadInProgress = true;

                // Read the release.channel.json file
                string json = File.ReadAllText(Path.Combine(LocalAppData, velopackAssetsFolder, releaseFile));
                JObject data = JObject.Parse(json);

                // These files are to be downloaded
                var filesToDownload = new HashSet<string>();

                // Get the channel/branch settings
                string channel = GetChannel();

                // Throws if the JSON has no "Assets" array, which is caught below and gives false.
                foreach (var asset in data["Assets"])
                {
                    var fileName = asset["FileName"].ToString();
                    var version = asset["Version"].ToString();

                    // If we don't already have it from a different installer
                    filesToDownload.Add(fileName);

                    // Also download the "full fat" installer as it's more flexible
                    string additionalFile = "IxmeVex-" + channel + "-Setup-" + version + ".exe";
                    // The HashSet removes duplicates, so assets that share a version add the full
                    // setup file only once.
                    filesToDownload.Add(additionalFile);
                }

                // The trailing separator stops a sibling folder whose name starts the same way
                // from passing the StartsWith check below.
                string packagesRoot = Path.GetFullPath(Path.Combine(LocalAppData, velopackPackagesFolder));
                if (!packagesRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    packagesRoot += Path.DirectorySeparatorChar;

                foreach (var fileName in filesToDownload)
                {
                    try
                    {
                        // Set the file paths
                        string localFilePath = Path.GetFullPath(Path.Combine(LocalAppData, velopackPackagesFolder, fileName));
                        // File names come from the remote feed. Names like "..\x" that resolve
                        // outside the packages folder are skipped.
                        if (!localFilePath.StartsWith(packagesRoot, StringComparison.OrdinalIgnoreCase))
                        {
                            CMSLogger.Logger.WarnFormat("Velopack: Skipping {0} as it resolves outside the packages folder.", fileName);
                            continue;
                        }
                        string tempFilePath = localFilePath + ".tmp";
                        string fileUrl = packagesUrl + fileName;

                        // Check if the file already exists
                        if (File.Exists(localFilePath))
                        {
                            CMSLogger.Logger.InfoFormat("Velopack: {0} already exists locally.", fileName);
                            continue;
                        }
                        else if (File.Exists(tempFilePath))
                        {
                            // File is currently being downloaded
                            CMSLogger.Logger.InfoFormat("Velopack: {0} already exists locally.", fileName);
                            continue;
                        }
                        else
                        {
                            // Download file
                            await DownloadFileAsync(new Uri(fileUrl), tempFilePath);
                            // Because DownloadFileAsync swallows errors, the move can meet a
                            // missing .tmp file. A missing file makes this throw, and
                            // the outer catch logs it.
                            File.Move(tempFilePath, localFilePath);
                        }
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.ErrorFormat("Velopack: Error downloading file {0}: {1}", fileName, ex.Message);
                    }
                }

                CMSLogger.Logger.Info("Velopack: Download complete.");
                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.ErrorFormat("Velopack: Error checking for new versions: {0}", ex.Message);
                return false;
            }
            finally
            {
                // Cleared even on failure, so the flag never stays set after an exception.
                DownloadInProgress = false;
            }
        }
    }
}
