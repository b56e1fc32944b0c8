/*
 * Runs a three-page wizard that builds a booklet document from a chosen template. The user picks a
 * template from a document library or the case's own explorer, reviews the tag replacement values,
 * and sets the output options. The constructor stores the descriptor and document type, then
 * builds the designer controls and the custom library picker. OnWizardPageLeave and
 * OnWizardPageEnter choose the pages and trigger tag loading. Tag loading shows a modal progress
 * window while two thread-pool items run, and they share state through the tags, tagsLoaded and
 * loadingTags fields. OnFinishClick copies all choices into an AsyncBriefCreator, queues it on the
 * thread pool and closes the form.
 */
namespace CMS.Ui.Brief.Wizard
{
    // Crownwood's Status, which the CMS.Ui.Status namespace would otherwise hide here.
    using Status = Crownwood.DotNetMagic.Controls.Status;

	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Threading;
	using System.Windows.Forms;
	using System.Reflection;

	using Crownwood.DotNetMagic.Controls;

	using CMS.Business.Archive;
	using CMS.Business.DataDriven;
	using CMS.Business.DataDriven.Archive;
	using CMS.Business.DataDriven.Timesheet;
	using CMS.Business.Doc;
	using CMS.Business.Security.Shared;
	using CMS.Business.Tag;
	using CMS.Business.Util;
	using CMS.Business.Booklet;
	using CMS.Security;

	using CMS.Ui.Controls;
	using CMS.Ui.Forms.Doc;
	using CMS.Ui.Forms;
	using CMS.Ui.Preference;
	using CMS.Ui.DataDriven;
	using CMS.Ui.Util;
	using CMS.Ui.Timesheet;
	using CMS.Ui.Tag;
	using CMS.Ui.Doc;
	using CMS.Ui.Brief.Util;

	/// <summary>
	/// Wizard for creating bundles
	/// </summary>

	public class BriefCompilationForm : CMSWizard, ITimeTrackSource
	{
		#region designer members

		private System.Windows.Forms.GroupBox briefContainer;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.GroupBox precidentGroupBox;
		private System.Windows.Forms.ColumnHeader nameHeader;
		private System.Windows.Forms.ImageList briefImageList;
		private System.Windows.Forms.ImageList recipentsImageList;
		private Crownwood.DotNetMagic.Controls.WizardPage briefSelectionPage;
		private Crownwood.DotNetMagic.Controls.WizardPage tagInterviewPage;
		private Crownwood.DotNetMagic.Controls.WizardPage summaryPage;
		private CMS.Ui.Util.FileNameTextBox documentNameText;
		private System.Windows.Forms.Label briefNameLabel;
		private CMS.Ui.Preference.CMSPreferenceCheckBox addAppendixCheck;
		private CMS.Ui.Preference.CMSPreferenceCheckBox addIntroductionCheck;
		private CMS.Ui.Preference.CMSPreferenceCheckBox saveBriefCheckBox;
		/// <summary>
		/// Its checked state when CustomInitializeComponent runs decides whether the page-number
		/// and bookmark boxes start visible.
		/// </summary>
		private CMS.Ui.Preference.CMSPreferenceCheckBox _createTocCheckBox;
		/// <summary>
		/// Toggling this box rewrites the document name's extension and shows or hides the
		/// page-number and bookmark boxes.
		/// </summary>
		private CMS.Ui.Preference.CMSPreferenceCheckBox _createPdfCheckBox;
		private CMS.Ui.Preference.CMSPreferenceCheckBox _usePageNumbersCheckbox;
		private CMS.Ui.Preference.CMSPreferenceCheckBox _retainDocBookmarksCheckbox;
		/// <summary>
		/// Created in CustomInitializeComponent rather than InitializeComponent, together with the
		/// library combo.
		/// </summary>
		private CMS.Ui.Forms.Doc.DocumentExplorerTreeView documentLibraryTreeView;
		private CMS.Ui.Preference.CMSPreferenceComboBox documentLibraryComboBox;

		#endregion

		#region data members

		/// <summary>
		/// The selected Document Type either "brief" or "Bundle" at present.
		/// </summary>
		private string documentType = null;

		/// <summary>
		/// A reference to a timesheet info object - needed because DataDriven Cases
		/// timer use based on socket activity
		/// </summary>
		private ITimesheetInfo timesheetInfo = null;

		/// <summary>
		/// Used to atore the last tabe acvtive.
		/// </summary>
		private string _lastPageVisited = string.Empty;

		/// <summary>
		/// Guards against re-entry while the form is being activated.
		/// </summary>
		private bool activating = false;

		/// <summary>
		/// Descriptor passed to the constructor. It feeds the explorer combo item, the timesheet
		/// case, the progress texts and the brief creator.
		/// </summary>
		private IDDInfoDescriptor infoDes = null;

		private IInfo info = null;

		/// <summary>
		/// OnFinishClick reads its ID, so Booklet must be assigned before Finish is pressed.
		/// </summary>
		private IBooklet _booklet = null;
		private List<IBookletContent> _bContent = null;
		/// <summary>
		/// Taken from DocumentLibraryUtil during custom initialisation and used on a worker thread
		/// to read the selected template's tags.
		/// </summary>
		private IDocumentAssemblyMgmtSession assemblySession = null;

		/// <summary>
		/// Stays null until tags are read, and is reset to null whenever a template is checked. On
		/// Finish, a null list means no replacements are sent.
		/// </summary>
		private List<CMS.Business.Tag.Language.ITag> tags = null;
		private TagValueControl tagValueControl = null;

		/// <summary>
		/// Built lazily on the first tag load and reused afterwards. The code here never resets it.
		/// </summary>
		private TextReplacementObject textReplacementObject = null;
		/// <summary>
		/// Set by the background loader's finally block and when leaving the tag page forward.
		/// Cleared on a library change or template check so the next visit reloads.
		/// </summary>
		private bool tagsLoaded = false;
		/// <summary>
		/// True only while the progress dialog is shown modally, so a nested call returns at once.
		/// </summary>
		private bool loadingTags = false;

		#endregion

