/*
 * Runs a one-page wizard dialog that gathers the options for building a compound document from a
 * booklet: cover template, output name, introduction and appendix, table-of-contents style and
 * template, PDF or Word output, page-number position, size, font, format and start, and bookmark
 * and TOC flags. InitializeComponent lays out the summary page and fills the TOC style list from
 * ITableOfContentsFormat plugins. OnLoad restores control values from preferences and OnClosed
 * writes them back. Several handlers recompute which dependent controls are visible, and whichever
 * runs last decides. OnFinishClick copies the selections into an AsyncBriefCreator, queues it on
 * the thread pool and closes. The page-number format text is kept per TOC style in configuration
 * settings.
 */
using System;
using Crownwood.DotNetMagic.Controls;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Text;

using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Timesheet;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Brief.Util;
using CMS.Business.Localisation;
using CMS.Ui.Timesheet;
using CMS.Ui.Util;
using CMS.Ui.Forms.Bundles;
using CMS.Business.Plugin;
using CMS.Business.Brief;
using CMS.Business.Tag.Language;

using CMS.Business.Doc.Booklet;
using CMS.Business.Booklet;
using System.Collections.Generic;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using System.Drawing;
using CMS.Ui.Preference;
using CMS.Ui.Forms;
using CMS.Business.Domain;

namespace CMS.Ui.Brief.Wizard{
    // Crownwood's Status, which the CMS.Ui.Status namespace would otherwise hide here.
    using Status = Crownwood.DotNetMagic.Controls.Status;


