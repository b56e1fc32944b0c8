/*
 * Shows a group box with two spin editors bound to a ConveyancingAdjustmentItem's discharge count
 * and price, then retitles the box and count label for mortgages or caveats.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using CMS.Settlement.Client.DataTypes;

namespace CMS.Settlement.Client.Views
{
    public partial class DischargePanel : UserControl
    {
        // --------------------------------------------------------------------

        internal String type;

        // --------------------------------------------------------------------
        /// <summary>
        /// Constructor
        /// </summary>
        public DischargePanel(String type)
        {
            this.type = type;

            // The captions must be set after InitializeComponent, which creates these controls and
            // gives them their default text.
            InitializeComponent();

            // Only the exact lowercase string "mortgage" picks mortgage wording; any other value,
            // including null, gets caveats.
            if (this.type == "mortgage")
            {
                this.dischargeGroupControl.Text = "Discharge of Mortgages";
                mortgagesLabel.Text = "Mortgages:";
            }
            else
            {
                this.dischargeGroupControl.Text = "Discharge of Caveats";
                mortgagesLabel.Text = "Caveats:";
            }

        }

    }
}