		#region properties
		/// <summary>
		/// Get the case for timing
		/// </summary>
		public CMS.Business.DataDriven.ICaseInfoDescriptor TimesheetCase
		{
			get
			{
				// Yields null when the descriptor is not a case descriptor. The setter ignores
				// assigned values.
				return this.infoDes as CMS.Business.DataDriven.ICaseInfoDescriptor;
			}
			set
			{
			}
		}

		/// <summary>
		/// Get or set the dd info descriptor.
		/// </summary>
		public IDDInfoDescriptor Info
		{
			get
			{
				return this.infoDes;
			}
			set
			{
				// Each assignment also recomputes the converted info, so the two fields stay in
				// step.
				this.infoDes = value;
				this.info = ConvertUtil.ToInfo( value );
			}
		}

		public string TimesheetText
		{
			get
			{
				return CMS.Business.Domain.DomainManager.Instance.CaseSingular + " Document Explorer";
			}
			set
			{
			}
		}


		/// <summary>
		/// Gets or sets the DocumentType which is based on the title passed into the
		/// BundleCompilation.
		/// </summary>
		public string DocumentType
		{
			get
			{
				return this.documentType;
			}
			set
			{
				this.documentType = value;
			}
		}
		public IBooklet Booklet
		{
			get
			{
				return this._booklet;
			}
			set
			{
				this._booklet = value;
			}
		}
		public List<IBookletContent> BookletContent
		{
			get
			{
				return this._bContent;
			}
			set
			{
				this._bContent = value;
			}
		}
		#endregion properties

		#region construction
		/// <summary>
		/// Constructor for the compilation wizard
		/// </summary>
		/// <param name="title">Title of document being produced i.e. Brief or a content type - eg Daily Care</param>
		/// <param name="info"></param>
		public BriefCompilationForm( string title, CMS.Business.DataDriven.IDDInfoDescriptor info )
		{
			// Info and DocumentType are set before InitializeComponent because the designer code
			// builds titles and subtitles from documentType.
			try
			{
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

				this.Info = info;
				this.DocumentType = title;

				this.InitializeComponent();

				this.CustomInitializeComponent();
			}
			catch( Exception err )
			{
				System.Windows.Forms.Cursor.Current = Cursors.Default;
				CMSLogger.Logger.Error( err );
			}
		}
		#endregion construction

		#region designer layout