	/// <summary>
	/// Hosts the summary page and acts as an ITimeTrackSource; the TimesheetCase and TimesheetText
	/// setters ignore the value they are given.
	/// </summary>
	public class BriefWizard : CMS.Ui.Forms.CMSWizard, 
		CMS.Ui.Timesheet.ITimeTrackSource{

        #region Members

        public static Color PRINCIPAL_COLOR = System.Drawing.Color.Blue;
        public static Color NORMAL_COLOR = System.Drawing.Color.Black;

        private Button cancelBtn;

		private Button okBtn;

        private Crownwood.DotNetMagic.Controls.WizardPage summaryPage;
		private CMS.Ui.Util.FileNameTextBox documentNameText;
		private System.Windows.Forms.Label briefNameLabel;
		/// <summary>
		/// The CMSPreference controls are restored in OnLoad and saved in OnClosed under fixed
		/// keys, so a key added or renamed in one list has to be changed in the other too.
		/// </summary>
		private CMS.Ui.Preference.CMSPreferenceCheckBox addAppendixCheck;
		private CMS.Ui.Preference.CMSPreferenceCheckBox addIntroductionCheck;
		private CMS.Ui.Preference.CMSPreferenceCheckBox saveBriefCheckBox;
		private CMS.Ui.Preference.CMSPreferenceComboBox createTocComboBox;
		private CMS.Ui.Preference.CMSPreferenceComboBox pageNumberingStyleComboBox;
        private CMS.Ui.Preference.CMSPreferenceCheckBox createPdfCheckBox;
		private CMS.Ui.Preference.CMSPreferenceComboBox pageNumbersComboBox;
		private CMS.Ui.Preference.CMSPreferenceComboBox fontComboBox;
		private CMS.Ui.Preference.CMSPreferenceComboBox fontSizeComboBox;
		private CMS.Ui.Preference.CMSPreferenceCheckBox retainDocBookmarksCheckbox;
		private CMS.Ui.Preference.CMSPreferenceCheckBox includePageNumberInBookmarksCheckbox ;
		private CMS.Ui.Preference.CMSPreferenceCheckBox showEllipsisCheckbox ;
		private CMS.Ui.Preference.CMSPreferenceCheckBox boldHeadingsCheckbox ;
		private CMS.Ui.Preference.CMSPreferenceCheckBox boldDocumentsCheckbox ;
		private CMS.Ui.Preference.CMSPreferenceCheckBox createHyperlinksCheckbox ;
		/// <summary>
		/// Holds the page start number, masked to digits and limited to the range 1 to 10,000,000;
		/// OnFinishClick reads its EditValue directly.
		/// </summary>
		private CMS.Ui.DataDriven.Render.SpinTypeRenderer.SpinEditNoMouseWheel spinBox;

        private System.Windows.Forms.Label tocLabel = null;
		private System.Windows.Forms.Label pageNumberingStyleLabel = null;
		private System.Windows.Forms.Label pageNumbersLabel = null;
		private System.Windows.Forms.Label fontLabel = null;
		private System.Windows.Forms.Label fontSizeLabel = null;
		private System.Windows.Forms.Label pageStartLabel = null;
		private System.Windows.Forms.Label pageNumberFormatLabel = null;
		private DevExpress.XtraEditors.TextEdit pageNumberFormatTextBox = null;
		private System.Windows.Forms.Panel coverTemplatePanel = null;
		/// <summary>
		/// Selects the cover template. At Finish its Tags become the replacement table and its
		/// Template becomes the document template.
		/// </summary>
		private CMS.Ui.Forms.Bundles.BundleTocSelectionControl coverControl = null;
		private System.Windows.Forms.Panel tocTemplatePanel = null;
		/// <summary>
		/// Selects the TOC template and is shown only when the TOC style is "Template"; its
		/// TemplateChanged event re-runs OnSelectTocStyleChanged so the Finish button follows the
		/// selection.
		/// </summary>
		private CMS.Ui.Forms.Bundles.BundleTocSelectionControl bundleControl = null;
		/// <summary>
		/// Holds the configuration key for the page-number format of the TOC style currently shown;
		/// SaveCurrentPageNumberFormat writes the text box under this key.
		/// </summary>
		private string currentPageNumberFormatKey = string.Empty;

        private System.ComponentModel.IContainer components;

		private string documentType = null;
		/// <summary>
		/// Holds the timesheet entry opened by OnActivated; null means no entry is open, and
		/// OnDeactivate saves and clears it.
		/// </summary>
		private ITimesheetInfo timesheetInfo = null;
		private string lastPageVisited = string.Empty;
		/// <summary>
		/// Set during AddNew so that a nested activation raised while the entry is being created
		/// does not open a second one.
		/// </summary>
		private bool activating = false;
		private IDDInfoDescriptor infoDes = null;
		private IBooklet booklet = null;
		private List<IBookletContent> bContent = null;

		/// <summary>
		/// The target descriptor and folder are only passed through to AsyncBriefCreator; -1 is the
		/// folder value when none is given.
		/// </summary>
		private IDDInfoDescriptor createInInfo = null;
		private int createInFolder = -1;

		/// <summary>
		/// Returns Info only when it is a case descriptor, otherwise null, and that value is what
		/// OnActivated logs time against.
		/// </summary>
		public ICaseInfoDescriptor TimesheetCase{

			get{
				return infoDes as ICaseInfoDescriptor;
			}
			set{
			}
		}

		/// <summary>
		/// The setter also pushes the descriptor into both template selectors once they exist. The
		/// constructor sets Info before InitializeComponent, while they are still null, so
		/// InitializeComponent copies infoDes into them itself.
		/// </summary>
		public IDDInfoDescriptor Info{

			set{

				infoDes = value;
				if (coverControl != null) {
					coverControl.InfoDes = value;
				}
				if (bundleControl != null) {
					bundleControl.InfoDes = value;
				}
			}
			get{ return infoDes; }
		}

		/// <summary>
		/// Uses the same label that OnActivated passes to TimeTrackManager when it opens an entry.
		/// </summary>
		public string TimesheetText{

			get{
				return CMS.Business.Domain.DomainManager.Instance.CaseSingular + " Document Explorer";
			}
			set{
			}
		}

		public string DocumentType{

			get{
				return documentType;
			}
			set{
				this.documentType = value;
			}
		}

		/// <summary>
		/// Must be set before Finish, because OnFinishClick reads booklet.ID.
		/// </summary>
		public IBooklet Booklet{

			get{
				return booklet;
			}
			set{
				this.booklet= value;
			}
		}
		public List<IBookletContent> BookletContent{

			get{
				return bContent;
			}
			set{
				this.bContent= value;
			}
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Info and DocumentType are assigned before InitializeComponent because the layout reads
		/// documentType for captions and infoDes for the selectors. Any exception is logged and not
		/// rethrown, so the caller still gets an instance.
		/// </summary>
		public BriefWizard(string title, IDDInfoDescriptor info, IDDInfoDescriptor createInInfo, int createInFolder) : base() {

			try	{
				Cursor.Current = Cursors.WaitCursor;

				Info = info;
				this.createInInfo = createInInfo;
				this.createInFolder = createInFolder;

				DocumentType = title;
				InitializeComponent();
			}
			catch (Exception ex) {

				Cursor.Current = Cursors.Default;
				CMS.Business.Util.CMSLogger.Logger.Error(ex);
			}
		}

		#endregion

		#region Specific Intialise Components

		/// <summary>
		/// Lays out the summary page in rows 28 pixels apart, labels at x=121 and inputs 150 pixels
		/// to their right. The TOC list gets the plugins that support PDF, because the PDF box
		/// starts checked, and "None" is preselected. Fonts are the installed families that are
		/// also in the fixed list, sorted case-insensitively. Sizes run from 6 to 14. The position
		/// list has "None" at index 0. Tab order is numbered 1 to n in list order, and the two Can*
		/// calls set the first button state.
		/// </summary>
		private void InitializeComponent() {

			this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BriefWizard));
            this.cancelBtn = new System.Windows.Forms.Button();
            this.okBtn = new System.Windows.Forms.Button();
            this.summaryPage = new Crownwood.DotNetMagic.Controls.WizardPage();
            this.documentNameText = new CMS.Ui.Util.FileNameTextBox();
            this.briefNameLabel = new System.Windows.Forms.Label();
            this.addAppendixCheck = new CMS.Ui.Preference.CMSPreferenceCheckBox();
            this.addIntroductionCheck = new CMS.Ui.Preference.CMSPreferenceCheckBox();
            this.saveBriefCheckBox = new CMS.Ui.Preference.CMSPreferenceCheckBox();
            this.createTocComboBox = new CMS.Ui.Preference.CMSPreferenceComboBox();
            this.createPdfCheckBox = new CMS.Ui.Preference.CMSPreferenceCheckBox();
            this.pageNumbersComboBox = new CMS.Ui.Preference.CMSPreferenceComboBox();
            this.fontSizeComboBox = new CMS.Ui.Preference.CMSPreferenceComboBox();
            this.fontComboBox = new CMS.Ui.Preference.CMSPreferenceComboBox();
            this.spinBox = new CMS.Ui.DataDriven.Render.SpinTypeRenderer.SpinEditNoMouseWheel();
            this.retainDocBookmarksCheckbox = new CMS.Ui.Preference.CMSPreferenceCheckBox();
            this.includePageNumberInBookmarksCheckbox = new CMS.Ui.Preference.CMSPreferenceCheckBox();
            this.pageNumberFormatLabel = new System.Windows.Forms.Label();
            this.pageNumberFormatTextBox = new DevExpress.XtraEditors.TextEdit();
            this.showEllipsisCheckbox = new CMS.Ui.Preference.CMSPreferenceCheckBox();
            this.boldHeadingsCheckbox = new CMS.Ui.Preference.CMSPreferenceCheckBox();
            this.boldDocumentsCheckbox = new CMS.Ui.Preference.CMSPreferenceCheckBox();
            this.createHyperlinksCheckbox = new CMS.Ui.Preference.CMSPreferenceCheckBox();
            this.summaryPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizardControl
            // 
            this.wizardControl.Name = "wizardControl";
            this.wizardControl.SubTitleFont = new System.Drawing.Font("Verdana", 8F);
            this.wizardControl.SelectedIndex = 0;
            this.wizardControl.Size = new System.Drawing.Size(530, 347);
            this.wizardControl.Title = this.documentType + " Wizard";
            this.wizardControl.ShowBackButton = Crownwood.DotNetMagic.Controls.Status.Yes;
            this.wizardControl.ShowNextButton = Crownwood.DotNetMagic.Controls.Status.Yes;
            // 
            // cancelBtn
            // 
            this.cancelBtn.Location = new System.Drawing.Point(462, 318);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(59, 22);
            this.cancelBtn.Text = CMS.Business.Localisation.Local.Instance.GetText(200010); /* Cancel */
            this.cancelBtn.Click += new System.EventHandler(this.OnCanelClick);
            // 
            // okBtn
            // 
            this.okBtn.Location = new System.Drawing.Point(408, 318);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(45, 22);
            this.okBtn.Text = CMS.Business.Localisation.Local.Instance.GetText(200011); /* OK */
            this.okBtn.Click += new System.EventHandler(this.OnOKClick);
            // 
            // summaryPage
            // 
            this.summaryPage.CaptionTitle = "Summary";
            this.summaryPage.Controls.Add(this.documentNameText);
            this.summaryPage.Controls.Add(this.briefNameLabel);
            this.summaryPage.Controls.Add(this.addAppendixCheck);
            this.summaryPage.Controls.Add(this.addIntroductionCheck);
            this.summaryPage.Controls.Add(this.saveBriefCheckBox);
            this.summaryPage.Controls.Add(this.createTocComboBox);
            this.summaryPage.Controls.Add(this.createPdfCheckBox);
            this.summaryPage.Controls.Add(this.pageNumbersComboBox);
            this.summaryPage.Controls.Add(this.fontSizeComboBox);
            this.summaryPage.Controls.Add(this.fontComboBox);
            this.summaryPage.Controls.Add(this.spinBox);
            this.summaryPage.Controls.Add(this.pageNumberFormatLabel);
            this.summaryPage.Controls.Add(this.pageNumberFormatTextBox);
            this.summaryPage.Controls.Add(this.retainDocBookmarksCheckbox);
            this.summaryPage.Controls.Add(this.includePageNumberInBookmarksCheckbox);
            this.summaryPage.Controls.Add(this.showEllipsisCheckbox);
            this.summaryPage.Controls.Add(this.boldHeadingsCheckbox);
            this.summaryPage.Controls.Add(this.boldDocumentsCheckbox);
            this.summaryPage.Controls.Add(this.createHyperlinksCheckbox);
            this.summaryPage.AutoScroll = true;
            this.summaryPage.FullPage = false;
            this.summaryPage.Location = new System.Drawing.Point(0, 0);
            this.summaryPage.Name = "summaryPage";
            this.summaryPage.Selected = false;
            this.summaryPage.Size = new System.Drawing.Size(530, 218);
            this.summaryPage.Title = "Summary";
            this.summaryPage.SubTitle = "";

				System.Windows.Forms.Label coverLabel = new Label();
				coverLabel.Text  ="Cover Template";
				coverLabel.Location = new Point(121, 22);
				coverLabel.Size = new Size(90,19);
				coverLabel.TextAlign = ContentAlignment.MiddleLeft;

				this.summaryPage.Controls.Add(coverLabel);

				this.coverTemplatePanel = new Panel ();
				coverTemplatePanel.Location = new Point(coverLabel.Location.X + 150, 22);
				this.coverTemplatePanel.Size = new System.Drawing.Size(400, 23);
				this.coverTemplatePanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
				this.summaryPage.Controls.Add (coverTemplatePanel);
				this.coverControl = new BundleTocSelectionControl ();
				this.coverControl.Dock = DockStyle.Fill;

				this.coverControl.HasTags = true;
				this.coverControl.InfoDes = this.infoDes;
				this.coverTemplatePanel.Controls.Add (coverControl);

				// 
				// briefNameLabel
				// 
				this.briefNameLabel.Location = new System.Drawing.Point(121, 54);
				this.briefNameLabel.Name = "briefNameLabel";
				this.briefNameLabel.Size = new System.Drawing.Size(55, 19);
				this.briefNameLabel.Text = CMS.Business.Localisation.Local.Instance.GetText(200013); /* Document name */
				this.briefNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				// 
				// documentNameText
				// 
				this.documentNameText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
				this.documentNameText.Location = new System.Drawing.Point(briefNameLabel.Location.X + 150, 54);
				this.documentNameText.MaxLength = 95;
				this.documentNameText.Name = "documentNameText";
				this.documentNameText.Size = new System.Drawing.Size(400,21);
				this.documentNameText.Text = "";
				// 
				// addAppendixCheck
				// 
				this.addAppendixCheck.Location = new System.Drawing.Point(121, 117);
				this.addAppendixCheck.Name = "addAppendixCheck";
				this.addAppendixCheck.Size = new System.Drawing.Size(302, 18);
				this.addAppendixCheck.Text = CMS.Business.Localisation.Local.Instance.GetText(200014); /* Add appendix */
				// 
				// addIntroductionCheck
				// 
				this.addIntroductionCheck.Location = new System.Drawing.Point(121, 87);
				this.addIntroductionCheck.Name = "addIntroductionCheck";
				this.addIntroductionCheck.Size = new System.Drawing.Size(302, 18);
				this.addIntroductionCheck.Text = CMS.Business.Localisation.Local.Instance.GetText(200015);
				// 
				// saveBriefCheckBox
				// 
				this.saveBriefCheckBox.Checked = true;
				this.saveBriefCheckBox.Location = new System.Drawing.Point(121, 147);
				this.saveBriefCheckBox.Name = "saveBriefCheckBox";
				this.saveBriefCheckBox.Size = new System.Drawing.Size(302, 18);
				this.saveBriefCheckBox.Text = CMS.Business.Localisation.Local.Instance.GetText(200016, new string[] {this.documentType,CMS.Business.Domain.DomainManager.Instance.CaseSingular} );
				// 
				// createTocComboBox
				// 
				this.createTocComboBox.Location = new System.Drawing.Point(121, 175);
				this.createTocComboBox.Name = "createTocComboBox";
				this.createTocComboBox.Size = new System.Drawing.Size(150, 18);
				this.createTocComboBox.Sorted = true;
			
				// createPdfCheckBox
				// 
				this.createPdfCheckBox.Checked = true;
				this.createPdfCheckBox.Location = new System.Drawing.Point(121, 203);
				this.createPdfCheckBox.Name = "addTOCCheckBox";
				this.createPdfCheckBox.Size = new System.Drawing.Size(302, 18);
				this.createPdfCheckBox.Text = "Create as Pdf";

            // 
            // BriefWizard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(530, 347);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.okBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BriefWizard";
            this.Text = CMS.Business.Localisation.Local.Instance.GetText(200019, new string[] { CMS.Business.Domain.DomainManager.Instance.Domain ,documentType}); //Document Wizard
            this.Controls.SetChildIndex(this.okBtn, 0);
            this.Controls.SetChildIndex(this.cancelBtn, 0);
            this.Controls.SetChildIndex(this.wizardControl, 0);
				
				// TOC related

				this.pageNumbersLabel  = new Label();
				summaryPage.Controls.Add(this.pageNumbersLabel);

				this.pageNumbersLabel.AutoSize = true;
				this.pageNumbersLabel.Text = "Page Number Position";
				this.pageNumbersLabel.Location = new Point(121,createPdfCheckBox.Location.Y + 28);
				this.pageNumbersLabel.Visible = this.pageNumbersComboBox.Visible = string.Compare (this.createTocComboBox.Text, "None", true) != 0;

				this.pageNumbersComboBox.Location = new Point (pageNumbersLabel.Location.X + 150, pageNumbersLabel.Location.Y - 3);
				this.pageNumbersComboBox.Name = "pageNumbersComboBox";
				this.pageNumbersComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.pageNumbersComboBox.Size = new System.Drawing.Size(150, this.pageNumbersComboBox.Height);
				this.pageNumbersComboBox.Items.Add("None");
				this.pageNumbersComboBox.Items.Add("Bottom Left");
				this.pageNumbersComboBox.Items.Add("Bottom Center");
				this.pageNumbersComboBox.Items.Add("Bottom Right");
				this.pageNumbersComboBox.Items.Add("Bottom Book");
				this.pageNumbersComboBox.Items.Add("Top Left");
				this.pageNumbersComboBox.Items.Add("Top Center");
				this.pageNumbersComboBox.Items.Add("Top Right");
				this.pageNumbersComboBox.Items.Add("Top Book");
				this.pageNumbersComboBox.SelectedIndex = 0;

				this.tocLabel = new Label ();
				this.tocLabel.AutoSize = true;
				this.summaryPage.Controls.Add (this.tocLabel);

				this.tocLabel.Text = "Table of Contents";
				this.tocLabel.Location = new Point(createTocComboBox.Location.X, createTocComboBox.Location.Y);
				this.createTocComboBox.Location = new Point (tocLabel.Location.X + 150, tocLabel.Location.Y - 3);
				this.createTocComboBox.SelectedIndexChanged += new EventHandler(this.OnSelectTocStyleChanged);
				this.createTocComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

				this.pageNumberingStyleLabel = new Label(){
					AutoSize=true,
					Text = "Page Number Style",
					Location =new Point(createTocComboBox.Location.X + createTocComboBox.Size.Width + 10,createTocComboBox.Location.Y+3),
					Visible=false
				};
				this.summaryPage.Controls.Add(this.pageNumberingStyleLabel);

				this.pageNumberingStyleComboBox = new CMS.Ui.Preference.CMSPreferenceComboBox {
					Location = new Point (pageNumberingStyleLabel.Location.X + pageNumberingStyleLabel.Size.Width+20, pageNumberingStyleLabel.Location.Y-3),
					DropDownStyle = ComboBoxStyle.DropDownList,
					Visible=false
				};
				this.summaryPage.Controls.Add(this.pageNumberingStyleComboBox);
				this.pageNumberingStyleComboBox.Items.AddRange(new []{"Section","Continuous"});

				this.tocTemplatePanel = new Panel ();
				this.tocTemplatePanel.Location = new Point (createTocComboBox.Location.X + createTocComboBox.Width + 3, createTocComboBox.Location.Y);
				this.tocTemplatePanel.Size = new System.Drawing.Size(400, 23);
				this.tocTemplatePanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
				this.summaryPage.Controls.Add (tocTemplatePanel);
				this.bundleControl = new BundleTocSelectionControl ();
				this.bundleControl.Dock = DockStyle.Fill;
				this.bundleControl.TemplateChanged += new EventHandler (OnSelectTocStyleChanged);
				this.bundleControl.InfoDes = this.infoDes;
				this.tocTemplatePanel.Controls.Add (bundleControl);

				PluginManager pm = new PluginManager ();
				pm.InterfacePlugin = true;
				pm.PluginType = typeof (ITableOfContentsFormat);
				this.createTocComboBox.Items.Clear ();
				foreach (ITableOfContentsFormat tocFormat in pm.GetPlugins ()) {
					if (tocFormat.SupportsFormat (this.createPdfCheckBox.Checked ? BookletFormat.PDF : BookletFormat.Word03)) {
						int addedIndex = this.createTocComboBox.Items.Add (tocFormat);
						if (string.Compare ("None", tocFormat.Style, true) == 0) {
							this.createTocComboBox.SelectedIndex = addedIndex;
						}
					}
				}

				this.fontSizeLabel = new Label();
				summaryPage.Controls.Add(this.fontSizeLabel);

				this.fontSizeLabel.AutoSize = true;
				this.fontSizeLabel.Text = "Page Number Size";
				this.fontSizeLabel.Location = new Point(pageNumbersLabel.Location.X,  pageNumbersLabel.Location.Y + 28);
				this.fontSizeLabel.Visible = this.fontSizeComboBox.Visible = string.Compare (this.createTocComboBox.Text, "None", true) != 0;

				this.fontSizeComboBox.Location = new Point(fontSizeLabel.Location.X + 150, fontSizeLabel.Location.Y - 3);
				this.fontSizeComboBox.Name = "fontSizeComboBox";
				this.fontSizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.fontSizeComboBox.Size = new System.Drawing.Size(150, this.pageNumbersComboBox.Height);

				for (Double i = 6; i <= 14; i++) {
					this.fontSizeComboBox.Items.Add (i);
				}
				this.fontSizeComboBox.SelectedIndex = 0;

				this.fontLabel = new Label();
				summaryPage.Controls.Add(this.fontLabel);

				this.fontLabel.AutoSize = true;
				this.fontLabel.Text = "Font";
				this.fontLabel.Location = new Point(fontSizeLabel.Location.X, fontSizeLabel.Location.Y + 28);
				this.fontLabel.Visible = this.fontComboBox.Visible = string.Compare(this.createTocComboBox.Text, "None", true) != 0;

				this.fontComboBox.Location = new Point(fontLabel.Location.X + 150, fontLabel.Location.Y - 3);
				this.fontComboBox.Name = "fontComboBox";
				this.fontComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.fontComboBox.Size = new System.Drawing.Size(150, this.fontLabel.Height);

				List<string> systemFonts = new List<string>();
				List<string> displayableFonts = new List<string>(new string[] {
				"arial", 
				"helvetica", 
				"sans-serif", 
				"arial black", 
				"comic sans ms", 
				"courier new", 
				"georgia", 
				"lucida console", 
				"lucida sans unicode", 
				"tahoma", 
				"times new roman", 
				"verdana", 
				"ms sans serif", 
				"ms serif"} );

				foreach (FontFamily family in FontFamily.Families) {

					if (displayableFonts.Contains(family.Name.ToLower())) {
						systemFonts.Add(family.Name);
					}
				}

				systemFonts.Sort(StringComparer.OrdinalIgnoreCase);
				
				foreach (string fontName in systemFonts) {
					
					this.fontComboBox.Items.Add(fontName);
				}

				this.fontComboBox.SelectedIndex = 0;

				this.pageNumberFormatLabel.Location = new Point (121, fontLabel.Location.Y + 28);
				this.pageNumberFormatLabel.Name = "pageNumberFormatLabel";
				this.pageNumberFormatLabel.AutoSize = true;
				this.pageNumberFormatLabel.Text = "Page Num Format";
				this.pageNumberFormatTextBox.Location = new Point (pageNumberFormatLabel.Location.X + 150, fontLabel.Location.Y + 28);
				this.pageNumberFormatTextBox.Name = "pageNumberFormatTextBox";
				this.pageNumberFormatTextBox.Width = this.fontComboBox.Width;
				this.pageNumberFormatTextBox.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
				this.pageNumberFormatTextBox.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
				this.pageNumberFormatTextBox.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;

				this.retainDocBookmarksCheckbox.Checked = true;
				this.retainDocBookmarksCheckbox.Visible = string.Compare (this.createTocComboBox.Text, "None", true) != 0;
				this.retainDocBookmarksCheckbox.Location = new Point(121, this.pageNumberFormatLabel.Location.Y + 28);
				this.retainDocBookmarksCheckbox.Name = "retainDocBMCheckBox";
				this.retainDocBookmarksCheckbox.Size = new System.Drawing.Size(302, 18);
				this.retainDocBookmarksCheckbox.Text = "Retain document bookmarks";

				this.includePageNumberInBookmarksCheckbox.Checked = true;
				this.includePageNumberInBookmarksCheckbox.Visible = this.createPdfCheckBox.Checked;
				this.includePageNumberInBookmarksCheckbox.Location = new Point(121, this.retainDocBookmarksCheckbox.Location.Y + 28);
				this.includePageNumberInBookmarksCheckbox.Name = "includePageNumberInBMCheckBox";
				this.includePageNumberInBookmarksCheckbox.Size = new System.Drawing.Size(302, 18);
				this.includePageNumberInBookmarksCheckbox.Text = "Include page number in bookmarks";

				this.pageStartLabel = new Label();
				summaryPage.Controls.Add(this.pageStartLabel);

				pageStartLabel.AutoSize = true;
				this.pageStartLabel.Text = "Page Start";
				this.pageStartLabel.Location = new Point(121, includePageNumberInBookmarksCheckbox.Location.Y + 28);

				spinBox.Anchor= AnchorStyles.Top | AnchorStyles.Left;
				this.spinBox.Location = new Point(this.pageStartLabel.Location.X + 150, pageStartLabel.Location.Y - 3);
				this.spinBox.Name = "spinBox";
				this.spinBox.Size = this.fontComboBox.Size;
				this.spinBox.Properties.Mask.MaskType = MaskType.Numeric;
				this.spinBox.Properties.Mask.EditMask = "##########";
				this.spinBox.Properties.Mask.UseMaskAsDisplayFormat = true;
				this.spinBox.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
				this.spinBox.Properties.MinValue = 1;
				this.spinBox.Properties.MaxValue = 10000000;
				this.spinBox.ValueChanged += new System.EventHandler(this.onspinchanged);

				this.showEllipsisCheckbox.Checked = false;
				this.showEllipsisCheckbox.Location = new Point (121, this.spinBox.Location.Y + 28);
				this.showEllipsisCheckbox.Name = "showEllipsisCheckBox";
				this.showEllipsisCheckbox.Size = new System.Drawing.Size(302, 18);
				this.showEllipsisCheckbox.Text = "Show ellipses in Table Of Contents";

				this.boldHeadingsCheckbox.Checked = false;
				this.boldHeadingsCheckbox.Location = new Point (121, this.showEllipsisCheckbox.Location.Y + 28);
				this.boldHeadingsCheckbox.Name = "boldHeadingsCheckbox";
				this.boldHeadingsCheckbox.Size = new System.Drawing.Size(302, 18);
				this.boldHeadingsCheckbox.Text = "Bold Sections in Table Of Contents";

				this.boldDocumentsCheckbox.Checked = false;
				this.boldDocumentsCheckbox.Location = new Point (121, this.boldHeadingsCheckbox.Location.Y + 28);
				this.boldDocumentsCheckbox.Name = "boldDocumentsCheckbox";
				this.boldDocumentsCheckbox.Size = new System.Drawing.Size(302, 18);
				this.boldDocumentsCheckbox.Text = "Bold Documents in Table Of Contents";

				this.createHyperlinksCheckbox.Checked = true;
				this.createHyperlinksCheckbox.Location = new Point (121, this.boldDocumentsCheckbox.Location.Y + 28);
				this.createHyperlinksCheckbox.Name = "createHyperlinksCheckbox";
				this.createHyperlinksCheckbox.Size = new System.Drawing.Size(302, 18);
				this.createHyperlinksCheckbox.Text = "Create Hyperlinks in Table of Contents";
				this.createHyperlinksCheckbox.Checked = false;

				this.addIntroductionCheck.Text = CMS.Business.Localisation.Local.Instance.GetText(200015, new string[]{this.DocumentType} );

			this.wizardControl.WizardPages.AddRange(new Crownwood.DotNetMagic.Controls.WizardPage[] {
																					 this.summaryPage});
            this.wizardControl.EnableNextButton = Status.No;

				//This is a pain, but what am I to do?
				foreach (Crownwood.DotNetMagic.Controls.WizardPage page in this.wizardControl.WizardPages){
					page.Font = this.wizardControl.Font;
				}

				// Force to check the state.
				this.CanProgressToNext ();
				this.CanProgressToFinish ();

				//added to fix the tab sequence
				List<System.Windows.Forms.Control> tabOrder = new List<Control> { 
					coverControl,
					this.documentNameText,
					this.addIntroductionCheck, 
					this.addAppendixCheck, 
					this.saveBriefCheckBox, 
					this.createTocComboBox, 
					bundleControl,
					this.createPdfCheckBox, 
					this.pageNumbersComboBox, 
					this.fontComboBox,
					this.pageNumberFormatTextBox, 
					retainDocBookmarksCheckbox, 
					includePageNumberInBookmarksCheckbox,
					this.spinBox,
					this.showEllipsisCheckbox,
					this.boldHeadingsCheckbox,
					this.boldDocumentsCheckbox,
					this.createHyperlinksCheckbox 
				};
				for (int idx = 0; idx < tabOrder.Count; idx++) {
					tabOrder[idx].TabIndex = idx + 1;
				}
            this.summaryPage.ResumeLayout(false);
            this.ResumeLayout(false);
		}
			
