/*
 * Drives a form for applying matter credit to one invoice, one disbursement or a set of purchases.
 * A caller picks the target through ApplyToInvoice, ApplyToDisbursement or ApplyToPurchase. Each
 * of these disables the form, asks the presenter to load data and raises the matching panel. The
 * presenter answers through one of the OnUpdateData overloads, which stores the entity, binds it,
 * fills a default amount and re-enables the form. The fields _invoice, _disbursement, _purchases
 * and _availableCredits carry that state to the Apply button handler, which checks the typed
 * amount against balance and available credit before calling the presenter's ApplyCredit. The
 * credit source combo decides which matter total is read and is hidden for purchases.
 */
#region Imports
using System;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Accounting;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using Microsoft.Practices.ObjectBuilder;
using DevExpress.XtraEditors.DXErrorProvider;
#endregion

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Represents the view for applying credits to an invoice, a disbursement or purchases
    /// </summary>
    public class ApplyCreditNoteView : BaseView, IApplyCreditNoteView
    {
        #region Fields
        /// <summary>
        /// Set through the Presenter setter. Every handler here dereferences it, so it must be set
        /// before OnLoad or any Apply call runs.
        /// </summary>
        private ApplyCreditNoteViewPresenter _presenter;

        /// <summary>
        /// Owns the three binding sources created with it in InitializeComponent, and is disposed
        /// in Dispose.
        /// </summary>
        private IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.MemoEdit memoEdit1;
        private DevExpress.XtraEditors.DateEdit issueDateEdit;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.PanelControl purchasePanelControl;
        private DevExpress.XtraEditors.LabelControl labelControl27;
        private DevExpress.XtraEditors.LabelControl labelControl28;
        private DevExpress.XtraEditors.LabelControl labelControl37;
        private DevExpress.XtraEditors.LabelControl labelControl36;
        private DevExpress.XtraEditors.LabelControl labelControl35;
        private DevExpress.XtraEditors.LabelControl labelControl34;
        private DevExpress.XtraEditors.LabelControl labelControl33;
        private DevExpress.XtraEditors.LabelControl labelControl32;
        private DevExpress.XtraEditors.LabelControl labelControl31;
        private DevExpress.XtraEditors.LabelControl labelControl30;
        private DevExpress.XtraEditors.LabelControl labelControl29;
        private DevExpress.XtraEditors.PanelControl invoiceInfoPanel;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl matterNameValueLabel;
        private DevExpress.XtraEditors.LabelControl availCreditLabelControl;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl clientNameValueLabel;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        /// <summary>
        /// Each binding source starts bound to its entity type and receives a real object only when
        /// the matching OnUpdateData overload runs.
        /// </summary>
        private BindingSource disbursementBindingSource;
        private BindingSource invoiceBindingSource;
        private BindingSource purchaseBindingSource;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
        private DevExpress.XtraBars.BarButtonItem applyBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup supplierRibbonPageGroup;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.LabelControl availCreditPurchaseLabelControl;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.TextEdit amountTextEdit;
        private DevExpress.XtraEditors.ComboBoxEdit creditSourceComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl creditSourceLabel;
        private DevExpress.XtraEditors.PanelControl disbursementPanelControl;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        /// <summary>
        /// Shows the disbursement's available credit. It has no binding and is written only by
        /// ShowDisbursementBalances.
        /// </summary>
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        private DevExpress.XtraEditors.LabelControl labelControl23;
        private DevExpress.XtraEditors.LabelControl labelControl24;
        private DevExpress.XtraEditors.LabelControl labelControl25;
        private DevExpress.XtraEditors.LabelControl labelControl39;
        private DevExpress.XtraEditors.LabelControl labelControl42;
        private DevExpress.XtraEditors.LabelControl labelControl41;
        private DevExpress.XtraEditors.LabelControl labelControl40;
        private DevExpress.XtraEditors.LabelControl labelControl18;

        #endregion

        #region Event Handlers

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplyCreditNoteView"/> class.
        /// </summary>
        public ApplyCreditNoteView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Presenter property setter
        /// </summary>
        [CreateNew]
        public ApplyCreditNoteViewPresenter Presenter
        {
            // Write-only. The CreateNew attribute has ObjectBuilder supply a new presenter for
            // this view, and the setter hands the view back so the presenter can call
            // OnUpdateData.
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        /// <summary>
        /// Called when [load].
        /// </summary>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The presenter is told the view is ready before the page is added. The page is placed
            // in the ContextualMainMenu site because the ribbonControl that holds it is hidden.
            _presenter.OnViewReady();

            // Add the Ribbon to the Page Site
            WorkItem.UIExtensionSites["ContextualMainMenu"].Add(ribbonPage1);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// _availableCredits holds the positive credit figure for the disbursement and purchase
        /// paths, while the invoice path rereads its own summary. _invoice, _disbursement and
        /// _purchases are each set only by their OnUpdateData overload, and the Apply handler tests
        /// them in that order.
        /// </summary>
        private decimal _availableCredits;
        private LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedInvoice _invoice;
        private LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedDisbursement _disbursement;
        private IList<FormattedDisbursementSet> _purchases;
        private UIMatterAccountSummary _matterSummary;

        /// <summary>
        /// Both refreshers run, but each returns at once when its entity is null, so only a loaded
        /// target is recomputed. This also overwrites any amount or issue date the user had edited.
        /// </summary>
        private void creditSourceComboBoxEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowInvoiceBalances();
            ShowDisbursementBalances();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Applies to invoice.
        /// </summary>
        public void ApplyToInvoice(long invoiceId)
        {
            // The form stays disabled until the presenter calls back OnUpdateData, which sets
            // Enabled to true. The three panels share one location and size, so BringToFront
            // decides which one is visible.
            Enabled = false;
            _presenter.LoadInvoice(invoiceId);
            invoiceInfoPanel.BringToFront();
        }

        /// <summary>
        /// Applies to purchase.
        /// </summary>
        public void ApplyToPurchase(long[] disbursementSetIds, decimal creditNoteBalance)
        {
            // With nothing selected, the user is told and the view closes without the presenter
            // loading anything.
            if (disbursementSetIds == null || disbursementSetIds.Length == 0)
            {
                _presenter.ShowMessageDialog("You have not selected any purchase to apply credits.", "Apply Credit",
                                        MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                CloseView();
                return;
            }

            Enabled = false;
            // creditNoteBalance goes to the presenter, which passes it back through the purchase
            // OnUpdateData overload.
            _presenter.LoadPurchase(disbursementSetIds, creditNoteBalance);
            purchasePanelControl.BringToFront();
        }

        /// <summary>
        /// Applies to disbursement.
        /// </summary>
        public void ApplyToDisbursement(long disbursementId)
        {
            // Follows the same disable, load, raise sequence as ApplyToInvoice, using the
            // disbursement panel.
            Enabled = false;
            _presenter.LoadDisbursement(disbursementId);
            disbursementPanelControl.BringToFront();
        }

        /// <summary>
        /// Called when [update data].
        /// </summary>
        /// <param name="disbursement">The disbursement.</param>
        /// <param name="summary">The matter account summary.</param>
        void IApplyCreditNoteView.OnUpdateData(FormattedDisbursement disbursement, UIMatterAccountSummary summary)
        {
            // _matterSummary is kept because ShowDisbursementBalances reads it both now and on a
            // later change of credit source.
            _disbursement = disbursement;
            _matterSummary = summary;

            // Disbursement Binding
            disbursementBindingSource.DataSource = disbursement;

            ShowDisbursementBalances();

            Enabled = true;
        }

        private void ShowDisbursementBalances()
        {
            // Matter totals are negated to give a positive available figure, so a CreditNotes
            // value of -250.00 yields 250.00. When the chosen total is null nothing is updated,
            // and _availableCredits and the amount keep their earlier values.
            if (_disbursement == null) return;

            if (creditSourceComboBoxEdit.SelectedIndex == 0)
            {
                if (_matterSummary.CreditNotes != null)
                {
                    var availCredit = _availableCredits = -_matterSummary.CreditNotes.Value;

                    // Credit notes are set against the balance before tax, and the credit funds
                    // branch below uses BalanceIncTax. A null balance counts as 0.
                    var amount = (_disbursement.Balance ?? 0).Min(availCredit);

                    amountTextEdit.EditValue = amount;
                    issueDateEdit.DateTime = DateTime.Now;

                    labelControl17.Text = availCredit.ToString("c2");
                }
            }
            else
            {
                if (_matterSummary.CreditFunds != null)
                {
                    var availCredit = _availableCredits = -_matterSummary.CreditFunds.Value;
                    
                    var amount = (_disbursement.BalanceIncTax ?? 0).Min(availCredit);

                    amountTextEdit.EditValue = amount;
                    issueDateEdit.DateTime = DateTime.Now;

                    labelControl17.Text = availCredit.ToString("c2");
                }
            }
        }

        /// <summary>
        /// Called when [update data].
        /// </summary>
        /// <param name="invoice">The invoice.</param>
        /// <param name="summary">The matter account summary.</param>
        void IApplyCreditNoteView.OnUpdateData(FormattedInvoice invoice, UIMatterAccountSummary summary)
        {
            _invoice = invoice;
            _matterSummary = summary;

            // Invoice Binding
            invoiceBindingSource.DataSource = invoice;

            ShowInvoiceBalances();

            Enabled = true;
        }

        /// <summary>
        /// Unlike the disbursement refresher, this reads the summary attached to the invoice and
        /// leaves _availableCredits untouched. Both sources are set against Balance, with null
        /// counting as 0.
        /// </summary>
        private void ShowInvoiceBalances()
        {
            if (_invoice == null) return;

            if (creditSourceComboBoxEdit.SelectedIndex == 0)
            {
                if (_invoice.MatterAccountSummary.CreditNotes != null)
                {
                    var availCredit = -_invoice.MatterAccountSummary.CreditNotes.Value;

                    var amount = (_invoice.Balance ?? 0).Min(availCredit);

                    amountTextEdit.EditValue = amount;
                    issueDateEdit.DateTime = DateTime.Now;

                    availCreditLabelControl.Text = availCredit.ToString("c2");
                }
            }
            else
            {
                if (_invoice.MatterAccountSummary.CreditFunds != null)
                {
                    var availCredit = -_invoice.MatterAccountSummary.CreditFunds.Value;

                    var amount = (_invoice.Balance ?? 0).Min(availCredit);

                    amountTextEdit.EditValue = amount;
                    issueDateEdit.DateTime = DateTime.Now;

                    availCreditLabelControl.Text = availCredit.ToString("c2");
                }
            }
        }

        /// <summary>
        /// Updates the data.
        /// </summary>
        /// <param name="purchases">The purchases.</param>
        /// <param name="creditNoteBalance">The credit note balance.</param>
        void IApplyCreditNoteView.OnUpdateData(IList<FormattedDisbursementSet> purchases, decimal creditNoteBalance)
        {
            _purchases = purchases;

            // Purchase Binding
            purchaseBindingSource.DataSource = purchases;

            // Purchases offer no source choice: the passed balance is the only pool, and the Apply
            // handler sends each purchase with the source flag true.
            creditSourceLabel.Visible = creditSourceComboBoxEdit.Visible = false;

            // The balance is negated the same way as the matter totals, so an incoming -300.00 is
            // shown and checked as 300.00.
            _availableCredits = -creditNoteBalance;

            // The default amount combines the summed purchase balances with the available credit
            // through Min. For balances of 40.00 and 60.00 the sum is 100.00.
            var defaultValue = purchases.Sum(p => p.Balance).Min(_availableCredits);

            // References, totals and balances are built by hand across the whole list, because a
            // label bound to a list BindingSource shows only its current item.
            labelControl31.Text = string.Join(";", purchases.Select(p => p.ReferenceNumber).ToArray());
            labelControl33.Text = string.Join(";", purchases.Select(p => p.SupplierRef).ToArray());
            
            labelControl35.Text = purchases.Sum(p => p.TotalAmount).ToString("c2");
            
            labelControl37.Text = purchases.Sum(p => p.Balance).ToString("c2");

            amountTextEdit.EditValue = defaultValue;

            availCreditPurchaseLabelControl.Text = _availableCredits.ToString("c2");
            issueDateEdit.DateTime = DateTime.Now;

            Enabled = true;
        }

        /// <summary>
        /// This handler is async void, so an exception from ApplyCredit escapes to the event
        /// dispatcher after the finally block has restored the button and cursor.
        /// </summary>
        private async void applyBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The typed text is parsed with any number style so that currency symbols and
            // separators are accepted, then rounded to cents. Text that cannot be parsed shows
            // a message here, before the button is disabled.
            decimal parsedAmount;
            if (!decimal.TryParse(amountTextEdit.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out parsedAmount))
            {
                _presenter.ShowMessageDialog("Please enter a valid amount.", "Apply Credit",
                                        MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                return;
            }
            // Rounding happens before every check, using Math.Round's default round-half-to-even.
            // So 10.005 becomes 10.00 and 10.015 becomes 10.02.
            var applyAmount = Math.Round(parsedAmount, 2);
            var applyDate = issueDateEdit.DateTime;
            // Index 1 is the "Credit Funds" item. Index 0, the designer default, means credit
            // notes.
            var isCreditsSelected = creditSourceComboBoxEdit.SelectedIndex == 1;

            try
            {
                // The button stays disabled across the awaited calls, so a second click cannot
                // start another apply. Every early return below still runs finally, skips
                // OnCloseView and leaves the view open for correction.
                applyBarButtonItem.Enabled = false;
                Cursor.Current = Cursors.AppStarting;

                decimal availableCredits;

                // The first non-null target in the order invoice, purchases, disbursement is the
                // one applied.
                if (_invoice != null)
                {
                    // A null invoice balance is read as 0, so any positive amount is refused.
                    if (applyAmount > _invoice.Balance.GetValueOrDefault())
                    {
                        _presenter.ShowMessageDialog(
                                string.Format(
                                    "You cannot apply an amount ({0:c2}) greater than the balance of the invoice.",
                                    applyAmount), "Apply Credit",
                                MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                        return;
                    }

                    // Availability is reread from the invoice's summary with the same negation
                    // used in ShowInvoiceBalances, with null counting as 0.
                    availableCredits = isCreditsSelected
                                           ? - _invoice.MatterAccountSummary.CreditFunds.GetValueOrDefault()
                                           : - _invoice.MatterAccountSummary.CreditNotes.GetValueOrDefault();

                    if (applyAmount > availableCredits)
                    {
                        _presenter.ShowMessageDialog(
                            string.Format("You cannot apply an amount ({0:c2}) greater than the available matter credits.",
                                          applyAmount), "Apply Credit",
                            MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                        return;
                    }

                    // Declining here skips ApplyCredit but still falls through to OnCloseView once
                    // the finally block has run.
                    if (
                            _presenter.ShowMessageDialog(
                                string.Format("Are you sure you want to apply a credit of {1:c2} against invoice {0}?",
                                              _invoice.InvoiceNumber, applyAmount), "Applying Credits",
                                MessageBoxButtons.YesNo) ==
                            DialogResult.Yes)
                    {
                        await _presenter.ApplyCredit(_invoice, null, null, applyDate, applyAmount, isCreditsSelected, memoEdit1.Text);
                    }
                }
                else if (_purchases != null)
                {
                    if (applyAmount > _purchases.Sum(p => p.Balance))
                    {
                        _presenter.ShowMessageDialog(
                                    string.Format(
                                        "You cannot apply an amount ({0:c2}) greater than the balance of the purchases.",
                                        applyAmount), "Apply Credit",
                                    MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                        return;
                    }

                    // _availableCredits here is the negated creditNoteBalance set by the purchase
                    // OnUpdateData overload.
                    if (applyAmount > _availableCredits)
                    {
                        _presenter.ShowMessageDialog(
                            string.Format("You cannot apply an amount ({0:c2}) greater than the available credits.",
                                          applyAmount), "Apply Credit",
                            MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                        return;
                    }

                    if (
                            _presenter.ShowMessageDialog(
                                string.Format("Are you sure you want to apply a credit of {1:c2} against supplier {0}?",
                                              _purchases[0].SupplierName, applyAmount), "Applying Credits",
                                MessageBoxButtons.YesNo) ==
                            DialogResult.Yes)
                    {
                        // The amount is spread over the purchases in list order. Each takes
                        // applyThis, Min of the remainder and its balance, and the remainder
                        // shrinks by that much. A purchase where this comes to 0 gets no call, and
                        // each ApplyCredit finishes before the next starts.
                        foreach (var disbSet in _purchases)
                        {
                            var applyThis = applyAmount.Min(disbSet.Balance);

                            if (applyThis == 0) continue;

                            await _presenter.ApplyCredit(null, disbSet, null, applyDate, applyThis, true, memoEdit1.Text);
                            applyAmount -= applyThis;
                        }
                    }
                    else
                    {
                        // Declining the purchase confirmation returns before OnCloseView, so the
                        // view stays open.
                        return;
                    }
                }
                else if (_disbursement != null)
                {
                    // The balance compared follows the source, as in ShowDisbursementBalances:
                    // BalanceIncTax for credit funds, Balance for credit notes. A null balance
                    // makes the lifted comparison false, so this check passes.
                    if (applyAmount > (isCreditsSelected ? _disbursement.BalanceIncTax : _disbursement.Balance))
                    {
                        _presenter.ShowMessageDialog(
                            string.Format(
                                "You cannot apply an amount ({0:c2}) greater than the balance of the disbursement.",
                                applyAmount), "Apply Credit",
                            MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                        return;
                    }

                    // _availableCredits comes from the last ShowDisbursementBalances run that
                    // found a non-null total for its source. This path shows no confirmation
                    // dialog.
                    if (applyAmount > _availableCredits)
                    {
                        _presenter.ShowMessageDialog(
                            string.Format("You cannot apply an amount ({0:c2}) greater than the available credits.",
                                          applyAmount), "Apply Credit",
                            MessageBoxIcon.Exclamation, MessageBoxButtons.OK);
                        return;
                    }

                    await _presenter.ApplyCredit(null, null, _disbursement, applyDate, applyAmount, isCreditsSelected, memoEdit1.Text);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                applyBarButtonItem.Enabled = true;
            }

            // Reached after a finished apply, after a declined invoice confirmation, or when no
            // target is loaded.
            _presenter.OnCloseView();
        }

        /// <summary>
        /// Cancel closes through the presenter without applying anything.
        /// </summary>
        private void barButtonItem2_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _presenter.OnCloseView();
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the container, which holds the binding sources, is disposed here before the
            // base class runs its own disposal.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The three target panels share one location and size inside
        /// groupControl2, ribbonControl is hidden and only carries ribbonPage1 for OnLoad to place,
        /// and the amount editor displays with c2 but edits with n2.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            groupControl1 = new DevExpress.XtraEditors.GroupControl();
            creditSourceComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            applyBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            supplierRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            amountTextEdit = new DevExpress.XtraEditors.TextEdit();
            memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            issueDateEdit = new DevExpress.XtraEditors.DateEdit();
            labelControl2 = new DevExpress.XtraEditors.LabelControl();
            labelControl3 = new DevExpress.XtraEditors.LabelControl();
            creditSourceLabel = new DevExpress.XtraEditors.LabelControl();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            groupControl2 = new DevExpress.XtraEditors.GroupControl();
            disbursementPanelControl = new DevExpress.XtraEditors.PanelControl();
            labelControl16 = new DevExpress.XtraEditors.LabelControl();
            labelControl17 = new DevExpress.XtraEditors.LabelControl();
            labelControl19 = new DevExpress.XtraEditors.LabelControl();
            disbursementBindingSource = new BindingSource(components);
            labelControl42 = new DevExpress.XtraEditors.LabelControl();
            labelControl20 = new DevExpress.XtraEditors.LabelControl();
            labelControl41 = new DevExpress.XtraEditors.LabelControl();
            labelControl21 = new DevExpress.XtraEditors.LabelControl();
            labelControl40 = new DevExpress.XtraEditors.LabelControl();
            labelControl22 = new DevExpress.XtraEditors.LabelControl();
            labelControl18 = new DevExpress.XtraEditors.LabelControl();
            labelControl23 = new DevExpress.XtraEditors.LabelControl();
            labelControl24 = new DevExpress.XtraEditors.LabelControl();
            labelControl25 = new DevExpress.XtraEditors.LabelControl();
            labelControl39 = new DevExpress.XtraEditors.LabelControl();
            purchasePanelControl = new DevExpress.XtraEditors.PanelControl();
            labelControl14 = new DevExpress.XtraEditors.LabelControl();
            availCreditPurchaseLabelControl = new DevExpress.XtraEditors.LabelControl();
            labelControl27 = new DevExpress.XtraEditors.LabelControl();
            purchaseBindingSource = new BindingSource(components);
            labelControl28 = new DevExpress.XtraEditors.LabelControl();
            labelControl37 = new DevExpress.XtraEditors.LabelControl();
            labelControl36 = new DevExpress.XtraEditors.LabelControl();
            labelControl35 = new DevExpress.XtraEditors.LabelControl();
            labelControl34 = new DevExpress.XtraEditors.LabelControl();
            labelControl33 = new DevExpress.XtraEditors.LabelControl();
            labelControl32 = new DevExpress.XtraEditors.LabelControl();
            labelControl31 = new DevExpress.XtraEditors.LabelControl();
            labelControl30 = new DevExpress.XtraEditors.LabelControl();
            labelControl29 = new DevExpress.XtraEditors.LabelControl();
            invoiceInfoPanel = new DevExpress.XtraEditors.PanelControl();
            labelControl13 = new DevExpress.XtraEditors.LabelControl();
            labelControl7 = new DevExpress.XtraEditors.LabelControl();
            labelControl4 = new DevExpress.XtraEditors.LabelControl();
            labelControl15 = new DevExpress.XtraEditors.LabelControl();
            labelControl6 = new DevExpress.XtraEditors.LabelControl();
            labelControl8 = new DevExpress.XtraEditors.LabelControl();
            labelControl12 = new DevExpress.XtraEditors.LabelControl();
            invoiceBindingSource = new BindingSource(components);
            labelControl5 = new DevExpress.XtraEditors.LabelControl();
            matterNameValueLabel = new DevExpress.XtraEditors.LabelControl();
            availCreditLabelControl = new DevExpress.XtraEditors.LabelControl();
            labelControl11 = new DevExpress.XtraEditors.LabelControl();
            clientNameValueLabel = new DevExpress.XtraEditors.LabelControl();
            labelControl10 = new DevExpress.XtraEditors.LabelControl();
            labelControl9 = new DevExpress.XtraEditors.LabelControl();
            panelControl1 = new DevExpress.XtraEditors.PanelControl();
            ((ISupportInitialize)ValidationProvider).BeginInit();
            ((ISupportInitialize)ErrorProvider).BeginInit();
            ((ISupportInitialize)groupControl1).BeginInit();
            groupControl1.SuspendLayout();
            ((ISupportInitialize)creditSourceComboBoxEdit.Properties).BeginInit();
            ((ISupportInitialize)ribbonControl).BeginInit();
            ((ISupportInitialize)amountTextEdit.Properties).BeginInit();
            ((ISupportInitialize)memoEdit1.Properties).BeginInit();
            ((ISupportInitialize)issueDateEdit.Properties.CalendarTimeProperties).BeginInit();
            ((ISupportInitialize)issueDateEdit.Properties).BeginInit();
            ((ISupportInitialize)groupControl2).BeginInit();
            groupControl2.SuspendLayout();
            ((ISupportInitialize)disbursementPanelControl).BeginInit();
            disbursementPanelControl.SuspendLayout();
            ((ISupportInitialize)disbursementBindingSource).BeginInit();
            ((ISupportInitialize)purchasePanelControl).BeginInit();
            purchasePanelControl.SuspendLayout();
            ((ISupportInitialize)purchaseBindingSource).BeginInit();
            ((ISupportInitialize)invoiceInfoPanel).BeginInit();
            invoiceInfoPanel.SuspendLayout();
            ((ISupportInitialize)invoiceBindingSource).BeginInit();
            ((ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            SuspendLayout();
            // 
            // groupControl1
            // 
            groupControl1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupControl1.AppearanceCaption.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            groupControl1.AppearanceCaption.Options.UseFont = true;
            groupControl1.Controls.Add(creditSourceComboBoxEdit);
            groupControl1.Controls.Add(amountTextEdit);
            groupControl1.Controls.Add(memoEdit1);
            groupControl1.Controls.Add(issueDateEdit);
            groupControl1.Controls.Add(labelControl2);
            groupControl1.Controls.Add(labelControl3);
            groupControl1.Controls.Add(creditSourceLabel);
            groupControl1.Controls.Add(labelControl1);
            groupControl1.Location = new Point(8, 0);
            groupControl1.Margin = new Padding(4);
            groupControl1.Name = "groupControl1";
            groupControl1.Size = new Size(595, 169);
            groupControl1.TabIndex = 1;
            groupControl1.Text = "Apply Credit/Debit";
            // 
            // creditSourceComboBoxEdit
            // 
            creditSourceComboBoxEdit.EditValue = "Credit Notes";
            creditSourceComboBoxEdit.Location = new Point(105, 109);
            creditSourceComboBoxEdit.Margin = new Padding(4);
            creditSourceComboBoxEdit.MenuManager = ribbonControl;
            creditSourceComboBoxEdit.Name = "creditSourceComboBoxEdit";
            creditSourceComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            creditSourceComboBoxEdit.Properties.Items.AddRange(new object[] {
                "Credit Notes",
                "Credit Funds"});
            creditSourceComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            creditSourceComboBoxEdit.Size = new Size(161, 22);
            creditSourceComboBoxEdit.TabIndex = 8;
            creditSourceComboBoxEdit.SelectedIndexChanged += creditSourceComboBoxEdit_SelectedIndexChanged;
            // 
            // ribbonControl
            // 
            ribbonControl.ApplicationButtonText = null;
            ribbonControl.ExpandCollapseItem.Id = 0;
            ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
                ribbonControl.ExpandCollapseItem,
                applyBarButtonItem,
                barButtonItem2});
            ribbonControl.Location = new Point(0, 0);
            ribbonControl.Margin = new Padding(4);
            ribbonControl.MaxItemId = 3;
            ribbonControl.Name = "ribbonControl";
            ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
                ribbonPage1});
            ribbonControl.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            ribbonControl.Size = new Size(610, 118);
            ribbonControl.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            ribbonControl.Visible = false;
            // 
            // applyBarButtonItem
            // 
            applyBarButtonItem.Caption = "Apply Credit";
            applyBarButtonItem.Glyph = IconResources.Note_Apply_32;
            applyBarButtonItem.Id = 1;
            applyBarButtonItem.Name = "applyBarButtonItem";
            applyBarButtonItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large
                | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText
                | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            applyBarButtonItem.ItemClick += applyBarButtonItem_ItemClick;
            // 
            // barButtonItem2
            // 
            barButtonItem2.Caption = "Cancel";
            barButtonItem2.Glyph = IconResources.Close_32;
            barButtonItem2.Id = 2;
            barButtonItem2.Name = "barButtonItem2";
            barButtonItem2.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large
                | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText
                | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            barButtonItem2.ItemClick += barButtonItem2_ItemClick;
            // 
            // ribbonPage1
            // 
            ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
                supplierRibbonPageGroup});
            ribbonPage1.Name = "ribbonPage1";
            ribbonPage1.Text = "Apply Credit";
            // 
            // supplierRibbonPageGroup
            // 
            supplierRibbonPageGroup.ItemLinks.Add(applyBarButtonItem);
            supplierRibbonPageGroup.ItemLinks.Add(barButtonItem2);
            supplierRibbonPageGroup.Name = "supplierRibbonPageGroup";
            supplierRibbonPageGroup.ShowCaptionButton = false;
            supplierRibbonPageGroup.Text = "Apply Credit/Debit";
            // 
            // amountTextEdit
            // 
            amountTextEdit.Location = new Point(105, 75);
            amountTextEdit.Margin = new Padding(4);
            amountTextEdit.Name = "amountTextEdit";
            amountTextEdit.Properties.DisplayFormat.FormatString = "c2";
            amountTextEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            amountTextEdit.Properties.EditFormat.FormatString = "n2";
            amountTextEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            amountTextEdit.Size = new Size(161, 22);
            amountTextEdit.TabIndex = 7;
            // 
            // memoEdit1
            // 
            memoEdit1.Location = new Point(350, 42);
            memoEdit1.Margin = new Padding(4);
            memoEdit1.Name = "memoEdit1";
            memoEdit1.Size = new Size(220, 58);
            memoEdit1.TabIndex = 5;
            // 
            // issueDateEdit
            // 
            issueDateEdit.EditValue = null;
            issueDateEdit.Location = new Point(105, 42);
            issueDateEdit.Margin = new Padding(4);
            issueDateEdit.Name = "issueDateEdit";
            issueDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            issueDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()});
            issueDateEdit.Size = new Size(161, 22);
            issueDateEdit.TabIndex = 1;
            // 
            // labelControl2
            // 
            labelControl2.Location = new Point(22, 46);
            labelControl2.Margin = new Padding(4);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new Size(65, 16);
            labelControl2.TabIndex = 0;
            labelControl2.Text = "Issue Date:";
            // 
            // labelControl3
            // 
            labelControl3.Location = new Point(302, 46);
            labelControl3.Margin = new Padding(4);
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new Size(40, 16);
            labelControl3.TabIndex = 4;
            labelControl3.Text = "Memo:";
            // 
            // creditSourceLabel
            // 
            creditSourceLabel.Location = new Point(22, 112);
            creditSourceLabel.Margin = new Padding(4);
            creditSourceLabel.Name = "creditSourceLabel";
            creditSourceLabel.Size = new Size(70, 16);
            creditSourceLabel.TabIndex = 2;
            creditSourceLabel.Text = "Apply From:";
            // 
            // labelControl1
            // 
            labelControl1.Location = new Point(22, 79);
            labelControl1.Margin = new Padding(4);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new Size(49, 16);
            labelControl1.TabIndex = 2;
            labelControl1.Text = "Amount:";
            // 
            // groupControl2
            // 
            groupControl2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupControl2.AppearanceCaption.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            groupControl2.AppearanceCaption.Options.UseFont = true;
            groupControl2.Controls.Add(disbursementPanelControl);
            groupControl2.Controls.Add(purchasePanelControl);
            groupControl2.Controls.Add(invoiceInfoPanel);
            groupControl2.Location = new Point(8, 176);
            groupControl2.Margin = new Padding(4);
            groupControl2.Name = "groupControl2";
            groupControl2.Size = new Size(595, 329);
            groupControl2.TabIndex = 2;
            groupControl2.Text = "Apply To";
            // 
            // disbursementPanelControl
            // 
            disbursementPanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            disbursementPanelControl.Controls.Add(labelControl16);
            disbursementPanelControl.Controls.Add(labelControl17);
            disbursementPanelControl.Controls.Add(labelControl19);
            disbursementPanelControl.Controls.Add(labelControl42);
            disbursementPanelControl.Controls.Add(labelControl20);
            disbursementPanelControl.Controls.Add(labelControl41);
            disbursementPanelControl.Controls.Add(labelControl21);
            disbursementPanelControl.Controls.Add(labelControl40);
            disbursementPanelControl.Controls.Add(labelControl22);
            disbursementPanelControl.Controls.Add(labelControl18);
            disbursementPanelControl.Controls.Add(labelControl23);
            disbursementPanelControl.Controls.Add(labelControl24);
            disbursementPanelControl.Controls.Add(labelControl25);
            disbursementPanelControl.Controls.Add(labelControl39);
            disbursementPanelControl.Location = new Point(25, 55);
            disbursementPanelControl.Margin = new Padding(4);
            disbursementPanelControl.Name = "disbursementPanelControl";
            disbursementPanelControl.Size = new Size(539, 239);
            disbursementPanelControl.TabIndex = 7;
            // 
            // labelControl16
            // 
            labelControl16.Location = new Point(4, 162);
            labelControl16.Margin = new Padding(4);
            labelControl16.Name = "labelControl16";
            labelControl16.Size = new Size(100, 16);
            labelControl16.TabIndex = 4;
            labelControl16.Text = "Available Credits:";
            // 
            // labelControl17
            // 
            labelControl17.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            labelControl17.Location = new Point(155, 162);
            labelControl17.Margin = new Padding(4);
            labelControl17.Name = "labelControl17";
            labelControl17.Size = new Size(6, 17);
            labelControl17.TabIndex = 5;
            labelControl17.Text = "-";
            // 
            // labelControl19
            // 
            labelControl19.DataBindings.Add(new Binding("Text", disbursementBindingSource, "SupplierDisplayName", true));
            labelControl19.Location = new Point(155, 4);
            labelControl19.Margin = new Padding(4);
            labelControl19.Name = "labelControl19";
            labelControl19.Size = new Size(5, 16);
            labelControl19.TabIndex = 2;
            labelControl19.Text = "-";
            // 
            // disbursementBindingSource
            // 
            disbursementBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedDisbursement);
            // 
            // labelControl42
            // 
            labelControl42.DataBindings.Add(new Binding("Text", disbursementBindingSource, "BalanceIncTax", true, DataSourceUpdateMode.OnValidation, "-", "C2"));
            labelControl42.Location = new Point(155, 134);
            labelControl42.Margin = new Padding(4);
            labelControl42.Name = "labelControl42";
            labelControl42.Size = new Size(5, 16);
            labelControl42.TabIndex = 1;
            labelControl42.Text = "-";
            // 
            // labelControl20
            // 
            labelControl20.DataBindings.Add(new Binding("Text", disbursementBindingSource, "Balance", true, DataSourceUpdateMode.OnValidation, "-", "C2"));
            labelControl20.Location = new Point(155, 82);
            labelControl20.Margin = new Padding(4);
            labelControl20.Name = "labelControl20";
            labelControl20.Size = new Size(5, 16);
            labelControl20.TabIndex = 1;
            labelControl20.Text = "-";
            // 
            // labelControl41
            // 
            labelControl41.Location = new Point(4, 134);
            labelControl41.Margin = new Padding(4);
            labelControl41.Name = "labelControl41";
            labelControl41.Size = new Size(100, 16);
            labelControl41.TabIndex = 1;
            labelControl41.Text = "Balance (inc tax):";
            // 
            // labelControl21
            // 
            labelControl21.Location = new Point(4, 82);
            labelControl21.Margin = new Padding(4);
            labelControl21.Name = "labelControl21";
            labelControl21.Size = new Size(49, 16);
            labelControl21.TabIndex = 1;
            labelControl21.Text = "Balance:";
            // 
            // labelControl40
            // 
            labelControl40.DataBindings.Add(new Binding("Text", disbursementBindingSource, "BillingTotalAmountIncTax", true, DataSourceUpdateMode.OnValidation, "-", "C2"));
            labelControl40.Location = new Point(155, 108);
            labelControl40.Margin = new Padding(4);
            labelControl40.Name = "labelControl40";
            labelControl40.Size = new Size(5, 16);
            labelControl40.TabIndex = 1;
            labelControl40.Text = "-";
            // 
            // labelControl22
            // 
            labelControl22.DataBindings.Add(new Binding("Text", disbursementBindingSource, "Amount", true, DataSourceUpdateMode.OnValidation, "-", "C2"));
            labelControl22.Location = new Point(155, 56);
            labelControl22.Margin = new Padding(4);
            labelControl22.Name = "labelControl22";
            labelControl22.Size = new Size(5, 16);
            labelControl22.TabIndex = 1;
            labelControl22.Text = "-";
            // 
            // labelControl18
            // 
            labelControl18.Location = new Point(4, 108);
            labelControl18.Margin = new Padding(4);
            labelControl18.Name = "labelControl18";
            labelControl18.Size = new Size(133, 16);
            labelControl18.TabIndex = 1;
            labelControl18.Text = "Total Amount (inc tax):";
            // 
            // labelControl23
            // 
            labelControl23.Location = new Point(4, 56);
            labelControl23.Margin = new Padding(4);
            labelControl23.Name = "labelControl23";
            labelControl23.Size = new Size(82, 16);
            labelControl23.TabIndex = 1;
            labelControl23.Text = "Total Amount:";
            // 
            // labelControl24
            // 
            labelControl24.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelControl24.AutoEllipsis = true;
            labelControl24.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            labelControl24.DataBindings.Add(new Binding("Text", disbursementBindingSource, "SupplierReference", true));
            labelControl24.Location = new Point(155, 30);
            labelControl24.Margin = new Padding(4);
            labelControl24.Name = "labelControl24";
            labelControl24.Size = new Size(380, 16);
            labelControl24.TabIndex = 1;
            labelControl24.Text = "-";
            // 
            // labelControl25
            // 
            labelControl25.Location = new Point(4, 30);
            labelControl25.Margin = new Padding(4);
            labelControl25.Name = "labelControl25";
            labelControl25.Size = new Size(114, 16);
            labelControl25.TabIndex = 1;
            labelControl25.Text = "Supplier Reference:";
            // 
            // labelControl39
            // 
            labelControl39.Location = new Point(4, 4);
            labelControl39.Margin = new Padding(4);
            labelControl39.Name = "labelControl39";
            labelControl39.Size = new Size(89, 16);
            labelControl39.TabIndex = 1;
            labelControl39.Text = "Supplier Name:";
            // 
            // purchasePanelControl
            // 
            purchasePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            purchasePanelControl.Controls.Add(labelControl14);
            purchasePanelControl.Controls.Add(availCreditPurchaseLabelControl);
            purchasePanelControl.Controls.Add(labelControl27);
            purchasePanelControl.Controls.Add(labelControl28);
            purchasePanelControl.Controls.Add(labelControl37);
            purchasePanelControl.Controls.Add(labelControl36);
            purchasePanelControl.Controls.Add(labelControl35);
            purchasePanelControl.Controls.Add(labelControl34);
            purchasePanelControl.Controls.Add(labelControl33);
            purchasePanelControl.Controls.Add(labelControl32);
            purchasePanelControl.Controls.Add(labelControl31);
            purchasePanelControl.Controls.Add(labelControl30);
            purchasePanelControl.Controls.Add(labelControl29);
            purchasePanelControl.Location = new Point(25, 55);
            purchasePanelControl.Margin = new Padding(4);
            purchasePanelControl.Name = "purchasePanelControl";
            purchasePanelControl.Size = new Size(539, 239);
            purchasePanelControl.TabIndex = 6;
            // 
            // labelControl14
            // 
            labelControl14.Location = new Point(4, 111);
            labelControl14.Margin = new Padding(4);
            labelControl14.Name = "labelControl14";
            labelControl14.Size = new Size(100, 16);
            labelControl14.TabIndex = 4;
            labelControl14.Text = "Available Credits:";
            // 
            // availCreditPurchaseLabelControl
            // 
            availCreditPurchaseLabelControl.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            availCreditPurchaseLabelControl.Location = new Point(155, 111);
            availCreditPurchaseLabelControl.Margin = new Padding(4);
            availCreditPurchaseLabelControl.Name = "availCreditPurchaseLabelControl";
            availCreditPurchaseLabelControl.Size = new Size(6, 17);
            availCreditPurchaseLabelControl.TabIndex = 5;
            availCreditPurchaseLabelControl.Text = "-";
            // 
            // labelControl27
            // 
            labelControl27.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            labelControl27.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            labelControl27.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            labelControl27.DataBindings.Add(new Binding("Text", purchaseBindingSource, "SupplierAddress", true));
            labelControl27.Location = new Point(155, 168);
            labelControl27.Margin = new Padding(4);
            labelControl27.Name = "labelControl27";
            labelControl27.Size = new Size(342, 61);
            labelControl27.TabIndex = 3;
            labelControl27.Text = "-";
            labelControl27.UseMnemonic = false;
            // 
            // purchaseBindingSource
            // 
            purchaseBindingSource.DataSource = typeof(FormattedDisbursementSet);
            // 
            // labelControl28
            // 
            labelControl28.DataBindings.Add(new Binding("Text", purchaseBindingSource, "SupplierName", true));
            labelControl28.Location = new Point(155, 144);
            labelControl28.Margin = new Padding(4);
            labelControl28.Name = "labelControl28";
            labelControl28.Size = new Size(5, 16);
            labelControl28.TabIndex = 2;
            labelControl28.Text = "-";
            // 
            // labelControl37
            // 
            labelControl37.Location = new Point(155, 82);
            labelControl37.Margin = new Padding(4);
            labelControl37.Name = "labelControl37";
            labelControl37.Size = new Size(5, 16);
            labelControl37.TabIndex = 1;
            labelControl37.Text = "-";
            // 
            // labelControl36
            // 
            labelControl36.Location = new Point(4, 82);
            labelControl36.Margin = new Padding(4);
            labelControl36.Name = "labelControl36";
            labelControl36.Size = new Size(49, 16);
            labelControl36.TabIndex = 1;
            labelControl36.Text = "Balance:";
            // 
            // labelControl35
            // 
            labelControl35.Location = new Point(155, 59);
            labelControl35.Margin = new Padding(4);
            labelControl35.Name = "labelControl35";
            labelControl35.Size = new Size(5, 16);
            labelControl35.TabIndex = 1;
            labelControl35.Text = "-";
            // 
            // labelControl34
            // 
            labelControl34.Location = new Point(4, 56);
            labelControl34.Margin = new Padding(4);
            labelControl34.Name = "labelControl34";
            labelControl34.Size = new Size(82, 16);
            labelControl34.TabIndex = 1;
            labelControl34.Text = "Total Amount:";
            // 
            // labelControl33
            // 
            labelControl33.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelControl33.AutoEllipsis = true;
            labelControl33.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            labelControl33.Location = new Point(155, 30);
            labelControl33.Margin = new Padding(4);
            labelControl33.Name = "labelControl33";
            labelControl33.Size = new Size(380, 16);
            labelControl33.TabIndex = 1;
            labelControl33.Text = "-";
            // 
            // labelControl32
            // 
            labelControl32.Location = new Point(4, 30);
            labelControl32.Margin = new Padding(4);
            labelControl32.Name = "labelControl32";
            labelControl32.Size = new Size(119, 16);
            labelControl32.TabIndex = 1;
            labelControl32.Text = "Supplier Invoice No.:";
            // 
            // labelControl31
            // 
            labelControl31.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelControl31.AutoEllipsis = true;
            labelControl31.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            labelControl31.Location = new Point(155, 4);
            labelControl31.Margin = new Padding(4);
            labelControl31.Name = "labelControl31";
            labelControl31.Size = new Size(380, 16);
            labelControl31.TabIndex = 1;
            labelControl31.Text = "-";
            // 
            // labelControl30
            // 
            labelControl30.Location = new Point(4, 4);
            labelControl30.Margin = new Padding(4);
            labelControl30.Name = "labelControl30";
            labelControl30.Size = new Size(119, 16);
            labelControl30.TabIndex = 1;
            labelControl30.Text = "Purchase Reference:";
            // 
            // labelControl29
            // 
            labelControl29.Location = new Point(4, 144);
            labelControl29.Margin = new Padding(4);
            labelControl29.Name = "labelControl29";
            labelControl29.Size = new Size(89, 16);
            labelControl29.TabIndex = 1;
            labelControl29.Text = "Supplier Name:";
            // 
            // invoiceInfoPanel
            // 
            invoiceInfoPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            invoiceInfoPanel.Controls.Add(labelControl13);
            invoiceInfoPanel.Controls.Add(labelControl7);
            invoiceInfoPanel.Controls.Add(labelControl4);
            invoiceInfoPanel.Controls.Add(labelControl15);
            invoiceInfoPanel.Controls.Add(labelControl6);
            invoiceInfoPanel.Controls.Add(labelControl8);
            invoiceInfoPanel.Controls.Add(labelControl12);
            invoiceInfoPanel.Controls.Add(labelControl5);
            invoiceInfoPanel.Controls.Add(matterNameValueLabel);
            invoiceInfoPanel.Controls.Add(availCreditLabelControl);
            invoiceInfoPanel.Controls.Add(labelControl11);
            invoiceInfoPanel.Controls.Add(clientNameValueLabel);
            invoiceInfoPanel.Controls.Add(labelControl10);
            invoiceInfoPanel.Controls.Add(labelControl9);
            invoiceInfoPanel.Location = new Point(25, 55);
            invoiceInfoPanel.Margin = new Padding(4);
            invoiceInfoPanel.Name = "invoiceInfoPanel";
            invoiceInfoPanel.Size = new Size(539, 239);
            invoiceInfoPanel.TabIndex = 3;
            // 
            // labelControl13
            // 
            labelControl13.Location = new Point(4, 4);
            labelControl13.Margin = new Padding(4);
            labelControl13.Name = "labelControl13";
            labelControl13.Size = new Size(94, 16);
            labelControl13.TabIndex = 0;
            labelControl13.Text = "Invoice Number:";
            // 
            // labelControl7
            // 
            labelControl7.Location = new Point(4, 30);
            labelControl7.Margin = new Padding(4);
            labelControl7.Name = "labelControl7";
            labelControl7.Size = new Size(42, 16);
            labelControl7.TabIndex = 0;
            labelControl7.Text = "Matter:";
            // 
            // labelControl4
            // 
            labelControl4.Location = new Point(4, 88);
            labelControl4.Margin = new Padding(4);
            labelControl4.Name = "labelControl4";
            labelControl4.Size = new Size(82, 16);
            labelControl4.TabIndex = 0;
            labelControl4.Text = "Total Amount:";
            // 
            // labelControl15
            // 
            labelControl15.Location = new Point(4, 185);
            labelControl15.Margin = new Padding(4);
            labelControl15.Name = "labelControl15";
            labelControl15.Size = new Size(100, 16);
            labelControl15.TabIndex = 0;
            labelControl15.Text = "Available Credits:";
            // 
            // labelControl6
            // 
            labelControl6.Location = new Point(4, 152);
            labelControl6.Margin = new Padding(4);
            labelControl6.Name = "labelControl6";
            labelControl6.Size = new Size(49, 16);
            labelControl6.TabIndex = 0;
            labelControl6.Text = "Balance:";
            // 
            // labelControl8
            // 
            labelControl8.Location = new Point(4, 59);
            labelControl8.Margin = new Padding(4);
            labelControl8.Name = "labelControl8";
            labelControl8.Size = new Size(37, 16);
            labelControl8.TabIndex = 0;
            labelControl8.Text = "Client:";
            // 
            // labelControl12
            // 
            labelControl12.DataBindings.Add(new Binding("Text", invoiceBindingSource, "InvoiceNumber", true));
            labelControl12.Location = new Point(124, 4);
            labelControl12.Margin = new Padding(4);
            labelControl12.Name = "labelControl12";
            labelControl12.Size = new Size(5, 16);
            labelControl12.TabIndex = 0;
            labelControl12.Text = "-";
            // 
            // invoiceBindingSource
            // 
            invoiceBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedInvoice);
            // 
            // labelControl5
            // 
            labelControl5.Location = new Point(4, 120);
            labelControl5.Margin = new Padding(4);
            labelControl5.Name = "labelControl5";
            labelControl5.Size = new Size(77, 16);
            labelControl5.TabIndex = 0;
            labelControl5.Text = "Amount Paid:";
            // 
            // matterNameValueLabel
            // 
            matterNameValueLabel.DataBindings.Add(new Binding("Text", invoiceBindingSource, "MatterDetails", true));
            matterNameValueLabel.Location = new Point(124, 30);
            matterNameValueLabel.Margin = new Padding(4);
            matterNameValueLabel.Name = "matterNameValueLabel";
            matterNameValueLabel.Size = new Size(5, 16);
            matterNameValueLabel.TabIndex = 0;
            matterNameValueLabel.Text = "-";
            // 
            // availCreditLabelControl
            // 
            availCreditLabelControl.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            availCreditLabelControl.Location = new Point(124, 185);
            availCreditLabelControl.Margin = new Padding(4);
            availCreditLabelControl.Name = "availCreditLabelControl";
            availCreditLabelControl.Size = new Size(6, 17);
            availCreditLabelControl.TabIndex = 0;
            availCreditLabelControl.Text = "-";
            // 
            // labelControl11
            // 
            labelControl11.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            labelControl11.DataBindings.Add(new Binding("Text", invoiceBindingSource, "Balance", true, DataSourceUpdateMode.OnValidation, null, "C2"));
            labelControl11.Location = new Point(124, 152);
            labelControl11.Margin = new Padding(4);
            labelControl11.Name = "labelControl11";
            labelControl11.Size = new Size(6, 17);
            labelControl11.TabIndex = 0;
            labelControl11.Text = "-";
            // 
            // clientNameValueLabel
            // 
            clientNameValueLabel.DataBindings.Add(new Binding("Text", invoiceBindingSource, "ClientFullName", true));
            clientNameValueLabel.Location = new Point(124, 59);
            clientNameValueLabel.Margin = new Padding(4);
            clientNameValueLabel.Name = "clientNameValueLabel";
            clientNameValueLabel.Size = new Size(5, 16);
            clientNameValueLabel.TabIndex = 0;
            clientNameValueLabel.Text = "-";
            // 
            // labelControl10
            // 
            labelControl10.DataBindings.Add(new Binding("Text", invoiceBindingSource, "AmountPaid", true, DataSourceUpdateMode.OnValidation, null, "C2"));
            labelControl10.Location = new Point(124, 120);
            labelControl10.Margin = new Padding(4);
            labelControl10.Name = "labelControl10";
            labelControl10.Size = new Size(5, 16);
            labelControl10.TabIndex = 0;
            labelControl10.Text = "-";
            // 
            // labelControl9
            // 
            labelControl9.DataBindings.Add(new Binding("Text", invoiceBindingSource, "TotalAmount", true, DataSourceUpdateMode.OnValidation, null, "C2"));
            labelControl9.Location = new Point(124, 88);
            labelControl9.Margin = new Padding(4);
            labelControl9.Name = "labelControl9";
            labelControl9.Size = new Size(5, 16);
            labelControl9.TabIndex = 0;
            labelControl9.Text = "-";
            // 
            // panelControl1
            // 
            panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelControl1.Controls.Add(groupControl1);
            panelControl1.Controls.Add(groupControl2);
            panelControl1.Dock = DockStyle.Fill;
            panelControl1.Location = new Point(0, 118);
            panelControl1.Margin = new Padding(4);
            panelControl1.Name = "panelControl1";
            panelControl1.Padding = new Padding(4);
            panelControl1.Size = new Size(610, 538);
            panelControl1.TabIndex = 3;
            // 
            // ApplyCreditNoteView
            // 
            AutoScaleDimensions = new SizeF(120F, 120F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(panelControl1);
            Controls.Add(ribbonControl);
            Margin = new Padding(5);
            Name = "ApplyCreditNoteView";
            Size = new Size(610, 656);
            ((ISupportInitialize)ValidationProvider).EndInit();
            ((ISupportInitialize)ErrorProvider).EndInit();
            ((ISupportInitialize)groupControl1).EndInit();
            groupControl1.ResumeLayout(false);
            groupControl1.PerformLayout();
            ((ISupportInitialize)creditSourceComboBoxEdit.Properties).EndInit();
            ((ISupportInitialize)ribbonControl).EndInit();
            ((ISupportInitialize)amountTextEdit.Properties).EndInit();
            ((ISupportInitialize)memoEdit1.Properties).EndInit();
            ((ISupportInitialize)issueDateEdit.Properties.CalendarTimeProperties).EndInit();
            ((ISupportInitialize)issueDateEdit.Properties).EndInit();
            ((ISupportInitialize)groupControl2).EndInit();
            groupControl2.ResumeLayout(false);
            ((ISupportInitialize)disbursementPanelControl).EndInit();
            disbursementPanelControl.ResumeLayout(false);
            disbursementPanelControl.PerformLayout();
            ((ISupportInitialize)disbursementBindingSource).EndInit();
            ((ISupportInitialize)purchasePanelControl).EndInit();
            purchasePanelControl.ResumeLayout(false);
            purchasePanelControl.PerformLayout();
            ((ISupportInitialize)purchaseBindingSource).EndInit();
            ((ISupportInitialize)invoiceInfoPanel).EndInit();
            invoiceInfoPanel.ResumeLayout(false);
            invoiceInfoPanel.PerformLayout();
            ((ISupportInitialize)invoiceBindingSource).EndInit();
            ((ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
