/*
 * Handles the editing events of the employee billing view. It covers the target-unit sections, the
 * budget grid for the chosen budget type, the signature image, the navigation bar groups and the
 * rate-set picker. Switching a target mode clears the values of editors that are no longer in use,
 * so only the active mode's numbers remain. Most handlers set the shared isDirty flag, which
 * Dispose reads with the budget editor's IsDirty to decide whether to fire the change event after
 * a commit. Budget rows move between _allEmployeeBudgets and _selectedBudgets through
 * PersistSelectedBudget and LoadBudgets, in that order.
 */
#region

using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraNavBar;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI.EventBroker;

#endregion

namespace LANBEREX.SmartClient.Accounting.Views
{
	public partial class EmployeeBillingView : BaseView, IRibbonTabPageView, IEmployeeBillingView, ICommitableView
	{
		private void amountNonchargeableCheckEdit_CheckedChanged(  object sender  ,  EventArgs e )
		{
			// Checking keeps whatever fixed daily value is already there, and unchecking nulls it.
			// The accordion element is then expanded or collapsed to match the check box.
			amountNonchargeableFixedDailySpinEdit.EditValue = amountNonchargeableCheckEdit.Checked
				                                                  ? amountNonchargeableFixedDailySpinEdit.EditValue
				                                                  : null;
			amountNonchargeableAccordionControlElement.Expanded = amountNonchargeableCheckEdit.Checked;
		}

		private void Field_EditValueChanging( object sender, ChangingEventArgs e )
		{
			// A change away from null does not set isDirty, so filling an empty field is not
			// counted as an edit; changing an existing value is.
			if ( e.OldValue != null )
			{
				isDirty = true;
			}
		}

		private void timedChargeableRadioGroup_SelectedIndexChanged(  object sender  ,  EventArgs e )
		{
			// Index 0 is fixed daily, 1 is per-day, and 2 is weekly. Only the selected mode's
			// editors stay enabled and keep their values. With index -1 all three are disabled and
			// cleared.
			var isFixed = timedChargeableRadioGroup.SelectedIndex == 0;
			var isVar = timedChargeableRadioGroup.SelectedIndex == 1;
			var isWeekly = timedChargeableRadioGroup.SelectedIndex == 2;

			timedChargeableFixedDailySpinEdit.Enabled = isFixed;
			timedChargeableFixedDailyUnitsLabel.Enabled = isFixed;
			timedChargeableFixedDailySpinEdit.EditValue = isFixed
				                                              ? timedChargeableFixedDailySpinEdit.EditValue
				                                              : null;

			// The per-day panel is enabled as a whole, but each day's value is cleared one by one.
			// For example, picking weekly nulls all seven day editors and the fixed daily editor.
			timedChargeableVarDailyPanel.Enabled          = isVar;
			timedChargeableMonSpinEdit.EditValue         = isVar ? timedChargeableMonSpinEdit.EditValue : null;
			timedChargeableTuesSpinEdit.EditValue        = isVar ? timedChargeableTuesSpinEdit.EditValue : null;
			timedChargeableWedSpinEdit.EditValue         = isVar ? timedChargeableWedSpinEdit.EditValue : null;
			timedChargeableThursSpinEdit.EditValue       = isVar ? timedChargeableThursSpinEdit.EditValue : null;
			timedChargeableFriSpinEdit.EditValue         = isVar ? timedChargeableFriSpinEdit.EditValue : null;
			timedChargeableSatSpinEdit.EditValue         = isVar ? timedChargeableSatSpinEdit.EditValue : null;
			timedChargeableSunSpinEdit.EditValue         = isVar ? timedChargeableSunSpinEdit.EditValue : null;

			timedChargeableWeeklySpinEdit.Enabled = isWeekly;
			timedChargeableWeeklyUnitsLabel.Enabled = isWeekly;
			timedChargeableWeeklySpinEdit.EditValue = isWeekly
				                                          ? timedChargeableWeeklySpinEdit.EditValue
				                                          : null;

			isDirty = true;
		}