			/// <summary>
			/// Runs when the TOC style or TOC template changes. The template panel appears only for
			/// "Template" (case-insensitive), the numbering style only when the text starts with
			/// "Sectioned" (case-sensitive), and the format box is hidden for "Alphabetical". The
			/// buttons are then re-evaluated, since Finish depends on these visibilities.
			/// </summary>
			private void OnSelectTocStyleChanged(object sender, EventArgs e){
				this.bundleControl.Visible = this.tocTemplatePanel.Visible = string.Compare(this.createTocComboBox.Text, "Template", true) == 0;
				this.pageNumberingStyleLabel.Visible = this.pageNumberingStyleComboBox.Visible= this.createTocComboBox.Text.StartsWith("Sectioned");
				this.pageNumberFormatLabel.Visible = this.pageNumberFormatTextBox.Visible = string.Compare(this.createTocComboBox.Text,"Alphabetical",true) != 0;
				if (this.fontComboBox != null && this.fontLabel != null)
				{
					this.fontLabel.Visible = this.fontComboBox.Visible = string.Compare(this.createTocComboBox.Text, "None", true) != 0;
				}
				this.CanProgressToFinish ();
				this.CanProgressToNext ();
			}

			/// <summary>
			/// Only echoes the new page-start value to the console.
			/// </summary>
			private void onspinchanged(object sender, EventArgs e)
			{
				Console.WriteLine(this.spinBox.EditValue);
			}

