using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelbeRa.ApplicationUpdater.Interface;

namespace SelbeRa.ApplicationUpdater.Client.Views
{
    /// <summary>
    /// Tells the user what the update check found: the package that can be installed (OK installs
    /// it, the application then closes for the installer) or that the application is up to date.
    /// </summary>
    public class ApplicationUpdateForm : XtraForm
    {
        public ApplicationUpdateForm(UpdateInstruction instruction)
        {
            Text = "Check For Update";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(420, 120);
            bool install = instruction != null && instruction.Action == UpdateActions.DownloadAndInstall && instruction.LatestPackage != null;
            var message = new LabelControl
            {
                Dock = DockStyle.Fill,
                Text = install
                    ? string.Format("{0} {1} is available. Install it now? The application closes while it is installed.",
                        instruction.LatestPackage.Application.ApplicationName, instruction.LatestPackage.Version)
                    : "The application is up to date."
            };
            var buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 30 };
            var cancelButton = new SimpleButton { Text = install ? "Later" : "Close", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            buttons.Controls.Add(cancelButton);
            if (install)
            {
                var okButton = new SimpleButton { Text = "Install", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
                buttons.Controls.Add(okButton);
                AcceptButton = okButton;
            }
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { message, buttons });
        }
    }
}