		/// <summary>
		/// Builds the fixed buttons, the option checkboxes and the three wizard pages. The page
		/// TabIndex values 0, 1 and 2 are later used as wizard indices.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( BundleWizard ) );
			this.briefContainer = new System.Windows.Forms.GroupBox();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.okBtn = new System.Windows.Forms.Button();
			this.briefSelectionPage = new Crownwood.DotNetMagic.Controls.WizardPage();
			this.precidentGroupBox = new System.Windows.Forms.GroupBox();
			this.nameHeader = new System.Windows.Forms.ColumnHeader();
			this.briefImageList = new System.Windows.Forms.ImageList( this.components );
			this.recipentsImageList = new System.Windows.Forms.ImageList( this.components );
			this.summaryPage = new Crownwood.DotNetMagic.Controls.WizardPage();
			this.documentNameText = new CMS.Ui.Util.FileNameTextBox();
			this.briefNameLabel = new System.Windows.Forms.Label();
			this.addAppendixCheck = new CMS.Ui.Preference.CMSPreferenceCheckBox();
			this.addIntroductionCheck = new CMS.Ui.Preference.CMSPreferenceCheckBox();
			this.saveBriefCheckBox = new CMS.Ui.Preference.CMSPreferenceCheckBox();
			this._createTocCheckBox = new CMS.Ui.Preference.CMSPreferenceCheckBox();
			this._createPdfCheckBox = new CMS.Ui.Preference.CMSPreferenceCheckBox();
			this._usePageNumbersCheckbox = new CMS.Ui.Preference.CMSPreferenceCheckBox();
			this._retainDocBookmarksCheckbox = new CMS.Ui.Preference.CMSPreferenceCheckBox();
			this.tagInterviewPage = new Crownwood.DotNetMagic.Controls.WizardPage();
			this.briefSelectionPage.SuspendLayout();
			this.tagInterviewPage.SuspendLayout();
			this.summaryPage.SuspendLayout();
			this.SuspendLayout();
			//
			// wizardControl
			//
			this.wizardControl.Name = "wizardControl";
			this.wizardControl.SubTitleFont = new System.Drawing.Font( "Verdana", 8F );
			this.wizardControl.SelectedIndex = 0;
			this.wizardControl.Size = new System.Drawing.Size( 530, 347 );
			this.wizardControl.Title = this.documentType + " Wizard";
			//
			// briefContainer
			//
			this.briefContainer.Location = new System.Drawing.Point( 9, 7 );
			this.briefContainer.Name = "briefContainer";
			this.briefContainer.Size = new System.Drawing.Size( 513, 304 );
			this.briefContainer.TabIndex = 0;
			this.briefContainer.TabStop = false;
			this.briefContainer.Text = Business.Localisation.Local.Instance.GetText( 200009, this.documentType );
			//
			// cancelBtn
			//
			this.cancelBtn.Location = new System.Drawing.Point( 462, 318 );
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size( 59, 22 );
			this.cancelBtn.TabIndex = 9;
			this.cancelBtn.Text = Business.Localisation.Local.Instance.GetText( 200010 );
			this.cancelBtn.Click += new EventHandler( this.OnCanelClick );
			//
			// okBtn
			//
			this.okBtn.Location = new System.Drawing.Point( 408, 318 );
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size( 45, 22 );
			this.okBtn.TabIndex = 8;
			this.okBtn.Text = Business.Localisation.Local.Instance.GetText( 200011 );
			this.okBtn.Click += new EventHandler( this.OnOKClick );
			//
			// briefSelectionPage
			//
			this.briefSelectionPage.CaptionTitle = this.documentType + " Selection";
			this.briefSelectionPage.Controls.Add( this.precidentGroupBox );
			this.briefSelectionPage.FullPage = false;
			this.briefSelectionPage.Location = new System.Drawing.Point( 0, 0 );
			this.briefSelectionPage.Name = "briefSelectionPage";
			this.briefSelectionPage.Size = new System.Drawing.Size( 530, 218 );
			this.briefSelectionPage.SubTitle = "Please select the " + this.documentType + " Template title page you would like to use for the " + this.documentType + " you're about to create.";
			this.briefSelectionPage.TabIndex = 0;
			this.briefSelectionPage.Title = this.documentType + " Template Selection";
			//
			// precidentGroupBox
			//
			this.precidentGroupBox.Location = new System.Drawing.Point( 0, 0 );
			this.precidentGroupBox.Name = "precidentGroupBox";
			this.precidentGroupBox.Size = new System.Drawing.Size( 528, 216 );
			this.precidentGroupBox.TabIndex = 0;
			this.precidentGroupBox.TabStop = false;
			this.precidentGroupBox.Text = this.documentType + "s Templates";
			//
			// nameHeader
			//
			this.nameHeader.Text = Business.Localisation.Local.Instance.GetText( 200002 );
			this.nameHeader.Width = 518;
			//
			// briefImageList
			//
			this.briefImageList.ImageSize = new System.Drawing.Size( 16, 16 );
			this.briefImageList.TransparentColor = System.Drawing.Color.Transparent;
			//
			// recipentsImageList
			//
			this.recipentsImageList.ImageSize = new System.Drawing.Size( 16, 16 );
			this.recipentsImageList.ImageStream = ( System.Windows.Forms.ImageListStreamer )resources.GetObject( "recipentsImageList.ImageStream" );
			this.recipentsImageList.TransparentColor = System.Drawing.Color.Transparent;
			//
			// summaryPage
			//
			this.summaryPage.CaptionTitle = "Summary";
			this.summaryPage.Controls.Add( this.documentNameText );
			this.summaryPage.Controls.Add( this.briefNameLabel );
			this.summaryPage.Controls.Add( this.addAppendixCheck );
			this.summaryPage.Controls.Add( this.addIntroductionCheck );
			this.summaryPage.Controls.Add( this.saveBriefCheckBox );
			this.summaryPage.Controls.Add( this._createTocCheckBox );
			this.summaryPage.Controls.Add( this._createPdfCheckBox );
			this.summaryPage.Controls.Add( this._usePageNumbersCheckbox );
			this.summaryPage.Controls.Add( this._retainDocBookmarksCheckbox );
			this.summaryPage.FullPage = false;
			this.summaryPage.Location = new System.Drawing.Point( 0, 0 );
			this.summaryPage.Name = "summaryPage";
			this.summaryPage.Selected = false;
			this.summaryPage.Size = new System.Drawing.Size( 530, 218 );
			this.summaryPage.SubTitle = "You are about to auto generate the following " + this.documentType + " document, please use this page to specify the miscellaneous attributes of that document.";
			this.summaryPage.TabIndex = 2;
			this.summaryPage.Title = "Summary";
			//
			// documentNameText
			//
			this.documentNameText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.documentNameText.Location = new System.Drawing.Point( 121, 54 );
			this.documentNameText.MaxLength = 95;
			this.documentNameText.Name = "documentNameText";
			this.documentNameText.Size = new System.Drawing.Size( 352, 21 );
			this.documentNameText.TabIndex = 13;
			this.documentNameText.Text = "";
			//
			// briefNameLabel
			//
			this.briefNameLabel.Location = new System.Drawing.Point( 57, 54 );
			this.briefNameLabel.Name = "briefNameLabel";
			this.briefNameLabel.Size = new System.Drawing.Size( 55, 19 );
			this.briefNameLabel.TabIndex = 14;
			this.briefNameLabel.Text = Business.Localisation.Local.Instance.GetText( 200013 );
			this.briefNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// addAppendixCheck
			//
			this.addAppendixCheck.Location = new System.Drawing.Point( 121, 117 );
			this.addAppendixCheck.Name = "addAppendixCheck";
			this.addAppendixCheck.Size = new System.Drawing.Size( 302, 18 );
			this.addAppendixCheck.TabIndex = 11;
			this.addAppendixCheck.Text = Business.Localisation.Local.Instance.GetText( 200014 );
			//
			// addIntroductionCheck
			//
			this.addIntroductionCheck.Location = new System.Drawing.Point( 121, 87 );
			this.addIntroductionCheck.Name = "addIntroductionCheck";
			this.addIntroductionCheck.Size = new System.Drawing.Size( 302, 18 );
			this.addIntroductionCheck.TabIndex = 10;
			this.addIntroductionCheck.Text = Business.Localisation.Local.Instance.GetText( 200015 );
			//
			// saveBriefCheckBox
			//
			this.saveBriefCheckBox.Checked = true;
			this.saveBriefCheckBox.Location = new System.Drawing.Point( 121, 147 );
			this.saveBriefCheckBox.Name = "saveBriefCheckBox";
			this.saveBriefCheckBox.Size = new System.Drawing.Size( 302, 18 );
			this.saveBriefCheckBox.TabIndex = 12;
			this.saveBriefCheckBox.Text = Business.Localisation.Local.Instance.GetText( 200016, this.documentType, CMS.Business.Domain.DomainManager.Instance.CaseSingular );
			//
			// _createTocCheckBox
			//
			this._createTocCheckBox.Checked = true;
			this._createTocCheckBox.Location = new System.Drawing.Point( 121, 175 );
			this._createTocCheckBox.Name = "addTOCCheckBox";
			this._createTocCheckBox.Size = new System.Drawing.Size( 302, 18 );
			this._createTocCheckBox.TabIndex = 13;
			this._createTocCheckBox.Text = "Create Table of Contents";
			//
			// _createPdfCheckBox
			//
			this._createPdfCheckBox.Checked = true;
			this._createPdfCheckBox.Location = new System.Drawing.Point( 121, 203 );
			this._createPdfCheckBox.Name = "addTOCCheckBox";
			this._createPdfCheckBox.Size = new System.Drawing.Size( 302, 18 );
			this._createPdfCheckBox.TabIndex = 13;
			this._createPdfCheckBox.Text = "Create as Pdf";
			//
			// tagInterviewPage
			//
			this.tagInterviewPage.CaptionTitle = "Replacement alterations";
			this.tagInterviewPage.FullPage = false;
			this.tagInterviewPage.Location = new System.Drawing.Point( 0, 0 );
			this.tagInterviewPage.Name = "tagAlterationPage";
			this.tagInterviewPage.Selected = false;
			this.tagInterviewPage.Size = new System.Drawing.Size( 530, 218 );
			this.tagInterviewPage.SubTitle = "Please review the replacement text that will be used in the auto-generation of the " + this.documentType + " you have selected. To change any of the text double click on the appropriate item.";
			this.tagInterviewPage.TabIndex = 1;
			this.tagInterviewPage.Title = "Replacement Alterations";
			//
			// BundleWizard
			//
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.ClientSize = new System.Drawing.Size( 530, 347 );
			this.Controls.Add( this.cancelBtn );
			this.Controls.Add( this.okBtn );
			this.Controls.Add( this.briefContainer );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BundleWizard";
			this.Text = Business.Localisation.Local.Instance.GetText( 200019, CMS.Business.Domain.DomainManager.Instance.Domain, this.documentType );
			this.Controls.SetChildIndex( this.briefContainer, 0 );
			this.Controls.SetChildIndex( this.okBtn, 0 );
			this.Controls.SetChildIndex( this.cancelBtn, 0 );
			this.Controls.SetChildIndex( this.wizardControl, 0 );
			this.briefSelectionPage.ResumeLayout( false );
			this.tagInterviewPage.ResumeLayout( false );
			this.summaryPage.ResumeLayout( false );
			this.ResumeLayout( false );
		}

