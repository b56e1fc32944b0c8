/*
 * Upgrades the updater's own assemblies from staged files: each file matching *.pu.upgrade in the
 * executing assembly's folder is paired with the file of the same name, minus that suffix, in the
 * parent folder. UpgradeRequired only reports whether any pair differs in assembly version, while
 * Upgrade walks every pair, copying the staged file over its target with timed retries, deleting
 * staged files that match, and scheduling a replace-on-restart through MoveFileEx when copying
 * fails. One shared instance holds the logger and a closing flag that callers can set to cut
 * retries short. Both public entry points log errors instead of throwing them.
 */
using log4net;
using log4net.Config;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.ComponentModel;

namespace CMS.Product.Updater.Upgrade
{
    /// <summary>
    /// Reachable only through Instance, since the constructor is private.
    /// </summary>
    public class ProductUpdaterUpgrader
    {

        #region "DLLImports"

        /// <summary>
        /// Win32 flag values for MoveFileEx, combined with a bitwise OR.
        /// </summary>
        internal enum MoveFileFlags
        {
            MOVEFILE_REPLACE_EXISTING = 0x00000001,
            MOVEFILE_COPY_ALLOWED = 0x00000002,
            MOVEFILE_DELAY_UNTIL_REBOOT = 0x00000004,
            MOVEFILE_WRITE_THROUGH = 0x00000008
        }

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error report why a failed call failed.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool MoveFileEx(string lpExistingFileName, string lpNewFileName, MoveFileFlags dwFlags);

        #endregion

        public static ProductUpdaterUpgrader Instance
        {
            get
            {
                // The static initializer already builds the instance, so this branch normally
                // finds it set.
                if (instance == null)
                {
                    instance = new ProductUpdaterUpgrader();
                }
                return instance;
            }
        }
        public bool UpgradeRequired()
        {
            try
            {
                string assemblyPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";
                string parentDirectory = assemblyPath + @"..\";
                parentDirectory = new DirectoryInfo(parentDirectory).FullName;
                // Only files directly in the assembly folder are searched, not subfolders.
                string[] files = Directory.GetFiles(assemblyPath, PRODUCT_UPDATER_UPGRADE_EXT);
                foreach (string xFile in files)
                {
                    // Substring(1) drops the leading asterisk, so "Updater.dll.pu.upgrade" becomes
                    // "Updater.dll" and then "<parent>\Updater.dll".
                    string yFile = Path.GetFileName(xFile).Replace(PRODUCT_UPDATER_UPGRADE_EXT.Substring(1), "");
                    yFile = Path.Combine(parentDirectory, yFile);
                    if (AssemblyRequiresUpdate(xFile, yFile))
                    {
                        _logger.Info("Product updater upgrade required.");
                        // The first differing pair is enough; the remaining files are not checked.
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while scanning is logged and reported as no upgrade required.
                _logger.Error(ex);
            }

            _logger.Info("Product updater upgrade not required.");
            return false;
        }

        public void Upgrade()
        {
            UpgradeProductUpdater();
        }

        private const int MILLISECONDS_PER_SECOND = 1000;
        private const int MAX_ATTEMPTS_TO_COPY_FILE = 5;
        private const int SEC_INTERVAL_BETWEEN_COPY_ATTEMPTS = 30;
        private const string PRODUCT_UPDATER_UPGRADE_EXT = "*.pu.upgrade";

        private bool _closing = false;
        private log4net.ILog _logger = null;

        /// <summary>
        /// Created when the type is initialised, so the logger is configured once, before first
        /// use.
        /// </summary>
        private static ProductUpdaterUpgrader instance = new ProductUpdaterUpgrader();

        private ProductUpdaterUpgrader()
        {        
            ConfigureLogger();
        }

        private void ConfigureLogger()
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("ZenleRex.ProductUpgraderLog.xml"))
            {
                log4net.Config.XmlConfigurator.Configure(stream);
                _logger = log4net.LogManager.GetLogger("ProductUpdaterUpgrader");
            }
        }

        private bool AssemblyRequiresUpdate(string xFile, string yFile)
        {
            if (!File.Exists(xFile))
            {
                return false;
            }

            // Loading from bytes leaves the staged file itself unlocked for the later copy and
            // delete.
            var xAssembly = Assembly.Load(File.ReadAllBytes(xFile));
            if (xAssembly == null)
            {
                return false;
            }

            // A missing target means the staged file must be installed.
            if (!File.Exists(yFile))
            {
                return true;
            }

            var yAssembly = Assembly.Load(File.ReadAllBytes(yFile));
            if (yAssembly == null)
            {
                return true;
            }

            if (yAssembly == null || xAssembly == null)
            {
                throw new Exception("Unable to load assembly files");
            }

            Version yVersion = yAssembly.GetName().Version;
            Version xVersion = xAssembly.GetName().Version;
            return yVersion.CompareTo(xVersion) != 0;
        }

