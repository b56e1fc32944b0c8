/*
 * Lays out a water usage panel whose fields bind to a ConveyancingAdjustmentItem, and shows the
 * second-period controls only while the second-period checkbox is ticked.
 */
using System;
using System.Windows.Forms;


namespace CMS.Settlement.Client.Views
{
    public partial class SimpleWaterPanel : UserControl
    {
		public SimpleWaterPanel()
        {
            InitializeComponent();

        }


		/// <summary>
		/// Also runs when the bound SecondPeriodCheckbox value changes the check state, so loaded
		/// items show the right controls.
		/// </summary>
		private void secondPeriodCheckBox_CheckedChanged(object sender, EventArgs e)
		{

			firstPeriodChargeLabel.Visible = firstPeriodChargeSpin.Visible =
					secondPeriodChargeLabel.Visible =
					secondPeriodChargeSpin.Visible =
					secondPeriodPricePerKlLabel.Visible =
					secondPeriodStartLabel.Visible = secondPeriodPricePerKLEdit.Visible =
							secondPeriodStartEdit.Visible = secondPeriodDaysSpin.Visible = secondPeriodDaysLabel.Visible = secondPeriodCheckBox.Checked;

			// Reapplies the designer's read-only appearance setting each time the controls are
			// toggled.
			firstPeriodChargeSpin.Properties.UseReadOnlyAppearance = false;
			secondPeriodChargeSpin.Properties.UseReadOnlyAppearance = false;
			secondPeriodPricePerKLEdit.Properties.UseReadOnlyAppearance = false;
			secondPeriodStartEdit.Properties.UseReadOnlyAppearance = false;
			secondPeriodDaysSpin.Properties.UseReadOnlyAppearance = false;
		}
	}
}