		#endregion designer layout

		#region Custom Methods & Functions
		/// <summary>
		/// Places the page-number and bookmark boxes below the PDF box in 28-pixel steps, so PDF at
		/// Y 203 gives 231 and then 259. It lists each non-feature library whose RETRIEVE check is
		/// not Deny, adds a Document Explorer entry for the case and selects that entry. It then
		/// looks for a library named exactly "Cover Sheets" and selects it by its position among
		/// the library items. The pages are added in selection, tag, summary order to match their
		/// TabIndex values.
		/// </summary>
		private void CustomInitializeComponent()
		{
			_usePageNumbersCheckbox.Checked = true;
			_usePageNumbersCheckbox.Visible = _createTocCheckBox.Checked;
			_usePageNumbersCheckbox.Location = new System.Drawing.Point( _createPdfCheckBox.Location.X, _createPdfCheckBox.Location.Y + 28 );
			_usePageNumbersCheckbox.Name = "usePageNumCheckBox";
			_usePageNumbersCheckbox.Size = new System.Drawing.Size( 302, 18 );
			_usePageNumbersCheckbox.Text = "Use page numbering";

			_retainDocBookmarksCheckbox.Checked = true;
			_retainDocBookmarksCheckbox.Visible = _createTocCheckBox.Checked;
			_retainDocBookmarksCheckbox.Location = new System.Drawing.Point( _createPdfCheckBox.Location.X, _usePageNumbersCheckbox.Location.Y + 28 );
			_retainDocBookmarksCheckbox.Name = "retainDocBMCheckBox";
			_retainDocBookmarksCheckbox.Size = new System.Drawing.Size( 302, 18 );
			_retainDocBookmarksCheckbox.Text = "Retain document bookmarks";

			_createPdfCheckBox.CheckedChanged += new EventHandler( this.OnPdfCheckBoxCheckedChanged );

			this.addIntroductionCheck.Text = Business.Localisation.Local.Instance.GetText( 200015, DocumentType );

			Panel outerPanel = new Panel();
			outerPanel.Dock = DockStyle.Fill;
			Panel headerPanel = new Panel();
			headerPanel.Dock = DockStyle.Top;
			headerPanel.Size = new System.Drawing.Size( 100, 35 );
			Panel treeViewPanel = new Panel();
			treeViewPanel.Dock = DockStyle.Fill;
			outerPanel.Controls.Add( treeViewPanel );
			outerPanel.Controls.Add( headerPanel );
			this.documentLibraryComboBox = new CMSPreferenceComboBox();
			headerPanel.Controls.Add( this.documentLibraryComboBox );
			this.documentLibraryComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.documentLibraryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.documentLibraryComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.documentLibraryComboBox.FormattingEnabled = true;
			this.documentLibraryComboBox.Location = new System.Drawing.Point( 5, 5 );
			this.documentLibraryComboBox.Name = "documentLibraryComboBox";
			this.documentLibraryComboBox.Preferences = null;
			this.documentLibraryComboBox.Size = new System.Drawing.Size( 150, 21 );
			this.documentLibraryComboBox.Sorted = true;
			this.documentLibraryComboBox.TabIndex = 1;
			this.documentLibraryComboBox.SelectedIndexChanged += new EventHandler( this.OnDocumentLibraryChanged );

			this.documentLibraryTreeView = new DocumentExplorerTreeView();
			treeViewPanel.Controls.Add( this.documentLibraryTreeView );
			this.documentLibraryTreeView.CheckBoxes = true;
			this.documentLibraryTreeView.Dock = DockStyle.Fill;
			this.documentLibraryTreeView.DocumentCheck = true;
			this.documentLibraryTreeView.FolderCheck = true;
			this.documentLibraryTreeView.ImageIndex = 0;
			this.documentLibraryTreeView.InfoDes = null;
			this.documentLibraryTreeView.Location = new System.Drawing.Point( 0, 0 );
			this.documentLibraryTreeView.MultiCheck = false;
			this.documentLibraryTreeView.MultiSelect = false;
			this.documentLibraryTreeView.Name = "documentLibraryTreeView";
			this.documentLibraryTreeView.SelectedImageIndex = 0;
			this.documentLibraryTreeView.Size = new System.Drawing.Size( 422, 273 );
			this.documentLibraryTreeView.Sorted = true;
			this.documentLibraryTreeView.TabIndex = 2;
			this.documentLibraryTreeView.AfterCheck += new TreeViewEventHandler( this.AfterTemplateChecked );

			this.documentLibraryTreeView.InfoDes = this.infoDes;
			this.precidentGroupBox.Controls.Add( outerPanel );
			this.precidentGroupBox.Dock = DockStyle.Fill;
			this.assemblySession = DocumentLibraryUtil.Instance.Assembly;
			this.tagValueControl = new TagValueControl();
			this.tagValueControl.Dock = DockStyle.Fill;
			this.tagInterviewPage.Controls.Add( this.tagValueControl );

			List<IDocumentLibraryInfo> list = DocumentLibraryUtil.Instance.Session.FindAll();
			foreach( IDocumentLibraryInfo dlibInfo in list )
			{
				if( dlibInfo.IsFeature )
				{
					continue;
				}
				else
				{
					DocumentLibraryInfoDescriptor dlibInfoDes = new DocumentLibraryInfoDescriptor( dlibInfo );
					if( SecurityContextManager.Instance.IsSupported( dlibInfoDes, new DocumentLibraryUri( dlibInfoDes ), Authentication.Instance.LoggedOnUser, SecurityContextManager.SecurityAction.RETRIEVE, "Library" ) != SecurityContext.Deny )
					{
						this.documentLibraryComboBox.Items.Add( dlibInfo );
					}
				}
			}
			DocumentExplorerComboItem deci = new DocumentExplorerComboItem();
			deci.InfoDescriptor = this.infoDes;
			this.documentLibraryComboBox.SelectedIndex = this.documentLibraryComboBox.Items.Add( deci );

			// set default to cover sheets
			int i = 0;
			foreach( object o in this.documentLibraryComboBox.Items )
			{
				if(! ( o is IDocumentLibraryInfo ) )
					continue;

				IDocumentLibraryInfo dli = o as IDocumentLibraryInfo;
				if( String.Compare( dli.Name, "Cover Sheets" ) == 0 )
				{
					this.documentLibraryComboBox.SelectedIndex = i;
					break;
				}
				i++;
			}

			this.wizardControl.WizardPages.AddRange( new WizardPage[]
                {
				this.briefSelectionPage,
				this.tagInterviewPage,
				this.summaryPage
                } );

			this.wizardControl.EnableNextButton = Status.Yes;
			this.CanProgressToNext();
			this.CanProgressToFinish();
		}

