/*
 * The view passes every action to its presenter and only shows what the presenter reports back.
 * Activating the page asks the presenter to load the invoices, and Create commits with an empty
 * distributor map. While a run is going only Stop is enabled, and OnProcessComplete sets Create
 * according to allowRetry. UpdateData and OnProcessComplete may be called from a worker thread and
 * move themselves onto the UI thread. OnProcessStarted does not, so it has to be called on the UI
 * thread.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The issue-invoice wizard's last page, written from its callers: lists the run's invoices with
    /// their processing state and creates them (no distribution channel is chosen here), or stops a run.
    /// </summary>
    [SmartPart]
    public class InvoiceFinalizeView : WizardPageView, IInvoiceFinalizeView
    {
        private InvoiceFinalizeViewPresenter _presenter;
        private readonly ListBox invoicesListBox = new ListBox { Dock = DockStyle.Fill, DisplayMember = "ProcessingStatus" };
        private readonly Button createButton = new Button { Text = "Create Invoices", Dock = DockStyle.Bottom };
        private readonly Button stopButton = new Button { Text = "Stop", Dock = DockStyle.Bottom, Enabled = false };

        public InvoiceFinalizeView()
        {
            Title = "Finalise Invoices";
            Controls.Add(invoicesListBox);
            Controls.Add(stopButton);
            Controls.Add(createButton);
            // The Format handler overrides DisplayMember, so each row reads InvoiceDisplayName, a
            // spaced hyphen, then ProcessingStatus. Every list item must be a
            // MatterInvoiceAggregate, or the cast throws while the list draws.
            invoicesListBox.Format += (s, e) => e.Value = ((MatterInvoiceAggregate)e.ListItem).InvoiceDisplayName + " - " + ((MatterInvoiceAggregate)e.ListItem).ProcessingStatus;
            createButton.Click += (s, e) => _presenter.Commit(new Dictionary<IDistributor, IDistributorConfig>());
            stopButton.Click += (s, e) => _presenter.Stop();
        }

        [CreateNew]
        public InvoiceFinalizeViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        protected override void OnActivate()
        {
            _presenter.LoadInvoices();
        }

        public void UpdateData(IList<MatterInvoiceAggregate> invoices, bool allowRetry)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => UpdateData(invoices, allowRetry)));
                return;
            }
            // Clearing DataSource first makes the ListBox rebind even when the presenter passes
            // the same list again, so the changed statuses are redrawn.
            invoicesListBox.DataSource = null;
            invoicesListBox.DataSource = invoices;
            // Here Create can only be switched on, never off. If allowRetry is true it is enabled;
            // if false it keeps its state, so a button disabled during a run stays disabled.
            createButton.Enabled = allowRetry || createButton.Enabled;
        }

        public void OnProcessStarted()
        {
            createButton.Enabled = false;
            stopButton.Enabled = true;
        }

        public void OnProcessComplete(bool allowRetry)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => OnProcessComplete(allowRetry)));
                return;
            }
            createButton.Enabled = allowRetry;
            stopButton.Enabled = false;
        }
    }
}