		/// <summary>
		/// Mirrors the chargeable handler for the nonchargeable targets, with the same index
		/// meanings and clearing rules.
		/// </summary>
		private void timedNonchargeableRadioGroup_SelectedIndexChanged(  object sender  ,  EventArgs e )
		{
			var isFixed  = timedNonchargeableRadioGroup.SelectedIndex == 0;
			var isVar    = timedNonchargeableRadioGroup.SelectedIndex == 1;
			var isWeekly = timedNonchargeableRadioGroup.SelectedIndex == 2;

			timedNonchargeableFixedDailySpinEdit.Enabled = isFixed;
			timedNonchargeableFixedDailyUnitsLabel.Enabled = isFixed;
			timedNonchargeableFixedDailySpinEdit.EditValue = isFixed
				                                                 ? timedNonchargeableFixedDailySpinEdit.EditValue
				                                                 : null;

			timedNonchargeableVarDailyPanel.Enabled           = isVar;
			timedNonchargeableMonSpinEdit.EditValue          = isVar ? timedNonchargeableMonSpinEdit.EditValue : null;
			timedNonchargeableTuesSpinEdit.EditValue         = isVar ? timedNonchargeableTuesSpinEdit.EditValue : null;
			timedNonchargeableWedSpinEdit.EditValue          = isVar ? timedNonchargeableWedSpinEdit.EditValue : null;
			timedNonchargeableThursSpinEdit.EditValue        = isVar ? timedNonchargeableThursSpinEdit.EditValue : null;
			timedNonchargeableFriSpinEdit.EditValue          = isVar ? timedNonchargeableFriSpinEdit.EditValue : null;
			timedNonchargeableSatSpinEdit.EditValue          = isVar ? timedNonchargeableSatSpinEdit.EditValue : null;
			timedNonchargeableSunSpinEdit.EditValue          = isVar ? timedNonchargeableSunSpinEdit.EditValue : null;

			timedNonchargeableWeeklySpinEdit.Enabled = isWeekly;
			timedNonchargeableWeeklyUnitsLabel.Enabled = isWeekly;
			timedNonchargeableWeeklySpinEdit.EditValue = isWeekly
				                                             ? timedNonchargeableWeeklySpinEdit.EditValue
				                                             : null;

			isDirty = true;
		}

		private void timedChargeableAccordionControlElement_Click(  object sender  ,  EventArgs e )
		{
			// Clicking the accordion header toggles its check box, which raises that box's
			// CheckedChanged. The view is marked dirty even if nothing else changes.
			timedChargeableCheckEdit.Checked = !timedChargeableCheckEdit.Checked;
			isDirty                                 = true;
		}

		private void amountChargeableAccordionControlElement_Click(  object sender  ,  EventArgs e )
		{
			amountChargeableCheckEdit.Checked = !amountChargeableCheckEdit.Checked;
			isDirty                                  = true;
		}

		private void timedNonchargeableAccordionControlElement_Click(  object sender  ,  EventArgs e )
		{
			timedNonchargeableCheckEdit.Checked = !timedNonchargeableCheckEdit.Checked;
			isDirty                                    = true;
		}

		private void amountNonchargeableAccordionControlElement_Click(  object sender  ,  EventArgs e )
		{
			amountNonchargeableCheckEdit.Checked = !amountNonchargeableCheckEdit.Checked;
			isDirty                                     = true;
		}

		private void timedChargeableVarDaily_EditValueChanged(  object sender  ,  EventArgs e )
		{
			// The total is read from _employee.ByDayTargetUnits, not from the day editors.
			CalculateTimedChargeableVarDailyTotal();
		}

		private void timedNonchargeableVarDaily_EditValueChanged(  object sender  ,  EventArgs e )
		{
			CalculateTimedNonchargeableVarDailyTotal();
		}

		private void CalculateTimedChargeableVarDailyTotal()
		{
			// Counts only days that have a value. If no day has one, the result is null, so the
			// total box is empty rather than 0. For example, Mon 3, Tue 4 and the rest null gives
			// 7.
			var computed = _employee.ByDayTargetUnits.ToDictionary()
			                        .Where( d => d.Value.HasValue )
			                        .Count() > 0
				               ? _employee.ByDayTargetUnits.ToDictionary()
				                          .Where( d => d.Value.HasValue )
				                          .Sum( d => d.Value.Value )
				               : ( int? )null;
				
			timedChargeableVarDailyTotalTextEdit.EditValue = computed;
		}

		private void CalculateTimedNonchargeableVarDailyTotal()
		{
			// Same rule as the chargeable total, applied to ByDayNonChargeableTargetUnits.
			var computed = _employee.ByDayNonChargeableTargetUnits.ToDictionary()
			                        .Where( d => d.Value.HasValue )
			                        .Count() > 0
				               ? _employee.ByDayNonChargeableTargetUnits.ToDictionary()
				                          .Where( d => d.Value.HasValue )
				                          .Sum( d => d.Value.Value )
				               : ( int? )null;

			timedNonchargeableVarDailyTotalTextEdit.EditValue = computed;
		}

		private void budgetTypeLookUpEdit_EditValueChanged(  object sender  ,  EventArgs e )
		{
			// PersistSelectedBudget must run first. LoadBudgets replaces _selectedBudgets with
			// fresh wrappers for the new type, so reversing the calls would drop rows added under
			// the old type.
			PersistSelectedBudget();
			LoadBudgets();
		}

