using System;
using System.Diagnostics;
using System.IO;
using SelbeRa.ApplicationUpdater.Interface;

namespace WindowsInstaller
{
    /// <summary>How much of its user interface Windows Installer shows (the type library's MsiUILevel).</summary>
    public enum MsiUILevel
    {
        msiUILevelNoChange = 0,
        msiUILevelDefault = 1,
        msiUILevelNone = 2,
        msiUILevelBasic = 3,
        msiUILevelReduced = 4,
        msiUILevelFull = 5
    }
}

namespace SelbeRa.ApplicationUpdater.Client
{
    /// <summary>
    /// Installs a downloaded package: Windows Installer (msiexec) runs the package's installer
    /// image from the updater's folder with the chosen user interface, and the update waits for it.
    /// </summary>
    public class MsiProcessor
    {
        private string imagePath;
        private WindowsInstaller.MsiUILevel uiLevel;

        /// <summary>The installer image of the instruction's package, in the folder the updater downloaded it to.</summary>
        public string ImagePath
        {
            get { return imagePath; }
        }

        public void Init(UpdateInstruction instruction, string updaterFolder, WindowsInstaller.MsiUILevel uiLevel)
        {
            PackageManifest package = instruction.LatestPackage;
            imagePath = Path.Combine(updaterFolder, package.Application.ApplicationCode, package.Version, package.FileName);
            this.uiLevel = uiLevel;
        }

        /// <summary>The msiexec arguments that install the image with the user interface level.</summary>
        public string Arguments
        {
            get
            {
                string ui = uiLevel == WindowsInstaller.MsiUILevel.msiUILevelNone ? "/qn"
                    : uiLevel == WindowsInstaller.MsiUILevel.msiUILevelBasic ? "/qb"
                    : uiLevel == WindowsInstaller.MsiUILevel.msiUILevelReduced ? "/qr" : "/qf";
                return string.Format("/i \"{0}\" {1}", imagePath, ui);
            }
        }

        public void Execute()
        {
            if (!File.Exists(imagePath))
            {
                throw new FileNotFoundException("The installer image was not downloaded.", imagePath);
            }
            using (Process process = Process.Start(new ProcessStartInfo("msiexec", Arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(string.Format("Windows Installer ended with code {0}.", process.ExitCode));
                }
            }
        }
    }
}
