/*
 * Checks a license-bound update service for newer versions of an application and, when told to,
 * downloads and runs the installer package. CheckForUpdates looks up the license, then sends the
 * key and the locally stored manifest to the service, which answers with an UpdateInstruction.
 * ProcessUpdate acts on that instruction: it either just records the new manifest, or it downloads
 * an image, runs it through MsiProcessor and exits the process. The Async variants run the same
 * work on a new thread and report results through a callback or the "StatusUpdate" event topic.
 * All downloaded files stay under a per-user local application data folder.
 */
using System;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using System.Net;
using SelbeRa.ApplicationUpdater.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using System.Threading;
using LANBEREX.Infrastructure.Interface.Services;

namespace SelbeRa.ApplicationUpdater.Client
{
    /// <summary>
    /// Provides core business logic for EvlaLin application updater client.
    /// </summary>
    public class ApplicationUpdaterClient : IApplicationUpdaterClient, IServiceLifeCycle
    {
        private bool isUpdateInProgress;

        /// <summary>
        /// Per-user root for downloaded installers; it is also handed to MsiProcessor.Init as its
        /// working location.
        /// </summary>
        private readonly string LocalAppDataPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EvlaLinUpdater");

        /// <summary>
        /// Gets or sets the work item context.
        /// </summary>
        /// <value>The work item.</value>
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        #region IServiceLifeCycle Members

        void IServiceLifeCycle.Initialize()
        {
        }

        void IServiceLifeCycle.Start()
        {
        }

        void IServiceLifeCycle.Stop()
        {
        }

        void IServiceLifeCycle.Uninitialize()
        {
        }
        #endregion

        /// <summary>
        /// Gets or sets the ClikOne application updater Web service.
        /// </summary>
        /// <value>The application updater service.</value>
        [ServiceDependency]
        public IApplicationUpdaterService ApplicationUpdaterService { get; set; }

        /// <summary>
        /// Gets or sets the license registry service.
        /// </summary>
        /// <value>The license registry service.</value>
        [ServiceDependency]
        public ILicenseRegistryService LicenseRegistryService { get; set; }

        /// <summary>
        /// Checks for updates.
        /// </summary>
        /// <param name="applicationId">The application id.</param>
        /// <returns></returns>
        public UpdateInstruction CheckForUpdates(string applicationId)
        {
            // The manifest ManifestStore returns for the application is sent to the service so the
            // service can compare it with the latest package.
            PackageManifest installedPackage = ManifestStore.GetCurrentManifest(applicationId);

            ApplicationLicense license = null;
            // A null license array or no license whose ApplicationID matches yields NoAction
            // without contacting the service; with duplicate IDs the first match is used.
            ApplicationLicense[] licenses = LicenseRegistryService.GetLicenses();
            if (licenses != null)
            {
                license = licenses.FirstOrDefault(
                    lic => lic.ApplicationID == applicationId);
            }

            if (license == null)
                return new UpdateInstruction() { Action = UpdateActions.NoAction };

            return ApplicationUpdaterService.GetUpdateManifest(
                license.LicenseKey, license.ApplicationID, installedPackage);
        }

        /// <summary>
        /// Begins the check for updates.
        /// </summary>
        /// <param name="applicationId">The application id.</param>
        /// <param name="callback">The callback.</param>
        public void CheckForUpdatesAsync(
            string applicationId, UpdateProgressEventHandler callback)
        {
            // The callback is checked on the calling thread so the error reaches the caller rather
            // than being lost on the worker thread.
            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }

            PackageManifest installedPackage = ManifestStore.GetCurrentManifest(applicationId);

            // The check runs on a new dedicated thread, and the callback is invoked on that
            // thread, not the caller's. If the callback throws after a successful check, the catch
            // invokes it a second time with that exception.
            Thread thread = new Thread(delegate()
            {
                try
                {
                    UpdateInstruction instruction = CheckForUpdates(applicationId);
                    callback(this, new UpdateProgressEventArgs(instruction));
                }
                catch (Exception ex)
                {
                    // Exceptions from the callback in the error path are swallowed so they cannot
                    // escape the worker thread.
                    try
                    {
                        callback(this, new UpdateProgressEventArgs(ex));
                    }
                    catch { }
                }
            });
            thread.Start();
        }
        