		private void LoadBudgets()
		{
			// With no type chosen, the first type in budgetTypeBindingSource becomes the default.
			// First throws if the binding source is empty.
			if ( budgetTypeLookUpEdit.EditValue == null )
			{
				_selectedBudgetType = budgetTypeBindingSource.Cast<FeeEarnerBudgetTypeInfo>()
				                                             .Select( bt => ( FeeEarnerBudgetType )bt.InternalValue )
				                                             .First();
				budgetTypeLookUpEdit.EditValue = _selectedBudgetType;
			}

			// The editor value is unboxed, so it must hold a FeeEarnerBudgetType at this point.
			_selectedBudgetType = ( FeeEarnerBudgetType )budgetTypeLookUpEdit.EditValue;

			// Each call builds new UIAccountBudget wrappers from the budgets that pass
			// IsSelectedBudgetType, and hands them to the budget editor.
			_selectedBudgets = _allEmployeeBudgets.Where( IsSelectedBudgetType )
			                                      .Select( bud => new UIAccountBudget( bud.AccountBudget ) )
			                                      .ToList();

			_budgetEditView.LoadData( _selectedBudgets );
		}

		private void LoadSignature()
		{
			// An employee with a null, empty or whitespace StorageID has no stored signature to
			// fetch.
			if ( string.IsNullOrWhiteSpace( _employee.StorageID ) )
			{
				return;
			}

			var storageBytes = _presenter.LoadSignature();
			// When the presenter returns null bytes, the current picture is left as it is. The
			// stream stays open, which Image.FromStream needs for the life of the image.
			if ( storageBytes != null )
			{
				SetSignature( Image.FromStream( new MemoryStream( storageBytes ) ) );
			}
		}

		private void PersistSelectedBudget()
		{
			// If either list is null, nothing is added.
			if ( _selectedBudgets != null && _allEmployeeBudgets != null )
			{
				// Each UI budget wraps the account budget it edits, so edited rows are already
				// written back; a row whose account budget no employee budget holds is added.
				var existing = _allEmployeeBudgets.Select( b => b.AccountBudget ).ToList();

				//save added
				_selectedBudgets.Where( sb => !existing.Contains( sb.Inner ) )
				                .ForEach( AddEmployeeBudget );
			}
		}

		#region Supporting Methods

		public DevExpress.XtraBars.BarCheckItem TabBarItem
		{
			// Returns no ribbon tab item for this view.
			get { return null; }
		}

		public void OnPageActivate()
		{
			// Each activation of the page reloads its data through the presenter.
			_presenter.LoadData();
		}

		public void OnPageDeactivate()
		{
		}

		public void OnPageLoad()
		{
		}

		#endregion

		private void navBarGroupControlContainer3_Resize(  object sender  ,  EventArgs e )
		{
			ResizeGroupControls();
		}

		private void ResizeGroupControls()
		{
			foreach ( NavBarGroup group in navBarControl.Groups.OfType< NavBarGroup >() )
			{
				// Each group gets the control's client height minus 140 pixels. For example, 600
				// gives 460.
				group.GroupClientHeight = navBarControl.ClientRectangle.Height - 140;
			}
		}

		private void navBarControl_GroupExpanded(  object sender  ,  NavBarGroupEventArgs e )
		{
			// After any group expands, every other group is collapsed, so at most one stays open.
			foreach ( NavBarGroup group in navBarControl.Groups.OfType< NavBarGroup >() )
			{
				if ( e.Group != group )
				{
					group.Expanded = false;
				}
			}
		}

		private void navBarControl_Click(  object sender  ,  EventArgs e )
		{
			// Only clicks on a group caption, outside its expand button, toggle the group.
			var hitInfo = navBarControl.CalcHitInfo( navBarControl.PointToClient( Control.MousePosition ) );
			if ( hitInfo.InGroupCaption && !hitInfo.InExpandButton )
			{
				var expandedGroupCount = navBarControl.Groups.OfType<NavBarGroup>()
				                                      .Where( nb => nb.Expanded ).Count();

				// Clicking the caption of the only expanded group does nothing, so at least one
				// group stays open.
				if ( hitInfo.Group.Expanded && expandedGroupCount == 1 )
				{
					return;
				}

				hitInfo.Group.Expanded = !hitInfo.Group.Expanded;
			}
		}

