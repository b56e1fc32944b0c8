using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

using CMS.Business.Archive.Util;
using CMS.Business.Booklet;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.DataDriven.Timesheet;
using CMS.Business.Doc;
using CMS.Business.Tag;
using CMS.Business.Tag.Language;
using CMS.Business.Util;

using CMS.Ui.Brief.Util;
using CMS.Ui.Desktop;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Bundles;
using CMS.Ui.Tag;
using CMS.Ui.Timesheet;
using CMS.Ui.Util;

using DevExpress.XtraBars.Alerter;
using DevExpress.XtraWizard;

namespace CMS.Ui.Brief.Wizard
{
	/// <summary>
	/// Wizard that collects the options and tag values for building a bundle.
	/// </summary>
	public class BundleWizard : CMSForm, ITimeTrackSource
	{
		private System.ComponentModel.IContainer components;

		private ITimesheetInfo timesheetInfo = null;
		private bool activating = false;

		public ICaseInfoDescriptor TimesheetCase
		{
			get { return infoDes as ICaseInfoDescriptor; }
			// The setter ignores the value, because the case always comes from Info.
			set {}
		}

		private IDDInfoDescriptor infoDes = null;

		public IDDInfoDescriptor Info
		{
			get { return infoDes; }
			// This assignment keeps the options control and the wizard pointing at the same
			// descriptor.
			set { infoDes = boControl.Info = value; }
		}

		public string TimesheetText
		{
			get { return Business.Domain.DomainManager.Instance.CaseSingular + " Bundle Editor"; }
			// The setter ignores the value, because the text always comes from the domain's case
			// name.
			set {}
		}

		private IBooklet booklet = null;
		private List<IBookletContent> bContent = null;

		public IBooklet Booklet
		{
			get
			{
				return booklet;
			}

			set
			{
				booklet = value;
			}
		}
		public List<IBookletContent> BookletContent
		{
			get
			{
				return bContent;
			}

			set
			{
				bContent = value;
			}
		}
		private IDDInfoDescriptor createInInfo = null;
		private int createInFolder = -1;

		private TagValueControl tagValueControl = null;
		private BundleOptionsControl boControl = null;
		private WizardControl wizardControl = null;
		private BaseWizardPage bundlePage = null;
		private BaseWizardPage tagPage = null;

		private bool templatesChanged = false;
		private bool tagsLoaded = false;

		private string title = string.Empty;

		private List<IDocumentInfo> currentTemplates = new List<IDocumentInfo>();

		/// <summary>
		/// Constructor.
		/// </summary>
		public BundleWizard(string title, IDDInfoDescriptor info, IDDInfoDescriptor createInInfo, int createInFolder)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				InitializeComponent();
				CustomInitializeComponent();

				// The title is shared by the options control and this form's captions.
				boControl.Title = this.title = title;

				Info = info;
				this.createInInfo = createInInfo;
				this.createInFolder = createInFolder;