        /// <summary>
        /// Processes the update instruction asynchronously.
        /// </summary>
        /// <param name="instruction">The update instruction.</param>
        public void ProcessUpdateAsync(UpdateInstruction instruction)
        {
            // ProcessUpdate wraps its failures in ApplicationUpdaterException, so they end up here
            // as a status message instead of escaping the worker thread.
            Thread thread = new Thread(delegate()
                                           {
                                               try
                                               {
                                                   ProcessUpdate(instruction);
                                               }
                                               catch (ApplicationUpdaterException ex)
                                               {
                                                   ShowInfoMessage(ex.Message);
                                               }
                                           });
            thread.Start();
        }

        /// <summary>
        /// Processes the update instruction.
        /// </summary>
        /// <param name="instruction">The update instruction.</param>
        public void ProcessUpdate(UpdateInstruction instruction)
        {
            try
            {
                // A null instruction or one without a latest package does nothing.
                if (instruction == null || instruction.LatestPackage == null)
                    return;

                // For any action other than DownloadAndInstall the latest manifest is stored right
                // away, with no download.
                if (instruction.Action != UpdateActions.DownloadAndInstall)
                    ManifestStore.SaveManifest(
                        instruction.LatestPackage.Application.ApplicationCode, instruction.LatestPackage);

                // On the install path the manifest is saved only after Execute returns, so a
                // failed install leaves the old manifest in place. Environment.Exit(0) then ends
                // the whole process, so this call never returns to its caller.
                if (instruction.Action == UpdateActions.DownloadAndInstall)
                {
                    //
                    // Download image
                    //
                    string imagePath = DownloadImage(instruction);

                    //
                    // Process
                    //
                    MsiProcessor processor = new MsiProcessor();
                    processor.Init(instruction, LocalAppDataPath, WindowsInstaller.MsiUILevel.msiUILevelBasic);
                    processor.Execute();
                    ManifestStore.SaveManifest(
                        instruction.LatestPackage.Application.ApplicationCode, instruction.LatestPackage);
                    Environment.Exit(0);
                }
            }
            catch (Exception e)
            {
                // The original exception is kept as the inner exception, and the message names the
                // package and version being installed.
                throw new ApplicationUpdaterException(
                    string.Format("Failed to download and install update {0} {1} ({2}).",
                        instruction.LatestPackage.Application.ApplicationName,
                        instruction.LatestPackage.Version,
                        e.Message), e);
            }
        }