        private void ReplaceAssembley(string sourceFile, string destFile)
        {
            bool upgradedAssembly = false;

            try
            {
                if (AssemblyRequiresUpdate(sourceFile, destFile))
                {
                    _logger.Info($"Attempting to update '{destFile}' with '{sourceFile}'.");
                    // With 30 seconds and 5 attempts, the copy is tried up to six times over about
                    // two and a half minutes.
                    upgradedAssembly = MoveFile(sourceFile, destFile, SEC_INTERVAL_BETWEEN_COPY_ATTEMPTS, MAX_ATTEMPTS_TO_COPY_FILE);
                    if (!upgradedAssembly)
                    {
                        // Reached when every copy attempt failed or closing was requested; its
                        // exception lands in the catch below.
                        CopyOnWindowsRestart(sourceFile, destFile);
                    }
                }
                else
                {
                    // The staged file already matches the target, so it is removed and not picked
                    // up again.
                    File.Delete(sourceFile);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Failed to update '{destFile}'.", ex);
            }
        }

        private void CopyOnWindowsRestart(string sourceFile, string destFile)
        {
            _logger.Info($"Creating registry key to copy file. Replace '{destFile}' with '{sourceFile}'.");
            // Registers a rename that Windows performs at the next restart, overwriting the
            // existing target.
            bool success = MoveFileEx(sourceFile, destFile, MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT | MoveFileFlags.MOVEFILE_REPLACE_EXISTING);
            if (success)
            {
                _logger.Info($"Successfully created registry key to copy file. Replace '{destFile}' with '{sourceFile}'.");
            }
            else
            { 
                _logger.Error("Unable to add 'copy-on-reboot' request to registry. Try running 'TalneVia.exe' as administrator.");
                // The Win32 error code explains the failure, often missing rights to the
                // pending-rename registry entry.
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
        }

        protected void UpgradeProductUpdater()
        {
            try
            {
                _logger.Info("Checking to see if upgrade is available for product updater");
                string assemblyPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";
                string parentDirectory = assemblyPath + @"..\";
                parentDirectory = new DirectoryInfo(parentDirectory).FullName;
                string[] files = Directory.GetFiles(assemblyPath, PRODUCT_UPDATER_UPGRADE_EXT);
                // With no staged files, nothing is logged as failed and the method returns early.
                if (files.Length == 0)
                {
                    _logger.Info("There is no upgrade available for product updater");
                    return;
                }
                
                foreach (string xFile in files)
                {
                    // A file can vanish between listing and processing, so each one is checked
                    // again here.
                    if (File.Exists(xFile))
                    {
                        string yFile = Path.GetFileName(xFile).Replace(PRODUCT_UPDATER_UPGRADE_EXT.Substring(1), "");
                        yFile = Path.Combine(parentDirectory, yFile);
                        ReplaceAssembley(xFile, yFile);
                    }
                    else
                    {
                        _logger.Info($"Failed to copy file '{xFile}' as it does not exist");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Failed to upgrade product updater", ex);
            }
        }

        /// <summary>
        /// Copies, then deletes the source, retrying only on IOException; result becomes true once
        /// the copy succeeds, even if the delete later fails. Example with attempts = 5: failures
        /// decrement 5 to 0 with a sleep each time, and a sixth failure breaks out of the loop with
        /// the current result.
        /// </summary>
        private bool MoveFile(string sourceFile, string destFile, int intervalInSeconds, int attempts)
        {
            var result = false;
            while (true)
            {
                // Checked before each attempt but not during a sleep, so a close request takes
                // effect at the next attempt.
                if (_closing)
                {
                    return false;
                }

                try
                {
                    File.Copy(sourceFile, destFile, true);
                    _logger.Warn($"Copied '{sourceFile}' to '{destFile}'.");
                    result = true;

                    File.Delete(sourceFile);
                    _logger.Warn($"Deleted '{sourceFile}'.");
                }
                catch (IOException ex)
                {
                    _logger.Warn($"Unable to move '{sourceFile}' to '{destFile}'.", ex);
                    if (attempts-- > 0)
                    {
                        System.Threading.Thread.Sleep(intervalInSeconds * MILLISECONDS_PER_SECOND);
                        continue;
                    }
                }
                catch (Exception ex)
                {
                    // Non-IO errors such as denied access are not retried.
                    _logger.Error($"Failed to move '{sourceFile}' to '{destFile}'.", ex);
                    return false;
                }
                break;
            }
            return result;
        }

        /// <summary>
        /// Write-only; setting true makes MoveFile return false at its next attempt, which sends
        /// the file to the restart path.
        /// </summary>
        public bool Closing
        {
            set { _closing = value; }
        }
    }

}
