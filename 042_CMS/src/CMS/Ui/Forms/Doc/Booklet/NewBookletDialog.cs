/*
 * Dialog that names a new booklet and picks where its section headings come from: a booklet
 * template, an imported Word or Excel document, or the case profile. It then either creates the
 * booklet or, when an existing booklet was given and ReapplyTemplate is true, replaces that
 * booklet's section headings. Callers set InfoDes, and optionally Booklet, ReapplyTemplate and
 * IsCopyBriefForm, before showing it, because OnLoad reads them. The selection handlers record the
 * source in _importLocation together with _bookletTemplate or _importFileName, and
 * OnAcceptButtonClick reads them to build content items. Results come back through DialogResult
 * and CreatedBooklet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Business.Word;
using CMS.Ui.Controls.Dialog;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Util;
using CMS.Ui.Notification;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Ui.Doc.Booklet;
using CMS.Config;

namespace CMS.Ui.Forms.Doc.Booklet
{
	/// <summary>
	/// Parameterless void delegate. Inside this namespace the name Action resolves to this type
	/// rather than System.Action, because members of the enclosing namespace are found before the
	/// file's using directives.
	/// </summary>
	public delegate void Action();

	public class NewBookletDialog : CMSTitleForm
	{
		/// <summary>
		/// Tells OnAcceptButtonClick which source to build headings from. Unknown makes the accept
		/// handler log a warning and return, leaving the dialog open.
		/// </summary>
		private enum ImportLocation
		{
			Unknown = 0,
			Template = 1,
			Document = 2,
			Profile = 3
		};
		private Label _bookletNameLabel;
		private TextBox _bookletNameTextBox;
		private Label _templateLabel;
		private Button _tempSelectionButton;
		private TextBox _templateTextBox;
        private Button _wordImportButton;

		/// <summary>
		/// Holds whichever source was chosen last. OnLoad may preset it to Profile, and each
		/// successful selection handler overwrites it.
		/// </summary>
		private ImportLocation _importLocation = ImportLocation.Unknown;
		/// <summary>
		/// Local path of the downloaded import document, set by OnWordImportButtonClick and read by
		/// GetHeadDetailFromDocument and GetHeadingFromExcel.
		/// </summary>
		private string _importFileName = string.Empty;
        private Business.Booklet.IBooklet _bookletTemplate = null;
        private IDDInfoDescriptor _infoDes = null;
		private bool _reapplyTemplate = false;
        /// <summary>
        /// Existing booklet supplied by the caller; when it is non-null, accept never creates a new
        /// booklet.
        /// </summary>
        private Business.Booklet.IBooklet _booklet = null;
        /// <summary>
        /// Assigned only on the create path, so it stays null after a reapply or a copy-brief
        /// accept.
        /// </summary>
        private Business.Booklet.IBooklet _createdBooklet = null;

        private bool _copyBriefForm = false;

		private System.ComponentModel.IContainer components = null;

		public NewBookletDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Overridden Methods

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// setup title bar
			this.Text = DomainManager.Instance.Domain + " - New " + DomainManager.Instance.CompoundDocument;
			this.titlePanel.Title = "New " + DomainManager.Instance.CompoundDocument;
			this.titlePanel.Description = "Enter the name of the new " + DomainManager.Instance.CompoundDocument 
				+ " and select the template with which to create it.";

			// setup buttons
			this.buttonControl.SetButton2("OK");
			// OK starts enabled only if Booklet was assigned before load; otherwise
			// SetOkEnabledStatus enables it later, once both the name and the template text are
			// filled.
			this.buttonControl.GetButton2().Enabled = (_booklet != null);
			this.buttonControl.SetButton3("Cancel");

			this.AcceptButton = this.buttonControl.GetButton2();
			this.CancelButton = this.buttonControl.GetButton3();

            // The OK handler is chosen once here, so IsCopyBriefForm must be set before the form
            // is shown.
            if (this.IsCopyBriefForm)
            {
                this.buttonControl.SetButton2ClickHandler(this.OnCopyBriefAcceptButtonClick);
            }
            else
            {
                this.buttonControl.SetButton2ClickHandler(this.OnAcceptButtonClick);
            }
			this.buttonControl.SetButton3ClickHandler(this.OnCancelButtonClick);

			// setup name text box and selection controls
			_bookletNameTextBox.MaxLength = Business.Doc.Booklet.BookletConstants.BOOKLET_NAME_LENGTH;
			_bookletNameTextBox.TextChanged += new EventHandler(this.OnBookletNameTextChanged);
            _tempSelectionButton.Click += new EventHandler(this.OnTemplateSelectionButtonClick);
            _wordImportButton.Click += new EventHandler(this.OnWordImportButtonClick);

            // Defaults to true when the setting is absent. Presetting the profile source fills the
            // template text, so typing a name alone is enough to enable OK.
            bool createProfileBooklet = CMSConfigurationSettings.GetConfigBoolean("cms.booklet.headings.profile", true);
            if (createProfileBooklet)
            {
                _templateTextBox.Text = DomainManager.Instance.CaseSingular + " Profile";
                _importLocation = ImportLocation.Profile;
            }
            if (this.IsCopyBriefForm)
            {
                this.SetCopyBriefForm();
            }
		}
	
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Document set the document is applying to.
		/// </summary>
        public IDDInfoDescriptor InfoDes
		{
			set
			{
				this._infoDes = value;
			}
			get
			{
				return this._infoDes;
			}
		}

		/// <summary>
		/// Gets and sets the reapply template state.
		/// Set to true if wanting to reapply a template to an existing booklet.
		/// </summary>
		public bool ReapplyTemplate
		{
			set
			{
				this._reapplyTemplate = value;
			}
			get
			{
				return this._reapplyTemplate;
			}
		}

		/// <summary>
		/// Gets and sets the booklet to be created
		/// </summary>
		public Business.Booklet.IBooklet Booklet
		{
			get
			{
				return this._booklet;
			}
			set
			{
				this._booklet = value;
				// The value is dereferenced here, so assigning null throws a
				// NullReferenceException. The name box is disabled so the existing booklet's name
				// cannot be edited.
				this._bookletNameTextBox.Text = _booklet.Name;
				this._bookletNameTextBox.Enabled = false;
			}
		}

        /// <summary>
        /// Get the newly created booklet
        /// </summary>
        public Business.Booklet.IBooklet CreatedBooklet
        {
            get
            {
                return this._createdBooklet;
            }
        }

        public bool IsCopyBriefForm
        {
            get
            {
                return this._copyBriefForm;
            }
            set
            {
                this._copyBriefForm = value;
            }
        }

        /// <summary>
        /// Return value of _bookletNameTextBox
        /// </summary>
        public string BookletNameTextBox
        {
            get
            {
                return _bookletNameTextBox.Text;
            }
        }
		#endregion
        /// <summary>
        /// Set Form to use for Copy Brief to hide certain prompts
        /// </summary>
        public void SetCopyBriefForm()
        {

            // Hides every template-source control, leaving only the name prompt; the copy-brief OK
            // handler reads nothing but the name.
            this._templateLabel.Visible = false;
            this._tempSelectionButton.Visible = false;
            this._templateTextBox.Visible = false;
            this._wordImportButton.Visible = false;
            this.titlePanel.Title = "Copy Brief";
            this.titlePanel.Description = "Enter the name of the new copied " + DomainManager.Instance.CompoundDocument;

        }
		#region Event Handlers
		private void OnBookletNameTextChanged( object sender, EventArgs e )
		{
			SetOkEnabledStatus();
		}

		/// <summary>
		/// Set the ok button to enabled if booklet name and template have been 
		/// entered.
		/// </summary>
		private void SetOkEnabledStatus()
		{
				// Disabling first and then re-enabling means OK is on only while both text boxes
				// are non-empty.
				this.buttonControl.GetButton2().Enabled = false;
				if( !String.IsNullOrEmpty(_bookletNameTextBox.Text) &&
					!String.IsNullOrEmpty( _templateTextBox.Text ) )
				{
					this.buttonControl.GetButton2().Enabled = true;
				}
		}

		private void OnTemplateSelectionButtonClick( object sender, EventArgs e )
		{
			try
			{
				BookletTemplateEditor editor = new BookletTemplateEditor( true );
				editor.SetController( new BookletTemplateEditorController() );
				editor.StartPosition = FormStartPosition.CenterParent;
				// On cancel the earlier source and template text are kept.
				if( editor.ShowDialog() == DialogResult.Cancel )
				{
					return;
				}
				_bookletTemplate = editor.SelectedTemplate;

				// A null selection also leaves the previous source untouched.
				if( _bookletTemplate != null )
				{
					_templateTextBox.Text = _bookletTemplate.Name;
					_importLocation = ImportLocation.Template;

					SetOkEnabledStatus();
				}
			}
			catch(Exception exc)
			{
				// Errors from the editor are logged only; the dialog stays open with its prior
				// selection.
				CMSLogger.Logger.Error("An unexpected error occurred within the Template Editor",exc);
			}
		}

		private void OnWordImportButtonClick( object sender, EventArgs e )
		{
			// Only single selection is allowed, and just the first returned document is used.
			BookletTemplateSelectionForm selectionForm = new BookletTemplateSelectionForm( this._infoDes );
			selectionForm.ExplorerListMultiSelect = false;
			selectionForm.StartPosition = FormStartPosition.CenterParent;
			if( selectionForm.ShowDialog() == DialogResult.Cancel )
			{
				return;
			}
			if( selectionForm.Documents == null || selectionForm.Documents.Count == 0 )
			{
				return;
			}
			IDocumentInfo doc = selectionForm.Documents[0];

			try
			{
				//download to temp directory and record the file name for later use
				_importFileName = DocumentController.DownloadDocument( doc, null );
				_templateTextBox.Text = doc.Name;
                _importLocation = ImportLocation.Document;

				SetOkEnabledStatus();
			}
			catch ( Exception err)
			{
				CMSLogger.Logger.Error(err);
			}
		}

        /// <summary>
        /// Event handler for accept button for copy brief
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCopyBriefAcceptButtonClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void OnAcceptButtonClick(object sender, EventArgs e)
		{
			try
			{
				// Also built on the reapply path, where only the headings list gathered below is
				// used.
				Business.Booklet.IBooklet newBooklet = new Business.Booklet.BookletImpl();
				List<Business.Booklet.IBookletContent> headings = new List<Business.Booklet.IBookletContent>();

				// set new booklet options
				if( _importLocation == ImportLocation.Template )
				{
					// base new booklet on template
					newBooklet.Name = _bookletNameTextBox.Text.Trim();
					newBooklet.Description = _bookletTemplate.Description;
					newBooklet.SeperatorSheetId = _bookletTemplate.SeperatorSheetId;
					newBooklet.InfoId = _infoDes.ID;

					List<Business.Booklet.IBookletContent> heads = 
						Business.Booklet.BookletMgmtSessionSingleton.Instance.GetBookletContent( _bookletTemplate.ID );
					// Each template heading is copied with its name, level, order and document id.
					// BookletId here is read before CreateBooklet assigns the real ID, and on
					// reapply it is overwritten later.
					foreach(Business.Booklet.IBookletContent head in heads)
					{
						Business.Booklet.IBookletContent headClone = new Business.Booklet.BookletContentImpl(Business.Booklet.BookletContentType.Section);
						headClone.Name = head.Name;
						headClone.Level = head.Level;
						headClone.Order = head.Order;
						headClone.BookletId = newBooklet.ID;
						headClone.DocId = head.DocId;

						headings.Add(headClone);
					}
				}
				else if (_importLocation == ImportLocation.Document)
				{
					// get a list of headings from the selected Word document.
					LinkedList<HeadingDetail> heads = GetHeadDetailFromDocument();

					// With no headings the user is warned and the dialog closes as Cancel without
					// creating anything.
					if( heads.Count == 0 )
					{
						MessageBox.Show( this, "Unable to create " + DomainManager.Instance.CompoundDocument
							+ " as the template used did not generate any headings.",
							DomainManager.Instance.Domain, MessageBoxButtons.OK, 
							MessageBoxIcon.Warning );
						this.DialogResult = DialogResult.Cancel;
						this.Close();
						return;
					}

					newBooklet.Name = _bookletNameTextBox.Text.Trim();
					newBooklet.InfoId = _infoDes.ID;

					// create a booklet content item for each heading
					int headOrder = 1;
					foreach(HeadingDetail head in heads)
					{
                        Business.Booklet.IBookletContent headContent = new Business.Booklet.BookletContentImpl(Business.Booklet.BookletContentType.Section);
						headContent.Name = head.Name;
						headContent.Level = head.Level;
						// Orders are numbered from 1 in extraction order; three headings get 1, 2
						// and 3.
						headContent.Order = headOrder++;
						headContent.BookletId = newBooklet.ID;

						headings.Add(headContent);
					}
				}
				else if (_importLocation == ImportLocation.Profile)
				{
					newBooklet.Name = _bookletNameTextBox.Text.Trim();
					newBooklet.Description = string.Format( "Generated from {0} profile", DomainManager.Instance.CaseSingular );
					// On the create path this ID is replaced by the one CreateBooklet returns.
					newBooklet.ID = InfoDes.ID;
					headings = newBooklet.ApplyCaseProfile( InfoDes );
				}
				else
				{
					// unknown import source, log a warning message.
					CMSLogger.Logger.Warn("Unknown import source for new/reapply booklet.");
					// Returns without closing, so the dialog stays open.
					return;
				}

				if (_booklet == null)
				{
					int bookletId = Business.Booklet.BookletMgmtSessionSingleton.Instance.
						CreateBooklet(newBooklet, headings, Authentication.Instance.LoggedOnUser.ID);
					// The returned ID is written back before the CREATE notification, so listeners
					// receive the stored ID.
					newBooklet.ID = bookletId;

					///////////////////////////////////NOTIFICATION//////////////////////////////////////////////
					EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.BOOKLET, NotificationType.CREATE, newBooklet));
					_createdBooklet = newBooklet;
				}
				else
				{
					// When a booklet was supplied but ReapplyTemplate is false, nothing is written
					// and the dialog still closes with OK.
					if (this._reapplyTemplate)
					{
						List<Business.Booklet.IBookletContent> currentContent = 
							Business.Booklet.BookletMgmtSessionSingleton.Instance.GetBookletContent(this._booklet.ID);

						// use for wrapper to add, delete, and update contents
						Business.Booklet.BookletContentWrapper currentWrapper = new Business.Booklet.BookletContentWrapper(currentContent);
						
						// delete the heading heirarchy
						var node = currentWrapper.First;
						// next is captured before Remove so the walk can continue past a node that
						// was just removed.
						while (node != null)
						{
							var next = node.Next;
							var nodeValue = node.Value;
							// Every existing section heading is dropped; all remaining items are
							// set to level 2 so they sit beneath the new headings.
							if (nodeValue.Type == Business.Booklet.BookletContentType.Section)
							{
								currentWrapper.Remove(nodeValue);
							}
							else
							{
								// all other document should be a level 2
								nodeValue.Level = 2;
							}
							node = next;
						}

						// add the heading heirarchy to current content.  Add to bottom
						bool first = true;
						// The first heading goes to the top and the rest are appended after the
						// kept items. For example, kept documents D1 and D2 with headings H1, H2
						// and H3 become H1, D1, D2, H2, H3 before CorrectOrdering renumbers them.
						foreach (Business.Booklet.IBookletContent head in headings)
						{
							head.BookletId = this._booklet.ID;

							// insert the heading at the top
							if (first)
							{
								currentWrapper.AddFirst(head);
								first = false;
								continue;
							}

							// add heading to bottom
							currentWrapper.AddLast(head);
						}

						// correct the ordering of the booklet as reapplying will not do this
						currentWrapper.CorrectOrdering();

						// obtain the current booklet into to create, update and delete lists
						List<Business.Booklet.IBookletContent> bookletContentsToCreate = currentWrapper.GetContent(Business.Booklet.ContentStatus.New);
						// The wrapper sorts items by status: new headings to create, renumbered or
						// re-levelled items to update, and removed sections to delete.
						List<Business.Booklet.IBookletContent> bookletContentsToUpdate = currentWrapper.GetContent(Business.Booklet.ContentStatus.Updated);
						List<Business.Booklet.IBookletContent> bookletContentsToDelete = currentWrapper.GetContent(Business.Booklet.ContentStatus.Deleted);

						// apply create, update and delete to data source
						int userId = Authentication.Instance.LoggedOnUser.ID;

						// Each list is sent to the data source only when it has items, in the
						// order create, update, then delete.
						if (bookletContentsToCreate != null && bookletContentsToCreate.Count > 0)
						{
							Business.Booklet.BookletMgmtSessionSingleton.Instance.CreateBookletContent(this._booklet.ID, bookletContentsToCreate, userId);
						}

						if (bookletContentsToUpdate != null && bookletContentsToUpdate.Count > 0)
						{
							Business.Booklet.BookletMgmtSessionSingleton.Instance.UpdateBookletContent(this._booklet.ID, bookletContentsToUpdate, userId);
						}

						if (bookletContentsToDelete != null && bookletContentsToDelete.Count > 0)
						{
							Business.Booklet.BookletMgmtSessionSingleton.Instance.DeleteBookletContent(this._booklet.ID, bookletContentsToDelete, userId);
						}

						///////////////////////////////////NOTIFICATION//////////////////////////////////////////////
						EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.BOOKLET, NotificationType.UPDATE, this._booklet));
					}
				}
				
				
				// Reached for the create path, the reapply path, and a supplied booklet with
				// ReapplyTemplate false.
				this.DialogResult = DialogResult.OK;
				this.Close();

			}
			// InvalidTemplateException indicates that template format was incorrect.
			catch(Business.Word.InvalidTemplateException exc)
			{
				// This handler comes first so a bad template gets its own message. The dialog
				// stays open in both catch cases.
				CMSLogger.Logger.Error(exc);
				MessageBox.Show( this, "Failed to Import template " + DomainManager.Instance.CompoundDocument + " :Template Format is Incorrect", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}
			catch ( Exception exc )
			{
				CMSLogger.Logger.Error(exc);
				MessageBox.Show( this, "Failed to create/modify the " + DomainManager.Instance.CompoundDocument + " at this time.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}	
		}

		/// <summary>
		/// Chooses a heading extractor by document type. An Excel file that fails validation, or
		/// any type other than Word or Excel, yields an empty list, and the accept handler reports
		/// that as no headings.
		/// </summary>
		private LinkedList<HeadingDetail> GetHeadDetailFromDocument( )
		{
			LinkedList<HeadingDetail> headings = new LinkedList<HeadingDetail>();

			DocumentType docType = DocumentHelper.GetDocumentType(_importFileName);

			switch (docType)
			{
				case DocumentType.WORD:
					headings = AsposeWordHelper.Instance.ExtractHeadings(this._importFileName);
					break;
				case DocumentType.EXCEL:
					headings = GetHeadingFromExcel();
					if (headings == null)
					{
						return new LinkedList<HeadingDetail>();
					}
					break;
			}

			return headings;
		}

		/// <summary>
		/// This is also the form's CancelButton, so the form closes with DialogResult.Cancel
		/// without this handler setting anything.
		/// </summary>
		private void OnCancelButtonClick( object sender, EventArgs e )
		{
			// This will close the form, since DialogResult has not been set it will be Canceled.
		}

		#endregion

		#region Code specific to implementing an Excel Interface
		/// <summary>
		/// Reads headings from the configured worksheet, where column B holds a dotted section
		/// number and column C its description. It returns null after showing a message when the
		/// sheet or header row is wrong.
		/// </summary>
		private LinkedList<HeadingDetail> GetHeadingFromExcel()
		{
			Aspose.Cells.Workbook workbook = new Aspose.Cells.Workbook(this._importFileName);
			string workSheetName = CMSConfigurationSettings.GetConfigString("cms.booklet.excel.import.tab", "Jalravel");
			Aspose.Cells.Worksheet ws = workbook.Worksheets[workSheetName];

			if (ws == null)
			{
				MessageBox.Show(this, "Invalid Excel file. No 'Jalravel' worksheet.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return null;
			}

			Aspose.Cells.Cell cellB1 = ws.Cells[0, 1];
			Aspose.Cells.Cell cellC1 = ws.Cells[0, 2];

			// The check on B1 ignores case, but the check on C1 uses the case-sensitive overload,
			// so "description" fails.
			if (string.Compare(Convert.ToString(cellB1.Value), "Section", true) != 0 ||
				string.Compare(Convert.ToString(cellC1.Value), "Description") != 0)
			{
				MessageBox.Show(this, "Invalid Excel file. Cell B1 should be 'Section' and cell C1 should be 'Description.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return null;
			}

			// Index 1 is the second spreadsheet row, the first one after the header row.
			int curRow = 1;
			LinkedList<HeadingDetail> headings = new LinkedList<HeadingDetail>();

			while (true)
			{
				// An empty column B cell ends the list, so headings must be contiguous.
				if (ws.Cells[curRow, 1].Value == null)
				{
					break;
				}

				string lvlStr = ws.Cells[curRow, 1].Value.ToString();
				string desc = Convert.ToString(ws.Cells[curRow, 2].Value);

				// Reading also stops on an empty or "#N/A" value in column B or C, or once curRow
				// passes 5000, so at most 5000 rows (indices 1 to 5000) are read.
				if (string.IsNullOrEmpty(lvlStr) || string.IsNullOrEmpty(desc) || lvlStr == "#N/A" || desc == "#N/A" || curRow > 5000)
				{
					break;
				}

				HeadingDetail hd = new HeadingDetail();
				// The level is the count of dot-separated parts: "4" gives 1, and "2.1.3" gives 3.
				hd.Level = lvlStr.Split('.').Length;
				hd.Name = desc;

				headings.AddLast(hd);

				curRow++;
			}

			return headings;
		}
		#endregion

		#region Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
            this._bookletNameLabel = new System.Windows.Forms.Label();
            this._templateLabel = new System.Windows.Forms.Label();
            this._bookletNameTextBox = new System.Windows.Forms.TextBox();
            this._templateTextBox = new System.Windows.Forms.TextBox();
            this._tempSelectionButton = new System.Windows.Forms.Button();
            this._wordImportButton = new System.Windows.Forms.Button();
            this.dialogPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // titlePanel
            // 
            this.titlePanel.Size = new System.Drawing.Size(401, 72);
            // 
            // buttonControl
            // 
            this.buttonControl.Location = new System.Drawing.Point(0, 138);
            this.buttonControl.Size = new System.Drawing.Size(401, 55);
            // 
            // dialogPanel
            // 
            this.dialogPanel.Controls.Add(this._wordImportButton);
            this.dialogPanel.Controls.Add(this._tempSelectionButton);
            this.dialogPanel.Controls.Add(this._templateTextBox);
            this.dialogPanel.Controls.Add(this._bookletNameTextBox);
            this.dialogPanel.Controls.Add(this._templateLabel);
            this.dialogPanel.Controls.Add(this._bookletNameLabel);
            this.dialogPanel.Size = new System.Drawing.Size(401, 66);
            // 
            // _bookletNameLabel
            // 
            this._bookletNameLabel.AutoSize = true;
            this._bookletNameLabel.Location = new System.Drawing.Point(12, 13);
            this._bookletNameLabel.Name = "_bookletNameLabel";
            this._bookletNameLabel.Size = new System.Drawing.Size(38, 13);
            this._bookletNameLabel.TabIndex = 0;
            this._bookletNameLabel.Text = "Name:";
            // 
            // _templateLabel
            // 
            this._templateLabel.AutoSize = true;
            this._templateLabel.Location = new System.Drawing.Point(12, 38);
            this._templateLabel.Name = "_templateLabel";
            this._templateLabel.Size = new System.Drawing.Size(54, 13);
            this._templateLabel.TabIndex = 1;
            this._templateLabel.Text = "Template:";
            // 
            // _bookletNameTextBox
            // 
            this._bookletNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._bookletNameTextBox.Location = new System.Drawing.Point(73, 10);
            this._bookletNameTextBox.Name = "_bookletNameTextBox";
            this._bookletNameTextBox.Size = new System.Drawing.Size(315, 20);
            this._bookletNameTextBox.TabIndex = 2;
            // 
            // _templateTextBox
            // 
            this._templateTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._templateTextBox.Enabled = false;
            this._templateTextBox.Location = new System.Drawing.Point(72, 35);
            this._templateTextBox.Name = "_templateTextBox";
            this._templateTextBox.Size = new System.Drawing.Size(174, 20);
            this._templateTextBox.TabIndex = 3;
            // 
            // _tempSelectionButton
            // 
            this._tempSelectionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._tempSelectionButton.Enabled = true;
            this._tempSelectionButton.Location = new System.Drawing.Point(252, 32);
            this._tempSelectionButton.Name = "_tempSelectionButton";
            this._tempSelectionButton.Size = new System.Drawing.Size(25, 23);
            this._tempSelectionButton.TabIndex = 4;
            this._tempSelectionButton.Text = "...";
            // 
            // _wordImportButton
            // 
            this._wordImportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._wordImportButton.Location = new System.Drawing.Point(283, 33);
            this._wordImportButton.Name = "_wordImportButton";
            this._wordImportButton.Size = new System.Drawing.Size(105, 23);
            this._wordImportButton.TabIndex = 5;
            this._wordImportButton.Text = "Import";
            // 
            // NewBookletDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(401, 193);
            this.Name = "NewBookletDialog";
            this.dialogPanel.ResumeLayout(false);
            this.dialogPanel.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
