/*
 * Serves Velopack's update feed and package files from the local application-data folder, first
 * asking a file transfer client to bring each file over from a server path. GetReleaseFeed fetches
 * the channel's release index, reads it if present and keeps only assets at or below MaxVersion.
 * With no index, it scans the same folder's .nupkg files under the same cap. DownloadReleaseEntry
 * fetches a package the same way and copies it to the path Velopack supplies. Local paths use only
 * the Name of the two directories, and server paths use the raw constructor strings.
 */
using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;
using CMS.Business.Util;
using CMS.Ui.Util;
using Velopack.Logging;
using NuGet.Versioning;
using V=Velopack;
using Velopack.NuGet;
using Velopack.Sources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CMS.EvlaLin.UI.Velopack
{
    public class AppServiceSource : SimpleFileSource
    {
        /// <summary>
        /// Created once in the constructor and shared by both overrides for every server-to-local
        /// transfer.
        /// </summary>
        private FileTransferClient ftClient;

        /// <summary>
        /// Only the Name of this and of PackagesDirectory is read, joined under the local
        /// application-data folder; their full paths are not used.
        /// </summary>
        public virtual DirectoryInfo ReleaseIndexDirectory { get; set; }

        public virtual DirectoryInfo PackagesDirectory { get; set; }
        public Version MaxVersion { get; set; }

        /// <summary>
        /// These two hold the raw constructor strings, joined under serverPath to form the
        /// server-side paths.
        /// </summary>
        private string velopackAssetFolderName = ""; 
        private string velopackPackagesFolderName = "";
        private string serverPath = "";

        /// <summary>
        /// serverPath is read once from the site session here, so a later change to that path is
        /// not picked up by this instance.
        /// </summary>
        public AppServiceSource(string packagesDirectory, string releaseIndexDirectory, Version maxVersion)
            : base(new DirectoryInfo(packagesDirectory))
        {
            ReleaseIndexDirectory = new DirectoryInfo(releaseIndexDirectory);
            PackagesDirectory = new DirectoryInfo(packagesDirectory);
            velopackAssetFolderName = releaseIndexDirectory;
            velopackPackagesFolderName = packagesDirectory;
            MaxVersion = maxVersion;
            serverPath = DocumentMgmtSessionSingleton.SiteSession.ServerLocalAppDataPath();
            ftClient = new FileTransferClient();
        }

        /// <summary>
        /// Runs synchronously and returns an already-completed task; progress is reported once, at
        /// 100, after the copy overwrites any file at localFile.
        /// </summary>
        public override System.Threading.Tasks.Task DownloadReleaseEntry(
            IVelopackLogger logger,
            V.VelopackAsset releaseEntry,
            string localFile,
            Action<int> progress,
            CancellationToken cancelToken = default)
        {
            string fileinPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), PackagesDirectory.Name, releaseEntry.FileName);
            string fileoutPath = Path.Combine( serverPath, velopackPackagesFolderName, releaseEntry.FileName);

            // When both paths are equal, no transfer is requested and the local copy is used as
            // is.
            if (fileinPath != fileoutPath)
            {
                ftClient.Download(fileinPath, fileoutPath, null);
            }

            // Existence is checked after the transfer call, so this exception means the file is
            // missing locally whatever the transfer did.
            if (!File.Exists(fileinPath))
            {
                throw new Exception("The file '" + fileinPath + "' does not exist. The packages directory is invalid.");
            }
            File.Copy(fileinPath, localFile, true);
            progress?.Invoke(100);
            return System.Threading.Tasks.Task.CompletedTask;
        }

        /// <summary>
        /// The index-file and missing-directory cases return completed tasks; only the .nupkg scan
        /// runs on the thread pool.
        /// </summary>
        public override Task<V.VelopackAssetFeed> GetReleaseFeed(
            IVelopackLogger logger,
            string appId,
            string channel,
            Guid? stagingId = default,
            V.VelopackAsset latestLocalRelease = null)
        {
            var localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string releaseIndexPackage = CoreUtil.GetVeloReleaseIndexName(channel);
            string fileinPath = Path.Combine(localAppData, ReleaseIndexDirectory.Name, releaseIndexPackage);
            string fileoutPath = Path.Combine(serverPath, velopackAssetFolderName, releaseIndexPackage);
            
            if (fileinPath != fileoutPath)
            {
                ftClient.Download(fileinPath, fileoutPath, null);
            }
            
            
            // A missing local directory yields a default-constructed feed and an error log entry
            // rather than an exception.
            var releaseIndexDir = Path.Combine(localAppData, ReleaseIndexDirectory.Name);
            var releaseIndexDirInfo = new DirectoryInfo(releaseIndexDir);
            if (!releaseIndexDirInfo.Exists)
            {
                CMSLogger.Logger.ErrorFormat("The local update directory {0} does not exist.", releaseIndexDirInfo.FullName);
                return System.Threading.Tasks.Task.FromResult(new V.VelopackAssetFeed());
            } 

            var feedFile = Path.Combine(releaseIndexDir, VelopackUtil.GetVeloReleaseIndexName(channel));
            if (File.Exists(feedFile))
            {
                CMSLogger.Logger.DebugFormat("Found local file feed at {0}.", feedFile);
                // Versions are cut to Major.Minor.Patch before comparing, so any prerelease label
                // is ignored: with MaxVersion 2.3.1, asset 2.3.1-beta becomes 2.3.1 and is kept,
                // while 2.4.0 is dropped. Assets with a null Version are removed, and a null
                // MaxVersion excludes every asset.
                var feed = V.VelopackAssetFeed.FromJson(File.ReadAllText(feedFile));
                // filter assets to only include versions up to the client/app version
                feed.Assets = feed.Assets.Where(a => 
                            a.Version != null 
                            && new System.Version(a.Version.Major, a.Version.Minor, a.Version.Patch) <= MaxVersion).ToArray();
                return System.Threading.Tasks.Task.FromResult(feed);
            }

            // The fallback scan reads the local app-data copy of the release index directory, and
            // applies the MaxVersion cap.
            CMSLogger.Logger.WarnFormat("No local feed found at {0}, will search for *.nupkg in directory {1}.", feedFile, releaseIndexDir);
            return System.Threading.Tasks.Task.Run(() =>
            {
                var assets = new List<V.VelopackAsset>();
                // Each file is read on its own: one that fails to open is logged with its message
                // and skipped, and the scan goes on. Packages above the cap are skipped with no
                // log entry.
                foreach (var file in Directory.EnumerateFiles(releaseIndexDir, "*.nupkg"))
                {
                    try
                    {
                        var package = new ZipPackage(file);
                        var asset = V.VelopackAsset.FromZipPackageNoChecksum(package);
                        if (asset?.Version != null
                            && new System.Version(asset.Version.Major, asset.Version.Minor, asset.Version.Patch) <= MaxVersion)
                        {
                            // A null channel argument or a package without a channel is accepted;
                            // otherwise the names must match exactly, so "Beta" and "beta" differ.
                            if (channel == null || package?.Channel == null || package?.Channel == channel)
                            {
                                CMSLogger.Logger.DebugFormat("Read package {0} with version {1} in channel {2}.", file, asset.Version, package?.Channel);
                                assets.Add(asset);
                            }
                            else
                            {
                                CMSLogger.Logger.WarnFormat("Skipping local package {0} because it is not in the {1} channel.", file, channel);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        CMSLogger.Logger.WarnFormat("Error while reading local package {0}. {1}", file, ex.Message);
                    }
                }

                return new V.VelopackAssetFeed() { Assets = assets.ToArray() };
            });
        }
    }
}
