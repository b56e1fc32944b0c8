/*
 * Ribbon user control holding the System Administration page and its two buttons; the module
 * controller reads these internal fields and wires them to commands.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace SelbeRa.Management.Client {
    /// <summary>
    /// System administration ribbon contribution.
    /// </summary>
    public partial class RibbonContributions : XtraUserControl {
        public RibbonContributions() {
            InitializeComponent();
        }

        private void operationsBarButtonItem_ItemClick(object sender, ItemClickEventArgs e) {

        }

        [DllImport("psapi", EntryPoint = "EmptyWorkingSet")]
        private static extern int EmptyWorkingSet(IntPtr handle);

        /// <summary>
        /// Forces a full collection, waits for finalizers, collects again, shows the resulting
        /// managed memory total, then asks Windows through psapi to trim the process working set.
        /// </summary>
        private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e) {
            GC.Collect(GC.MaxGeneration);
            GC.WaitForPendingFinalizers();
            GC.Collect();
            MessageBox.Show("Total Mem " + GC.GetTotalMemory(true));

            EmptyWorkingSet(Process.GetCurrentProcess().Handle);
        }
    }
}