			/// <summary>
			/// Both tag handlers do the same thing, because button state is derived from the
			/// controls and not from which event fired.
			/// </summary>
			private void TagValueCannotProceed(object sender, EventArgs e){
				this.CanProgressToFinish ();
				this.CanProgressToNext ();
			}

			private void TagValueCanProceed(object sender, EventArgs e){
				this.CanProgressToFinish ();
				this.CanProgressToNext ();
			}

			/// <summary>
			/// Called each time the page is entered, so a selected cover template replaces the
			/// typed name. For example, a template "Cover.dotx" with PDF unchecked goes through
			/// FormatBriefName to a .docx name. An empty result falls back to CompoundDocument plus
			/// ".doc", and PDF output forces ".pdf".
			/// </summary>
			public void LoadSummaryPage(){
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				if (this.coverControl.Template != null) {
					this.documentNameText.Text = FormatBriefName (((CMS.Business.Util.IInfo)this.coverControl.Template).Name);
				}
				if (string.IsNullOrEmpty (this.documentNameText.Text)) {
					this.documentNameText.Text = CMS.Business.Domain.DomainManager.Instance.CompoundDocument + ".doc"; /* Default Document Name */
				}
				if (this.createPdfCheckBox.Checked) {
					this.documentNameText.Text = CMS.Business.Doc.FileSystemLayer.SetExtension (this.documentNameText.Text, ".pdf");
				}
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}

