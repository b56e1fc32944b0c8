/*
 * Hosts a ProspectsControl that fills a resizable window, and has the control save its preferences
 * when the form closes.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Security;
using CMS.Business.Util;
using CMS.Ui.DataDriven.Forms;

namespace CMS.Ui.Forms.DataDriven.BDM
{
    public class ProspectsForm : CMSForm
    {
        private ProspectsControl control = null;

        public ProspectsForm() : base()
        {
            this.control = new ProspectsControl();
            this.control.Dock = DockStyle.Fill;
            this.Controls.Add(this.control);
            this.FormBorderStyle = FormBorderStyle.Sizable;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // This runs after base.OnClosing, so preferences are saved even if a handler sets
            // e.Cancel and the form stays open.
            this.control.SavePreferences();
        }
    }
}
