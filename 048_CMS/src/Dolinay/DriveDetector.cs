// Stand-in for the Dolinay drive detector (outside code; only its delegate shipped beside this file).
// The original listens for the Windows device-change message; this one polls the drive list on the
// UI thread and raises DeviceArrived for each drive that appears.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Dolinay
{
    /// <summary>
    /// Arguments of a drive event: Drive is the root name of the drive, as DriveInfo.Name gives it (e.g. "E:\").
    /// </summary>
    public class DriveDetectorEventArgs : EventArgs
    {
        public string Drive;
    }

    /// <summary>
    /// Raises DeviceArrived when a drive is added to the system.
    /// </summary>
    public class DriveDetector : IDisposable
    {
        public event DriveDetectorEventHandler DeviceArrived;

        private readonly Timer timer = new Timer { Interval = 1000 };
        private HashSet<string> known = Drives();

        public DriveDetector()
        {
            timer.Tick += delegate
            {
                var now = Drives();
                foreach (var drive in now)
                {
                    if (!known.Contains(drive) && DeviceArrived != null)
                    {
                        DeviceArrived(this, new DriveDetectorEventArgs { Drive = drive });
                    }
                }
                known = now;
            };
            timer.Start();
        }

        private static HashSet<string> Drives()
        {
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var drive in DriveInfo.GetDrives())
            {
                if (drive.IsReady) names.Add(drive.Name);
            }
            return names;
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