        #endregion

			/// <summary>
			/// Passes the name, or CompoundDocument when the name is empty, through
			/// GetFileNameWithoutExtension and then appends ".pdf" or ".docx" to match the PDF box.
			/// </summary>
			private string FormatBriefName(string briefName){
					briefName = CMS.Business.Doc.FileSystemLayer.GetFileNameWithoutExtension (string.IsNullOrEmpty (briefName) ? CMS.Business.Domain.DomainManager.Instance.CompoundDocument : briefName);
					return string.Format("{0}{1}", briefName, (this.createPdfCheckBox.Checked ? ".pdf" : ".docx"));
			}

        #region Wizard Events

        /// <summary>
        /// The summary page is the only page, so Next is disabled whenever it is showing.
        /// </summary>
        private void CanProgressToNext () {
            this.wizardControl.NextButton.Enabled = ! this.summaryPage.Selected;
        }

        /// <summary>
        /// Finish is enabled when the template selector is hidden or has a template, or when a
        /// numbering style is shown and chosen. For example, style "Template" with no template and
        /// no numbering style shown leaves Finish disabled.
        /// </summary>
        private void CanProgressToFinish () {
				this.wizardControl.FinishButton.Enabled = (!this.bundleControl.Visible || this.bundleControl.Template != null)
					|| (this.pageNumberingStyleComboBox.Visible && !string.IsNullOrEmpty(pageNumberingStyleComboBox.Text));
        }

