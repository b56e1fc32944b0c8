/*
 * Lets the user view, add, edit and delete discounts in a grid and save the changes through the
 * accounting service. LoadSettings fetches the discounts, wraps each one in a FormattedDiscount
 * inside a change-tracking list and binds that list to the grid. The Add and Delete buttons change
 * the same list. Commit runs ValidateChildren, sends the updated and deleted items to
 * SaveDiscounts, then reloads. LoadSettings must run before validation, Commit or either button,
 * because they all use _discounts.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI;
using Constants = LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using System.Windows.Forms;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using DevExpress.Utils;

namespace LANBEREX.SmartClient.Accounting.Views
{
	[SmartPart]
	public partial class DiscountsConfigView : BaseView, ISettingsItemView, ICommitableView
	{
		[ServiceDependency]
		public IAccountingService AccountingService { get; set; }

		[ServiceDependency]
		public IMessageBoxService MessageBoxService { get; set; }

		public DiscountsConfigView()
		{
			InitializeComponent();

			colDiscountPercent.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
			
		}

		#region ISettingsItemView Members

		/// <summary>
		/// Records which wrapped discounts were added, updated or deleted since the last load; a
		/// new list replaces it on every LoadSettings.
		/// </summary>
		private DecoratedItemTrackingList<Discount, FormattedDiscount> _discounts;

		public void LoadSettings()
		{
			//get all discounts
			_discounts = new DecoratedItemTrackingList<Discount, FormattedDiscount>(AccountingService.FindDiscounts(new DiscountSearchCriteria()).ToList(),
				a => new FormattedDiscount(a));
			
			discountBindingSource.DataSource = _discounts;

			// AddNew on the list gets its item from this handler: a FormattedDiscount wrapping an
			// empty Discount.
			_discounts.AddingNew += (s, e) =>
			{
				e.NewObject = new FormattedDiscount(new Discount());
			};
		}


		#endregion

		public override bool ValidateChildren()
		{
			bool result = true;
			// The base result stands unless one of the discount checks below fails.
			result = base.ValidateChildren();

			//remove any new entries that had no data entered.
			var blankRows = _discounts.GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Added).Where(dc => String.IsNullOrWhiteSpace(dc.Inner.DiscountCode) && String.IsNullOrWhiteSpace(dc.Inner.DiscountDescription));

			// An added row whose code and description are both blank is removed, so it is dropped
			// instead of tripping the "code required" check.
			if (blankRows.Count() > 0)
			{
				foreach(FormattedDiscount d in blankRows)
				{
					_discounts.Remove(d);
				}
				
			} 
			//check all required fields are present
			if (_discounts.GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Updates).Any(dc => String.IsNullOrWhiteSpace(dc.Inner.DiscountCode)))
			{
				MessageBoxService.Show("Discount codes must be specified for all entries.");
				result = false;
			}
			else if (_discounts.GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Updates).Any(dc => String.IsNullOrWhiteSpace(dc.Inner.DiscountDescription)))
			{
				MessageBoxService.Show("Discount description must be specified for all entries.");
				result = false;
			}

			//check percent
			else if (_discounts.GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Updates).Any(dc => dc.Inner.DiscountPercent  < 0))
			{
				MessageBoxService.Show("Discount percent cannot be negative.");
				result = false;
			}
			else if (_discounts.GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Updates).Any(dc => dc.Inner.DiscountPercent > 100))
			{
				MessageBoxService.Show("Discount percent cannot exceed 100%.");
				result = false;
			}
			else if (_discounts.GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Updates).Any(dc => !CountDecimalPlaces(dc.Inner.DiscountPercent)))
			{
				MessageBoxService.Show("Discount percent can only have 1 decimal place.");
				result = false;
			}
			//check for duplicate names, (ignoring white space)
			else if (_discounts.GroupBy(dc => dc.Inner.DiscountCode.ToLower().Trim()).Any(g => g.Count() > 1))
			{
				MessageBoxService.Show("Discount code must be unique.");
				result = false;
			}

			return result;

		}
		#region ICommitableView Members

		public bool Commit()
		{
			if (!ValidateChildren())
				return false;

			try
			{
				// Updated items go as an array of plain Discount entities; deleted items go only
				// as their IDs.
				AccountingService.SaveDiscounts(
						_discounts.GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Updates).Select(cc => cc.Inner).ToArray(),
						_discounts.GetChanges(LANBEREX.Infrastructure.Interface.Constants.EntityChangeType.Deleted).Select(defn => defn.DiscountID).ToList());

			}
			catch (Exception e)
			{
				// On failure the edits stay in the list, so the user can correct them and commit
				// again.
				MessageBoxService.Show(e.Message, "Edit Discounts");
				return false;
			}

			// Reloading replaces the tracking list, so saved changes are not counted as pending on
			// the next Commit.
			LoadSettings();
			return true;

		}

		public void Cancel() { }
		#endregion

		void addDiscountButton_Click(object sender, EventArgs e)
		{
			FormattedDiscount newDiscount = _discounts.AddNew();
			// The list index is turned into a grid row handle, so focus lands on the new row even
			// if the grid's row order differs from the list.
			discountGridView.FocusedRowHandle = discountGridView.GetRowHandle(_discounts.IndexOf(newDiscount));
			discountGridView.FocusedColumn = colDiscountCode;

			// Immediately enter edit mode
			discountGridView.ShowEditor();
		}

		void deleteDiscountButton_Click(object sender, EventArgs e)
		{
			//ensure a discount is selected
			if(!(discountGridView.GetFocusedRow() is FormattedDiscount))
			{
				return;
			}
			
			var result = MessageBoxService.Show(
				"Are you sure you want to delete this discount?",
				"Discount Config",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Exclamation
				);

			if (result == DialogResult.Yes)
			{
				discountGridView.DeleteRow(discountGridView.FocusedRowHandle);
			}
		}

		private bool CountDecimalPlaces(decimal input)
		{
			// 12.5 * 10 = 125 equals (int)125, which passes; 12.55 * 10 = 125.5 is not 125, which
			// fails. By the time this runs, earlier checks have limited values to 0–100, so the
			// int cast cannot overflow.
			return input * 10 == (int)(input * 10);
		}
	}
}