		/// <summary>
		/// Event - Document library combobox changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnDocumentLibraryChanged( object sender, EventArgs e )
		{
			try
			{
				// A library item points the tree at that library, while the explorer item points
				// it at the case descriptor.
				if( this.documentLibraryComboBox.SelectedItem is IDocumentLibraryInfo )
				{
					this.documentLibraryTreeView.InfoDes = new DocumentLibraryInfoDescriptor( this.documentLibraryComboBox.SelectedItem as IDocumentLibraryInfo );
				}
				else if( this.documentLibraryComboBox.SelectedItem is DocumentExplorerComboItem )
				{
					this.documentLibraryTreeView.InfoDes = ( this.documentLibraryComboBox.SelectedItem as DocumentExplorerComboItem ).InfoDescriptor;
				}
			}
			catch( Exception err )
			{
				CMSLogger.Logger.Error( err );
			}

			// A different source invalidates any loaded tags, so entering the tag page reads them
			// again.
			this.tagsLoaded = false;

			this.CanProgressToNext();
			this.CanProgressToFinish();
		}

		/// <summary>
		/// Event - TreeView check change handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AfterTemplateChecked( object sender, TreeViewEventArgs e )
		{
			this.OnTemplateChecked();
		}

		/// <summary>
		/// Event - Template Update has occured.
		/// </summary>
		private void OnTemplateChecked()
		{
			List<IDocumentInfo> docs = this.documentLibraryTreeView.SelectedDocuments;
			// Dropping the tags and clearing the control stops values from the previous template
			// carrying into the next load or into Finish.
			this.tags = null;
			this.tagsLoaded = false;
			if( this.tagValueControl != null )
			{
				this.tagValueControl.Clear();
				this.tagValueControl.DiscardChanges();
			}
			this.CanProgressToNext();
			this.CanProgressToFinish();
		}

		/// <summary>
		/// Prepares the summary page by filling in the name of the document to be created.
		/// </summary>
		public void LoadSummaryPage()
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

			// The name comes from the checked template through FormatBriefName, with its extension
			// replaced according to the PDF box.
			if( this.documentLibraryTreeView.SelectedDocument != null )
			{
				this.documentNameText.Text = FormatBriefName( this.documentLibraryTreeView.SelectedDocument.Name );
			}

			// Falls back to the domain's compound-document name with a .doc extension.
			if( String.IsNullOrEmpty( this.documentNameText.Text ) )
				this.documentNameText.Text = string.Format( "{0}.doc", CMS.Business.Domain.DomainManager.Instance.CompoundDocument );