		private void setLookUpEdit_EditValueChanged(  object sender  ,  EventArgs e )
		{
			// Does nothing until the rate definition list view exists.
			if ( _rateDefinitionListView == null ) return;

			if ( setLookUpEdit.OldEditValue != null )
			{
				isDirty = true;
			}

			// EditValue is unboxed to long, and an id of 0 is not passed on to the list view.
			var rateSetId = ( long ) setLookUpEdit.EditValue;
			if ( rateSetId == 0 ) return;
			_rateDefinitionListView.SetRateSet( rateSetId );
		}

		private void setLookUpEdit_EditValueChanging(  object sender  ,  ChangingEventArgs e )
		{
			if ( _rateDefinitionListView == null ) return;

			// Cancelling here stops the new rate set from being applied, so EditValueChanged does
			// not run for it.
			if ( !_rateDefinitionListView.CanChangeRateSet() )
			{
				e.Cancel = true;
			}
		}

		private void signatureButtonEdit_ButtonClick(  object sender  ,  ButtonPressedEventArgs e )
		{
			var sb     = ( ButtonEdit )sender;
			var button = e.Button;

			// The ellipsis button picks one existing image file. The close button asks for
			// confirmation and then removes the signature.
			if ( button.Kind == ButtonPredefines.Ellipsis )
			{
				var ofd = new OpenFileDialog();
				ofd.Multiselect      = false;
				ofd.CheckFileExists  = true;
				ofd.Filter           = "Image files (*.jpg, *.jpeg, *.jpe, *.jfif, *.png) | *.jpg; *.jpeg; *.jpe; *.jfif; *.png";

				// Cancelling the dialog returns before isDirty is set.
				if ( ofd.ShowDialog() != DialogResult.OK ) return;

				// The box shows the full path, while signatureImageFileName keeps only the name.
				// Image.FromFile keeps the file locked while the image is alive.
				signatureButtonEdit.Text = ofd.FileName;
				signatureImageFileName = ofd.SafeFileName;
				SetSignature( Image.FromFile( ofd.FileName ) );
			}
			else if ( button.Kind == ButtonPredefines.Close )
			{
				// The default button is No, so pressing Enter keeps the signature.
				var confirmResult = _presenter.MessageBoxService.Show(
				                                                      string.Format( "Are you sure you want to permanently remove the signature from the employee?"
					                                                      ,  "Employee" )
				                                                     ,  "Employee"
				                                                     ,  MessageBoxButtons.YesNo
				                                                     ,  MessageBoxIcon.Warning
				                                                     ,  MessageBoxDefaultButton.Button2 );

				if ( confirmResult != DialogResult.Yes ) return;

				ClearSignature();
			}

			// Any other button kind falls through to here and still marks the view dirty.
			isDirty = true;
		}

		private void SetSignature( Image image )
		{
			// Index 0 is hidden and index 1 shown after a signature is set. ClearSignature
			// reverses this.
			signatureImage = image;
			signaturePictureBox.Image = signatureImage;

			signatureButtonEdit.Properties.NullText = "Signature selected";
			signatureButtonEdit.Properties.Buttons[0].Visible = false;
			signatureButtonEdit.Properties.Buttons[1].Visible = true;
		}

		private void ClearSignature()
		{
			// Nulling StorageID also makes a later LoadSignature return early.
			_employee.StorageID = null;
			signatureButtonEdit.Text = string.Empty;

			signatureButtonEdit.Properties.NullText = "Select a signature";
			signaturePictureBox.Image =  signatureImage = null;

			signatureButtonEdit.Properties.Buttons[0].Visible = true;
			signatureButtonEdit.Properties.Buttons[1].Visible = false;
		}

		protected override void Dispose( bool disposing )
		{
			// The prompt appears at most once per view, because changesNotSavedWarned is set
			// whichever answer is chosen. Answering No leaves the changes uncommitted.
			if ( DetectChanges() && !changesNotSavedWarned )
			{
				var confirmResult = MessageBox.Show( "You have unsaved changes. Would you like to save them?",
				                                     Text,
				                                     MessageBoxButtons.YesNo,
				                                     MessageBoxIcon.Question,
				                                     MessageBoxDefaultButton.Button2 );

				changesNotSavedWarned = true;

				if ( confirmResult == DialogResult.Yes )
				{
					// The dirty state is captured before Commit, so the event decision reflects
					// the state before committing.
					var wasDirty = isDirty || _budgetEditView.IsDirty;

					Commit();

					if(wasDirty)
					{
						var args = new EntityCommittingEventArgs< FormattedEmployee >( _employee );

						// Tells global subscribers that the employee's attributes changed, passing
						// the employee in the arguments.
						WorkItem.EventTopics[ "BusinessCore.EmployeeAttributeChangedInBilling" ]
						        .Fire( this ,
						               args ,
						               WorkItem ,
						               PublicationScope.Global );
					}
				}
			}

			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
	}
}
