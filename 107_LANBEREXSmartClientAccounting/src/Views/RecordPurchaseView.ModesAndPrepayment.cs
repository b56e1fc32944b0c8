/*
 * Switches the purchase form between editable and read-only layouts and between purchase and
 * credit-note wording, re-totals tax and balance when an allocation row is validated, and builds a
 * prepayment schedule. CalculatePrepayment takes the one account allocation from _disbursementSet
 * and a day or month count from the editors. It asks prepaymentController first for the dates and
 * then for the allocation rows, stores the rows in scheduleList, and refreshes
 * allocationGridViewForPrepayment. The radio-button handlers enable one period editor and clear
 * the other before the calculate button is used.
 */
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Microsoft.Practices.CompositeUI.SmartParts;
using System;
using BaseView = LANBEREX.SmartClient.Infrastructure.Library.Views.BaseView;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.WinForms;
using LANBEREX.SmartClient.BusinessCore.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library;
using Humanizer;
using SelbeRa.Accounting.Resources;
using AutoMapper;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public partial class RecordPurchaseView : BaseView, IRecordPurchaseView
    {
        #region Form Methods
        private void AllocationGridView_ValidateRow(object sender, ValidateRowEventArgs e)
        {
            // Runs on each row validation only to recompute tax and balance; it never sets
            // e.Valid, so it does not reject the row.
            CalculateTaxAndBalance();
        }

        private void SupplierButton_TextLeave(object sender, EventArgs e)
        {
            // The "as" cast yields null when the edit value is not a FormattedSupplier, and that
            // null is passed on unchanged.
            var supplier = supplierButtonEdit.EditValue as FormattedSupplier;
            SetSelectedSupplier(supplier, true);
        }

        /// <summary>
        /// Both this method and SetViewForCreditNote write paymentsXtraTabPage.PageVisible, so
        /// calling SetEditability(false) after SetViewForCreditNote shows the payments tab again.
        /// </summary>
        private void SetEditability(bool editable)
        {
            matterButtonEdit.ReadOnly = !editable;
            purchaseDetailsGroupControl.Enabled = editable;
            groupControl2.Enabled = editable;

            componentsXtraTabPage.PageVisible = editable;
            paymentsXtraTabPage.PageVisible = !editable;

            recordRibbonPageGroup.Visible = editable;
        }

        /// <summary>
        /// Restores purchase wording, the save-new button and the due date, but leaves alone the
        /// payments tab and billing columns that SetViewForCreditNote hides.
        /// </summary>
        private void SetViewForPurchase()
        {
            antDisbRibbonPage.Text = UIResources.Purchase;
            recordRibbonPageGroup.Text = UIResources.Purchase;
            saveNewBarButtonItem.Visibility = BarItemVisibility.Always;
            saveAsScheduleBarButtonItem.Visibility = BarItemVisibility.Always;
            groupControl4.Text = UIResources.Purchase;
            labelControl1.Text = UIResources.RecordPurchaseInstructions;
            purchaseDetailsGroupControl.Text = UIResources.Purchase;
            dueOnLabel.Visible = dueDateEdit.Visible = true;
            invoiceNoLabel.Text = UIResources.InvoiceNumber;
        }

        /// <summary>
        /// Credit notes hide save-new, the due date, the payments tab and the billing status, tax
        /// code and reference columns.
        /// </summary>
        public void SetViewForCreditNote()
        {
            antDisbRibbonPage.Text = UIResources.CreditNote;
            recordRibbonPageGroup.Text = UIResources.CreditNote;
            saveNewBarButtonItem.Visibility = BarItemVisibility.Never;
            saveAsScheduleBarButtonItem.Visibility = BarItemVisibility.Always;
            groupControl4.Text = UIResources.CreditNote;
            labelControl1.Text = UIResources.SupplierCreditNoteInstructions;
            purchaseDetailsGroupControl.Text = UIResources.CreditNote;
            dueOnLabel.Visible = dueDateEdit.Visible = false;
            invoiceNoLabel.Text = UIResources.CreditNoteReference;
            paymentsXtraTabPage.PageVisible = false;

            colBillingStatus.Visible = false;
            colBillingTaxCode.Visible = false;
            colReferenceNumber.Visible = false;
        }

        private void supplierReferenceTextEdit_Leave(object sender, EventArgs e)
        {
            // Checks the reference against the supplier picked last, which may be null if none was
            // resolved.
            ValidateSupplierInvoiceNumber(_selectedSupplier);
        }

        private void calculatePrepaymentButton_Click(object sender, EventArgs e)
        {
            CalculatePrepayment();
        }

        private void CalculatePrepayment()
        {
            // Clearing first means any early return below leaves an empty schedule rather than one
            // from an earlier calculation.
            scheduleList.Clear();
            var allocations = _disbursementSet.Disbursements;
            // A null or empty list is rejected, and so is a list whose first item's target type
            // text does not equal allocationTargetType.
            if (allocations is null || !allocations.Any() || !allocations[0].AllocationTargetType.ToString().Equals(allocationTargetType))
            {
                MessageBox.Show("An Account type allocation must be selected to use the Prepayment feature",
                    "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (allocations.Count > 1)
            {
                MessageBox.Show("Prepayments cannot be calculated for more than 1 item",
                        "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Validate is called first, and because of short-circuiting ValidateChildren runs only
            // when Validate succeeds.
            if (!Validate() || !ValidateChildren())
            {
                MessageBox.Show("Please correct the purchase before calculating prepayments",
                    "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Single cannot fail here because the checks above leave exactly one allocation.
            var disbursementItem = allocations.Single();
            string accountType = disbursementItem.Account.AccountName;
            long accountID = disbursementItem.Account.AccountID;
            decimal amount = disbursementItem.Amount;
            DateTime startDate = Convert.ToDateTime(startDateEdit.EditValue);
            // If neither radio button is checked, period stays 0 and datesList stays empty, and
            // both are still passed to the controller.
            int period = 0;
            List<DateTime> datesList = new List<DateTime>();

            if (dailyRadioButton.Checked)
            {
                monthEdit.EditValue = "";
                if (string.IsNullOrEmpty(dayEdit.Text))
                {
                    MessageBox.Show("Please set the Daily Accrural Period",
                       "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Values below 1 are clamped and written back to the editor, so an entry of 0
                // becomes 1. Non-numeric text throws from Convert.ToInt32, and that call sits
                // outside the try block.
                period = Math.Max(Convert.ToInt32(dayEdit.EditValue), 1);
                dayEdit.EditValue = period;
                datesList = prepaymentController.GetNumberOfDaysFromDate(startDate, period);
                // The split is only displayed and is not passed to the controller. For example,
                // 100.00 over 3 days shows 33.33.
                var split = Math.Round(amount / period, 2);
                dailyAmountSplitEdit.EditValue = split;
            }
            else if (monthlyRadioButton.Checked)
            {
                dayEdit.EditValue = "";
                dailyAmountSplitEdit.EditValue = "";
                if (string.IsNullOrEmpty(monthEdit.Text))
                {
                    MessageBox.Show("Please set the Monthly Accrural Period",
                       "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                period = Math.Max(Convert.ToInt32(monthEdit.EditValue), 1);
                monthEdit.EditValue = period;
                // The monthly path strips the time with .Date, while the daily path passes
                // startDate unchanged.
                datesList = prepaymentController.GetNumberOfMonthsFromDate(startDate.Date, period);
            }

            try
            {
                // The controller gets the full amount rather than the split, along with the
                // account name and ID used to build each schedule row.
                var schedule = prepaymentController.CalculatePrepaymentAllocations(datesList, amount, period, accountType, accountID);
                // The list is cleared again so the grid shows only this result.
                scheduleList.Clear();
                scheduleList.AddRange(schedule);
                allocationGridViewForPrepayment.RefreshData();
            }
            catch (Exception ex)
            {
                // Any failure is shown as an error dialog, and scheduleList stays empty from the
                // earlier clear.
                MessageBox.Show(ex.Message, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void monthlyRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Enables the month count and clears and disables the day fields, so only the monthly
            // inputs feed CalculatePrepayment.
            monthEdit.Enabled = true;
            dayEdit.EditValue = "";
            dayEdit.Enabled = false;
            dailyAmountSplitEdit.EditValue = "";
            calculatePrepaymentButton.Enabled = true;
        }

        private void dailyRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            dayEdit.Enabled = true;
            // Clears and disables the month count. The daily split is left as it is, because
            // CalculatePrepayment overwrites it.
            monthEdit.EditValue = "";
            monthEdit.Enabled = false;
            calculatePrepaymentButton.Enabled = true;
        }
        #endregion       

        protected override void Dispose(bool disposing)
        {
            // The designer's components container is released only on an explicit dispose, not
            // during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