			// Applied last so the PDF choice wins over the fallback's .doc extension.
			if( this._createPdfCheckBox.Checked )
				this.documentNameText.Text = FileSystemLayer.SetExtension( this.documentNameText.Text, ".pdf" );

			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}

		private string FormatBriefName( string briefName )
		{
			// An empty or null name falls back to the domain's compound-document name before the
			// extension is set.
			briefName = !String.IsNullOrEmpty( briefName )
				? briefName
				: CMS.Business.Domain.DomainManager.Instance.CompoundDocument;
			return FileSystemLayer.SetExtension( FileSystemLayer.GetFileNameWithoutExtension( briefName ), this._createPdfCheckBox.Checked ? ".pdf" : ".doc" );
		}

		/// <summary>
		/// Enables the next button unless the summary page is showing.
		/// </summary>
		private void CanProgressToNext()
		{
			// Next is disabled only while the summary page, the last page, is selected.
			this.wizardControl.NextButton.Enabled = ! this.summaryPage.Selected;
		}

		private void CanProgressToFinish()
		{
			// Finish is always enabled, so it can be pressed on any page, even before tags are
			// loaded.
			this.wizardControl.FinishButton.Enabled = true;
		}

		/// <summary>
		/// determine if you neeed to advance to the new page within the wizard.
		/// </summary>
		/// <param name="wp"></param>
		/// <param name="wc"></param>
		private void CalculateNextPage( WizardPage wp, WizardControl wc )
		{
			try
			{
				// The handler overrides the wizard's target index to skip the tag page when there
				// is nothing to review.
				if( wp == this.briefSelectionPage )
				{
					object o = this.documentLibraryComboBox.SelectedItem;
					// With nothing selected in the combo, the wizard jumps straight to the
					// summary.
					if( o == null )
					{
						wc.SelectedIndex = this.summaryPage.TabIndex;
						return;
					}
					else if( o is IDocumentLibraryInfo )
					{
						IDocumentLibraryInfo dli = o as IDocumentLibraryInfo;
						// A library flagged as having no tags skips the tag page. The explorer
						// item always goes on to load tags.
						if( !dli.HasTags )
						{
							wc.SelectedIndex = this.summaryPage.TabIndex;
							return;
						}
					}

					// Blocks behind the modal progress window while the checked template's tags
					// are read.
					this.LoadTagsFromTextReplacements( true );

					// The tag page is shown only when at least one tag was found.
					wc.SelectedIndex = this.tags.Count != 0 ? this.tagInterviewPage.TabIndex : this.summaryPage.TabIndex;
				}
				else if( wp == this.tagInterviewPage )
				{
					// Marks the tags as loaded so that coming back does not reload them and
					// overwrite the user's edits.
					this.tagsLoaded = true;

					wc.SelectedIndex = this.summaryPage.TabIndex;
				}
			}
			catch( Exception exc )
			{
				MessageBox.Show( "An error occurred while moving to the next page",
					CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error );
				CMSLogger.Logger.Error( exc );
			}
		}

		private void CalculatePreviousPage( WizardPage wp, WizardControl wc )
		{
			try
			{
				if( wp == this.summaryPage )
				{
					// Going back returns to the tag page only when the control holds tags;
					// otherwise it returns to template selection.
					if( this.tagValueControl.Tags != null && this.tagValueControl.Tags.Count != 0 )
						wc.SelectedIndex = this.tagInterviewPage.TabIndex;
					else
						wc.SelectedIndex = this.briefSelectionPage.TabIndex;
				}
				else if( wp == this.tagInterviewPage )
				{
					wc.SelectedIndex = this.briefSelectionPage.TabIndex;
				}
			}
			catch( Exception exc )
			{
				MessageBox.Show( "An error occurred while moving to the previous page",
					CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error );
				CMSLogger.Logger.Error( exc );
			}
		}

		#endregion custom methods & functions

		#region Disposability

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Clean up any managed resources
		/// </summary>
		/// <param name="disposing">true if you want to also clean up unmanaged resources</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region overridden event handlers

		/// <summary>
		/// The form has loaded.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );

			// These keys pair with the ones saved in OnClosed, so renaming one orphans the stored
			// preference.
			this.addAppendixCheck.LoadPreferences( "CompoundDocumentWizard_Appendix" );
			this.addIntroductionCheck.LoadPreferences( "CompoundDocumentWizard_Introduction" );
			this.saveBriefCheckBox.LoadPreferences( "CompoundDocumentWizard_Save" );
			this._createTocCheckBox.LoadPreferences( "CompoundDocumentWizard_Toc" );
			this._createPdfCheckBox.LoadPreferences( "CompoundDocumentWizard_Pdf" );
		}

		/// <summary>
		/// The form has closed
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosed( EventArgs e )
		{
			base.OnClosed( e );

			// The checkbox states are persisted under the same keys used in OnLoad.
			this.addAppendixCheck.SavePreferences( "CompoundDocumentWizard_Appendix" );
			this.addIntroductionCheck.SavePreferences( "CompoundDocumentWizard_Introduction" );
			this.saveBriefCheckBox.SavePreferences( "CompoundDocumentWizard_Save" );
			this._createTocCheckBox.SavePreferences( "CompoundDocumentWizard_Toc" );
			this._createPdfCheckBox.SavePreferences( "CompoundDocumentWizard_Pdf" );
		}
		/// <summary>
		/// A form has been created and will be activated now.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnActivated( EventArgs e )
		{
			base.OnActivated( e );

			// Starts a timesheet entry on the first activation after any deactivation. The
			// activating flag blocks re-entry while AddNew runs.
			if( this.timesheetInfo == null && ! this.activating )
			{
				this.activating = true;
				this.timesheetInfo = TimeTrackManager.Instance.AddNew( this.TimesheetCase, Authentication.Instance.LoggedOnUser, CMS.Business.Domain.DomainManager.Instance.CaseSingular + " Document Explorer" );
			}

			this.activating = false;
		}

		/// <summary>
		/// The form has deactivated
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDeactivate( EventArgs e )
		{
			base.OnDeactivate( e );

			// Saving and clearing here means each switch away and back produces a separate
			// timesheet entry.
			if( this.timesheetInfo != null )
			{
				TimeTrackManager.Instance.Save( this.timesheetInfo );
				this.timesheetInfo = null;
			}
		}

		/// <summary>
		/// A page within the wizard is being left.
		/// </summary>
		/// <param name="wp"></param>
		/// <param name="wc"></param>
		protected override void OnWizardPageLeave( WizardPage wp, WizardControl wc )
		{
			base.OnWizardPageLeave( wp, wc );

			// Direction is inferred by comparing the target index with the page's TabIndex, which
			// relies on TabIndex matching the page position.
			bool isNextRequest = wc.SelectedIndex > wp.TabIndex;
			if( isNextRequest )
			{
				this.CalculateNextPage( wp, wc );
			}
			else
			{
				this.CalculatePreviousPage( wp, wc );
			}

			this.CanProgressToNext();
			this.CanProgressToFinish();
		}

		protected override void OnWizardPageEnter( WizardPage wp, WizardControl wc )
		{
			base.OnWizardPageEnter( wp, wc );

			// Passes false, so the existing tags are only rematched against the replacements and
			// not read again from the template.
			if(( wp == this.tagInterviewPage ) && ( !this.tagsLoaded ))
			{
				this.LoadTagsFromTextReplacements( false );
			}
			else if( wp == this.summaryPage )
			{
				this.LoadSummaryPage();
			}

			this.CanProgressToNext();
			this.CanProgressToFinish();
		}

		protected override void OnCancelClick( object sender, EventArgs e )
		{
			// Closes with Cancel only after the user confirms.
			if( MessageBox.Show( "Are you sure you want to Cancel the " + this.DocumentType + " Wizard?", String.Format( "{0} - {1} Wizard - Cancel", CMS.Business.Domain.DomainManager.Instance.Domain, DocumentType ), MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes)
			{
				this.DialogResult = DialogResult.Cancel;
				this.Close();
			}
		}

		protected override void OnFinishClick( object sender, EventArgs e )
		{
			AsyncBriefCreator ac = new AsyncBriefCreator();
			Hashtable replacements = new Hashtable();
			// Replacements are keyed by tag name, so a later tag with the same name overwrites an
			// earlier one.
			if( this.tags != null )
			{
				foreach( CMS.Business.Tag.Language.ITag tag in this.tags )
				{
					replacements[ tag.Name ] = tag.Value;
				}
			}

			// The name is normalised again so its extension matches the final PDF choice.
			ac.BookletDocName = this.FormatBriefName( this.documentNameText.Text.Trim() );

			ac.infoDes = this.infoDes;
			ac.Booklet = this._booklet;
			ac.BookletContent = this._bContent;
			ac.replacements = replacements;

			ac.entireBrief = true;
			ac.saveBrief = this.saveBriefCheckBox.Checked;
			ac.title = this.documentType;

			ac.config = new BookletConfig();
			ac.config.PageNumberFormat = CMS.Config.CMSConfigurationSettings.GetConfigString( "cms.booklet.pagenumbers.format", "Page # of <total>" );
			int pageNumLocation = 0;
			// If parsing fails, TryParse leaves the location at 0, the same as the default.
			Int32.TryParse( CMS.Config.CMSConfigurationSettings.GetConfigString( "cms.booklet.pagenumbers.location", "0" ), out pageNumLocation );
			ac.config.SaveBriefToArchive = saveBriefCheckBox.Checked;
			ac.config.BookletID = this._booklet.ID;
			ac.config.PageNumberLocation = pageNumLocation;
			ac.config.Appendix = this.addAppendixCheck.Checked;
			ac.config.Introduction = this.addIntroductionCheck.Checked;
			ac.config.TableOfContents = this._createTocCheckBox.Checked;
			ac.config.ShowDocumentsInBookMark = CMS.Config.CMSConfigurationSettings.GetConfigBoolean( "cms.booklet.toc.docs", true );
			ac.config.UseSectionNumbering = CMS.Config.CMSConfigurationSettings.GetConfigBoolean( "cms.booklet.heading.numbering", true );
			ac.BookFormat = this._createPdfCheckBox.Checked ? BookletFormat.PDF : BookletFormat.Word03;
			ac.config.PageNumbers = this._usePageNumbersCheckbox.Checked;
			ac.config.RetainDocumentBookmarks = this._retainDocBookmarksCheckbox.Checked;

			IDocumentInfo template = this.documentLibraryTreeView.SelectedDocument;
			if( template is IDocumentShortcutInfo )
			{
				// A shortcut is resolved to its target document so the creator works on the real
				// template.
				template = DocumentMgmtSessionSingleton.MasterSession.GetDocument( ( template as IDocumentShortcutInfo ).TargetDocumentId, null );
			}

			ac.template = template;

			ProgressWindow progressWindow = null;

			// The work is queued with a null state and the form closes at once. Its outcome is not
			// observed here.
			ThreadPool.QueueUserWorkItem(ac.OnAsyncCreateBrief, progressWindow );

			this.Close();
		}

		private void OnPdfCheckBoxCheckedChanged( object sender, EventArgs e )
		{
			// An empty name takes the compound-document name before the extension is switched, so
			// "Report.doc" becomes "Report.pdf" and back.
			if( String.IsNullOrEmpty( this.documentNameText.Text ) )
				this.documentNameText.Text = CMS.Business.Domain.DomainManager.Instance.CompoundDocument;

			if( this._createPdfCheckBox.Checked )
			{
				this.documentNameText.Text = FileSystemLayer.SetExtension( this.documentNameText.Text, ".pdf" );
				this._usePageNumbersCheckbox.Visible = true;
				this._retainDocBookmarksCheckbox.Visible = true;
			}
			else
			{
				this.documentNameText.Text = FileSystemLayer.SetExtension( this.documentNameText.Text, ".doc" );
				this._usePageNumbersCheckbox.Visible = false;
				this._retainDocBookmarksCheckbox.Visible = false;
			}

		}

		private void OnCanelClick( object sender, EventArgs e )
		{
			// Closes with Cancel without the confirmation used by OnCancelClick.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void OnOKClick( object sender, EventArgs e )
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		#endregion

		#region tags from text replacements

		public void LoadTagsFromTextReplacements( bool loadTags )
		{
			// Returns at once when tags are already loaded or a load is in progress.
			if( this.tagsLoaded || this.loadingTags )
				return;

			Ui.Util.ProgressWindow progressShow = new Ui.Util.ProgressWindow();
			progressShow.DialogResult = System.Windows.Forms.DialogResult.None;
			progressShow.CanCancel = false;
			progressShow.TimesheetCase = this.infoDes as ICaseInfoDescriptor;
			progressShow.Text = "Compiling Tags";
			// Both work items share this array, holding the progress window at index 0 and the
			// loadTags flag at index 1.
			Object[] param = new Object[] { progressShow, loadTags };
			ThreadPool.QueueUserWorkItem( new WaitCallback( this._ShowProgress ), param );
			ThreadPool.QueueUserWorkItem( new WaitCallback( this._LoadTagsFromTextReplacements ), param );
			try
			{
				this.loadingTags = true;
				// The modal dialog holds the UI thread until the loader ends it with OK or the
				// window closes.
				progressShow.ShowDialog();
			}
			finally
			{
				this.loadingTags = false;
			}
		}

		private void _LoadTagsFromTextReplacements( object data )
		{
			try
			{
				Ui.Util.ProgressWindow progressShow = ( data as Object[] )[ 0 ] as Ui.Util.ProgressWindow;
				if( progressShow == null ) return;

				bool loadTags = ( bool )( data as Object[] )[ 1 ];
				if( loadTags )
				{
					// Tags are read from the checked template only when requested, and otherwise
					// the current list is reused.
					progressShow.SetText( string.Format( "Reading Tags", this.infoDes.Name ) );
					this.tags = this.assemblySession.GetTags( new List<IDocumentInfo>(){ this.documentLibraryTreeView.SelectedDocument } );
				}

				progressShow.SetText( string.Format( "Refreshing {0}", this.infoDes.Name ) );
				if( this.textReplacementObject == null )
				{
					IInfo info = ConvertUtil.ToInfo( this.infoDes );

					progressShow.SetText( string.Format( "Building {0} Tags", this.infoDes.Name ) );
					this.textReplacementObject = TextReplacementUtil.GetTextReplacementObject( info );
					// If the window is aborting after the build, the load stops before matching.
					if( progressShow.IsAborting )
					{
						if( !progressShow.IsDisposed )
							progressShow.End();
						return;
					}
				}

				progressShow.SetText( string.Format( "Matching {0} Tags", this.infoDes.Name ) );
				for( int i = 0; i < this.tags.Count; i++ )
				{
					this.LoadTagFromTextReplacements( this.tags[ i ], this.textReplacementObject, this.tagValueControl.Answers );
				}

				progressShow.SetText( string.Format( "Updating Tags List", this.infoDes.Name ) );
				// The control is updated through Invoke because this method runs on a thread-pool
				// thread.
				if( this.tagValueControl.InvokeRequired )
				{
					this.tagValueControl.Invoke( new ThreadSafeMethod( this._UpdateTagValues ) );
				}
				else
				{
					this._UpdateTagValues();
				}

				if( !progressShow.IsDisposed )
				{
					// Setting OK also stops the _ShowProgress loop.
					progressShow.DialogResult = System.Windows.Forms.DialogResult.OK;
					progressShow.End();
				}
			}
			catch( Exception exc )
			{
				CMSLogger.Logger.Error( exc );
			}
			finally
			{
				// Set even after an exception, so a failed load is not retried until the library
				// or template changes.
				this.tagsLoaded = true;
			}
		}

		private void _UpdateTagValues()
		{
			// Skips the update when the tags are already marked loaded.
			if( this.tagsLoaded ) return;

			// Walks the whole tag tree before handing the tags to the control.
			this.LoadTagsFromTextReplacements( this.tags, this.textReplacementObject, this.tagValueControl.Answers );
			this.tagValueControl.TextReplacementObject = this.textReplacementObject;
			this.tagValueControl.Tags = this.tags;
			// Reads the list back from the control so Finish uses the control's tags.
			this.tags = this.tagValueControl.Tags;
			this.tagValueControl.ShowDetails = true;
			this.tagValueControl.Evaluate();
			this.tagValueControl.Compile();
		}

		private delegate void ThreadSafeMethod( );

		/// <summary>
		/// Animates the progress bar until loading ends, the dialog returns OK, or the window
		/// aborts or is disposed.
		/// </summary>
		private void _ShowProgress( object data )
		{
			Ui.Util.ProgressWindow progressShow = ( data as Object[] )[ 0 ] as Ui.Util.ProgressWindow;
			if( progressShow == null || progressShow.IsAborting || progressShow.IsDisposed ) return;
			progressShow.SetText( "Compiling Tags" );

			int i = 0;
			int LENGTH = 100;
			progressShow.Begin( i, LENGTH );
			while( this.tagsLoaded == false && progressShow.DialogResult != DialogResult.OK && !progressShow.IsAborting && !progressShow.IsDisposed )
			{
				// When the step reaches 99 it wraps to 0, so StepTo cycles through 0 to 98. At 300
				// ms a step, one sweep takes about 30 seconds.
				if( i == LENGTH - 1 ) i = 0;
				progressShow.StepTo( i++ );

				Thread.Sleep( 300 );
			}

			if( progressShow.IsDisposed )
				return;

			progressShow.End();
		}

		/// <summary>
		/// Replaces each tag in place with the matched result, then recurses into its child tags
		/// and, for an IfTag, into both branches.
		/// </summary>
		private void LoadTagsFromTextReplacements( List<CMS.Business.Tag.Language.ITag> tags, TextReplacementObject textReplacementObject, Dictionary<string, string> answers )
		{
			for( int i = 0; i < tags.Count; i++ )
			{
				tags[ i ] = this.LoadTagFromTextReplacements( tags[ i ], textReplacementObject, answers );

				this.LoadTagsFromTextReplacements( tags[ i ].Tags, textReplacementObject, answers );

				if( tags[ i ] is CMS.Business.Tag.Language.IfTag )
				{
					this.LoadTagsFromTextReplacements( ( tags[ i ] as CMS.Business.Tag.Language.IfTag ).TrueTags, textReplacementObject, answers );
					this.LoadTagsFromTextReplacements( ( tags[ i ] as CMS.Business.Tag.Language.IfTag ).FalseTags, textReplacementObject, answers );
				}
			}
		}

		private CMS.Business.Tag.Language.ITag LoadTagFromTextReplacements( CMS.Business.Tag.Language.ITag tag, TextReplacementObject textReplacementObject, Dictionary<string, string> answers )
		{
			// A name with no replacement entry takes the user's earlier answer, if one exists.
			if( !textReplacementObject.Values.ContainsKey( tag.Name ) )
			{
				if( answers.ContainsKey( tag.Name ) )
					tag.Value = answers[ tag.Name ];
				return tag;
			}

			List<TextReplacement> replacements = textReplacementObject.Values[ tag.Name ];
			// A name with zero or several replacements, such as two candidates for one tag, is
			// left unchanged.
			if( replacements == null || replacements.Count != 1 )
			{
				return tag;
			}

			TextReplacement textreplacement = replacements[ 0 ];
			if( textreplacement.Attribute != null && !String.IsNullOrEmpty( textreplacement.Attribute ) )
			{
				// A replacement bound to an attribute wraps the tag in a DataDrivenTag built from
				// the replacement's info and its model attribute.
				tag = new CMS.Business.Tag.Language.DataDrivenTag( tag, textreplacement.Info, EntityUtil.GetAttribute( textreplacement.Attribute, DDMdlCache.Instance.GetModel( textreplacement.Info.modelId ), false ) );
			}

			tag.Value = textreplacement.Value;
			tag.ValueType = textreplacement.ValueType;

			return tag;
		}

		#endregion

		/// <summary>
		/// A combo entry for the case's own document explorer. ToString supplies the text shown in
		/// the sorted combo.
		/// </summary>
		private class DocumentExplorerComboItem
		{
			public IDDInfoDescriptor InfoDescriptor = null;
			public override string ToString()
			{
				return InfoDescriptor != null ? string.Format( "Document Explorer: {0}", this.InfoDescriptor.Name ) : "Document Explorer";
			}
		}
	}
}
