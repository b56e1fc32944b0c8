/*
 * Presents the options for building a document bundle and exposes each choice as a read-only
 * property for the caller. The choices are the title, PDF or Word output, the table-of-contents
 * style, the cover and template documents, page numbering, and PDF bookmark and contents settings.
 * The constructor lays out the controls, swaps two placeholder text boxes for template pickers,
 * and loads table-of-contents format plugins grouped by output type. LoadPreferences must run
 * before use: it fills the style list, restores saved choices, and only then lets SetControlState
 * enable or disable controls. Changing the output type or style refills the style list, shows the
 * page-number format stored for that style and raises TocStyleChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CMS.Business.Booklet;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Plugin;
using CMS.Config;
using DevExpress.XtraEditors;
using ICSharpCode.SharpZipLib.Zip;
using CMS.Ui.Preference;
using CMS.Ui.Util;
using static CMS.Ui.DataDriven.Render.SpinTypeRenderer;

namespace CMS.Ui.Forms.Bundles
{
    public class BundleOptionsControl : UserControl
    {
        /// <summary>
        /// Base configuration key for page-number formats. Per-style keys append a dot and the
        /// style name's letters and digits, lowercased; the base key alone is the fallback for
        /// every style.
        /// </summary>
        private const string BOOKLET_PATEGENUMBER_FORMAT_KEY = "cms.booklet.pagenumbers.format";

        private IContainer components = null;

        private GroupControl bundleGroupBox;
        private Label tocStyleLabel;
        private TextEdit coverPagePlaceholder;
        private Label coverTemplateLabel;
        private CMSPreferenceCheckBox appendixCheckBox;
        private CMSPreferenceCheckBox introductionCheckbox;
        private CMSPreferenceCheckBox saveCheckBox;
        private FileNameTextBox titleText;
        private Label titleLabel;
        private CMSPreferenceComboBox saveAsComboBox;
        private Label saveAsLabel;
        private CMSPreferenceComboBox tocStyleComboBox;
        private GroupControl pageSetupGroupBox;
        private Label fontSizeLabel;
        private TextEdit pageNumberFormatTextBox;
        private Label pageNumberFormatLabel;
        private CMSPreferenceComboBox fontComboBox;
        private Label fontLabel;
        private GroupControl pdfGroupBox;
        private GroupControl bookmarksGroupBox;
        private CMSPreferenceCheckBox includePageNumberInBookmarkCheckBox;
        private CMSPreferenceCheckBox retainBookmarksCheckBox;
        private GroupControl pdfTocGroupBox;
        private CMSPreferenceCheckBox boldDocumentsCheckBox;
        private CMSPreferenceCheckBox boldSectionsCheckBox;
        private CMSPreferenceCheckBox ellipsesCheckBox;
        private SpinEditNoMouseWheel fontSizeUpDown;
        private CMSPreferenceCheckBox hyperlinkCheckBox;
        private TextEdit tocTemplatePlaceholder;
        private Label tocTemplateLabel;
        private SpinEditNoMouseWheel pageStartUpDown;
        private Label pageStartLabel;
        private CMSPreferenceComboBox pageNumberStyleComboBox;
        private Label pageNumberStyleLabel;
        private CMSPreferenceComboBox pageNumberPositionComboBox;
        private Label pageNumberPositionLabel;

        /// <summary>
        /// Plugin lists under the keys "pdf" and "word". A format that supports both outputs is the
        /// same instance in both lists, which lets OnTOCFormatChanged keep it selected across a
        /// switch.
        /// </summary>
        Dictionary<string, List<ITableOfContentsFormat>> tocStyles = null;
        /// <summary>
        /// Created in CustomInitializeComponent, so it and customPageControl are null until the
        /// constructor finishes; Info, Templates and Cover read them directly.
        /// </summary>
        BundleTocSelectionControl coverPageControl = null;
        BundleTocSelectionControl customPageControl = null;
        /// <summary>
        /// Configuration key under which the format text box is saved. OnTOCFormatChanged sets it,
        /// so SaveCurrentPageNumberFormat writes to the key of the style that was shown.
        /// </summary>
        private string currentPageNumberFormatKey = string.Empty;

		/// <summary>
		/// The custom Table of Contents format.
		/// </summary>
		private ITableOfContentsFormat customToCFormat = null;

        /// <summary>
        /// Plugin whose Style matches TableOfContentsNoneFormat.TITLE, ignoring case; if several
        /// match, the last one wins. It stands in as the selection while the style list is still
        /// empty.
        /// </summary>
        private ITableOfContentsFormat nonToCFormat = null;

        /// <summary>
        /// Stays false until LoadPreferences finishes, so SetControlState ignores the events raised
        /// while controls are built and restored.
        /// </summary>
        private bool loaded = false;

        #region Ui Events................................
        /// <summary>
        /// Raised with the picker that changed as sender, not this control.
        /// </summary>
        public event EventHandler TemplateChanged;
        public event EventHandler TocStyleChanged;
        #endregion

        #region Public Properties.........................
        public IDDInfoDescriptor Info
        {
            get { return coverPageControl.InfoDes; }
            // Both pickers get the same descriptor, but the getter reads only the cover picker.
            set { this.customPageControl.InfoDes = this.coverPageControl.InfoDes = value; }
        }
        public bool SaveAsPDF
        {
            // Case-insensitive, so the "PDF" item matches and "Word" does not.
            get { return string.Compare(this.saveAsComboBox.Text, "pdf", true) == 0; }
        }
        public List<IDocumentInfo> Templates
        {
            get
            {
                List<IDocumentInfo> templateList = new List<IDocumentInfo>();
                // Only enabled pickers with a chosen document count; the custom template comes
                // before the cover, so the list has zero, one or two entries.
                if (customPageControl.Enabled && customPageControl.Template != null)
                {
                    templateList.Add(customPageControl.Template);
                }

                if (coverPageControl.Enabled && coverPageControl.Template != null)
                {
                    templateList.Add(coverPageControl.Template);
                }

                return templateList;

            }
        }

        public string Title
        {
            get { return this.titleText.Text.Trim(); }
            set { this.titleText.Text = value; }
        }

        public bool SaveToDocuments
        {
            get { return this.saveCheckBox.Checked; }
        }

        public ITableOfContentsFormat Style
        {
            get { return tocStyleComboBox.SelectedItem as ITableOfContentsFormat; }
        }

        public string FontStyle
        {
            get { return fontComboBox.SelectedItem.ToString(); }
        }

        public string PageNumberStyle
        {
            get { return pageNumberStyleComboBox.SelectedItem.ToString(); }
        }

        public float PageNumberSize
        {
            // Goes through the decimal's text form; the size spinner is limited to 6–14.
            get { return float.Parse(fontSizeUpDown.Value.ToString()); }
        }

        public string PageNumberLocationText
        {
            get { return pageNumberPositionComboBox.SelectedItem.ToString(); }
        }

        public int PageStart
        {
            // The page-start spinner is limited to 1–10000000 and masked to whole numbers.
            get { return Convert.ToInt32(pageStartUpDown.Value); }
        }

        /// <summary>
        /// Gets the page number locations enum equivalent of the selected text.
        /// </summary>
        public int PageNumberLocation
        {
            // The position list is not sorted, so indices follow its item order: "None" gives -1,
            // "Bottom Left" 0, and "Top Book" 7.
            get { return this.pageNumberPositionComboBox.SelectedIndex - 1; }
        }

		/// <summary>
		/// Gets whether an appendix should be included.
		/// </summary>
		public bool Appendix
		{
			get { return this.appendixCheckBox.Checked; }	
		}

		/// <summary>
		/// Gets whether an introduction should be included.
		/// </summary>
		public bool Introduction
		{
			get { return this.introductionCheckbox.Checked; }
		}

        /// <summary>
        /// Gets whether save is checked to keep the bookmarks.
        /// </summary>
        public bool RetainBookmarks
        {
            get { return this.retainBookmarksCheckBox.Checked; }
        }

        /// <summary>
        /// Gets whether page numbers should be included in the bookmarks.
        /// </summary>
        public bool PageNumberInBookmarks
        {
            get { return this.includePageNumberInBookmarkCheckBox.Checked; }
        }

        /// <summary>
        /// Gets whether ellipses should be shown within the TOC.
        /// </summary>
        public bool ShowEllipses
        {
            get { return this.ellipsesCheckBox.Checked; }
        }

		/// <summary>
		/// Gets whether headings should be bolded.
		/// </summary>
		public bool BoldHeadings
		{
			get { return this.boldSectionsCheckBox.Checked; }
		}

		/// <summary>
		/// Gets whether documents should be bolded.
		/// </summary>
		public bool BoldDocuments
		{
			get { return this.boldDocumentsCheckBox.Checked; }
		}

		/// <summary>
		/// Gets whether the hyperlinks should be included.
		/// </summary>
		public bool Hyperlinks
		{
			get { return this.hyperlinkCheckBox.Checked; }
		}

		/// <summary>
		/// Gets the selected cover page.
		/// </summary>
		public IDocumentInfo Cover
		{
			get { return this.coverPageControl.Template; }
		}

		/// <summary>
		/// Gets the user specified template.
		/// </summary>
		public IDocumentInfo CustomTemplate
		{
			get
			{
                ITableOfContentsFormat toc = Style;
                // Only a style whose Style equals "Template", ignoring case, yields the custom
                // picker's document; any other style yields null even if a document was picked.
                return (toc != null && string.Compare(toc.Style, "Template", true) == 0) ? this.customPageControl.Template : null;
			}
		}

		/// <summary>
		/// Reads the format from configuration, not from the text box, so edits reach this value
		/// only after SaveCurrentPageNumberFormat or SavePreferences stores them. The key is built
		/// from the plugin's Style, while OnTOCFormatChanged builds it from the combo text.
		/// </summary>
		public string PageNumberFormat
		{
			get
			{
				StringBuilder sb = new StringBuilder(); 
				foreach (char c in Style.Style)
				{
					if (char.IsLetterOrDigit(c)) sb.Append(c);
				}

				// A style "Two-Level (A)" gives "cms.booklet.pagenumbers.format.twolevela"; if
				// that key has no value, the base key is read, and "Page # of <total>" is used
				// when neither has one.
				string key = string.Format("{0}.{1}", BOOKLET_PATEGENUMBER_FORMAT_KEY, sb.ToString()).ToLower();
				string format = CMSConfigurationSettings.GetConfigString(key, string.Empty);
				if (string.IsNullOrEmpty(format))
				{
					format = CMSConfigurationSettings.GetConfigString(BOOKLET_PATEGENUMBER_FORMAT_KEY, "Page # of <total>");
				}
				return format;
			}
		}
		#endregion

		#region Constructors..............................
		/// <summary>
		/// Basic constructor.
		/// </summary>
		public BundleOptionsControl()
        {
            InitializeComponent();
			CustomInitializeComponent();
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

        /// <summary>
        /// Lays out three stacked groups: bundle contents, page numbering, and PDF options. The PDF
        /// group holds the bookmark and contents sub-groups; the cover and template boxes are only
        /// placeholders replaced later.
        /// </summary>
        private void InitializeComponent()
        {
            this.bundleGroupBox = new GroupControl();
            this.tocTemplatePlaceholder = new TextEdit();
            this.tocTemplateLabel = new Label();
            this.saveAsComboBox = new CMSPreferenceComboBox();
            this.saveAsLabel = new Label();
            this.tocStyleComboBox = new CMSPreferenceComboBox();
            this.tocStyleLabel = new Label();
            this.coverPagePlaceholder = new TextEdit();
            this.coverTemplateLabel = new Label();
            this.appendixCheckBox = new CMSPreferenceCheckBox();
            this.introductionCheckbox = new CMSPreferenceCheckBox();
            this.saveCheckBox = new CMSPreferenceCheckBox();
            this.titleText = new FileNameTextBox();
            this.titleLabel = new Label();
            this.pageSetupGroupBox = new GroupControl();
            this.pageNumberStyleComboBox = new CMSPreferenceComboBox();
            this.pageNumberStyleLabel = new Label();
            this.pageNumberPositionComboBox = new CMSPreferenceComboBox();
            this.pageNumberPositionLabel = new Label();
            this.pageStartUpDown = new SpinEditNoMouseWheel();
            this.pageStartLabel = new Label();
            this.fontSizeUpDown = new SpinEditNoMouseWheel();
            this.fontSizeLabel = new Label();
            this.pageNumberFormatTextBox = new TextEdit();
            this.pageNumberFormatLabel = new Label();
            this.fontComboBox = new CMSPreferenceComboBox();
            this.fontLabel = new Label();
            this.pdfGroupBox = new GroupControl();
            this.pdfTocGroupBox = new GroupControl();
            this.hyperlinkCheckBox = new CMSPreferenceCheckBox();
            this.boldDocumentsCheckBox = new CMSPreferenceCheckBox();
            this.boldSectionsCheckBox = new CMSPreferenceCheckBox();
            this.ellipsesCheckBox = new CMSPreferenceCheckBox();
            this.bookmarksGroupBox = new GroupControl();
            this.includePageNumberInBookmarkCheckBox = new CMSPreferenceCheckBox();
            this.retainBookmarksCheckBox = new CMSPreferenceCheckBox();
            ((ISupportInitialize)(this.bundleGroupBox)).BeginInit();
            this.bundleGroupBox.SuspendLayout();
            ((ISupportInitialize)(this.tocTemplatePlaceholder.Properties)).BeginInit();
            ((ISupportInitialize)(this.coverPagePlaceholder.Properties)).BeginInit();
            ((ISupportInitialize)(this.appendixCheckBox.Properties)).BeginInit();
            ((ISupportInitialize)(this.introductionCheckbox.Properties)).BeginInit();
            ((ISupportInitialize)(this.saveCheckBox.Properties)).BeginInit();
            ((ISupportInitialize)(this.titleText.Properties)).BeginInit();
            ((ISupportInitialize)(this.pageSetupGroupBox)).BeginInit();
            this.pageSetupGroupBox.SuspendLayout();
            ((ISupportInitialize)(this.pageStartUpDown.Properties)).BeginInit();
            ((ISupportInitialize)(this.fontSizeUpDown.Properties)).BeginInit();
            ((ISupportInitialize)(this.pageNumberFormatTextBox.Properties)).BeginInit();
            ((ISupportInitialize)(this.pdfGroupBox)).BeginInit();
            this.pdfGroupBox.SuspendLayout();
            ((ISupportInitialize)(this.pdfTocGroupBox)).BeginInit();
            this.pdfTocGroupBox.SuspendLayout();
            ((ISupportInitialize)(this.hyperlinkCheckBox.Properties)).BeginInit();
            ((ISupportInitialize)(this.boldDocumentsCheckBox.Properties)).BeginInit();
            ((ISupportInitialize)(this.boldSectionsCheckBox.Properties)).BeginInit();
            ((ISupportInitialize)(this.ellipsesCheckBox.Properties)).BeginInit();
            ((ISupportInitialize)(this.bookmarksGroupBox)).BeginInit();
            this.bookmarksGroupBox.SuspendLayout();
            ((ISupportInitialize)(this.includePageNumberInBookmarkCheckBox.Properties)).BeginInit();
            ((ISupportInitialize)(this.retainBookmarksCheckBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // bundleGroupBox
            // 
            this.bundleGroupBox.Controls.Add(this.tocTemplatePlaceholder);
            this.bundleGroupBox.Controls.Add(this.tocTemplateLabel);
            this.bundleGroupBox.Controls.Add(this.saveAsComboBox);
            this.bundleGroupBox.Controls.Add(this.saveAsLabel);
            this.bundleGroupBox.Controls.Add(this.tocStyleComboBox);
            this.bundleGroupBox.Controls.Add(this.tocStyleLabel);
            this.bundleGroupBox.Controls.Add(this.coverPagePlaceholder);
            this.bundleGroupBox.Controls.Add(this.coverTemplateLabel);
            this.bundleGroupBox.Controls.Add(this.appendixCheckBox);
            this.bundleGroupBox.Controls.Add(this.introductionCheckbox);
            this.bundleGroupBox.Controls.Add(this.saveCheckBox);
            this.bundleGroupBox.Controls.Add(this.titleText);
            this.bundleGroupBox.Controls.Add(this.titleLabel);
            this.bundleGroupBox.Location = new Point(0, 0);
            this.bundleGroupBox.Name = "bundleGroupBox";
            this.bundleGroupBox.Size = new Size(618, 148);
            this.bundleGroupBox.TabIndex = 0;
            this.bundleGroupBox.Text = "Bundle Table of Contents";
            // 
            // tocTemplatePlaceholder
            // 
            this.tocTemplatePlaceholder.EditValue = "PLACEHOLDER";
            this.tocTemplatePlaceholder.Location = new Point(393, 59);
            this.tocTemplatePlaceholder.Name = "tocTemplatePlaceholder";
            this.tocTemplatePlaceholder.Size = new Size(218, 20);
            this.tocTemplatePlaceholder.TabIndex = 2;
            // 
            // tocTemplateLabel
            // 
            this.tocTemplateLabel.Location = new Point(311, 59);
            this.tocTemplateLabel.Name = "tocTemplateLabel";
            this.tocTemplateLabel.Size = new Size(76, 19);
            this.tocTemplateLabel.TabIndex = 13;
            this.tocTemplateLabel.Text = "Template";
            this.tocTemplateLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // saveAsComboBox
            // 
            this.saveAsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.saveAsComboBox.EnableMouseWheelScroll = true;
            this.saveAsComboBox.FormattingEnabled = true;
            this.saveAsComboBox.Items.AddRange(new object[] {
            "PDF",
            "Word"});
            this.saveAsComboBox.Location = new Point(76, 88);
            this.saveAsComboBox.Name = "saveAsComboBox";
            this.saveAsComboBox.Preferences = null;
            this.saveAsComboBox.Size = new Size(75, 21);
            this.saveAsComboBox.Sorted = true;
            this.saveAsComboBox.TabIndex = 3;
            this.saveAsComboBox.SelectedIndexChanged += new EventHandler(this.OnTOCFormatChanged);
            // 
            // saveAsLabel
            // 
            this.saveAsLabel.Location = new Point(9, 88);
            this.saveAsLabel.Name = "saveAsLabel";
            this.saveAsLabel.Size = new Size(65, 19);
            this.saveAsLabel.TabIndex = 12;
            this.saveAsLabel.Text = "Save As";
            this.saveAsLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tocStyleComboBox
            // 
            this.tocStyleComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.tocStyleComboBox.EnableMouseWheelScroll = true;
            this.tocStyleComboBox.FormattingEnabled = true;
            this.tocStyleComboBox.Location = new Point(76, 59);
            this.tocStyleComboBox.Name = "tocStyleComboBox";
            this.tocStyleComboBox.Preferences = null;
            this.tocStyleComboBox.Size = new Size(225, 21);
            this.tocStyleComboBox.Sorted = true;
            this.tocStyleComboBox.TabIndex = 1;
            this.tocStyleComboBox.SelectedIndexChanged += new EventHandler(this.OnTOCFormatChanged);
            // 
            // tocStyleLabel
            // 
            this.tocStyleLabel.Location = new Point(9, 59);
            this.tocStyleLabel.Name = "tocStyleLabel";
            this.tocStyleLabel.Size = new Size(60, 19);
            this.tocStyleLabel.TabIndex = 10;
            this.tocStyleLabel.Text = "Style";
            this.tocStyleLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // coverPagePlaceholder
            // 
            this.coverPagePlaceholder.EditValue = "PLACEHOLDER";
            this.coverPagePlaceholder.Location = new Point(76, 119);
            this.coverPagePlaceholder.Name = "coverPagePlaceholder";
            this.coverPagePlaceholder.Size = new Size(535, 20);
            this.coverPagePlaceholder.TabIndex = 7;
            // 
            // coverTemplateLabel
            // 
            this.coverTemplateLabel.Location = new Point(9, 119);
            this.coverTemplateLabel.Name = "coverTemplateLabel";
            this.coverTemplateLabel.Size = new Size(59, 19);
            this.coverTemplateLabel.TabIndex = 8;
            this.coverTemplateLabel.Text = "Cover";
            this.coverTemplateLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // appendixCheckBox
            // 
            this.appendixCheckBox.Location = new Point(441, 89);
            this.appendixCheckBox.Name = "appendixCheckBox";
            this.appendixCheckBox.Preferences = null;
            this.appendixCheckBox.Properties.Caption = "Add Appendix";
            this.appendixCheckBox.Size = new Size(92, 20);
            this.appendixCheckBox.TabIndex = 6;
            // 
            // introductionCheckbox
            // 
            this.introductionCheckbox.Location = new Point(314, 89);
            this.introductionCheckbox.Name = "introductionCheckbox";
            this.introductionCheckbox.Preferences = null;
            this.introductionCheckbox.Properties.Caption = "Add Introduction";
            this.introductionCheckbox.Size = new Size(104, 20);
            this.introductionCheckbox.TabIndex = 5;
            // 
            // saveCheckBox
            // 
            this.saveCheckBox.Location = new Point(168, 89);
            this.saveCheckBox.Name = "saveCheckBox";
            this.saveCheckBox.Preferences = null;
            this.saveCheckBox.Properties.Caption = "Save to Documents";
            this.saveCheckBox.Size = new Size(120, 20);
            this.saveCheckBox.TabIndex = 4;
            // 
            // titleText
            // 
            this.titleText.Location = new Point(76, 29);
            this.titleText.MaxLength = 0;
            this.titleText.Name = "titleText";
            this.titleText.Size = new Size(535, 20);
            this.titleText.TabIndex = 0;
            // 
            // titleLabel
            // 
            this.titleLabel.Location = new Point(9, 30);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new Size(61, 19);
            this.titleLabel.TabIndex = 3;
            this.titleLabel.Text = "Title";
            this.titleLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pageSetupGroupBox
            // 
            this.pageSetupGroupBox.Controls.Add(this.pageNumberStyleComboBox);
            this.pageSetupGroupBox.Controls.Add(this.pageNumberStyleLabel);
            this.pageSetupGroupBox.Controls.Add(this.pageNumberPositionComboBox);
            this.pageSetupGroupBox.Controls.Add(this.pageNumberPositionLabel);
            this.pageSetupGroupBox.Controls.Add(this.pageStartUpDown);
            this.pageSetupGroupBox.Controls.Add(this.pageStartLabel);
            this.pageSetupGroupBox.Controls.Add(this.fontSizeUpDown);
            this.pageSetupGroupBox.Controls.Add(this.fontSizeLabel);
            this.pageSetupGroupBox.Controls.Add(this.pageNumberFormatTextBox);
            this.pageSetupGroupBox.Controls.Add(this.pageNumberFormatLabel);
            this.pageSetupGroupBox.Controls.Add(this.fontComboBox);
            this.pageSetupGroupBox.Controls.Add(this.fontLabel);
            this.pageSetupGroupBox.Location = new Point(0, 155);
            this.pageSetupGroupBox.Name = "pageSetupGroupBox";
            this.pageSetupGroupBox.Size = new Size(618, 92);
            this.pageSetupGroupBox.TabIndex = 1;
            this.pageSetupGroupBox.Text = "Page Numbering Options";
            // 
            // pageNumberStyleComboBox
            // 
            this.pageNumberStyleComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.pageNumberStyleComboBox.EnableMouseWheelScroll = true;
            this.pageNumberStyleComboBox.FormattingEnabled = true;
            this.pageNumberStyleComboBox.Items.AddRange(new object[] {
            "Continuous",
            "Section"});
            this.pageNumberStyleComboBox.Location = new Point(483, 59);
            this.pageNumberStyleComboBox.Name = "pageNumberStyleComboBox";
            this.pageNumberStyleComboBox.Preferences = null;
            this.pageNumberStyleComboBox.Size = new Size(128, 21);
            this.pageNumberStyleComboBox.Sorted = true;
            this.pageNumberStyleComboBox.TabIndex = 5;
            // 
            // pageNumberStyleLabel
            // 
            this.pageNumberStyleLabel.Location = new Point(414, 60);
            this.pageNumberStyleLabel.Name = "pageNumberStyleLabel";
            this.pageNumberStyleLabel.Size = new Size(70, 19);
            this.pageNumberStyleLabel.TabIndex = 30;
            this.pageNumberStyleLabel.Text = "Style";
            this.pageNumberStyleLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pageNumberPositionComboBox
            // 
            this.pageNumberPositionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.pageNumberPositionComboBox.EnableMouseWheelScroll = true;
            this.pageNumberPositionComboBox.FormattingEnabled = true;
            this.pageNumberPositionComboBox.Items.AddRange(new object[] {
            "None",
            "Bottom Left",
            "Bottom Center",
            "Bottom Right",
            "Bottom Book",
            "Top Left",
            "Top Center",
            "Top Right",
            "Top Book"});
            this.pageNumberPositionComboBox.Location = new Point(73, 29);
            this.pageNumberPositionComboBox.Name = "pageNumberPositionComboBox";
            this.pageNumberPositionComboBox.Preferences = null;
            this.pageNumberPositionComboBox.Size = new Size(166, 21);
            this.pageNumberPositionComboBox.TabIndex = 0;
            this.pageNumberPositionComboBox.SelectedIndexChanged += new EventHandler(this.OnPageNumberPositionChanged);
            // 
            // pageNumberPositionLabel
            // 
            this.pageNumberPositionLabel.Location = new Point(9, 30);
            this.pageNumberPositionLabel.Name = "pageNumberPositionLabel";
            this.pageNumberPositionLabel.Size = new Size(62, 19);
            this.pageNumberPositionLabel.TabIndex = 29;
            this.pageNumberPositionLabel.Text = "Position";
            this.pageNumberPositionLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pageStartUpDown
            // 
            this.pageStartUpDown.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.pageStartUpDown.EnableMouseWheel = false;
            this.pageStartUpDown.IsFloat = true;
            this.pageStartUpDown.Location = new Point(556, 29);
            this.pageStartUpDown.Name = "pageStartUpDown";
            this.pageStartUpDown.Preferences = null;
            this.pageStartUpDown.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.pageStartUpDown.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.pageStartUpDown.Properties.MaskSettings.Set("mask", "d");
            this.pageStartUpDown.Properties.MaxValue = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.pageStartUpDown.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.pageStartUpDown.Size = new Size(55, 20);
            this.pageStartUpDown.TabIndex = 2;
            // 
            // pageStartLabel
            // 
            this.pageStartLabel.Location = new Point(416, 30);
            this.pageStartLabel.Name = "pageStartLabel";
            this.pageStartLabel.Size = new Size(61, 19);
            this.pageStartLabel.TabIndex = 26;
            this.pageStartLabel.Text = "Page Start";
            this.pageStartLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // fontSizeUpDown
            // 
            this.fontSizeUpDown.EditValue = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.fontSizeUpDown.EnableMouseWheel = false;
            this.fontSizeUpDown.IsFloat = true;
            this.fontSizeUpDown.Location = new Point(349, 29);
            this.fontSizeUpDown.Name = "fontSizeUpDown";
            this.fontSizeUpDown.Preferences = null;
            this.fontSizeUpDown.Properties.MaskSettings.Set("mask", "");
            this.fontSizeUpDown.Properties.MaxValue = new decimal(new int[] {
            14,
            0,
            0,
            0});
            this.fontSizeUpDown.Properties.MinValue = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.fontSizeUpDown.Size = new Size(45, 20);
            this.fontSizeUpDown.TabIndex = 1;
            // 
            // fontSizeLabel
            // 
            this.fontSizeLabel.Location = new Point(255, 30);
            this.fontSizeLabel.Name = "fontSizeLabel";
            this.fontSizeLabel.Size = new Size(33, 19);
            this.fontSizeLabel.TabIndex = 24;
            this.fontSizeLabel.Text = "Size";
            this.fontSizeLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pageNumberFormatTextBox
            // 
            this.pageNumberFormatTextBox.Location = new Point(74, 59);
            this.pageNumberFormatTextBox.Name = "pageNumberFormatTextBox";
            this.pageNumberFormatTextBox.Size = new Size(165, 20);
            this.pageNumberFormatTextBox.TabIndex = 3;
            // 
            // pageNumberFormatLabel
            // 
            this.pageNumberFormatLabel.Location = new Point(9, 60);
            this.pageNumberFormatLabel.Name = "pageNumberFormatLabel";
            this.pageNumberFormatLabel.Size = new Size(61, 19);
            this.pageNumberFormatLabel.TabIndex = 22;
            this.pageNumberFormatLabel.Text = "Format";
            this.pageNumberFormatLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // fontComboBox
            // 
            this.fontComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.fontComboBox.EnableMouseWheelScroll = true;
            this.fontComboBox.FormattingEnabled = true;
            this.fontComboBox.Location = new Point(294, 59);
            this.fontComboBox.Name = "fontComboBox";
            this.fontComboBox.Preferences = null;
            this.fontComboBox.Size = new Size(100, 21);
            this.fontComboBox.Sorted = true;
            this.fontComboBox.TabIndex = 4;
            // 
            // fontLabel
            // 
            this.fontLabel.Location = new Point(255, 60);
            this.fontLabel.Name = "fontLabel";
            this.fontLabel.Size = new Size(60, 19);
            this.fontLabel.TabIndex = 20;
            this.fontLabel.Text = "Font";
            this.fontLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pdfGroupBox
            // 
            this.pdfGroupBox.Controls.Add(this.pdfTocGroupBox);
            this.pdfGroupBox.Controls.Add(this.bookmarksGroupBox);
            this.pdfGroupBox.Location = new Point(0, 254);
            this.pdfGroupBox.Name = "pdfGroupBox";
            this.pdfGroupBox.Size = new Size(618, 164);
            this.pdfGroupBox.TabIndex = 2;
            this.pdfGroupBox.Text = "PDF Options";
            // 
            // pdfTocGroupBox
            // 
            this.pdfTocGroupBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.pdfTocGroupBox.Controls.Add(this.hyperlinkCheckBox);
            this.pdfTocGroupBox.Controls.Add(this.boldDocumentsCheckBox);
            this.pdfTocGroupBox.Controls.Add(this.boldSectionsCheckBox);
            this.pdfTocGroupBox.Controls.Add(this.ellipsesCheckBox);
            this.pdfTocGroupBox.Location = new Point(6, 95);
            this.pdfTocGroupBox.Name = "pdfTocGroupBox";
            this.pdfTocGroupBox.Size = new Size(606, 63);
            this.pdfTocGroupBox.TabIndex = 1;
            this.pdfTocGroupBox.Text = "Table of Contents";
            // 
            // hyperlinkCheckBox
            // 
            this.hyperlinkCheckBox.Location = new Point(436, 29);
            this.hyperlinkCheckBox.Name = "hyperlinkCheckBox";
            this.hyperlinkCheckBox.Preferences = null;
            this.hyperlinkCheckBox.Properties.Caption = "Hyperlinks";
            this.hyperlinkCheckBox.Size = new Size(75, 20);
            this.hyperlinkCheckBox.TabIndex = 3;
            // 
            // boldDocumentsCheckBox
            // 
            this.boldDocumentsCheckBox.Location = new Point(279, 29);
            this.boldDocumentsCheckBox.Name = "boldDocumentsCheckBox";
            this.boldDocumentsCheckBox.Preferences = null;
            this.boldDocumentsCheckBox.Properties.Caption = "Bold Documents";
            this.boldDocumentsCheckBox.Size = new Size(104, 20);
            this.boldDocumentsCheckBox.TabIndex = 2;
            // 
            // boldSectionsCheckBox
            // 
            this.boldSectionsCheckBox.Location = new Point(142, 29);
            this.boldSectionsCheckBox.Name = "boldSectionsCheckBox";
            this.boldSectionsCheckBox.Preferences = null;
            this.boldSectionsCheckBox.Properties.Caption = "Bold Sections";
            this.boldSectionsCheckBox.Size = new Size(91, 20);
            this.boldSectionsCheckBox.TabIndex = 1;
            // 
            // ellipsesCheckBox
            // 
            this.ellipsesCheckBox.Location = new Point(9, 29);
            this.ellipsesCheckBox.Name = "ellipsesCheckBox";
            this.ellipsesCheckBox.Preferences = null;
            this.ellipsesCheckBox.Properties.Caption = "Show Ellipses";
            this.ellipsesCheckBox.Size = new Size(91, 20);
            this.ellipsesCheckBox.TabIndex = 0;
            // 
            // bookmarksGroupBox
            // 
            this.bookmarksGroupBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.bookmarksGroupBox.Controls.Add(this.includePageNumberInBookmarkCheckBox);
            this.bookmarksGroupBox.Controls.Add(this.retainBookmarksCheckBox);
            this.bookmarksGroupBox.Location = new Point(6, 25);
            this.bookmarksGroupBox.Name = "bookmarksGroupBox";
            this.bookmarksGroupBox.Size = new Size(606, 63);
            this.bookmarksGroupBox.TabIndex = 0;
            this.bookmarksGroupBox.Text = "Bookmarks";
            // 
            // includePageNumberInBookmarkCheckBox
            // 
            this.includePageNumberInBookmarkCheckBox.Location = new Point(142, 29);
            this.includePageNumberInBookmarkCheckBox.Name = "includePageNumberInBookmarkCheckBox";
            this.includePageNumberInBookmarkCheckBox.Preferences = null;
            this.includePageNumberInBookmarkCheckBox.Properties.Caption = "Include Page Numbers in Bookmarks";
            this.includePageNumberInBookmarkCheckBox.Size = new Size(201, 20);
            this.includePageNumberInBookmarkCheckBox.TabIndex = 1;
            // 
            // retainBookmarksCheckBox
            // 
            this.retainBookmarksCheckBox.Location = new Point(9, 29);
            this.retainBookmarksCheckBox.Name = "retainBookmarksCheckBox";
            this.retainBookmarksCheckBox.Preferences = null;
            this.retainBookmarksCheckBox.Properties.Caption = "Retain Bookmarks";
            this.retainBookmarksCheckBox.Size = new Size(113, 20);
            this.retainBookmarksCheckBox.TabIndex = 0;
            // 
            // BundleOptionsControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pdfGroupBox);
            this.Controls.Add(this.pageSetupGroupBox);
            this.Controls.Add(this.bundleGroupBox);
            this.Margin = new Padding(4);
            this.Name = "BundleOptionsControl";
            this.Size = new Size(618, 418);
            ((ISupportInitialize)(this.bundleGroupBox)).EndInit();
            this.bundleGroupBox.ResumeLayout(false);
            ((ISupportInitialize)(this.tocTemplatePlaceholder.Properties)).EndInit();
            ((ISupportInitialize)(this.coverPagePlaceholder.Properties)).EndInit();
            ((ISupportInitialize)(this.appendixCheckBox.Properties)).EndInit();
            ((ISupportInitialize)(this.introductionCheckbox.Properties)).EndInit();
            ((ISupportInitialize)(this.saveCheckBox.Properties)).EndInit();
            ((ISupportInitialize)(this.titleText.Properties)).EndInit();
            ((ISupportInitialize)(this.pageSetupGroupBox)).EndInit();
            this.pageSetupGroupBox.ResumeLayout(false);
            ((ISupportInitialize)(this.pageStartUpDown.Properties)).EndInit();
            ((ISupportInitialize)(this.fontSizeUpDown.Properties)).EndInit();
            ((ISupportInitialize)(this.pageNumberFormatTextBox.Properties)).EndInit();
            ((ISupportInitialize)(this.pdfGroupBox)).EndInit();
            this.pdfGroupBox.ResumeLayout(false);
            ((ISupportInitialize)(this.pdfTocGroupBox)).EndInit();
            this.pdfTocGroupBox.ResumeLayout(false);
            ((ISupportInitialize)(this.hyperlinkCheckBox.Properties)).EndInit();
            ((ISupportInitialize)(this.boldDocumentsCheckBox.Properties)).EndInit();
            ((ISupportInitialize)(this.boldSectionsCheckBox.Properties)).EndInit();
            ((ISupportInitialize)(this.ellipsesCheckBox.Properties)).EndInit();
            ((ISupportInitialize)(this.bookmarksGroupBox)).EndInit();
            this.bookmarksGroupBox.ResumeLayout(false);
            ((ISupportInitialize)(this.includePageNumberInBookmarkCheckBox.Properties)).EndInit();
            ((ISupportInitialize)(this.retainBookmarksCheckBox.Properties)).EndInit();
            this.ResumeLayout(false);
        }

		/// <summary>
		/// Must run after InitializeComponent, because Mimic needs each placeholder's parent. The
		/// two pickers take the placeholders' places and share one TemplateChanged handler. Every
		/// TOC format plugin is filed under "pdf" and/or "word" by the outputs it supports, and the
		/// Template and None styles are remembered. The font list holds only installed families
		/// from a fixed list, sorted. The group boxes copy this control's skin settings.
		/// </summary>
		private void CustomInitializeComponent()
		{
            titleText.Focus();

            coverPageControl = new BundleTocSelectionControl();
            coverPageControl.Title = "Cover";
            coverPageControl.TemplateChanged += OnTemplateChanged;

            Mimic(this.coverPagePlaceholder, coverPageControl);

			customPageControl = new BundleTocSelectionControl();
			customPageControl.Title = "Template";
			customPageControl.TemplateChanged += OnTemplateChanged;

			Mimic(this.tocTemplatePlaceholder, customPageControl);

			PluginManager pluginManager = new PluginManager();
			pluginManager.InterfacePlugin = true;
			pluginManager.PluginType = typeof(ITableOfContentsFormat);

			tocStyles = new Dictionary<string, List<ITableOfContentsFormat>>();
			tocStyles["pdf"] = new List<ITableOfContentsFormat>();
            tocStyles["word"] = new List<ITableOfContentsFormat>();
            foreach (ITableOfContentsFormat format in pluginManager.GetPlugins())
			{
                if (format.SupportsFormat(BookletFormat.PDF))
                {
                    tocStyles["pdf"].Add(format);
                }
				if (format.SupportsFormat(BookletFormat.Word03) || format.SupportsFormat(BookletFormat.Word07))
                {
                    tocStyles["word"].Add(format);
                }
                if (string.Compare(format.Style, TableOfContentsTemplateFormat.TITLE, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    this.customToCFormat = format;
                }

                if (string.Compare(format.Style, TableOfContentsNoneFormat.TITLE, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    this.nonToCFormat = format;
                }
			}

			#region Fonts
			List<string> fonts = new List<string>();
			List<string> candidateFonts = new List<string>
			{
				"arial", "helvetica", "sans-serif", "arial black", "comic sans ms", "courier new", "georgia",
				"lucida console", "lucida sans unicode", "tahoma", "times new roman", "verdana",
				"ms sans serif", "ms serif"
			};

			foreach (FontFamily ff in FontFamily.Families)
			{
				if (candidateFonts.Contains(ff.Name.ToLower()))
				{
					fonts.Add(ff.Name);
				}
			}

			fonts.Sort(StringComparer.OrdinalIgnoreCase);
			this.fontComboBox.Items.AddRange(fonts.ToArray());
            this.fontComboBox.SelectedIndex = 0;
			#endregion

            List<GroupControl> controls = new List<GroupControl> { pdfGroupBox, bundleGroupBox, pageSetupGroupBox, bookmarksGroupBox, pdfTocGroupBox };
            foreach (GroupControl groupBox in controls)
            {
                groupBox.LookAndFeel.SkinName = LookAndFeel.SkinName;
                groupBox.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
                groupBox.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
            }

            
        }

		private void OnTemplateChanged(object sender, EventArgs e)
		{
			// Forwards the picker's event unchanged, keeping the picker as sender.
			if (TemplateChanged != null)
			{
				TemplateChanged(sender, e);
			}

			// A custom template rules out hyperlinks: the option is hidden and unchecked.
			// OnTOCFormatChanged turns it back on when another style is chosen.
			if (this.CustomTemplate != null)
			{
				//Lets not do hyperlinks for PDF Package inspired by CQ36556
				this.hyperlinkCheckBox.Visible = this.hyperlinkCheckBox.Checked = false;
			}
		}

		#region Auto-Save.................................
		/// <summary>
		/// Loads the save settings.
		/// </summary>
		public void LoadPreferences(String key)
		{
            // Runs OnTOCFormatChanged first so the style list is filled before its saved selection
            // is restored; loaded is still false, so control states wait for the final
            // SetControlState.
            this.titleText.Focus();

			OnTOCFormatChanged(this, EventArgs.Empty);

			this.appendixCheckBox.LoadPreferences("CompoundDocumentWizard_Appendix");
			this.introductionCheckbox.LoadPreferences("CompoundDocumentWizard_Introduction");
			this.saveCheckBox.LoadPreferences("CompoundDocumentWizard_Save");
			this.saveAsComboBox.LoadPreferences("CompoundDocumentWizard_Pdf");
			this.pageNumberPositionComboBox.LoadPreferences("CompoundDocumentWizard_PageNumbers");

            this.fontComboBox.LoadPreferences("CompoundDocumentWizard_TOCFonts");
            this.fontSizeUpDown.LoadPreferences("CompoundDocumentWizard_TOCFontSizes");

            this.retainBookmarksCheckBox.LoadPreferences("CompoundDocumentWizard_RetainBookmark");
			this.includePageNumberInBookmarkCheckBox.LoadPreferences("CompoundDocument_IncludePageNumberInBookmark");
			this.ellipsesCheckBox.LoadPreferences("CompoundDocument_Ellipses");
			this.boldDocumentsCheckBox.LoadPreferences("CompoundDocument_BoldDocumentsTOC");
			this.boldSectionsCheckBox.LoadPreferences("CompoundDocument_BoldHeadingsTOC");

            this.pageNumberStyleComboBox.LoadPreferences("CompoundDocumentWizard_PageNumberingStyle");
            this.tocStyleComboBox.LoadPreferences("CompoundDocumentWizard_Toc");
            // Loaded after the style, whose change event checks the box again.
            this.hyperlinkCheckBox.LoadPreferences("CompoundDocument_HyperlinksTOC");

            // The key parameter is not used; every preference key is fixed.
            this.pageStartUpDown.LoadPreferences("PageStartUpDown");

            // Set only after all values are restored, so the single SetControlState call sees the
            // final selections.
            loaded = true;
            SetControlState();
        }

		/// <summary>
		/// Saves the settings.
		/// </summary>
		public void SavePreferences(String key)
		{
			// Mirrors the keys in LoadPreferences; a key changed in one place must change in the
			// other or the value is lost.
			this.appendixCheckBox.SavePreferences("CompoundDocumentWizard_Appendix");
			this.introductionCheckbox.SavePreferences("CompoundDocumentWizard_Introduction");
			this.saveCheckBox.SavePreferences("CompoundDocumentWizard_Save");
			this.saveAsComboBox.SavePreferences("CompoundDocumentWizard_Pdf");
			this.pageNumberPositionComboBox.SavePreferences("CompoundDocumentWizard_PageNumbers");

			this.fontComboBox.SavePreferences("CompoundDocumentWizard_TOCFonts");
            this.fontSizeUpDown.SavePreferences("CompoundDocumentWizard_TOCFontSizes");

			this.retainBookmarksCheckBox.SavePreferences("CompoundDocumentWizard_RetainBookmark");
			this.includePageNumberInBookmarkCheckBox.SavePreferences("CompoundDocument_IncludePageNumberInBookmark");
			this.ellipsesCheckBox.SavePreferences("CompoundDocument_Ellipses");
			this.boldDocumentsCheckBox.SavePreferences("CompoundDocument_BoldDocumentsTOC");
			this.boldSectionsCheckBox.SavePreferences("CompoundDocument_BoldHeadingsTOC");
			this.hyperlinkCheckBox.SavePreferences("CompoundDocument_HyperlinksTOC");

            this.pageNumberStyleComboBox.SavePreferences("CompoundDocumentWizard_PageNumberingStyle");
            this.tocStyleComboBox.SavePreferences("CompoundDocumentWizard_Toc");

            this.pageStartUpDown.SavePreferences("PageStartUpDown");
			// Also stores the format text under the current style's key, which is where
			// PageNumberFormat reads it.
			SaveCurrentPageNumberFormat();
        }
		#endregion

		/// <summary>
		/// Moves the destination into the source's slot by copying layout, anchoring, docking and
		/// tab order, then removing the source from its parent. The source needs a parent, and the
		/// removed placeholder is kept only by its field.
		/// </summary>
		void Mimic(Control source, Control destination)
		{
			destination.Location = source.Location;
			destination.Size = source.Size;
			destination.Anchor = source.Anchor;
			destination.Dock = source.Dock;
			destination.TabIndex = source.TabIndex;

			Control parent = source.Parent;
			parent.Controls.Remove(source);
			parent.Controls.Add(destination);
		}

		private void OnTOCFormatChanged(object sender, EventArgs e)
		{
			// With nothing selected yet (first call), the None format is used so a matching entry
			// can be reselected.
			ITableOfContentsFormat selectedFormat = this.tocStyleComboBox.SelectedItem as ITableOfContentsFormat;
			if (selectedFormat == null)
			{
				selectedFormat = this.nonToCFormat;
			}

			// Runs for a change of output type and for the direct call from LoadPreferences
			// (sender is this), but not for a style change made in the style list.
			if (sender != this.tocStyleComboBox)
			{
				this.SetControlState();
				{
					this.tocStyleComboBox.Items.Clear();
					// Refills from the list for the current output, so a style that only supports
					// the other output disappears.
					List<ITableOfContentsFormat> items = this.SaveAsPDF ? this.tocStyles["pdf"] : this.tocStyles["word"];
					ITableOfContentsFormat itemToSelect = null;
					foreach (ITableOfContentsFormat item in items)
					{
						int place = this.tocStyleComboBox.Items.Add(item);
						// Reference comparison: the selection survives only when the same plugin
						// instance is in the new list.
						if (item == selectedFormat)
						{
							itemToSelect = item;
						}
					}

                    // Otherwise the first item in the sorted list is chosen; selectedFormat is
                    // then re-read so the checks below use an item actually in the list.
                    this.tocStyleComboBox.SelectedItem = (itemToSelect != null) ? itemToSelect : this.tocStyleComboBox.Items[0];
                    // make sure we don't try to refer to a TableOfContentsFormat object that doesn't belong to the ComboBox,
					// while this is higher up, there are checks higher up with null, this should be safe to be added here
					selectedFormat = this.tocStyleComboBox.SelectedItem as ITableOfContentsFormat;
				}
			}

			customPageControl.Enabled = this.tocTemplateLabel.Enabled = (selectedFormat == this.customToCFormat);
			// Hyperlinks are shown and checked for every style except the custom template. This
			// overrides the user's choice on each style change, which is why LoadPreferences
			// restores the hyperlink box after the style.
			this.hyperlinkCheckBox.Visible = hyperlinkCheckBox.Checked = !(selectedFormat == this.customToCFormat);

			// Must run before currentPageNumberFormatKey is replaced, so the text for the previous
			// style is stored under that style's key.
			SaveCurrentPageNumberFormat();

			#region Page Number Format
			StringBuilder sb = new StringBuilder();
			// Same key rule as PageNumberFormat, but built from the list's display text rather
			// than the plugin's Style.
			foreach (char c in this.tocStyleComboBox.Text)
			{
				if (char.IsLetterOrDigit(c)) sb.Append(c);
			}

			string key = string.Format("{0}.{1}", BOOKLET_PATEGENUMBER_FORMAT_KEY, sb.ToString()).ToLower();
			string format = CMSConfigurationSettings.GetConfigString(key, string.Empty);
			if (string.IsNullOrEmpty(format))
			{
				format = CMSConfigurationSettings.GetConfigString(BOOKLET_PATEGENUMBER_FORMAT_KEY, "Page # of <total>");
			}

			this.pageNumberFormatTextBox.Text = format;
			// Writes the resolved format back under the style's own key, so a fallback value
			// becomes that style's stored value.
			CMSConfigurationSettings.AppSettings[key] = format;
			CMSConfigurationSettings.AppSettings.SaveDirty();

			currentPageNumberFormatKey = key;
			#endregion

            OnPageNumberPositionChanged(sender, e);

			// Sender is this control, unlike TemplateChanged.
			if (TocStyleChanged != null)
			{
				TocStyleChanged(this, e);
			}

        }

		public void SaveCurrentPageNumberFormat()
		{
			// Persists whatever is in the text box, edited or not, under the key of the style last
			// handled by OnTOCFormatChanged.
			CMSConfigurationSettings.AppSettings[currentPageNumberFormatKey] = this.pageNumberFormatTextBox.Text;
			CMSConfigurationSettings.AppSettings.SaveDirty();
		}

		private void SetControlState()
		{
            // Ignored until LoadPreferences has run, so half-restored values never toggle
            // controls.
            if (!loaded) return;
                    
            
            bool toPDF = SaveAsPDF;
            this.pdfGroupBox.Enabled = toPDF;

            // True when the page-number position is the entry matching the None format's title,
            // ignoring case.
            bool hide = string.Compare(this.pageNumberPositionComboBox.Text, TableOfContentsNoneFormat.TITLE, true) == 0;

            bool isAlphabetical = String.Compare(this.tocStyleComboBox.Text, "Alphabetical", true) == 0;

            bool hideToC = string.Compare(this.tocStyleComboBox.Text, TableOfContentsNoneFormat.TITLE, true) == 0;

            // The format box also needs PDF output, a contents page, and a style other than
            // Alphabetical.
            this.pageNumberFormatTextBox.Enabled = toPDF && !hide && !hideToC && !isAlphabetical;
            this.fontComboBox.Enabled = this.fontSizeUpDown.Enabled = !hide && toPDF && !hide && !hideToC;
            // Numbering style applies only to formats whose Style begins with "Sectioned"
            // (case-sensitive) and only for PDF output.
            this.pageNumberStyleComboBox.Enabled = Style.Style.StartsWith("Sectioned") && toPDF && !hide && !hideToC;
            // Page start does not depend on output type, so it stays enabled for Word.
            this.pageStartUpDown.Enabled = !hide && !hideToC;

            pageNumberPositionComboBox.Enabled = !hideToC;

            ITableOfContentsFormat selectedFormat = this.tocStyleComboBox.SelectedItem as ITableOfContentsFormat;
            if (selectedFormat != null)
			{
				this.hyperlinkCheckBox.Visible = !(selectedFormat == this.customToCFormat);
				// Hides and unchecks hyperlinks for the custom template, but never re-checks them;
				// only OnTOCFormatChanged does that.
				if (!this.hyperlinkCheckBox.Visible) this.hyperlinkCheckBox.Checked = false;
			}

        }

		private void OnPageNumberPositionChanged(object sender, EventArgs e)
		{
			// Position changes only affect which controls are enabled, so no values are
			// recomputed.
			SetControlState();
        }
    }
}