        private string DownloadImage(UpdateInstruction instruction)
        {
            // Installers go to root\ApplicationCode\Version; for example, code "ABC" and version
            // "2.1" give ...\EvlaLinUpdater\ABC\2.1.
            string folder = Path.Combine(LocalAppDataPath,
                string.Format(@"{0}\{1}",
                instruction.LatestPackage.Application.ApplicationCode,
                instruction.LatestPackage.Version));
            // Code and version come from the instruction, so a value such as "..\.." could point
            // above the root; any resolved path outside it is rejected.
            if (!IsInsideFolder(LocalAppDataPath, folder))
            {
                throw new InvalidDataException("The update package location is outside the installer folder.");
            }
            // The Readme is written in the root, not in the version folder. Access denial is
            // rethrown; other errors here are ignored.
            if (!Directory.Exists(folder))
            {
                try
                {
                    Directory.CreateDirectory(folder);
                    using (StreamWriter writer = File.CreateText(Path.Combine(LocalAppDataPath, "Readme.txt")))
                    {
                        writer.WriteLine("This folder is used by EvlaLin application to store application update installers.");
                    }
                }
                catch (UnauthorizedAccessException)
                { throw; }
                catch { }
            }
            
            string imagePath = Path.Combine(folder, 
                instruction.LatestPackage.FileName);
            // The file name also comes from the instruction and gets the same containment check
            // against the version folder.
            if (!IsInsideFolder(folder, imagePath))
            {
                throw new InvalidDataException("The update package file name is outside the installer folder.");
            }

            //
            // If the image file already exists?
            //
            byte[] imageBytes = null;
            // When an earlier download exists, its MD5 hash is passed to the service with the
            // request key; otherwise null is passed.
            if (File.Exists(imagePath))
            {
                using (Stream stream = File.OpenRead(imagePath))
                {
                    imageBytes = MD5.Create().ComputeHash(stream);
                }
            }

            // A null Location means the file is streamed from the web service. For http, https or
            // file locations it is fetched directly, and for any other scheme nothing is
            // downloaded but the path is still returned.
            if (instruction.Location == null)   //Use Web service download
            {
                using (Stream reader = ApplicationUpdaterService.DownloadImage(
                    instruction.RequestKey, imageBytes))
                {
                    // FileMode.Create truncates any existing file at this path before the new
                    // bytes are written.
                    using (FileStream writer = new FileStream(imagePath, FileMode.Create))
                    {
                        long total = 0, current = 0;
                        byte[] buffer = new byte[10000];
                        int readCount;
                        while ((readCount = reader.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            writer.Write(buffer, 0, readCount);
                            
                            // With total at zero, progress is shown as kilobytes received so far;
                            // for example, 20480 bytes read gives "Downloading... 20KB".
                            if (total == 0)
                                ShowInfoMessage(string.Format("Downloading... {0}KB", (current += readCount) / 1024));
                            else
                                ShowInfoMessage(string.Format("Downloading... {0:p0}", (current += readCount) / total));
                        }
                    }
                }
            }
            else if (new string[] { Uri.UriSchemeHttp, Uri.UriSchemeHttps, Uri.UriSchemeFile }.Contains(instruction.Location.Scheme))
            {
                //Build the Uri path for file download
                Uri fileUri = new Uri(
                    new Uri(
                        instruction.Location.ToString().TrimEnd(new char[] { '/' }) + "/"), 
                        string.Format("{0}/{1}/{2}",
                            instruction.LatestPackage.Application.ApplicationCode,
                            instruction.LatestPackage.Version,
                            instruction.LatestPackage.FileName));

                using (Stream reader = WebRequest.Create(fileUri).GetResponse().GetResponseStream())
                {
                    using (FileStream writer = new FileStream(imagePath, FileMode.Create))
                    {
                        long total = 0, current = 0;
                        byte[] buffer = new byte[10000];
                        int readCount;
                        while ((readCount = reader.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            writer.Write(buffer, 0, readCount);
                            
                            // Here kilobytes are counted as 1000 bytes, so 20000 bytes read shows
                            // "20KB".
                            if (total == 0)
                                ShowInfoMessage(string.Format("Downloading... {0}KB", (current += readCount) / 1000));
                            else
                                ShowInfoMessage(string.Format("Downloading... {0:p0}", (current += readCount) / total));
                        }
                    }
                }
            }

            return imagePath;
        }

        /// <summary>
        /// GetFullPath resolves ".." segments before comparing. The base gets one trailing
        /// separator so a sibling such as "...\EvlaLinUpdater2" does not match
        /// "...\EvlaLinUpdater". The comparison ignores case.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            string basePath = Path.GetFullPath(baseFolder).TrimEnd(
                Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Publishes the text globally on the "StatusUpdate" topic. Any failure, including a
        /// missing WorkItem or topic, is swallowed so status reporting cannot interrupt a download
        /// or install.
        /// </summary>
        private void ShowInfoMessage(string infoMessage)
        {
            try
            {
                this.WorkItem.EventTopics["StatusUpdate"].Fire(
                    this, new StatusEventArgs(infoMessage, null, StatusMessageType.Information),
                    null, PublicationScope.Global);
            }
            catch { }
        }
    }
}
