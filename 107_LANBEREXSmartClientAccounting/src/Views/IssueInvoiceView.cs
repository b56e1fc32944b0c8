/*
 * Hosts the issue-invoice wizard and decides which pages it shows. Setting the injected presenter
 * creates the matter-selection, adjustment and finalize pages and lists them in that order. Each
 * SetContextMode overload then rebuilds that list for the chosen action before passing the call on
 * to the presenter. GetPageList hands the wizard base this same list instance, and closing the
 * view is passed to the presenter.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public class IssueInvoiceView : WizardHostView, IIssueInvoiceView
    {
        //store reference to containing pages to make it easy to alter sequence
        private InvoiceSelectMatterView selectMatterView;
        private AdjustInvoiceView adjustInvoiceView;
        private InvoiceFinalizeView finaliseView;
        private IssueInvoiceViewPresenter _presenter;
        private IContainer components;
        /// <summary>
        /// The page order the wizard follows. The SetContextMode overloads clear and refill it.
        /// </summary>
        private List<IWizardPage> sequence = new List<IWizardPage>();

        public IssueInvoiceView()
        {
            InitializeComponent();
            sequence = new List<IWizardPage>();
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Publishes false on the ShowHidePracticeExplorerRequested topic at global scope. This
            // relies on the presenter having been set before the view loads.
            _presenter.WorkItem.EventTopics["ShowHidePracticeExplorerRequested"].Fire(this, new EventArgs<bool>(false), null, PublicationScope.Global);
        }

        /// <summary>
        /// Setup the presenter that drives the issue invoice wizard.
        /// </summary>
        [CreateNew]
        public IssueInvoiceViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // Links the presenter back to this view before the pages are created.
                _presenter.View = this;

                // Each page is added as a new smart part of the presenter's work item.
                selectMatterView = _presenter.WorkItem.SmartParts.AddNew<InvoiceSelectMatterView>();
                adjustInvoiceView = _presenter.WorkItem.SmartParts.AddNew<AdjustInvoiceView>();
                finaliseView = _presenter.WorkItem.SmartParts.AddNew<InvoiceFinalizeView>();

                // The default order is select, adjust, finalize. It stays in use unless a
                // SetContextMode overload replaces it.
                sequence.Add(selectMatterView);
                sequence.Add(adjustInvoiceView);
                sequence.Add(finaliseView);
            }
        }

        protected override IList<IWizardPage> GetPageList()
        {
            return sequence;
        }

        protected override void OnCloseView()
        {
            _presenter.OnViewClose();
        }

        #region IIssueInvoiceView Members
        /// <summary>
        /// Single, blank and disbursement-only issues show only the adjustment page. A composite
        /// issue puts matter selection before it. Any other action leaves the list as it was. The
        /// presenter's result is returned unchanged.
        /// </summary>
        public bool SetContextMode(FormattedMatter matter, InvoiceAction action)
        {
            switch (action)
            {
                case InvoiceAction.SingleIssue:
                case InvoiceAction.BlankSingleIssue:
                case InvoiceAction.IssueDisbursementOnlyInvoice:
                    sequence.Clear();
                    sequence.Add(adjustInvoiceView);
                    break;
                case InvoiceAction.CompositeIssue:
                    sequence.Clear();
                    sequence.Add(selectMatterView);
                    sequence.Add(adjustInvoiceView);
                    break;
            }
            return _presenter.SetContextMode(matter, action);
        }

        /// <summary>
        /// Edit shows only the adjustment page and Distribute only the finalize page. For any other
        /// action the list is left empty.
        /// </summary>
        public void SetContextMode(IList<FormattedInvoice> invoices, InvoiceAction action, bool reload = false, bool inPlaceEdit = false)
        {
            sequence.Clear();
            if (action == InvoiceAction.Edit)
                sequence.Add(adjustInvoiceView);
            if (action == InvoiceAction.Distribute)
                sequence.Add(finaliseView);
            _presenter.SetContextMode(invoices, action, reload, inPlaceEdit);
        }

        /// <summary>
        /// Building a composite invoice from existing invoices goes straight to the adjustment
        /// page.
        /// </summary>
        public void SetContextMode(FormattedMatter matter, IList<FormattedInvoice> invoices, InvoiceAction action)
        {
            sequence.Clear();
            if (action == InvoiceAction.CompositeIssue)
            {
                sequence.Add(adjustInvoiceView);
            }
            _presenter.SetContextMode(matter, invoices, action);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // IssueInvoiceView
            // 
            this.AutoCloseOnFinish = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Description = "This wizard will guide you through the process of creating invoices for matters.";
            this.Name = "IssueInvoiceView";
            this.Size = new System.Drawing.Size(700, 500);
            this.Title = "Issue Invoice";
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
