/*
 * A configuration control for choosing an installed printer and adjusting its settings through the
 * print dialog. InitView fills the combo box and preselects the system default printer. GetConfig
 * builds a PrinterDistributorConfig from the dialog's settings, taking the printer name from the
 * combo box text. Settings accepted in the dialog are kept in a static field, so later Options
 * clicks in any instance of this view start from them.
 */
using System.Drawing.Printing;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using static LANBEREX.SmartClient.Infrastructure.Interface.Services.PrinterDistributor;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.XtraEditors;
using System;
using System.Xml.Serialization;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraEditors.Controls;
using LANBEREX.SmartClient.Infrastructure.Library;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    [SmartPart]
    public partial class PrinterDistributorConfigView : Infrastructure.Library.Views.BaseView, IDistributorConfigUI
    {
        #region Constructors and Destructor

        public PrinterDistributorConfigView()
        {
            this.InitializeComponent();
        }

        public void InitView(IDictionary<string, object> args)
        {
            // Clearing first keeps repeated InitView calls from listing printers twice.
            this.printerComboBox.Properties.Items.Clear();
            foreach (string printer in PrinterSettings.InstalledPrinters)
                this.printerComboBox.Properties.Items.Add(new ImageComboBoxItem(printer, 0));
            // If reading the default printer fails, the combo box is left with no selection.
            try
            {
                this.printerComboBox.EditValue = this.GetDefaultPrinter();
            }
            catch { }
        }

        public string SelectedPrinter
        {
            get { return this.printerComboBox.Text; }
        }

        private string GetDefaultPrinter()
        {
            PrinterSettings settings = new PrinterSettings();
            return settings.PrinterName;
        }
        #endregion

        #region Event Handlers

        private void printOptionsButton_Click(object sender, EventArgs e)
        {
            // The previously accepted settings are applied first, and then the printer currently
            // in the combo box overrides their printer name.
            if (_lastPrinterSettings != null)
            {
                printDialog.PrinterSettings = _lastPrinterSettings;
            }
            if (!string.IsNullOrEmpty(this.printerComboBox.Text))
            {
                printDialog.PrinterSettings.PrinterName = this.printerComboBox.Text;
            }
            // Only OK updates the combo box and the stored settings. Cancel leaves both as they
            // were.
            if (DialogResult.OK == this.printDialog.ShowDialog())
            {
                this.printerComboBox.Text = this.printDialog.PrinterSettings.PrinterName;
                _lastPrinterSettings = printDialog.PrinterSettings;
            }
        }
        #endregion

        #region Implementation of IDistributorConfigUI

        public IDistributorConfig GetConfig()
        {
            var retval = new PrinterDistributorConfig(null);
            // The config holds the dialog's own PrinterSettings object, so setting PrinterName on
            // the next line also changes the dialog's settings.
            retval.PrinterSettings = this.printDialog.PrinterSettings;
            retval.PrinterSettings.PrinterName = this.printerComboBox.Text;

            return retval;
        }

        /// <summary>
        /// Static, so it is shared by every instance in the process.
        /// </summary>
        private static PrinterSettings _lastPrinterSettings = null;
        #endregion

        #region Overriden Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