				this.Text = string.Format("{0} - Bundle Builder", Business.Domain.DomainManager.Instance.Domain);
				wizardControl.Text = string.Format("Build '{0}' bundle for '{1}'.", this.title, infoDes.Name);
			}
			catch (Exception ex)
			{
				// The wait cursor is reset here only when construction fails.
				Cursor.Current = Cursors.Default;

				CMSLogger.Logger.Error(ex);
			}
		}

		public void InitializeComponent()
		{
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(752, 606);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BundleWizard";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Custom Initialization
		/// </summary>
		private void CustomInitializeComponent()
		{
			boControl = new BundleOptionsControl();
			boControl.Dock = DockStyle.Fill;
			boControl.TemplateChanged += new EventHandler(OnBundleTemplateChanged);
			boControl.TocStyleChanged += new EventHandler(OnBundleStyleChanged);

			tagValueControl = new TagValueControl();
			tagValueControl.Info = Info;
			tagValueControl.Dock = DockStyle.Fill;

			wizardControl = new WizardControl();
			wizardControl.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
			wizardControl.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
			wizardControl.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
			wizardControl.WizardStyle = DevExpress.XtraWizard.WizardStyle.WizardAero;
			wizardControl.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(OnSelectedPageChanging);
			wizardControl.CustomizeCommandButtons += new DevExpress.XtraWizard.WizardCustomizeCommandButtonsEventHandler(OnWizardControlCustomCommandButtons);

			Controls.Add(wizardControl);

			bundlePage = wizardControl.Pages.Add("Select the options for this bundle.");
			bundlePage.Controls.Add(boControl);

			tagPage = wizardControl.Pages.Add("Complete the tags for this bundle.");
			tagPage.Controls.Add(tagValueControl);

			wizardControl.CancelClick += new System.ComponentModel.CancelEventHandler(OnCancelClick);
			wizardControl.FinishClick += new System.ComponentModel.CancelEventHandler(OnFinishClick);

			wizardControl.UseCancelButton = false;
			bundlePage.AllowFinish = false;
			bundlePage.AllowNext = false;
		}

		/// <summary>
		/// Event fired when the table of contents style changes.
		/// This method applies logic to control the forward button.
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">EventArgs</param>
		private void OnBundleStyleChanged(object sender, EventArgs e)
		{
			CanProceedToNext();
			CanProceedToFinish();
		}

		/// <summary>
		/// Shows a "Finish" button needed for bundles.
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">CustomizeCommandButtonsEventArgs</param>
		private void OnWizardControlCustomCommandButtons(object sender, CustomizeCommandButtonsEventArgs e)
		{
			// The Finish button is placed 7 px to the left of Cancel, and Next 7 px to the left of
			// Finish. This runs only while Finish is still hidden, so the layout is applied once.
			if (!e.FinishButton.Visible)
			{
				e.FinishButton.Visible = true;
				e.FinishButton.Location = new System.Drawing.Point(
					e.CancelButton.Location.X - 7 - e.CancelButton.Size.Width,
					e.CancelButton.Location.Y);

				e.NextButton.Location = new System.Drawing.Point(
					e.FinishButton.Location.X - 7 - e.FinishButton.Size.Width,
					e.FinishButton.Location.Y);
			}
		}

		/// <summary>
		/// Controls the logic relating to when to proceed to the next page.
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">WizardPageChangingEventArgs</param>
		private void OnSelectedPageChanging(object sender, DevExpress.XtraWizard.WizardPageChangingEventArgs e)
		{
			// dont worry about back event ;-)
			if (e.Direction == Direction.Backward)
			{
				return;
			}

			ITableOfContentsFormat style = boControl.Style;
			// The style-name comparison ignores case. Cancelling here keeps the user on the
			// options page.
			if (style != null &&
				string.Compare(style.Style, TableOfContentsTemplateFormat.TITLE, true) == 0 &&
				boControl.CustomTemplate == null)
			{
				MessageBox.Show(
					"Please select a template for this Custom Table of Contents.",
					string.Format("{0} - Bundle Creator - Custom Table of Contents", Business.Domain.DomainManager.Instance.Domain),
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				e.Cancel = true;
				return;
			}

			// Tags are reloaded only when moving forward, and only when the selection changed and
			// is not empty.
			if (templatesChanged && boControl.Templates.Count > 0)
			{
				LoadTags();
			}

			CanProceedToNext();
			CanProceedToFinish();
		}

		/// <summary>
		/// Controls the logic relating to the user pressing the cancel button.
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">CancelEventArgs</param>
		protected void OnCancelClick(object sender, CancelEventArgs e)
		{
			if (MessageBox.Show(
				"Are you sure you want to cancel this bundle?",
				string.Format("{0} - Bundle Creator - Cancel", Business.Domain.DomainManager.Instance.Domain),
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				this.DialogResult = DialogResult.Cancel;
				this.Close();
				return;
			}

			// the user wants to keep wizard open
			e.Cancel = true;
		}

		/// <summary>
		/// Handles the finish button being pressed.
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">EventArgs</param>
		protected void OnFinishClick(object sender, EventArgs e)
		{
			boControl.SaveCurrentPageNumberFormat();

			AsyncBriefCreator creator = new AsyncBriefCreator();
			creator.BookletDocName = FormatBundleName(boControl.Title);
			creator.infoDes = infoDes;
			creator.Booklet = booklet;
			creator.BookletContent = bContent;
			Hashtable results = new Hashtable();

			if (tagValueControl != null)
			{
				foreach (ITag tag in tagValueControl.Tags)
				{
					results[tag.Name] = tag.Value;
				}
			}

			creator.replacements = new Hashtable();
			creator.config = new BookletConfig();
			creator.config.Tags = tagValueControl.Tags;
			creator.entireBrief = true;
			creator.saveBrief = boControl.SaveToDocuments;
			creator.title = "Bundle";

			creator.config.TableOfContentsStyle = boControl.Style.Style;

			// seeing as there is no actual Document object, if the document is a
			// ShortcutDocument, we need to get the target document.
			IDocumentInfo template = boControl.CustomTemplate;
			// A shortcut is resolved to the document it points at before it is used as a template.
			if (template is IDocumentShortcutInfo)
			{
				template = DocumentMgmtSessionSingleton.MasterSession.GetDocument(((template as IDocumentShortcutInfo).TargetDocumentId), null);
			}
			creator.config.TableOfContentsTemplate = template;

			// seeing as there is no actual Document object, if the document is a
			// ShortcutDocument, we need to get the target document.
			template = boControl.Cover;
			// The cover template is resolved the same way.
			if (template is IDocumentShortcutInfo)
			{
				template = DocumentMgmtSessionSingleton.MasterSession.GetDocument(((template as IDocumentShortcutInfo).TargetDocumentId), null);
			}
			creator.config.CoverPageTemplate = template;

			creator.template = template;

			creator.config.TableOfContentsFont = boControl.FontStyle;
			creator.config.PageNumberFormat = boControl.PageNumberFormat;
			creator.config.SaveBriefToArchive = creator.saveBrief;
			creator.config.BookletID = booklet.ID;
			creator.config.Appendix = boControl.Appendix;
			creator.config.Introduction = boControl.Introduction;

			// discover if the user has selected the Table Of Contents
			// if so create one
			creator.config.TableOfContents = string.Compare(boControl.Style.Style, TableOfContentsNoneFormat.TITLE, true) != 0;

			// Extra bundle settings.
			creator.config.ShowDocumentsInBookMark = CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.booklet.toc.docs", true);
			creator.config.UseSectionNumbering = CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.booklet.heading.numbering", true);

			creator.BookFormat = boControl.SaveAsPDF ? BookletFormat.PDF : BookletFormat.Word07;
			// Page numbers are on unless the page-number style equals the None title, compared
			// without regard to case.
			creator.config.PageNumbers = string.Compare(boControl.PageNumberStyle, TableOfContentsNoneFormat.TITLE, true) != 0;
			creator.config.PageNumberFontSize = boControl.PageNumberSize;
			creator.config.PageNumberLocation = boControl.PageNumberLocation;

			creator.config.RetainDocumentBookmarks = boControl.RetainBookmarks;

			// pagenumber options
			creator.config.IncludePageNumberInDocumentBookmarks = boControl.PageNumberInBookmarks;
			creator.config.ShowEllipsesInTableOfContents = boControl.ShowEllipses;

			// toc options
			creator.config.BoldHeadingsInTOC = boControl.BoldHeadings;
			creator.config.BoldDocumentsInTOC = boControl.BoldDocuments;
			creator.config.HyperlinksInTOC = boControl.Hyperlinks;

			creator.config.PageNumberStyle = boControl.PageNumberStyle;
			creator.config.PageStart = boControl.PageStart;

			// so document can be created in a folder.
			creator.CreateInInfo = createInInfo;
			creator.CreateInFolder = createInFolder;

			AlertControl alert = new AlertControl();
			alert.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
			alert.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
			alert.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
			AlertInfo info = new AlertInfo("Creating Bundle", "Your bundle will be available shortly.");
			// The alert closes itself after 2000 ms.
			alert.AutoFormDelay = 2000;
			alert.Show(DesktopMdiParent.Instance.MdiParent, info);

			// The bundle is built on a pool thread and the wizard closes right away. The creator
			// holds every setting it needs.
			ThreadPool.QueueUserWorkItem(new WaitCallback(creator.OnAsyncCreateBrief), null);

			Close();
		}

		/// <summary>
		/// Controls the establishing if a template has indeed changed.
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">EventArgs</param>
		private void OnBundleTemplateChanged(object sender, EventArgs e)
		{
			List<IDocumentInfo> selectedTemplates = boControl.Templates;
			if (!templatesChanged)
			{
				// A difference in count alone marks a change. Once set, the flag stays true until
				// a tag load completes.
				templatesChanged = (selectedTemplates.Count != currentTemplates.Count);
			}

			if (!templatesChanged)
			{
				// With equal counts, any selected template not already in the previous list counts
				// as a change. Reordering alone does not.
				foreach (IDocumentInfo sel in selectedTemplates)
				{
					if (!currentTemplates.Contains(sel))
					{
						templatesChanged = true;
						break;
					}
				}
			}

			// This keeps the control's list itself rather than a copy.
			currentTemplates = selectedTemplates;

			if (templatesChanged)
			{
				// a background load should be executed
				tagsLoaded = false;
			}

			// An empty selection clears the collected tags. It also keeps Finish disabled for
			// tag-based styles.
			if (currentTemplates.Count == 0)
			{
				tagValueControl.Clear();
				tagsLoaded = false;
			}

			CanProceedToNext();
			CanProceedToFinish();
		}

		/// <summary>
		/// Logic specifying the user may proceed to the next page.
		/// </summary>
		private void CanProceedToNext()
		{
			if (boControl.Style == null)
			{
				bundlePage.AllowNext = false;
				return;
			}

			// Next is offered only for styles that carry tags, and only once a custom template is
			// chosen. For every other style the wizard finishes from the first page.
			if (boControl.Style is ITableOfContentsFormatWithTags)
			{
				// we need to know if the user has selected a template
				bundlePage.AllowNext = (boControl.CustomTemplate != null);
				return;
			}

			bundlePage.AllowNext = false;
		}

		/// <summary>
		/// Logic specifying the user may finish.
		/// </summary>
		private void CanProceedToFinish()
		{
			if (boControl.Style == null)
			{
				bundlePage.AllowFinish = false;
				return;
			}

			// Tag-bearing styles may finish only after the tags are loaded. The 'Template' style
			// additionally needs a custom template.
			if (boControl.Style is ITableOfContentsFormatWithTags)
			{
				// we need to know if the user has selected a template
				// but only for style 'Template'
				if (string.Compare(boControl.Style.Style, TableOfContentsTemplateFormat.TITLE, true) == 0)
				{
					if (boControl.CustomTemplate == null)
					{
						bundlePage.AllowFinish = false;
						return;
					}
					bundlePage.AllowFinish = tagsLoaded;
					return;
				}

				bundlePage.AllowFinish = tagsLoaded;
				return;
			}

			// Styles without tags can finish straight away.
			bundlePage.AllowFinish = true;
		}

		/// <summary>
		/// Loads tags using the ProgressWindow object.
		/// </summary>
		private void LoadTags()
		{
			tagsLoaded = false;

			ProgressWindow win = new ProgressWindow();
			// The animation loop in _ShowProgress runs until DialogResult becomes OK, so it has to
			// start as None.
			win.DialogResult = DialogResult.None;
			win.CanCancel = false;
			win.TimesheetCase = ConvertUtil.ToDescriptor(infoDes) as ICaseInfoDescriptor;
			win.Text = "Compiling Tags";

			object[] dataToProcess = new object[] { win };

			// Both work items share the same window. ShowDialog blocks this thread until _LoadTags
			// or _ShowProgress calls End, so the two workers must be queued before it.
			ThreadPool.QueueUserWorkItem(new WaitCallback(_ShowProgress), dataToProcess);
			ThreadPool.QueueUserWorkItem(new WaitCallback(_LoadTags), dataToProcess);
			win.ShowDialog();

			// This runs once the progress dialog has returned, whatever the outcome of _LoadTags.
			// The Finish button then depends on this flag.
			tagsLoaded = true;
			tagPage.Text = (tagValueControl.Tags.Count == 0 ?
				string.Format("There are no tags in the selected template{0}.", (boControl.Templates.Count > 1 ? "s" : string.Empty)) :
				"Complete the tags for this bundle.");
		}

		/// <summary>
		/// Loads tags (no interface) and is run on a background thread.
		/// </summary>
		/// <param name="data">object[] The progress window object should be in offset 0</param>
		private void _LoadTags(object data)
		{
			bool updating = false;
			try
			{
				ProgressWindow win = (data as object[])[0] as ProgressWindow;
				if (win == null)
				{
					return;
				}

				win.SetText(string.Format("Reading Tags", infoDes.Name));

				// get the tags
				List<ITag> tags = DocumentLibraryUtil.GetTags(boControl.Templates);

				tagValueControl.BeginUpdate();
				updating = true;

				win.SetText(string.Format("Building {0} Tags", infoDes.Name));

				// With no tags, a plain replacement object is built from the case identity.
				// Otherwise the tag list is serialised and compressed, then passed in to build it.
				tagValueControl.TextReplacementObject = (tags == null || tags.Count == 0 ?
					new TextReplacementObject(InfoLite.Instance(infoDes.ID, infoDes.ModelId, infoDes.Name)) :
					TextReplacementUtil.GetTextReplacementObject(
						infoDes, 
						ZipUtil.SerialiseAndCompressToBytes(tags)));

				// On abort this returns before Tags is assigned and before templatesChanged is
				// reset. The next forward move therefore loads the tags again.
				if (win.IsAborting)
				{
					if (!win.IsDisposed)
					{
						win.End();
					}
					return;
				}

				List<ITag> finalTags = new List<ITag>();

				foreach (ITag tag in tags ?? new List<ITag>())
				{
					// Tags are matched against the TOC template fields in angle-bracket form. For
					// example, a tag named Foo is dropped when AllFields contains "<Foo>". This
					// stops the TOC's own fields from being offered for the user to complete.
					if (!BriefTOCTemplate.AllFields.Contains(string.Format("<{0}>", tag.Name)))
					{
						finalTags.Add(tag);
					}
				}

				tagValueControl.Tags = finalTags;
					
				tagValueControl.ShowDetails = true;

				tagValueControl.Evaluate();
				tagValueControl.Compile();

				tagValueControl.EndUpdate();
				updating = false;

				// This is cleared only after a load that completes, so a failed or aborted load is
				// retried.
				templatesChanged = false;

				if (!win.IsDisposed)
				{
					win.DialogResult = DialogResult.OK;
					win.End();
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);

				if (updating)
				{
					tagValueControl.EndUpdate();
				}

				ProgressWindow failedWin = (data as object[])[0] as ProgressWindow;
				if (failedWin != null && !failedWin.IsDisposed)
				{
					failedWin.DialogResult = DialogResult.OK;
					failedWin.End();
				}
			}
		}

		/// <summary>
		/// Animates the progress window until the tags have been loaded.
		/// </summary>
		/// <param name="data">object[] The progress window object should be in offset 0</param>
		private void _ShowProgress(object data)
		{
			ProgressWindow win = (data as object[])[0] as ProgressWindow;

			if (win == null || win.IsAborting || win.IsDisposed)
			{
				return;
			}

			win.SetText("Compiling Tags");

			// for conveying the process is indeed working
			int start = 0;
			int end = 100;
			win.Begin(start, end);

			while (true)
			{
				// do not allow start too go beyond
				if (start == end - 1)
				{
					// start wraps once it reaches 99. The bar therefore cycles through steps 0 to
					// 98, one every 600 ms, which is about 59 seconds per sweep.
					start = 0;
				}

				// the process has not completed neither has the user click the exit / cancel button
				if (win.DialogResult != DialogResult.OK && !win.IsAborting && !win.IsDisposed)
				{
					win.StepTo(start++);

					// delay to see the effect
					Thread.Sleep(600);
				}
				// the process has completed or the user has clicked the exit / cancel button
				else
				{
					break;
				}
			}

			if (!win.IsDisposed)
			{
				win.End();
			}
		}

		/// <summary>
		/// Formats a bundle name.
		/// </summary>
		/// <param name="bundleName">string</param>
		/// <returns>string</returns>
		private string FormatBundleName(string bundleName)
		{
			// An empty title falls back to "Bundle". Any extension is stripped and replaced to
			// match the output format. For example, "Report.doc" becomes "Report.pdf" when saving
			// as PDF.
			bundleName = FileSystemLayer.GetFileNameWithoutExtension(
				!string.IsNullOrEmpty(bundleName) ? bundleName : "Bundle");

			return string.Format(
				"{0}{1}",
				bundleName,
				boControl.SaveAsPDF ? ".pdf" : ".docx");
		}

		#region class overrides

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Override load event which loads the bundle settings.
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Options are loaded from and saved to the preference set named "Bundle". OnClosed
			// writes them back.
			boControl.LoadPreferences("Bundle");
		}

		/// <summary>
		/// Override the closed event which stores the bundle settings.
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			boControl.SavePreferences("Bundle");
		}

		/// <summary>
		/// Handler for the activated event, which controls whether the timetrack is active.
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);

			// add a new timesheet line
			if (timesheetInfo == null && !activating)
			{
				activating = true;
				timesheetInfo = TimeTrackManager.Instance.AddNew(
					this.TimesheetCase,
					Authentication.Instance.LoggedOnUser,
					Business.Domain.DomainManager.Instance.CaseSingular + " Bundle Editor");
			}
			activating = false;
		}

		/// <summary>
		/// Handler for the deactivate event which saves the timetrack information.
		/// </summary>
		/// <param name="e">EventArgs</param>
		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);

			// save 
			if (timesheetInfo != null)
			{
				TimeTrackManager.Instance.Save(timesheetInfo);
				// This is cleared after saving, so the next activation starts a new timesheet
				// line.
				timesheetInfo = null;
			}
		}

		#endregion class overrides

	}
}
