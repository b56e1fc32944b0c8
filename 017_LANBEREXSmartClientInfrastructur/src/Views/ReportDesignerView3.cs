using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting.Control;
using DevExpress.XtraReports.UI;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    /// <summary>
    /// The report customisation window: shows the report being customised; Accept hands the report back as the
    /// customised definition, Cancel closes without it. (The report designer is a DevExpress engine that the
    /// stand-in does not have: the layout is shown, not edited.)
    /// </summary>
    [SmartPart]
    public class ReportDesignerView3 : BaseView
    {
        private readonly PrintControl printControl = new PrintControl { Dock = DockStyle.Fill };
        private readonly SimpleButton acceptButton = new SimpleButton { Text = "Accept", Dock = DockStyle.Right };
        private readonly SimpleButton cancelButton = new SimpleButton { Text = "Cancel", Dock = DockStyle.Right };
        private XtraReport report;

        public ReportDesignerView3()
        {
            acceptButton.Click += (s, e) => AcceptChanges();
            cancelButton.Click += (s, e) => CloseView();
            PanelControl buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 26 };
            buttons.Controls.AddRange(new Control[] { acceptButton, cancelButton });
            Controls.AddRange(new Control[] { printControl, buttons });
        }

        public event EventHandler<EventArgs<XtraReport>> ChangesAccepted;

        public void OpenReport(XtraReport report)
        {
            this.report = report;
            report.CreateDocument();
            printControl.PrintingSystem = report.PrintingSystem;
        }

        private void AcceptChanges()
        {
            ChangesAccepted?.Invoke(this, new EventArgs<XtraReport>(report));
            CloseView();
        }
    }
}
