using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CMS.Business.Archive;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Scanning.Util;
using CMS.Ui.Timesheet;
using CMS.Ui.Util;
using DevExpress.XtraEditors;
using log4net;

namespace CMS.Ui.Controls.Archive.Util
{
	/// <summary>
    /// The Scanning form to allow the user to actually scan documents into
    /// CMS.Net
	/// </summary>
	public class ScanDocumentImportDialog : CMS.Ui.Forms.AutoTimesheetForm, ITimeTrackOrphan, ITimeTrackSource
	{
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button scanButton;
        private System.Windows.Forms.Button saveButton;
        private FileNameTextBox documentNameText;
        private Label prefixLabel;
        private ComboBox prefixComboBox;

        /// <summary>
        /// The name given by the user, includes a path pointing to a user directory to store the scan.
        /// </summary>
        private string scannedDocument = null;
        /// <summary>
        /// Returns a string of the scanned document
        /// </summary>
        public string ScannedDocument { get { return scannedDocument; } }

        /// <summary>
        /// The list of temp files to be used to create this Scan.
        /// </summary>
        private List<string> pages = new List<string>();
        private ToolTip prefixToolTip = null;
        /// <summary>
        /// The returns the selected scan line prefix
        /// </summary>
        public DocumentPrefixInfo DocumentPrefix { get { return (DocumentPrefixInfo)prefixComboBox.SelectedItem; } }
        /// <summary>
        /// The returns the selected scan line prefix
        /// </summary>
        public string ScanFileName
        {
            get
            {
                DocumentPrefixInfo selectedPrefix = (DocumentPrefixInfo)prefixComboBox.SelectedItem;
                // With a prefix named "Inv" and the text " May bill ", this yields "Inv - May
                // bill". With no selection or an empty prefix name, it yields just "May bill".
                return ((selectedPrefix != null) && (!string.IsNullOrEmpty(selectedPrefix.Name))) ? string.Format("{0} - {1}", selectedPrefix.Name, documentNameText.Text.Trim()) : documentNameText.Text.Trim();
            }
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The scanner device selected by the user.
        /// </summary>
        private WIA.Device device = null;
        /// <summary>
        /// The scanner source item selected by the user.
        /// </summary>
        private WIA.Item item = null;
        private string scannerDriverManufacturer = string.Empty;
        private string scannerName = string.Empty;
        private string brandUrl = string.Empty;

        /// <summary>
        /// Base constructor.
        /// </summary>
        public ScanDocumentImportDialog()
		{
            InitializeComponent();
            CustomInitializeComponent();
        }

        /// <summary>
        /// Constructor. Allows presetting the scan name and making it read only.
        /// </summary>
        /// <param name="scanName"></param>
        /// <param name="readOnlyScanName"></param>
        public ScanDocumentImportDialog(string scanName, bool readOnlyScanName)
            : this()
        {
            // Setting the text here raises TextChanged, which enables Scan and Done for a valid
            // preset name.
            documentNameText.Text = scanName;
            documentNameText.ReadOnly = readOnlyScanName;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanDocumentImportDialog));
			this.label1 = new System.Windows.Forms.Label();
			this.scanButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.documentNameText = new CMS.Ui.Util.FileNameTextBox();
			this.saveButton = new System.Windows.Forms.Button();
            this.prefixLabel = new System.Windows.Forms.Label();
            this.prefixComboBox = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(6, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(91, 19);
			this.label1.TabIndex = 3;
			this.label1.Text = "Document name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// scanButton
			// 
			this.scanButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.scanButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.scanButton.Location = new System.Drawing.Point(245, 72);
			this.scanButton.Name = "scanButton";
			this.scanButton.Size = new System.Drawing.Size(75, 21);
			this.scanButton.TabIndex = 1;
			this.scanButton.Text = "&Scan";
			this.scanButton.Click +=new EventHandler(OnScanClicked);
            this.scanButton.Enabled = false;
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(411, 72);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 21);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.Click +=new EventHandler(OnCancelClicked);
			// 
			// documentNameText
			// 
			this.documentNameText.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.documentNameText.Location = new System.Drawing.Point(101, 10);
            this.documentNameText.MaxLength = 145;
			this.documentNameText.Name = "documentNameText";
			this.documentNameText.Size = new System.Drawing.Size(384, 20);
			this.documentNameText.TabIndex = 0;
			this.documentNameText.TextChanged += new EventHandler(OnDocumentNameChanged);
			// 
			// saveButton
			// 
			this.saveButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.saveButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.saveButton.Location = new System.Drawing.Point(328, 72);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(75, 21);
			this.saveButton.TabIndex = 4;
			this.saveButton.Text = "Done";
			this.saveButton.Click += new EventHandler(OnSaveClicked);
            this.saveButton.Enabled = false;
            // 
            // prefixLabel
            // 
            this.prefixLabel.AutoSize = true;
            this.prefixLabel.Location = new Point(61, 39);
            this.prefixLabel.Name = "prefixLabel";
            this.prefixLabel.Size = new Size(36, 13);
            this.prefixLabel.TabIndex = 6;
            this.prefixLabel.Text = "Prefix:";
            // 
            // prefixComboBox
            // 
            this.prefixComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.prefixComboBox.Location = new Point(101, 36);
            this.prefixComboBox.Name = "prefixComboBox";
            this.prefixComboBox.Size = new Size(215, 21);
            this.prefixComboBox.TabIndex = 7;
            // 
            // ScanDocumentImportDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(494, 110);
            this.Controls.Add(this.prefixComboBox);
            this.Controls.Add(this.prefixLabel);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.documentNameText);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.scanButton);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = CMS.Ui.Forms.Properties.Resources.App;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScanDocumentImportDialog";
            this.Text = "CMS - Archive - Import Scan";
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

        private void OnDocumentNameChanged(object sender, EventArgs e)
        {
            // Scan and Done are enabled only while the prefixed name still has characters left
            // after DocumentHelper.GetValidDocumentName. A name made only of characters it removes
            // keeps both buttons disabled.
            saveButton.Enabled = scanButton.Enabled = !string.IsNullOrWhiteSpace(DocumentHelper.GetValidDocumentName(ScanFileName));
        }

        #region Custom Methods

        /// <summary>
        /// Should get any custom initialization code out of the way from the stuff
        /// automatically generated by VS .NET. Performs things like setting default button id's
        /// and such.
        /// </summary>
        private void CustomInitializeComponent()
        {
            // set some default button behaviors
            AcceptButton	  = scanButton;
            CancelButton	  = cancelButton;
            Text              = DomainManager.Instance.Domain + " - Import Scan Document";

            DialogResult      = DialogResult.Cancel;

            string outputDir = CMSConfigurationSettings.AppSettings["cms.scan.output"];
            try
            {
                // Make sure the dirs exist
                if (!Directory.Exists(outputDir))
                {
                    Directory.CreateDirectory(outputDir);
                }
                // Empty the main temp directory.
                string[] currentFileNames = Directory.GetFiles(outputDir);
                foreach (string file in currentFileNames)
                {
                    File.Delete(file);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to create directory or delete files.", ex);
            }

            // SI 8929: Only enable selecting prefixes if we're actually using them
            if (!CMSConfigurationSettings.GetConfigBoolean("cms.scans.enable.filename.prefixes", false))
            {
                Size = new Size(499, 112);
                prefixComboBox.Hide();
                prefixLabel.Hide();
            }
            else
            {
                // get a list of prefixes so the user can select one to use
                DocumentPrefixIterator i = BusinessAdapter.Instance.DocumentPrefix.GetAllDocumentPrefixes();
                ArrayList arList = i.GetNext(100);
                while (arList.Count != 0)
                {
                    foreach (DocumentPrefixInfo item in arList)
                    {
                        prefixComboBox.Items.Add(item);
                    }
                    arList = i.GetNext(100);
                }

                // register a tooltip to display the prefix name since it could be cut off
                prefixToolTip = new ToolTip();
                prefixToolTip.SetToolTip(prefixComboBox, "");
                prefixComboBox.SelectedIndexChanged += new EventHandler(OnPrefixSelectedIndexChanged);

                // select the first prefix item as long as it exists
                if (prefixComboBox.Items.Count > 0)
                {
                    prefixComboBox.SelectedIndex = 0;
                }
            }
        }
        #endregion

        #region Event Handlers

        private class WIA_PROPERTIES
        {
            /// Reserved for future property IDs
            public const uint WIA_RESERVED_FOR_NEW_PROPS = 1024;
            /// Device info property base 
            public const uint WIA_DIP_FIRST = 2;
            /// Device properties property base
            public const uint WIA_DPA_FIRST = WIA_RESERVED_FOR_NEW_PROPS + 2;
            /// Device commands property base
            public const uint WIA_DPC_FIRST = WIA_RESERVED_FOR_NEW_PROPS + 1026;
            /// Scanner specific property base.
            public const uint WIA_DPS_FIRST = WIA_RESERVED_FOR_NEW_PROPS + 2050;
            /// <summary>
            /// These IDs are derived from WIA_DPS_FIRST, which is 1024 + 2050 = 3074. That gives
            /// 3087 for handling status and 3088 for handling select. The base constants must stay
            /// as they are for these to resolve.
            /// </summary>
            public const uint WIA_DPS_DOCUMENT_HANDLING_STATUS = WIA_DPS_FIRST + 13;
            public const uint WIA_DPS_DOCUMENT_HANDLING_SELECT = WIA_DPS_FIRST + 14;
        }

        private class WIA_DPS_DOCUMENT_HANDLING_STATUS
        {
            public const uint FEED_READY = 0x00000001;
        }

        private class WIA_DPS_DOCUMENT_HANDLING_SELECT
        {
            public const uint FEEDER = 0x00000001;
            public const uint FLATBED = 0x00000002;
        }

        /// <summary>
        /// Whenever the scan button is pressed, this prompts WIA for a scan image, automatically adds it to the page cache,
        /// and keeps scanning while the document feeder reports more pages.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnScanClicked(object sender, EventArgs args)
        {
            bool scanMoreImages = true;
            WIA.CommonDialog dialog = new WIA.CommonDialog();

            try
            {
                // Show Select Device dialog if it's the first call
                if (device == null)
                {
                    // A null return means the user cancelled the device dialog; the device then
                    // stays null, and the next click asks again.
                    device = dialog.ShowSelectDevice(WIA.WiaDeviceType.ScannerDeviceType, false, false);

                    // Device cancel button?
                    if (device == null)
                        return;

                    // Read the manufacturer, web page and model of the scanner
                    foreach (WIA.Property property in device.Properties)
                    {
                        // The properties are matched by display name, not by property ID. A driver
                        // that reports a different name leaves the field at string.Empty.
                        if (property.Name == "Manufacturer")
                        {
                            scannerDriverManufacturer = property.Value.ToString();
                        }
                        if (property.Name == "Manufacurer URL")
                        {
                            brandUrl = property.Value.ToString();
                        }
                        if (property.Name == "Model name")
                        {
                            scannerName = property.Value.ToString();
                        }
                    }

                    // Only an exact, case-sensitive match on the "Manufacturer" property value
                    // rejects the device. An unmatched or missing property leaves
                    // scannerDriverManufacturer empty, and the scan goes ahead.
                    if (scannerDriverManufacturer.Equals("Microsoft"))
                    {
                        // Clearing the device before throwing means the next Scan click shows the
                        // device selection dialog again instead of reusing the rejected device.
                        device = null;

                        // The made-up HRESULT is caught by the matching case in the COMException
                        // handler below. That case builds the driver message from scannerName and
                        // brandUrl, which the property loop above has just filled in.
                        throw new COMException("", unchecked(0x12345678));
                    }

                    WIA.Items availableSources = dialog.ShowSelectItems(device, WIA.WiaImageIntent.UnspecifiedIntent, WIA.WiaImageBias.MaximizeQuality, true, true, false);

                    if (availableSources == null || availableSources.Count == 0)
                        return;

                    // WIA collections are 1-based, so index 1 takes the first source the user
                    // picked; index 0 would not address an item.
                    this.item = availableSources[1];
                }

                // If not previously selected, shows Select Items dialog
                if (item == null)
                {
                    WIA.Items availableSources = dialog.ShowSelectItems(device, WIA.WiaImageIntent.UnspecifiedIntent, WIA.WiaImageBias.MaximizeQuality, true, true, false);

                    if (availableSources == null || availableSources.Count == 0)
                        return;

                    // Same 1-based pick as above. This branch runs only when a device is already
                    // set but no item is, so the device dialog is not shown again.
                    this.item = availableSources[1];
                }

                // We need to loop so that the user can select more than one page in the ADF.
                while (scanMoreImages)
                {
                    // Transfer a single scanned image from the device.
                    WIA.ImageFile wiaImage = (WIA.ImageFile)dialog.ShowTransfer(item, WIA.FormatID.wiaFormatBMP, false);

                    if (wiaImage != null)
                    {
                        string fileName = FileSystemLayer.GetTempFileName();
                        // Each transfer is written as BMP to its own temporary file, and only that
                        // path is kept in the pages list.
                        wiaImage.SaveFile(fileName);
                        CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." +
                                               MethodBase.GetCurrentMethod().Name + " - Created temp file '" + fileName + "'");

                        pages.Add(fileName);
                        wiaImage = null;
                    }

                    // Keep scanning while the feeder reports more pages.
                    scanMoreImages = morePagesToScan();
                }
            }
            catch (COMException comException)
            {
                string scanErrorMessage = string.Empty;
                // ErrorCode is a signed int, so the HRESULT literals need unchecked casts to
                // compare against it.
                switch (comException.ErrorCode)
                {
                    case unchecked(0x12345678):
                        scanErrorMessage = "The current driver is not compatible.\n\nPlease, download the Scanner driver ( " + scannerName + " ) from the official webpage: " + brandUrl;
                        break;
                    case unchecked((int)0x80210001):
                        scanErrorMessage = "An unknown error has occurred with the WIA device.";
                        break;
                    case unchecked((int)0x80210002):
                        scanErrorMessage = "Paper is jammed in the scanner's document feeder.";
                        break;
                    case unchecked((int)0x80210003):
                        scanErrorMessage = "There are no documents in the document feeder.";
                        break;
                    case unchecked((int)0x80210004):
                        scanErrorMessage = "An unspecified problem occurred with the scanner's document feeder.";
                        break;
                    case unchecked((int)0x80210005):
                        scanErrorMessage = "The device is offline.  \n\n Make sure the device is powered on and connected to the PC.";
                        break;
                    case unchecked((int)0x80210006):
                        scanErrorMessage = "The device is busy.\n\n Close any apps that are using this device or wait for it to finish and then try again.";
                        break;
                    case unchecked((int)0x80210007):
                        scanErrorMessage = "The device is warming up.";
                        break;
                    case unchecked((int)0x80210008):
                        scanErrorMessage = "There is a problem with the WIA device.\n\n Make sure that the device is turned on, online, and any cables are properly connected.";
                        break;
                    case unchecked((int)0x80210009):
                        scanErrorMessage = "The WIA device was deleted. It's no longer available.";
                        break;
                    case unchecked((int)0x8021000A):
                        scanErrorMessage = "Communication with the WIA device failed.\n\n Make sure that the device is powered on and connected to the PC. If the problem persists, disconnect and reconnect the device.";
                        break;
                    case unchecked((int)0x8021000B):
                        scanErrorMessage = "The device doesn't support this command.";
                        break;
                    case unchecked((int)0x8021000C):
                        scanErrorMessage = "There is an incorrect setting on the WIA device.";
                        break;
                    case unchecked((int)0x8021000D):
                        scanErrorMessage = "The device is locked.\n\n Close any apps that are using this device or wait for it to finish and then try again.";
                        break;
                    case unchecked((int)0x8021000E):
                        scanErrorMessage = "The device driver threw an exception.";
                        break;
                    case unchecked((int)0x8021000F):
                        scanErrorMessage = "The response from the driver is invalid.";
                        break;
                    case unchecked((int)0x80210014):
                        scanErrorMessage = "No scanner device was found.\n\n Make sure the device is online, connected to the PC, and has the correct driver installed on the PC.";
                        break;
                    case unchecked((int)0x80210015):
                        scanErrorMessage = "One or more of the device’s cover is open.";
                        break;
                    case unchecked((int)0x80210016):
                        scanErrorMessage = "The scanner's lamp is off.";
                        break;
                    case unchecked((int)0x8021001F):
                        scanErrorMessage = "A scan error occurred because of a multiple page feed condition. \n\n This feature is available with Windows 8 and later versions of Windows.";
                        break;
                    case unchecked((int)0x80210020):
                        scanErrorMessage = "A scan job was interrupted because an Imprinter/Endorser item reached the maximum valid value for WIA_IPS_PRINTER_ENDORSER_COUNTER, and was reset to 0. \n\n This feature is available with Windows 8 and later versions of Windows.";
                        break;
                    default:
                        CMSLogger.Logger.Error(comException);
                        break;
                }

                // A message is shown only when nothing has been scanned yet. If a later feeder
                // page fails after some pages succeeded, the pages kept so far are left as they
                // are and no warning appears. Unknown codes are only logged.
                if (scanErrorMessage != string.Empty && pages.Count == 0)
                {
                    // PreCondition: some error occurred - not able to scan document.
                    MessageBox.Show(scanErrorMessage, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            // Show whether further pages can be added to the scan
            scanButton.Text = (pages.Count == 0) ? "Scan" : "More";
        }

        /// <summary>
        /// Returns true only when document handling is set to the feeder and the status reports
        /// paper ready. In every other case, including a device without the handling-select
        /// property, it returns false.
        /// </summary>
        private bool morePagesToScan()
        {
            WIA.Property canFeedPage = null;
            WIA.Property documentHandlingStatus = null;

            foreach (WIA.Property property in device.Properties)
            {
                if (property.PropertyID == WIA_PROPERTIES.WIA_DPS_DOCUMENT_HANDLING_SELECT) canFeedPage = property;
                if (property.PropertyID == WIA_PROPERTIES.WIA_DPS_DOCUMENT_HANDLING_STATUS) documentHandlingStatus = property;
            }

            bool nextPage = false;

            if (canFeedPage != null)
            {
                // Both values are bit flags, so each test masks a single bit. Select value 3
                // (FEEDER | FLATBED), for example, still counts as feeder mode.
                if ((Convert.ToUInt32(canFeedPage.Value) & WIA_DPS_DOCUMENT_HANDLING_SELECT.FEEDER) != 0)
                {
                    // This line is reached only when the handling-select property was found; a
                    // missing status property counts as no paper ready.
                    if (documentHandlingStatus != null && (Convert.ToUInt32(documentHandlingStatus.Value) & WIA_DPS_DOCUMENT_HANDLING_STATUS.FEED_READY) != 0)
                    {
                        nextPage = true;
                    }
                }
            }

            return nextPage;
        }
        /// <summary>
        /// This save button takes the user generated name for the scan, adds in the prefix, and
        /// combines all the pages in the cache into a single PDF or multi page tiff file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnSaveClicked(object sender, 
			EventArgs args)
        {
            // PreCondition: no pages cached, can't save and close
            if (pages.Count == 0)
            {
                // Done with no pages behaves like Cancel, so callers must check DialogResult
                // before using ScannedDocument.
                DialogResult = DialogResult.Cancel;
                Close();
            }
            else
            {
                // The cursor is reset only on the success path. The early returns after a failed
                // delete skip the reset at the end.
                Cursor.Current = Cursors.WaitCursor;
                string outputDir = CMSConfigurationSettings.AppSettings["cms.scan.output"];
                if (CMSConfigurationSettings.GetConfigBoolean("cms.tiff2pdf.filename", true))
                {
                    // The name is joined with a backslash, not Path.Combine, so the output setting
                    // must not end with a separator. A file already at that path is deleted first
                    // and then overwritten.
                    scannedDocument = string.Format("{0}\\{1}.pdf", outputDir, ScanFileName);
                    if (File.Exists(scannedDocument))
                    {
                        try
                        {
                            File.Delete(scannedDocument);
                        }
                        catch (Exception)
                        {
                            // The delete is the only step guarded here. Returning leaves the
                            // dialog open and the cached pages intact, so the user can close the
                            // viewer and press Done again.
                            MessageBox.Show("Failed to save the Scan as " + Path.GetFileName(scannedDocument) + ". Make sure that it is not already opened by another application or within the Preview pane.",
                                DomainManager.Instance.Domain + " - Import Scan", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }

                    Aspose.Pdf.Document pdfDocument = new Aspose.Pdf.Document();
                    // Margins are zeroed on the document, on each page and on each image, so every
                    // scanned bitmap fills its page edge to edge.
                    pdfDocument.PageInfo.Margin.Left = 0.0;
                    pdfDocument.PageInfo.Margin.Right = 0.0;
                    pdfDocument.PageInfo.Margin.Top = 0.0;
                    pdfDocument.PageInfo.Margin.Bottom = 0.0;

                    foreach (string fileName in pages)
                    {
                        // PDF page order follows the order of the pages list, which is the order
                        // the pages were transferred.
                        Aspose.Pdf.Page currentPage = pdfDocument.Pages.Add();
                        currentPage.PageInfo.Margin.Left = 0.0;
                        currentPage.PageInfo.Margin.Right = 0.0;
                        currentPage.PageInfo.Margin.Top = 0.0;
                        currentPage.PageInfo.Margin.Bottom = 0.0;

                        Aspose.Pdf.Image image = new Aspose.Pdf.Image();
                        // The image is added to the page before its file is set. Its source file
                        // is the temporary bitmap, so the pages must still exist on disk when Save
                        // runs.
                        currentPage.Paragraphs.Add(image);

                        image.File = fileName;
                        image.Margin.Bottom = 0.0;
                        image.Margin.Left = 0.0;
                        image.Margin.Right = 0.0;
                        image.Margin.Top = 0.0;
                        image.IsBlackWhite = false;
                    }

                    pdfDocument.Save(scannedDocument);
                }
                else
                {
                    // Create the final image
                    scannedDocument = outputDir + "\\" + ScanFileName + ".tif";
                    CMSLogger.Logger.Debug("About to create the scanned document " + scannedDocument);
                    // The resulting filename already existed on the step before this.
                    if (File.Exists(scannedDocument))
                    {
                        // Try to delete the existing file
                        try
                        {
                            File.Delete(scannedDocument);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Failed to save the Scan as " + Path.GetFileName(scannedDocument) + ". Make sure that it is not already opened by another application or within the Preview pane.",
                                DomainManager.Instance.Domain + " - Import Scan", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }

                    // Create the multipage .tif out of the pages that are being cached.
                    CMSLogger.Logger.Debug("Creating the multi page image");
                    // The TIFF branch is used only when "cms.tiff2pdf.filename" is explicitly
                    // false; the default is PDF.
                    ImageUtility.CreateMultiPageTiff(scannedDocument, pages.ToArray());
                }

                CMSLogger.Logger.Debug("Done saving scans");
                // On success the dialog is not closed here. Setting DialogResult to OK is what
                // ends a modal dialog.
                DialogResult = DialogResult.OK;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// This cancel button indicates to the parent that this scan ready to be destroyed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnCancelClicked(object sender, 
			EventArgs args)
        {
            // Only the Cancel button removes the temporary page files. The success path leaves
            // them in place after they have been merged.
            foreach (string fileName in pages)
            {
                FileSystemLayer.TryDeleteIfExists(fileName);
            }

            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Changes the tool tip as the selection is changed so the user can see the
        /// prefix even if it gets cutoff.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnPrefixSelectedIndexChanged(object sender, EventArgs e)
        {
            DocumentPrefixInfo selectedPrefixInfo = prefixComboBox.SelectedItem as DocumentPrefixInfo;
            if (selectedPrefixInfo == null)
            {
                return;
            }

            prefixToolTip.SetToolTip(prefixComboBox, selectedPrefixInfo.Name);
        }
        #endregion
    }
}
