/*
 * Handles the invoice list's split-invoice button and debtor-plan submenu. Each handler reads the
 * current or selected grid rows as FormattedInvoice objects and passes them to the presenter.
 * While the submenu opens, the date and plan editors are filled from the first selected invoice
 * with _loadingDebtorPlanPopup set, so planLookUpEdit_EditValueChanged ignores changes raised
 * during that fill. Notice dates are committed through UpdateSelectedDate when Return or the
 * Delete button is pressed.
 */
#region Using Statements

using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System;
using LANBEREX.Accounting.Library;
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
#endregion

namespace LANBEREX.SmartClient.Accounting.Views
{
	public partial class InvoiceListView : ItemListView, IInvoiceListView
	{
		private void splitInvoiceBarButton_ItemClick(object sender, ItemClickEventArgs e)
		{
			// ignore this click if there are no invoices
			if (itemBindingSource.Current == null)
			{
				return;
			}

			FormattedInvoice invoice = (FormattedInvoice)itemBindingSource.Current;

			// The split view is created inside a new child WorkItem and also added to this
			// WorkItem's SmartParts before it is shown.
			InvoiceSplitView splitView = WorkItem.WorkItems.AddNew<WorkItem>().SmartParts.AddNew<InvoiceSplitView>();
			Icon icon = Icon.FromHandle(IconResources.SplitInvoice_16.GetHicon());
			WorkItem.SmartParts.Add(splitView);
			// Location centres the window on the primary screen; for example, a screen width of
			// 1920 and a view width of 600 gives x = 660.
			WorkItem.Workspaces["ModalWindows"]
				.Show(splitView, new WindowSmartPartInfo()
				{
					Location = new Point((Screen.PrimaryScreen.Bounds.Width - splitView.Width) / 2, (Screen.PrimaryScreen.Bounds.Height - splitView.Height) / 2),
					Title = "Split Invoice",
					MinimizeBox = false,
					MaximizeBox = false,
					Modal = true,
					Width = splitView.Width,
					Height = splitView.Height,
					Icon = icon
				});
			// The Icon was built from a handle made by GetHicon, so it is disposed once Show has
			// returned.
			icon.Dispose();

			// if the split window was OK'd (not cancelled) submit the split parts to the server
			if (splitView.DialogResult == DialogResult.OK)
			{
				InvoiceSplitInfo splits = splitView.Splits;
				_presenter.SplitInvoice(invoice, splits.Parts);
			}
		}

		private void debtorPlanSubMenu_Popup(object sender, EventArgs e)
		{
			try
			{
				// The flag is set before the editors are assigned, and the finally block clears it
				// even on the early returns below.
				_loadingDebtorPlanPopup = true;
				// Set the send date to today by default.
				sendNoticeAfterBarEditItem.EditValue = DateTime.Today;

				// ignore this click if there are no invoices
				if (itemBindingSource.Current == null)
				{
					return;
				}

				// Only the first selected row is used; with no rows selected the editors keep
				// today's date.
				FormattedInvoice invoice = invoiceDataGridView.GetSelectedRows()
					.Select((handle) => (FormattedInvoice)invoiceDataGridView.GetRow(handle))
					.FirstOrDefault();

				if (invoice == null)
				{
					return;
				}

				// An invoice with no DebtorNoticeSentOn falls back to today's date.
				sendNoticeAfterBarEditItem.EditValue = invoice.DebtorNoticeSentOn ?? DateTime.Today;
				debtorPlanBarEditItem.EditValue = invoice.DebtorPlanID;
			}
			finally
			{
				_loadingDebtorPlanPopup = false;
			}
		}

		private void planLookUpEdit_EditValueChanged(object sender, EventArgs e)
		{
			if (_loadingDebtorPlanPopup)
			{
				return;
			}

			if (itemBindingSource.Current == null)
			{
				return;
			}

			// The plan is applied to every selected row, not only the current one, and a null
			// EditValue is passed on as null.
			var invoices = (invoiceDataGridView.GetSelectedRows()
				.Select((handle) => (FormattedInvoice)invoiceDataGridView.GetRow(handle)))
				.ToArray();

			_presenter.SetDebtorPlan(invoices, (long?)debtorPlanBarEditItem.EditValue);

		}

		private void markNoticeForResend_ItemClick(object sender, ItemClickEventArgs e)
		{
			// ignore this click if there are no invoices
			if (itemBindingSource.Current == null)
			{
				return;
			}

			// Every selected row is marked, not only the current one.
			var invoices = (invoiceDataGridView.GetSelectedRows()
				.Select((handle) => (FormattedInvoice)invoiceDataGridView.GetRow(handle)))
				.ToArray();

			_presenter.MarkForResend(invoices);
		}

		private void sendNoticeAfterBarEdit_EditValueChanged(object sender, EventArgs e)
		{
		}

		private void sendNoticeAfterBarEdit_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				UpdateSelectedDate(sender, _presenter.UpdateLastNoticeDate);
			}
		}

		/// <summary>
		/// Fired if the user clicks on the repository item button. In this case, we only want 
		/// to deal with the Clear button.
		/// </summary>
		private void sendNoticeAfterRepositoryItem_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			// Other button kinds are ignored.
			if (e.Button.Kind == ButtonPredefines.Delete)
			{
				UpdateSelectedDate(sender, _presenter.UpdateLastNoticeDate);
			}
		}

	}
}