        #endregion

        #region Other Functions

        /// <summary>
		/// Calculate the next page to go to in the wizard
		/// based on user selections.
		/// </summary>
		/// <param name="page"></param>
		/// <param name="control"></param>
		private void CalculateNextPage(Crownwood.DotNetMagic.Controls.WizardPage page, Crownwood.DotNetMagic.Controls.WizardControl control) {
		}

		/// <summary>
		/// Calculates out the previous page to navigate to,
		/// based on the last page that was visited.
		/// </summary>
		/// <param name="page"></param>
		/// <param name="control"></param>
		private void CalculatePreviousPage(Crownwood.DotNetMagic.Controls.WizardPage page, Crownwood.DotNetMagic.Controls.WizardControl control) {
		}

		/// <summary>
		/// Disposes of locally held objects.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing ) {
			
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Intercepts the OnLoad event to handle the loading
		/// of interface elements from the saved Preferences.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad (EventArgs e) {
			// The page-number, PDF and TOC-format handlers are subscribed only after the
			// preferences are loaded and are then run once by hand. OnSelectTocStyleChanged is
			// already wired by InitializeComponent.
			base.OnLoad (e);

			this.addAppendixCheck.LoadPreferences("CompoundDocumentWizard_Appendix");
			this.addIntroductionCheck.LoadPreferences("CompoundDocumentWizard_Introduction");
			this.saveBriefCheckBox.LoadPreferences("CompoundDocumentWizard_Save");
			this.createPdfCheckBox.LoadPreferences("CompoundDocumentWizard_Pdf");
			this.pageNumbersComboBox.LoadPreferences("CompoundDocumentWizard_PageNumbers");
			this.fontComboBox.LoadPreferences("CompoundDocumentWizard_TOCFonts");
			this.fontSizeComboBox.LoadPreferences("CompoundDocumentWizard_TOCFontSizes");
			this.retainDocBookmarksCheckbox.LoadPreferences("CompoundDocumentWizard_RetainBookmark");
			this.includePageNumberInBookmarksCheckbox.LoadPreferences ("CompoundDocument_IncludePageNumberInBookmark");
			this.showEllipsisCheckbox.LoadPreferences ("CompoundDocument_Ellipses");
			this.boldDocumentsCheckbox.LoadPreferences ("CompoundDocument_BoldDocumentsTOC");
			this.boldHeadingsCheckbox.LoadPreferences ("CompoundDocument_BoldHeadingsTOC");
			this.createHyperlinksCheckbox.LoadPreferences ("CompoundDocument_HyperlinksTOC");

			this.pageNumberingStyleComboBox.LoadPreferences("CompoundDocumentWizard_PageNumberingStyle");
			this.createTocComboBox.LoadPreferences("CompoundDocumentWizard_Toc");

			this.createTocComboBox.SelectedIndexChanged += new EventHandler(OnTOCStyleSelectedIndexChanged);
			this.pageNumbersComboBox.SelectedIndexChanged += new EventHandler(this.OnPageNumbersChanged);

			// OnPdfCheckBoxCheckedChanged rebuilds the TOC list for the restored PDF setting.
			// OnTOCStyleSelectedIndexChanged then runs last, so the format text matches the style
			// that ends up selected.
			OnPageNumbersChanged(this, EventArgs.Empty);
			OnPdfCheckBoxCheckedChanged(this, EventArgs.Empty);
			this.createPdfCheckBox.CheckedChanged += new EventHandler(this.OnPdfCheckBoxCheckedChanged);

			OnTOCStyleSelectedIndexChanged(this, EventArgs.Empty);

			this.documentNameText.Focus ();
		}

		/// <summary>
		/// Position "None" hides page start, format and size. The format and size are also hidden
		/// for an "Alphabetical" TOC. For example, "Top Right" with "Alphabetical" shows page start
		/// only.
		/// </summary>
		private void OnPageNumbersChanged (object sender, EventArgs e)
		{
			bool pageNumbers = string.Compare(this.pageNumbersComboBox.Text, "None", true) != 0;
			bool toc = string.Compare(this.createTocComboBox.Text,"Alphabetical", true) == 0;
			this.pageNumberFormatLabel.Visible = this.pageNumberFormatTextBox.Visible =pageNumbers && !toc;
			this.pageStartLabel.Visible = this.spinBox.Visible = pageNumbers;
			if (this.fontSizeComboBox != null && this.fontSizeLabel != null)
			{
				this.fontSizeLabel.Visible = this.fontSizeComboBox.Visible = this.pageNumberFormatLabel.Visible;
			}

		}

		/// <summary>
		/// Saves the text box under the previous style's key first, then loads the format for the
		/// new style. A value found through the fallback is written back under the style key, so
		/// later lookups and Finish find it directly.
		/// </summary>
		private void OnTOCStyleSelectedIndexChanged (object sender, EventArgs e)
		{
				//save previous changes.
				this.SaveCurrentPageNumberFormat ();

				StringBuilder tocStyleSb = new StringBuilder ();
				foreach (char tocStyleChar in this.createTocComboBox.Text) {
					if (Char.IsLetterOrDigit (tocStyleChar)) {
						tocStyleSb.Append (tocStyleChar);
					}
				}
				// Keeps only letters and digits and lowercases the result; for example,
				// "Alphabetical" gives "cms.booklet.pagenumbers.format.alphabetical".
				string configKey = string.Format("{0}.{1}", "cms.booklet.pagenumbers.format", tocStyleSb.ToString()).ToLower();
				string pageNumberFormat = CMSConfigurationSettings.GetConfigString (configKey, string.Empty);
				if (string.IsNullOrEmpty (pageNumberFormat)) {
					pageNumberFormat = CMSConfigurationSettings.GetConfigString ("cms.booklet.pagenumbers.format", "Page # of <total>");
				}

				this.pageNumberFormatTextBox.Text = pageNumberFormat;
				CMSConfigurationSettings.AppSettings [configKey] = pageNumberFormat;
				CMSConfigurationSettings.AppSettings.SaveDirty ();

				this.currentPageNumberFormatKey = configKey;
		}

		/// <summary>
		/// Called before a style switch, at Finish and on close, so edits to the format box are not
		/// lost.
		/// </summary>
		private void SaveCurrentPageNumberFormat(){
			CMSConfigurationSettings.AppSettings [this.currentPageNumberFormatKey] = this.pageNumberFormatTextBox.Text;
			CMSConfigurationSettings.AppSettings.SaveDirty ();
		}

		/// <summary>
		/// Runs after both Finish and Cancel, because both end in Close. It also stores the cover
		/// and TOC template choices, and then the current format text.
		/// </summary>
		protected override void OnClosed (EventArgs e) {
			base.OnClosed (e);
			this.coverControl.SavePreferences ("CoverTemplate");
			this.bundleControl.SavePreferences ("TOCTemplate");
			this.addAppendixCheck.SavePreferences("CompoundDocumentWizard_Appendix");
			this.addIntroductionCheck.SavePreferences("CompoundDocumentWizard_Introduction");
			this.saveBriefCheckBox.SavePreferences("CompoundDocumentWizard_Save");
			this.createTocComboBox.SavePreferences("CompoundDocumentWizard_Toc");
			this.createPdfCheckBox.SavePreferences("CompoundDocumentWizard_Pdf");
			this.pageNumbersComboBox.SavePreferences("CompoundDocumentWizard_PageNumbers");
			this.fontComboBox.SavePreferences("CompoundDocumentWizard_TOCFonts");
			this.retainDocBookmarksCheckbox.SavePreferences("CompoundDocumentWizard_RetainBookmark");
			this.includePageNumberInBookmarksCheckbox.SavePreferences("CompoundDocument_IncludePageNumberInBookmark");
			this.showEllipsisCheckbox.SavePreferences ("CompoundDocument_Ellipses");
			this.boldDocumentsCheckbox.SavePreferences ("CompoundDocument_BoldDocumentsTOC");
			this.boldHeadingsCheckbox.SavePreferences ("CompoundDocument_BoldHeadingsTOC");
			this.createHyperlinksCheckbox.SavePreferences ("CompoundDocument_HyperlinksTOC");

			this.pageNumberingStyleComboBox.SavePreferences("CompoundDocumentWizard_PageNumberingStyle");
			this.fontSizeComboBox.SavePreferences("CompoundDocumentWizard_TOCFontSizes");
			this.SaveCurrentPageNumberFormat();
		}

		/// <summary>
		/// Opens one timesheet entry per activation, labelled with the case name plus " Document
		/// Explorer".
		/// </summary>
		protected override void OnActivated(EventArgs e) {
			base.OnActivated (e);

			if (this.timesheetInfo == null && !this.activating) {

				this.activating = true;
				this.timesheetInfo = TimeTrackManager.Instance.AddNew (this.TimesheetCase, Authentication.Instance.LoggedOnUser, CMS.Business.Domain.DomainManager.Instance.CaseSingular + " Document Explorer");
			}
			this.activating = false;
		}

		/// <summary>
		/// Each activation and deactivation pair therefore records a separate saved entry.
		/// </summary>
		protected override void OnDeactivate(EventArgs e) {
			base.OnDeactivate (e);

			if (this.timesheetInfo != null) {
				TimeTrackManager.Instance.Save (this.timesheetInfo);
				this.timesheetInfo = null;
			}
		}

		protected override void OnWizardPageLeave(Crownwood.DotNetMagic.Controls.WizardPage wp, WizardControl wc)	{
			base.OnWizardPageLeave (wp, wc);

			// Decides the direction by comparing the new index with the page's TabIndex. The
			// button checks run in either case.
			bool isNext = wc.SelectedIndex > wp.TabIndex;

			if (isNext) {
				this.CalculateNextPage (wp, wc);
			} else {
				this.CalculatePreviousPage (wp, wc);
			}
			this.CanProgressToNext ();
			this.CanProgressToFinish ();
		}

		/// <summary>
		/// Errors here are shown to the user in a message box and are not rethrown.
		/// </summary>
		protected override void	OnWizardPageEnter(Crownwood.DotNetMagic.Controls.WizardPage wp, WizardControl wc) {

			try {
				this.wizardControl.EnableBackButton = this.wizardControl.EnableNextButton = Status.Yes;
				this.wizardControl.EnableFinishButton = Status.Default;

				// Recomputes the default document name on every entry to the page.
				this.LoadSummaryPage();
				this.wizardControl.BackButton.Enabled = true;
				this.wizardControl.EnableBackButton = Status.No; //I don't want the history of the wizard, I want to go back to summary page if need be.
				this.wizardControl.EnableNextButton = Status.Yes; //if we are showing this page, then we want next buttons and no back buttons
				this.CanProgressToNext ();
				this.CanProgressToFinish ();
			} catch (Exception ex) {
				OEMessageBox.ShowError("An unexpected error has in the " + CMS.Business.Domain.DomainManager.Instance.CompoundDocument + ". The error has been logged.", ex);
			}
		}

		/// <summary>
		/// Closes only when the user confirms with Yes; answering No keeps the wizard open.
		/// </summary>
		protected override void OnCancelClick(object sender, EventArgs e) {
			if (System.Windows.Forms.MessageBox.Show("Are you sure you want to Cancel the " + this.DocumentType + " Wizard?", string.Format("{0} - {1} Wizard - Cancel", DomainManager.Instance.Domain, this.DocumentType), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
				this.DialogResult = DialogResult.Cancel;
				this.Close();
			}
		}

		protected override void OnFinishClick(object sender, EventArgs e) {

			AsyncBriefCreator createBrief = new AsyncBriefCreator();
			Hashtable tagList = new Hashtable();

			// Maps cover tag names to values; a later tag with the same name overwrites an earlier
			// one.
			if (null != coverControl.Tags) {
				foreach (ITag tag in coverControl.Tags) {
					tagList[tag.Name] = tag.Value;
				}
			}

			// Save current format
			this.SaveCurrentPageNumberFormat();

			// The name is trimmed and formatted so its extension matches the PDF setting, and an
			// empty name falls back to CompoundDocument.
			createBrief.BookletDocName = FormatBriefName (this.documentNameText.Text.Trim());
			createBrief.infoDes = this.infoDes;
			createBrief.Booklet = this.booklet;
			createBrief.BookletContent = this.bContent;
			createBrief.replacements = tagList;
			createBrief.entireBrief = true;
			createBrief.saveBrief = this.saveBriefCheckBox.Checked;
			createBrief.title = this.documentType;
			createBrief.config = new BookletConfig();
			createBrief.config.TableOfContentsStyle = this.createTocComboBox.Text;
			createBrief.config.TableOfContentsTemplate = this.bundleControl.Template;
			createBrief.config.TableOfContentsFont = this.fontComboBox.Text;
			StringBuilder tocStyleSb= new StringBuilder();
			foreach (char tocStyleChar in this.createTocComboBox.Text) {
				if (Char.IsLetterOrDigit(tocStyleChar)) {
					tocStyleSb.Append(tocStyleChar);
				}
			}
			// Uses the same key rule as OnTOCStyleSelectedIndexChanged, so it reads back what
			// SaveCurrentPageNumberFormat has just stored, with the same fallback chain.
			string configKey = string.Format("{0}.{1}", "cms.booklet.pagenumbers.format", tocStyleSb.ToString()).ToLower();
			createBrief.config.PageNumberFormat = CMSConfigurationSettings.GetConfigString(configKey, string.Empty);
			if (string.IsNullOrEmpty (createBrief.config.PageNumberFormat)) {
				createBrief.config.PageNumberFormat = CMSConfigurationSettings.GetConfigString("cms.booklet.pagenumbers.format", "Page # of <total>");
			}

			createBrief.config.SaveBriefToArchive = this.saveBriefCheckBox.Checked;
			createBrief.config.BookletID = this.booklet.ID;
			createBrief.config.Appendix = this.addAppendixCheck.Checked;
			createBrief.config.Introduction = this.addIntroductionCheck.Checked;
			createBrief.config.TableOfContents = string.Compare(this.createTocComboBox.Text, "None", true) != 0;
			createBrief.config.ShowDocumentsInBookMark = CMSConfigurationSettings.GetConfigBoolean ("cms.booklet.toc.docs", true);
			createBrief.config.UseSectionNumbering = CMSConfigurationSettings.GetConfigBoolean ("cms.booklet.heading.numbering", true);
			// Word output is always BookletFormat.Word03.
			createBrief.BookFormat = this.createPdfCheckBox.Checked ? BookletFormat.PDF : BookletFormat.Word03;
			createBrief.config.PageNumbers = string.Compare(this.pageNumbersComboBox.Text, "None", true) != 0;
			// The selected item is one of the numbers 6 to 14, so "12" parses to 12f.
			createBrief.config.PageNumberFontSize = float.Parse(this.fontSizeComboBox.SelectedItem.ToString());
			// Shifts the index so that "None" becomes -1, "Bottom Left" 0 and "Top Book" 7.
			createBrief.config.PageNumberLocation = this.pageNumbersComboBox.SelectedIndex -1;

					createBrief.config.RetainDocumentBookmarks = this.retainDocBookmarksCheckbox.Checked;
					createBrief.config.IncludePageNumberInDocumentBookmarks = this.includePageNumberInBookmarksCheckbox.Checked;
					createBrief.config.ShowEllipsesInTableOfContents = this.showEllipsisCheckbox.Checked;
					createBrief.config.BoldHeadingsInTOC = this.boldHeadingsCheckbox.Checked;
					createBrief.config.BoldDocumentsInTOC = this.boldDocumentsCheckbox.Checked;
					createBrief.config.HyperlinksInTOC = this.createHyperlinksCheckbox.Checked;

					createBrief.config.HyperlinksInTOC = false;	// override.
					createBrief.config.PageNumberStyle = this.pageNumberingStyleComboBox.Text;
					createBrief.config.PageStart = Convert.ToInt32(this.spinBox.EditValue);

			//added to take advantage of "document shortcut"
			IDocumentInfo template = this.coverControl.Template;
	                // A shortcut is replaced by its target document, fetched through the master
	                // session.
	                if (template is IDocumentShortcutInfo)
	                    template = DocumentMgmtSessionSingleton.MasterSession.GetDocument((template as IDocumentShortcutInfo).TargetDocumentId);

			createBrief.template = template;

			createBrief.CreateInInfo = this.createInInfo;
			createBrief.CreateInFolder = this.createInFolder;

			// Creation runs on a thread-pool thread and the dialog closes at once, so it neither
			// waits for nor sees the result.
			System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback( createBrief.OnAsyncCreateBrief ), null);

			this.Close();
		}
				
			/// <summary>
			/// Swaps the extension to ".pdf" or ".doc" and toggles the PDF-only controls. It then
			/// rebuilds the TOC list, because the plugins offered depend on the output format.
			/// </summary>
			private void OnPdfCheckBoxCheckedChanged (object sender, EventArgs e)
			{

				if (string.IsNullOrEmpty (documentNameText.Text)) {
					this.documentNameText.Text = CMS.Business.Domain.DomainManager.Instance.CompoundDocument;
				}
                                this.documentNameText.Text = this.createPdfCheckBox.Checked ? FileSystemLayer.SetExtension(this.documentNameText.Text, ".pdf") :
                                    FileSystemLayer.SetExtension(this.documentNameText.Text, ".doc");
                this.TogglePdfControls (this.createPdfCheckBox.Checked);
					
				// Remembers the style before the list is cleared so it can be selected again
				// afterwards.
				string currentStyle = this.createTocComboBox.Text;

				PluginManager pm = new PluginManager ();
					pm.InterfacePlugin = true;
					pm.PluginType = typeof (ITableOfContentsFormat);
					this.createTocComboBox.Items.Clear ();
					foreach (ITableOfContentsFormat tocFormat in pm.GetPlugins ()) {
					if (tocFormat.SupportsFormat (this.createPdfCheckBox.Checked ? BookletFormat.PDF : BookletFormat.Word03)) {
						// For Word output the "Template" style is left out even when its plugin
						// supports the format.
						if(this.createPdfCheckBox.Checked || (!this.createPdfCheckBox.Checked && tocFormat.Style != "Template")){

							this.createTocComboBox.Items.Add (tocFormat);
						}
					}
				}

				//restore previous selected index
				for (int i= 0; i < this.createTocComboBox.Items.Count; i++){
					// "None" is selected when it is met but the scan goes on, and the first match
					// of the previous style wins and stops the loop. For example, after switching
					// to Word with "Template" selected, "Template" is no longer listed, so "None"
					// is selected.
					if(string.Compare("None", Convert.ToString(this.createTocComboBox.Items[i]), true) == 0 ){
						this.createTocComboBox.SelectedIndex =i;
					}
					else if (string.Compare (currentStyle, Convert.ToString(this.createTocComboBox.Items[i]), true) == 0) {
							
						this.createTocComboBox.SelectedIndex =i;
						break;
					}
			
				}
			}
		/// <summary>
		/// Every PDF-only control follows the flag. The format box is also hidden for
		/// "Alphabetical", and the hyperlink box ends up hidden after every call.
		/// </summary>
		private void TogglePdfControls (bool isVisible)
		{
			bool isAlphabetical = string.Compare(this.createTocComboBox.Text,"Alphabetical", true) == 0;
				
				this.includePageNumberInBookmarksCheckbox.Visible = 
					this.createHyperlinksCheckbox.Visible = 
					this.boldDocumentsCheckbox.Visible = 
					this.boldHeadingsCheckbox.Visible = 
					this.showEllipsisCheckbox.Visible =
					this.fontComboBox.Visible = 
					this.fontLabel.Visible = 
					this.pageNumbersLabel.Visible = 
					this.includePageNumberInBookmarksCheckbox.Visible = 
					this.retainDocBookmarksCheckbox.Visible = 
					this.pageNumbersComboBox.Visible =
					this.spinBox.Visible =
					this.pageStartLabel.Visible = isVisible; 

				this.pageNumberFormatLabel.Visible = this.pageNumberFormatTextBox.Visible = 
					isVisible && !isAlphabetical;
				this.createHyperlinksCheckbox.Visible = false;
		}

		/// <summary>
		/// Closes with Cancel without asking, unlike OnCancelClick.
		/// </summary>
		private void OnCanelClick(object sender, System.EventArgs e) {

			this.DialogResult = DialogResult.Cancel;
			this.Close ();
		}

		/// <summary>
		/// Closes with OK; the document itself is built only in OnFinishClick.
		/// </summary>
		private void OnOKClick(object sender, System.EventArgs e) {

			this.DialogResult = DialogResult.OK;
			this.Close ();
		}

		private class DocumentExplorerComboItem {

			public IDDInfoDescriptor InfoDescriptor = null;

			/// <summary>
			/// Shows "Document Explorer: " followed by the descriptor name, or just "Document
			/// Explorer" when no descriptor is set.
			/// </summary>
			public override string ToString() {

				return InfoDescriptor != null ? string.Format("Document Explorer: {0}", InfoDescriptor.Name) : "Document Explorer";
			}
		}

        #endregion
  }
}
