/*
 * A document search tab: the user fills in archive, document and email filters, and the values are
 * read back through typed properties when the Search event is raised. The constructor builds the
 * designer layout first and then fills the dropdowns, wires the archive-type and attribute
 * handlers and clears every field. Picking an archive type switches which archive controls are
 * visible and, for client or case, points the auto-suggest box at the matching model and
 * attribute. The getters turn raw control state into search values: -1 for no document id,
 * open-ended date ranges, byte ranges for size and empty email addresses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Localisation;
using CMS.Business.User;
using CMS.Business.Exceptions;
using CMS.Business.Security;
using CMS.Business.Util;
using CMS.Business.Domain;

using CMS.Ui.Forms;
using CMS.Ui.Archive;

namespace CMS.Ui.Forms.Doc
{
	/// <summary>
	/// This class is the advanced search tab for searching documents.
	/// It allows the user to enter the parameters and then it calls the Search() event
	/// to search the data.
	/// </summary>
	public class DocumentSearchPanel : ASearchTab, IDocumentPagedListView
	{
		/// <summary>
		/// Doc search generate event to return the parameter to run
		/// the search 
		/// </summary>
		[field: NonSerialized]
		public event EventHandler Search;
		/// <summary>
		/// Raised with null sender and args by the Clear button; the panel's own fields are only
		/// reset through Clear or ClearSearch.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler ClearEvent;

		#region Private Fields		
		private Panel _mainPanel;
		private GroupBox _documentGroupBox;
		private Label _documentNumberLabel;
		private Label _documentNameLabel;
		private TextBox _documentNameTextBox;
		private TextBox _documentIdTextBox;
		private Label _extensionLabel;
		private TextBox _extensionTextBox;
		private TextBox _emailSubjectTextBox;
		private DateEdit _createdBeforeDateTimePicker;
		private DateEdit _modifiedBeforeDateTimePicker;
		private Label _createdBeforeLabel;
		private Label _modifiedBeforeLabel;
		private DateEdit _createdAfterDateTimePicker;
		private Label _createdAfterDateTimeLabel;
		private DateEdit _modifiedAfterDateTimePicker;
		private Label _modifiedAfterLabel;
		private Label _documentContentLabel;
		private TextBox _documentContentTextBox;
		private GroupBox _emailGroupBox;
		private ComboBox _emailAddr2ComboBox;
		/// <summary>
		/// Second address filter; its type (To, From, CC, BCC) comes from _emailAddr2ComboBox,
		/// which defaults to From while the first pair defaults to To.
		/// </summary>
		private SimpleContentAssistTextBox _emailAddr2TextBox;
		private DateEdit _emailSendBeforeDateTimePicker;
		private DateEdit _emailReceivedBeforeDateTimePicker;
		private Label _emailSentLAndLabel;
		private Label _emaiReceivedAndLabel;
		private DateEdit _emailSendAfterDateTimePicker;
		private Label _emailSentLabel;
		private DateEdit _emailReceivedAfterDateTimePicker;
		private Label _emailReceivedLabel;
		private Label _ownerLabel;
		private ComboBox _ownerComboBox;
		private ComboBox _lastModifiedByComboBox;
		private System.Windows.Forms.Label _lastModifiedByLabel;
		private System.Windows.Forms.ComboBox _createdByOwnerComboBox;
		private System.Windows.Forms.Label _createdByLabel;
		private System.Windows.Forms.Label _statusLabel;
		private CMSDocumentStatusCombo _documentStatusComboBox;
		private System.Windows.Forms.Panel _buttonPanel;
		private System.Windows.Forms.Button _searchButton;
		private System.Windows.Forms.Button _clearButton;
		private Label _sizeLabel;
		private ComboBox _sizeComboBox;
		private Label _emailAttLabel;
        private ComboBox _emailPriorityComboBox;
        private ComboBox _emailAttComboBox;
        private Label _emailPriorityLabel;
		private ComboBox _emailAddr1ComboBox;
		private SimpleContentAssistTextBox _emailAddr1TextBox;		
		private Label _subjectLabel;
		private Panel _archiveTypePanel;
		private GroupBox _archiveGroupBox;
		private Label _archiveTypeLabel;
		private ComboBox _clientCaseAttributeComboBox;
		private ComboBox _archiveTypeComboBox;
		/// <summary>
		/// Auto-suggest box whose ModelId and AttributeId are set by SetCCAttributeAndModelType;
		/// its SelectedId is exposed as InfoId.
		/// </summary>
		private DDAutoSuggestTextBox _ccAttrAutoTextBox;
        private ComboBox _libraryComboBox;
		/// <summary>
		/// Created in CustomInitialiseComponent with the "oe.doc" model and this panel as its view,
		/// and kept here for the panel's lifetime.
		/// </summary>
		private DocumentPagedListController _controller = null;
		private IContainer components = null;
		#endregion

		#region Constructor

		public DocumentSearchPanel()
		{
			// Must run first: CustomInitialiseComponent fills and subscribes to controls that only
			// exist after the designer code has created them.
			InitializeComponent();
			CustomInitialiseComponent();
		}
		#endregion

		/// <summary>
		/// Get the name of tab.
		/// </summary>
		public override string TabName
		{
			get
			{
				return "Document";
			}
		}

		/// <summary>
		/// Get the tooltip message.
		/// </summary>
		public override string TabTooltip
		{
			get
			{
				return "Advanced document search and filtering";
			}
		}

		/// <summary>
		/// Get the tab id.
		/// </summary>
		public override string PluginId
		{
			get
			{
				return "doc";
			}
		}

		/// <summary>
		/// Set search text into search box.
		/// </summary>
		/// <param name="searchText">The searchText parameter indicate search string.</param>
		public override void SetSearch(string searchText)
		{
		}

		/// <summary>
		/// Clear all info currently displayed in document search panel.
		/// </summary>
		public override void Clear()
		{
			try
			{
				// Clear wraps ClearSearch and logs any exception, so callers of the tab interface
				// never see one.
				ClearSearch();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// Get the value that indicate weather search panel enabled or not.
		/// </summary>
		public override bool PanelEnabled
		{
			get
			{
				// Reads the "cms.search.adv.doc.enabled" setting; the tab is enabled when the
				// setting is absent, because the default is true.
				return CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.search.adv.doc.enabled", true);
			}
		}

		/// <summary>
		/// Get the preferred size of search panel.
		/// </summary>
		public override Size PreferredSize
		{
			get
			{
				// Returns the control's current size rather than a computed one, so the tab keeps
				// whatever size it was laid out at.
				return base.Size;
			}
		}

		/// <summary>
		/// Get the SearchBox.
		/// </summary>
		public ISearchTextBox SearchBox
		{
			get
			{
				return _searchTextBox;
			}
		}		

		/// <summary>
		/// Search Button Click Event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _searchButton_Click(object sender, EventArgs e)
		{
			try
			{
				// The handlers get null for sender and args, so they must read the search values
				// from this panel's properties rather than from the event arguments.
				if( Search != null )
				{
					Search(null, null);
				}
				// Both address boxes call SaveCurrent only after the Search handlers return; if a
				// handler throws, the empty catch skips these calls and the click ends quietly.
				_emailAddr1TextBox.SaveCurrent();
				_emailAddr2TextBox.SaveCurrent();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Clear Button Click Event. Call ClearEvent
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnClearButtonClick(object sender, EventArgs e)
		{
			try
			{
				if( ClearEvent != null )
				{
					ClearEvent(null, null);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Init components
		/// </summary>
		protected void CustomInitialiseComponent()
		{
			// Each panel gets its own controller, built from the model cached under "oe.doc" and
			// given this panel as its view.
			_controller = new DocumentPagedListController(DDMdlCache.Instance.GetModel("oe.doc"), this);

			// The three items must be the same texts that DocumentArchiveType compares against, in
			// the same case-insensitive way, or the selection maps to ArchiveType.None.
			_archiveTypeComboBox.Items.Add(Local.Instance.GetText(200074));
			_archiveTypeComboBox.Items.Add(DomainManager.Instance.CasePlural);
			_archiveTypeComboBox.Items.Add("Library");
            _archiveTypeComboBox.SelectedValueChanged += new EventHandler(OnArchiveTypeChanged);
            _archiveTypeComboBox.SelectedItem = DomainManager.Instance.CasePlural;
			
			// The size filter is disabled unless "cms.doc.search.size.enabled" is true; the
			// designer also sets the size dropdown and its label to Visible = false.
			_sizeComboBox.Enabled = CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.doc.search.size.enabled", false);

			_clientCaseAttributeComboBox.Items.Add("Reference");
			_clientCaseAttributeComboBox.Items.Add("Name");
			_clientCaseAttributeComboBox.SelectedValueChanged += new EventHandler(OnCCAttributeChanged);
			// Selecting "Reference" after the subscription runs SetCCAttributeAndModelType. The
			// archive type is already Case at this point, so the box gets the CASE model and the
			// "reference" attribute.
			_clientCaseAttributeComboBox.SelectedItem = "Reference";

			List<IDocumentLibraryInfoDescriptor> libraryList = DocumentLibraryUtil.Instance.Session.FindAllDescriptors();
			foreach( IDocumentLibraryInfoDescriptor libDes in libraryList )
			{
				// Libraries whose IsFeature is true are not added, so they cannot be chosen as a
				// search scope.
				if (!libDes.IsFeature)
					_libraryComboBox.Items.Add(new LibraryComboItem(libDes));
			}

            // Both address dropdowns get the same four types; only their defaults differ (To for
            // the first, From for the second).
            _emailAddr1ComboBox.Items.Add(EmailAddressType.To);
            _emailAddr1ComboBox.Items.Add(EmailAddressType.From);
            _emailAddr1ComboBox.Items.Add(EmailAddressType.CC);
            _emailAddr1ComboBox.Items.Add(EmailAddressType.BCC);
            _emailAddr1ComboBox.SelectedItem = EmailAddressType.To;
            _emailAddr2ComboBox.Items.Add(EmailAddressType.To);
            _emailAddr2ComboBox.Items.Add(EmailAddressType.From);
            _emailAddr2ComboBox.Items.Add(EmailAddressType.CC);
            _emailAddr2ComboBox.Items.Add(EmailAddressType.BCC);
            _emailAddr2ComboBox.SelectedItem = EmailAddressType.From;
            _emailAttComboBox.Items.Add(EmailAttachment.Yes);
            _emailAttComboBox.Items.Add(EmailAttachment.No);
            _emailPriorityComboBox.Items.Add("Low");
            _emailPriorityComboBox.Items.Add("Normal");
            _emailPriorityComboBox.Items.Add("High");

			// Both address boxes share one suggestion file under the user's application-data
			// folder, so an address saved from either box is suggested in both.
			string preferenceFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Jalravel\\TalneVia\\Client\\EmailAddressContentAssist.txt";
			_emailAddr1TextBox.PreferenceFile = preferenceFile;
			_emailAddr2TextBox.PreferenceFile = preferenceFile;

			// Runs last, so every field starts empty after the dropdowns are filled and their
			// defaults are set.
			ClearSearch();
		}

		/// <summary>
		/// On CCattribute chagned, we need to set the attribute id, so that we
		/// can display the attribute values for selection.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnCCAttributeChanged(object sender, EventArgs e)
		{
			SetCCAttributeAndModelType();
		}

		/// <summary>
		/// On Archive type changed, show the controls that belong to the selected type
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void OnArchiveTypeChanged(object sender, EventArgs e)
        {
			// Library shows only the library dropdown. Client and Case show the attribute dropdown
			// and the auto-suggest box, then re-point the box. Any other value, including no
			// selection, hides the box and the library dropdown but leaves the attribute dropdown
			// as it was.
			ArchiveType type = DocumentArchiveType;
			switch(type)
			{
				case ArchiveType.Library:
					_ccAttrAutoTextBox.Visible = false;
					_clientCaseAttributeComboBox.Visible = false;
					_libraryComboBox.Visible = true;
					break;
				case ArchiveType.Client:
                    _ccAttrAutoTextBox.Visible = true;
                    _libraryComboBox.Visible = false;
                    _clientCaseAttributeComboBox.Visible = true;
					SetCCAttributeAndModelType();
					break;
                case ArchiveType.Case:
                    _ccAttrAutoTextBox.Visible = true;
                    _libraryComboBox.Visible = false;
                    _clientCaseAttributeComboBox.Visible = true;
					SetCCAttributeAndModelType();
					break;
				default:
					_ccAttrAutoTextBox.Visible = false;
					_libraryComboBox.Visible = false;
					break;
			}
        }

		/// <summary>
		/// Set the CCAttribute & Model type according to the type selected in 
		/// the dropdown
		/// </summary>
		private void SetCCAttributeAndModelType()
		{
			// what is selected in the attribute dropdown
			string selected = _clientCaseAttributeComboBox.SelectedItem as string;
			// Returns early while the attribute dropdown has no selection, as happens during
			// construction before its items are added.
			if (string.IsNullOrEmpty(selected)) return;

			// clear text value
			_ccAttrAutoTextBox.Reset();

			// Only Client and Case change the box; for Library or None nothing more happens after
			// the Reset above.
			ArchiveType selectedType = DocumentArchiveType;
			switch (selectedType)
			{
				case ArchiveType.Client:
					// set the model to be search adhoc
					// select the model for the client role
					IDataDrivenModel clientModel = DDMdlCache.Instance.GetModelByRole("client");
					// Uses the SQL name of whatever model holds the "client" role, and falls back
					// to the literal "client" when no model has that role.
					if (clientModel != null)
					{
						_ccAttrAutoTextBox.ModelId = clientModel.SqlName;
					}
					else
					{
						_ccAttrAutoTextBox.ModelId = "client";
					} // end if

					// The comparison ignores case; a selection matching neither "Reference" nor
					// "Name" keeps the previous AttributeId.
					if (string.Compare(selected, "Reference", true) == 0)
					{
						_ccAttrAutoTextBox.AttributeId = "reference";
					}
					else if (string.Compare(selected, "Name", true) == 0)
					{
						_ccAttrAutoTextBox.AttributeId = "name";
					}

					break;
				case ArchiveType.Case:
					// set the model to be search adhoc
					_ccAttrAutoTextBox.ModelId = KnownDataDrivenEntities.CASE;

					if (string.Compare(selected, "Reference", true) == 0)
					{
						_ccAttrAutoTextBox.AttributeId = "reference";
					}
					else if (string.Compare(selected, "Name", true) == 0)
					{
						_ccAttrAutoTextBox.AttributeId = "name";
					}

					break;
            } // end switch
        }

		#region Properties

		/// <summary>
		/// Get the archive type being searched in
		/// </summary>
		public ArchiveType ArchiveType
		{
			get { return DocumentArchiveType; }
		}

		/// <summary>
		/// Get the library if the archive type is 'Library'
		/// </summary>
		public IDocumentLibraryInfoDescriptor Library
		{
			get
			{
				// Yields null when nothing is selected; this value is only meaningful when
				// ArchiveType is Library.
				LibraryComboItem item = _libraryComboBox.SelectedItem as LibraryComboItem;
				if (item == null) return null;
				return item.LibraryDescriptor;
			}
		}
        /// <summary>
        /// Get selected id
        /// </summary>
        public int InfoId
        {
			// Reads SelectedId from the auto-suggest box; this panel applies no default or range
			// check to it.
			get { return _ccAttrAutoTextBox.SelectedId; }
        }
		/// <summary>
		/// DocumentId
		/// </summary>
		public int DocumentId
		{
			get
			{
				string documentId = _documentIdTextBox.Text;
				// An empty box means no id filter, reported as -1. Whitespace is not trimmed, so "
				// " goes on to int.Parse.
				if (string.IsNullOrEmpty(documentId)) return -1;
				try
				{
					// Text that int.Parse rejects (for example "12a") shows an error box, and the
					// exception is then rethrown to the caller that read this property.
					return int.Parse(documentId);
				}
				catch (Exception ex)
				{
					MessageBox.Show("Document ID is not in a valid number format so the search cannot be run.", Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
					throw ex;
				}
			}
		}
		/// <summary>
		/// DocumentName
		/// </summary>
		public string DocumentName
		{
			get
			{
				// Trimmed, so a box holding only spaces gives an empty string.
				return _documentNameTextBox.Text.Trim();
			}
		}
		/// <summary>
		/// Get the document Extension
		/// </summary>
		public string DocumentExtension
		{
			get
			{
				return _extensionTextBox.Text.Trim();
			}
		}
		/// <summary>
		/// Get the document Content
		/// </summary>
		public string DocumentContent
		{
			get
			{
				return _documentContentTextBox.Text.Trim();
			}
		}
		/// <summary>
		/// DocumentStatus
		/// </summary>
		public int DocumentStatus
		{
			get
			{
				// Passed straight through from the status combo, which the designer sets to -1.
				return _documentStatusComboBox.DocumentStatus;
			}
		}
		/// <summary>
		/// Document size
		/// </summary>
		public int[] DocumentSize
		{
			get
			{
				string item = _sizeComboBox.SelectedItem as string;
				// No selection or unknown text gives an empty array, meaning no size filter;
				// otherwise the result is a two-element range {lower, upper} in bytes.
				if (string.IsNullOrEmpty(item)) return new int[0];
				if (string.Compare("0KB to 2MB", item, true) == 0)
				{
					// 2MB is 2 * 1024 * 1024 = 2097152 bytes; the other bounds follow the same
					// way: 5MB = 5242880 and 10MB = 10485760.
					return new int[] { 0, 2097152 };
				}
				else if (string.Compare("2MB to 5MB", item, true) == 0)
				{
					return new int[] { 2097152, 5242880 };
				}
				else if (string.Compare("5MB to 10MB", item, true) == 0)
				{
					return new int[] { 5242880, 10485760 };
				}
				else if (string.Compare("> 10MB", item, true) == 0)
				{
					// "> 10MB" has no real upper limit, so Int32.MaxValue is used as the upper
					// bound.
					return new int[] { 10485760, Int32.MaxValue };
				}
				return new int[0];
			}
		}
		/// <summary>
		/// Get the username of the owner
		/// </summary>
		public IUserInfo Owner
		{
			get
			{
				// The "as" cast gives null when nothing is selected; this getter and the two below
				// share this pattern.
				return _ownerComboBox.SelectedItem as IUserInfo;
			}
		}
		/// <summary>
		/// Get the username of who created the document
		/// </summary>
		public IUserInfo CreatedBy
		{
			get
			{
				return _createdByOwnerComboBox.SelectedItem as IUserInfo;
			}
		}
		/// <summary>
		/// Get the username of the last user to modify the document
		/// </summary>
		public IUserInfo LastModifiedBy
		{
			get
			{
				return _lastModifiedByComboBox.SelectedItem as IUserInfo;
			}
		}
		/// <summary>
		/// Get the created start date
		/// </summary>
		public DateTime CreatedStartDate
		{
			// The "after" dates are returned unchanged, so an unset picker gives whatever DateTime
			// the DateEdit reports, such as MinValue, which applies no lower bound.
			get { return _createdAfterDateTimePicker.DateTime; }
		}
		/// <summary>
		/// Get the created end date
		/// </summary>
		public DateTime CreatedEndDate
		{
			get 
			{
				DateTime dt = _createdBeforeDateTimePicker.DateTime;
				// A MinValue reading (no date chosen) becomes MaxValue, so an empty "before"
				// picker leaves the range open at the top. Each of the other three end-date
				// getters uses the same rule.
				if ( dt == DateTime.MinValue)
				{
					return DateTime.MaxValue;
				}
				return dt;
			}
		}
		/// <summary>
		/// Get the modified start date
		/// </summary>
		public DateTime ModifiedStartDate
		{
			get { return _modifiedAfterDateTimePicker.DateTime; }
		}
		/// <summary>
		/// Get the modified end date
		/// </summary>
		public DateTime ModifiedEndDate
		{
			get
			{
				DateTime dt = _modifiedBeforeDateTimePicker.DateTime;
				if (dt == DateTime.MinValue)
				{
					return DateTime.MaxValue;
				}
				return dt;
			}
		}
		/// <summary>
		/// Get the email subject
		/// </summary>
		public string EmailSubject
		{
			get { return _emailSubjectTextBox.Text.Trim(); }
		}
		/// <summary>
		/// Get the email priority
		/// </summary>
		public string EmailPriority
		{
			// Gives the text "Low", "Normal" or "High", or null when no priority is chosen.
			get { return _emailPriorityComboBox.SelectedItem as string; }
		}
		/// <summary>
		/// Get true if email has attachment
		/// </summary>
		public EmailAttachment EmailHasAttachment
		{
			get 
			{
				// Anything that is not an EmailAttachment, including no selection, becomes
				// EmailAttachment.None.
				if (!(_emailAttComboBox.SelectedItem is EmailAttachment)) return EmailAttachment.None;
				return (EmailAttachment)_emailAttComboBox.SelectedItem;
			}
		}
		/// <summary>
		/// Get the email address1
		/// </summary>
		public EmailAddress EmailAddress1
		{
			get 
			{
				// The address text is trimmed before GetEmailAddress, so an address of only spaces
				// counts as empty.
				return GetEmailAddress((EmailAddressType)_emailAddr1ComboBox.SelectedItem, _emailAddr1TextBox.Text.Trim()); 
			}
		}
		/// <summary>
		/// Get the email address2
		/// </summary>
		public EmailAddress EmailAddress2
		{
			get 
			{ 
				return GetEmailAddress((EmailAddressType)_emailAddr2ComboBox.SelectedItem, _emailAddr2TextBox.Text.Trim()); 
			}
		}
		/// <summary>
		/// Get the email send start date time
		/// </summary>
		public DateTime EmailSendStartDate
		{
			get { return _emailSendAfterDateTimePicker.DateTime; }
		}
		/// <summary>
		/// Get the email send end date time
		/// </summary>
		public DateTime EmailSendEndDate
		{
			get 
			{
				DateTime dt = _emailSendBeforeDateTimePicker.DateTime;
				if (dt == DateTime.MinValue)
				{
					return DateTime.MaxValue;
				}
				return dt;
			}
		}
		/// <summary>
		/// Get the email receive start date time
		/// </summary>
		public DateTime EmailReceivedStartDate
		{
			get { return _emailReceivedAfterDateTimePicker.DateTime; }
		}
		/// <summary>
		/// Get the email receive end date time
		/// </summary>
		public DateTime EmailReceivedEndDate
		{
			get 
			{
				DateTime dt = _emailReceivedBeforeDateTimePicker.DateTime;
				if (dt == DateTime.MinValue)
				{
					return DateTime.MaxValue;
				}
				return dt;
			}
		}
		/// <summary>
		/// Set the users for owner dropdown
		/// </summary>
        public List<IUserInfo> OwnerUserList
        {
            set
            {
                // This setter and the two below only add items; the previous contents of the combo
                // are not removed first.
                AddUserList(value, _ownerComboBox);
            }
        }
		/// <summary>
		/// Set the users for created by dropdown
		/// </summary>
		public List<IUserInfo> CreatedByUserList
		{
			set
			{
				AddUserList(value, _createdByOwnerComboBox);
			}
		}
		/// <summary>
		/// Set the users for modified by dropdown
		/// </summary>
		public List<IUserInfo> LastModifiedByUserList
		{
			set
			{
				AddUserList(value, _lastModifiedByComboBox);
			}
		}
		#endregion

		/// <summary>
		/// Clear all the fields on the search panel
		/// </summary>
		public void ClearSearch()
		{
			try
			{
				// Resets text, selections and dates; the archive type, attribute and address-type
				// choices are not cleared here. Any exception is logged instead of thrown.
				_archiveTypeComboBox.SelectedValue = null;
				_createdByOwnerComboBox.SelectedItem = null;
				_documentContentTextBox.Text = null;
				_documentIdTextBox.Text = null;
				_documentNameTextBox.Text = null;
				_emailAddr1TextBox.Text = null;
				_emailAddr2TextBox.Text = null;
				_emailSubjectTextBox.Text = null;
				_extensionTextBox.Text = null;
				_lastModifiedByComboBox.SelectedItem = null;
				_emailPriorityComboBox.SelectedItem = null;
                _emailAttComboBox.SelectedItem = null;
				_libraryComboBox.SelectedItem = null;
				_ownerComboBox.SelectedItem = null;
                _ccAttrAutoTextBox.Text = null;
                _sizeComboBox.SelectedItem = null;

				// ResetText empties the date editors, so the end-date getters then see MinValue
				// and turn it into MaxValue.
				_createdAfterDateTimePicker.ResetText();
				_createdBeforeDateTimePicker.ResetText();
				_emailReceivedAfterDateTimePicker.ResetText();
				_emailReceivedBeforeDateTimePicker.ResetText();
				_emailSendAfterDateTimePicker.ResetText();
				_emailSendBeforeDateTimePicker.ResetText();
				_modifiedAfterDateTimePicker.ResetText();
				_modifiedBeforeDateTimePicker.ResetText();
				_documentStatusComboBox.Clear();
				// Reset follows the Text = null above, matching the Reset that
				// SetCCAttributeAndModelType does before re-pointing the box.
				_ccAttrAutoTextBox.Reset();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		/// <summary>
		/// An empty or null address gives a new EmailAddress with only default fields and ignores
		/// addressType; otherwise both the address and the type are set.
		/// </summary>
		private EmailAddress GetEmailAddress(EmailAddressType addressType, string emailAddress)
		{
			EmailAddress ea = new EmailAddress();
			if (String.IsNullOrEmpty(emailAddress))
			{
				return ea; // Empty email address
			}
			ea.Address = emailAddress;
			ea.AddressType = addressType;
			return ea;
		}

		/// <summary>
		/// Add the list of users to combo
		/// </summary>
		private void AddUserList(List<IUserInfo> userList, ComboBox comboBox)
		{
			// Sorting uses each user's ToString. Users are appended as given, so a user passed
			// twice appears twice.
			comboBox.Sorted = true;
			foreach( IUserInfo userInfo in userList )
			{
				comboBox.Items.Add(userInfo);
			}
		}

		/// <summary>
		/// Get the archive type based on what is selected in the dropdown
		/// </summary>
		private ArchiveType DocumentArchiveType
		{
			get
			{
				// No selection, and text that matches none of the three entries, both map to
				// ArchiveType.None.
				string selected = _archiveTypeComboBox.SelectedItem as string;
				// No selection maps to ArchiveType.None; text matching none of the three entries
				// does too.
				if (string.IsNullOrEmpty(selected)) return ArchiveType.None;
				ArchiveType type = ArchiveType.None;
				// Cases are tested before the localised client text, so if both texts were equal
				// (ignoring case) the result would be Case.
				if (string.Compare(selected, DomainManager.Instance.CasePlural, true) == 0)
				{
					type = ArchiveType.Case;
				}
				else if (string.Compare(selected, Local.Instance.GetText(200074), true) == 0)
				{
					type = ArchiveType.Client;
				}
				else if (string.Compare(selected, "Library", true) == 0)
				{
					type = ArchiveType.Library;
				}
				return type;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer's component container when one exists, then lets the base
			// class release the controls.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Designer layout: each container's layout and each DateEdit's properties are suspended or
		/// begun before controls are configured and added, then resumed or ended in the same pairs
		/// at the end.
		/// </summary>
		private void InitializeComponent()
		{
			_mainPanel = new Panel();
			_buttonPanel = new Panel();
			_clearButton = new Button();
			_searchButton = new Button();
			_documentGroupBox = new GroupBox();
			_sizeComboBox = new ComboBox();
			_sizeLabel = new Label();
			_lastModifiedByComboBox = new ComboBox();
			_ownerComboBox = new ComboBox();
			_ownerLabel = new Label();
			_emailGroupBox = new GroupBox();
			_subjectLabel = new Label();
			_emailPriorityComboBox = new ComboBox();
			_emailAttComboBox = new ComboBox();
			_emailSubjectTextBox = new TextBox();
			_emailPriorityLabel = new Label();
			_emailAttLabel = new Label();
			_emailAddr1ComboBox = new ComboBox();
			_emailAddr2ComboBox = new ComboBox();
			_emailSendBeforeDateTimePicker = new DateEdit();
			_emailReceivedBeforeDateTimePicker = new DateEdit();
			_emailSentLAndLabel = new Label();
			_emailAddr1TextBox = new SimpleContentAssistTextBox();
			_emailAddr2TextBox = new SimpleContentAssistTextBox();
			_emaiReceivedAndLabel = new Label();
			_emailSendAfterDateTimePicker = new DateEdit();
			_emailSentLabel = new Label();
			_emailReceivedAfterDateTimePicker = new DateEdit();
			_emailReceivedLabel = new Label();
			_createdBeforeDateTimePicker = new DateEdit();
			_lastModifiedByLabel = new Label();
			_modifiedBeforeDateTimePicker = new DateEdit();
			_createdBeforeLabel = new Label();
			_createdByOwnerComboBox = new ComboBox();
			_modifiedBeforeLabel = new Label();
			_createdByLabel = new Label();
			_createdAfterDateTimePicker = new DateEdit();
			_createdAfterDateTimeLabel = new Label();
			_modifiedAfterDateTimePicker = new DateEdit();
			_modifiedAfterLabel = new Label();
			_documentContentLabel = new Label();
			_statusLabel = new Label();
			_extensionLabel = new Label();
			_documentNameLabel = new Label();
			_documentContentTextBox = new TextBox();
			_documentStatusComboBox = new CMSDocumentStatusCombo();
			_extensionTextBox = new TextBox();
			_documentNameTextBox = new TextBox();
			_documentIdTextBox = new TextBox();
			_documentNumberLabel = new Label();
			_archiveTypePanel = new Panel();
			_archiveGroupBox = new GroupBox();
			_archiveTypeLabel = new Label();
			_clientCaseAttributeComboBox = new ComboBox();
			_archiveTypeComboBox = new ComboBox();
			_ccAttrAutoTextBox = new DDAutoSuggestTextBox();
			_libraryComboBox = new ComboBox();
			_mainPanel.SuspendLayout();
			_buttonPanel.SuspendLayout();
			_documentGroupBox.SuspendLayout();
			_emailGroupBox.SuspendLayout();
			((ISupportInitialize)(_emailSendBeforeDateTimePicker.Properties.VistaTimeProperties)).BeginInit();
			((ISupportInitialize)(_emailSendBeforeDateTimePicker.Properties)).BeginInit();
			((ISupportInitialize)(_emailReceivedBeforeDateTimePicker.Properties.VistaTimeProperties)).BeginInit();
			((ISupportInitialize)(_emailReceivedBeforeDateTimePicker.Properties)).BeginInit();
			((ISupportInitialize)(_emailSendAfterDateTimePicker.Properties.VistaTimeProperties)).BeginInit();
			((ISupportInitialize)(_emailSendAfterDateTimePicker.Properties)).BeginInit();
			((ISupportInitialize)(_emailReceivedAfterDateTimePicker.Properties.VistaTimeProperties)).BeginInit();
			((ISupportInitialize)(_emailReceivedAfterDateTimePicker.Properties)).BeginInit();
			((ISupportInitialize)(_createdBeforeDateTimePicker.Properties.VistaTimeProperties)).BeginInit();
			((ISupportInitialize)(_createdBeforeDateTimePicker.Properties)).BeginInit();
			((ISupportInitialize)(_modifiedBeforeDateTimePicker.Properties.VistaTimeProperties)).BeginInit();
			((ISupportInitialize)(_modifiedBeforeDateTimePicker.Properties)).BeginInit();
			((ISupportInitialize)(_createdAfterDateTimePicker.Properties.VistaTimeProperties)).BeginInit();
			((ISupportInitialize)(_createdAfterDateTimePicker.Properties)).BeginInit();
			((ISupportInitialize)(_modifiedAfterDateTimePicker.Properties.VistaTimeProperties)).BeginInit();
			((ISupportInitialize)(_modifiedAfterDateTimePicker.Properties)).BeginInit();
			_archiveTypePanel.SuspendLayout();
			_archiveGroupBox.SuspendLayout();
			SuspendLayout();
			// 
			// _mainPanel
			// 
			_mainPanel.Controls.Add(_buttonPanel);
			_mainPanel.Controls.Add(_documentGroupBox);
			_mainPanel.Controls.Add(_archiveTypePanel);
			_mainPanel.Dock = DockStyle.Fill;
			_mainPanel.Location = new Point(0, 0);
			_mainPanel.Name = "_mainPanel";
			_mainPanel.Size = new Size(721, 373);
			_mainPanel.TabIndex = 0;
			// 
			// _buttonPanel
			// 
			_buttonPanel.Controls.Add(_clearButton);
			_buttonPanel.Controls.Add(_searchButton);
			_buttonPanel.Location = new Point(8, 339);
			_buttonPanel.Name = "_buttonPanel";
			_buttonPanel.Size = new Size(703, 29);
			_buttonPanel.TabIndex = 0;
			// 
			// _clearButton
			// 
			_clearButton.Location = new Point(534, 3);
			_clearButton.Name = "_clearButton";
			_clearButton.Size = new Size(75, 23);
			_clearButton.TabIndex = 0;
			_clearButton.Text = "Clear";
			_clearButton.UseVisualStyleBackColor = true;
			_clearButton.Click += new EventHandler(OnClearButtonClick);
			// 
			// _searchButton
			// 
			_searchButton.Location = new Point(615, 3);
			_searchButton.Name = "_searchButton";
			_searchButton.Size = new Size(75, 23);
			_searchButton.TabIndex = 2;
			_searchButton.Text = "Search";
			_searchButton.UseVisualStyleBackColor = true;
			_searchButton.Click += new EventHandler(_searchButton_Click);
			// 
			// _documentGroupBox
			// 
			_documentGroupBox.Controls.Add(_sizeComboBox);
			_documentGroupBox.Controls.Add(_sizeLabel);
			_documentGroupBox.Controls.Add(_lastModifiedByComboBox);
			_documentGroupBox.Controls.Add(_ownerComboBox);
			_documentGroupBox.Controls.Add(_ownerLabel);
			_documentGroupBox.Controls.Add(_emailGroupBox);
			_documentGroupBox.Controls.Add(_createdBeforeDateTimePicker);
			_documentGroupBox.Controls.Add(_lastModifiedByLabel);
			_documentGroupBox.Controls.Add(_modifiedBeforeDateTimePicker);
			_documentGroupBox.Controls.Add(_createdBeforeLabel);
			_documentGroupBox.Controls.Add(_createdByOwnerComboBox);
			_documentGroupBox.Controls.Add(_modifiedBeforeLabel);
			_documentGroupBox.Controls.Add(_createdByLabel);
			_documentGroupBox.Controls.Add(_createdAfterDateTimePicker);
			_documentGroupBox.Controls.Add(_createdAfterDateTimeLabel);
			_documentGroupBox.Controls.Add(_modifiedAfterDateTimePicker);
			_documentGroupBox.Controls.Add(_modifiedAfterLabel);
			_documentGroupBox.Controls.Add(_documentContentLabel);
			_documentGroupBox.Controls.Add(_statusLabel);
			_documentGroupBox.Controls.Add(_extensionLabel);
			_documentGroupBox.Controls.Add(_documentNameLabel);
			_documentGroupBox.Controls.Add(_documentContentTextBox);
			_documentGroupBox.Controls.Add(_documentStatusComboBox);
			_documentGroupBox.Controls.Add(_extensionTextBox);
			_documentGroupBox.Controls.Add(_documentNameTextBox);
			_documentGroupBox.Controls.Add(_documentIdTextBox);
			_documentGroupBox.Controls.Add(_documentNumberLabel);
			_documentGroupBox.Location = new Point(8, 67);
			_documentGroupBox.Name = "_documentGroupBox";
			_documentGroupBox.Size = new Size(703, 266);
			_documentGroupBox.TabIndex = 1;
			_documentGroupBox.TabStop = false;
			_documentGroupBox.Text = "Document";
			// 
			// _sizeComboBox
			// 
			_sizeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			_sizeComboBox.FormattingEnabled = true;
			_sizeComboBox.Items.AddRange(new object[] {
				"0KB to 2MB",
				"2MB to 5MB",
				"5MB to 10MB",
				"> 10MB"});
			_sizeComboBox.Location = new Point(212, 72);
			_sizeComboBox.Name = "_sizeComboBox";
			_sizeComboBox.Size = new Size(121, 21);
			_sizeComboBox.TabIndex = 12;
			_sizeComboBox.Visible = false;
			// 
			// _sizeLabel
			// 
			_sizeLabel.AutoSize = true;
			_sizeLabel.Location = new Point(179, 75);
			_sizeLabel.Name = "_sizeLabel";
			_sizeLabel.Size = new Size(27, 13);
			_sizeLabel.TabIndex = 13;
			_sizeLabel.Text = "Size";
			_sizeLabel.Visible = false;
			// 
			// _lastModifiedByComboBox
			// 
			_lastModifiedByComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			_lastModifiedByComboBox.FormattingEnabled = true;
			_lastModifiedByComboBox.Location = new Point(109, 125);
			_lastModifiedByComboBox.Name = "_lastModifiedByComboBox";
			_lastModifiedByComboBox.Size = new Size(224, 21);
			_lastModifiedByComboBox.TabIndex = 16;
			// 
			// _ownerComboBox
			// 
			_ownerComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			_ownerComboBox.FormattingEnabled = true;
			_ownerComboBox.Location = new Point(458, 125);
			_ownerComboBox.Name = "_ownerComboBox";
			_ownerComboBox.Size = new Size(224, 21);
			_ownerComboBox.TabIndex = 17;
			// 
			// _ownerLabel
			// 
			_ownerLabel.AutoSize = true;
			_ownerLabel.Location = new Point(357, 128);
			_ownerLabel.Name = "_ownerLabel";
			_ownerLabel.Size = new Size(38, 13);
			_ownerLabel.TabIndex = 18;
			_ownerLabel.Text = "Owner";
			// 
			// _emailGroupBox
			// 
			_emailGroupBox.Controls.Add(_subjectLabel);
			_emailGroupBox.Controls.Add(_emailPriorityComboBox);
			_emailGroupBox.Controls.Add(_emailAttComboBox);
			_emailGroupBox.Controls.Add(_emailSubjectTextBox);
			_emailGroupBox.Controls.Add(_emailPriorityLabel);
			_emailGroupBox.Controls.Add(_emailAttLabel);
			_emailGroupBox.Controls.Add(_emailAddr1ComboBox);
			_emailGroupBox.Controls.Add(_emailAddr2ComboBox);
			_emailGroupBox.Controls.Add(_emailSendBeforeDateTimePicker);
			_emailGroupBox.Controls.Add(_emailReceivedBeforeDateTimePicker);
			_emailGroupBox.Controls.Add(_emailSentLAndLabel);
			_emailGroupBox.Controls.Add(_emailAddr1TextBox);
			_emailGroupBox.Controls.Add(_emailAddr2TextBox);
			_emailGroupBox.Controls.Add(_emaiReceivedAndLabel);
			_emailGroupBox.Controls.Add(_emailSendAfterDateTimePicker);
			_emailGroupBox.Controls.Add(_emailSentLabel);
			_emailGroupBox.Controls.Add(_emailReceivedAfterDateTimePicker);
			_emailGroupBox.Controls.Add(_emailReceivedLabel);
			_emailGroupBox.ImeMode = ImeMode.Disable;
			_emailGroupBox.Location = new Point(10, 152);
			_emailGroupBox.Name = "_emailGroupBox";
			_emailGroupBox.Size = new Size(680, 106);
			_emailGroupBox.TabIndex = 19;
			_emailGroupBox.TabStop = false;
			_emailGroupBox.Text = "Email";
			// 
			// _subjectLabel
			// 
			_subjectLabel.AutoSize = true;
			_subjectLabel.Location = new Point(6, 82);
			_subjectLabel.Name = "_subjectLabel";
			_subjectLabel.Size = new Size(43, 13);
			_subjectLabel.TabIndex = 31;
			_subjectLabel.Text = "Subject";
			// 
			// _emailPriorityComboBox
			// 
			_emailPriorityComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			_emailPriorityComboBox.FormattingEnabled = true;
			_emailPriorityComboBox.Location = new Point(404, 76);
			_emailPriorityComboBox.Name = "_emailPriorityComboBox";
			_emailPriorityComboBox.Size = new Size(95, 21);
			_emailPriorityComboBox.TabIndex = 27;
			// 
			// _emailAttComboBox
			// 
			_emailAttComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			_emailAttComboBox.FormattingEnabled = true;
			_emailAttComboBox.Location = new Point(577, 76);
			_emailAttComboBox.Name = "_emailAttComboBox";
			_emailAttComboBox.Size = new Size(95, 21);
			_emailAttComboBox.TabIndex = 28;
			// 
			// _emailSubjectTextBox
			// 
			_emailSubjectTextBox.Location = new Point(99, 79);
			_emailSubjectTextBox.Name = "_emailSubjectTextBox";
			_emailSubjectTextBox.Size = new Size(224, 20);
			_emailSubjectTextBox.TabIndex = 26;
			// 
			// _emailPriorityLabel
			// 
			_emailPriorityLabel.AutoSize = true;
			_emailPriorityLabel.Location = new Point(347, 79);
			_emailPriorityLabel.Name = "_emailPriorityLabel";
			_emailPriorityLabel.Size = new Size(38, 13);
			_emailPriorityLabel.TabIndex = 32;
			_emailPriorityLabel.Text = "Priority";
			// 
			// _emailAttLabel
			// 
			_emailAttLabel.AutoSize = true;
			_emailAttLabel.Location = new Point(505, 79);
			_emailAttLabel.Name = "_emailAttLabel";
			_emailAttLabel.Size = new Size(66, 13);
			_emailAttLabel.TabIndex = 31;
			_emailAttLabel.Text = "Attachments";
			// 
			// _emailAddr1ComboBox
			// 
			_emailAddr1ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			_emailAddr1ComboBox.FormattingEnabled = true;
			_emailAddr1ComboBox.Location = new Point(9, 26);
			_emailAddr1ComboBox.Name = "_emailAddr1ComboBox";
			_emailAddr1ComboBox.Size = new Size(67, 21);
			_emailAddr1ComboBox.TabIndex = 18;
			// 
			// _emailAddr2ComboBox
			// 
			_emailAddr2ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			_emailAddr2ComboBox.FormattingEnabled = true;
			_emailAddr2ComboBox.Location = new Point(9, 53);
			_emailAddr2ComboBox.Name = "_emailAddr2ComboBox";
			_emailAddr2ComboBox.Size = new Size(67, 21);
			_emailAddr2ComboBox.TabIndex = 22;
			// 
			// _emailSendBeforeDateTimePicker
			// 
			_emailSendBeforeDateTimePicker.EditValue = new DateTime(2011, 3, 25, 0, 0, 0, 0);
			_emailSendBeforeDateTimePicker.Location = new Point(577, 26);
			_emailSendBeforeDateTimePicker.Name = "_emailSendBeforeDateTimePicker";
			_emailSendBeforeDateTimePicker.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(ButtonPredefines.Combo)});
			_emailSendBeforeDateTimePicker.Properties.VistaTimeProperties.Buttons.AddRange(new EditorButton[] {
				new EditorButton()});
			_emailSendBeforeDateTimePicker.Size = new Size(95, 20);
			_emailSendBeforeDateTimePicker.TabIndex = 21;
			// 
			// _emailReceivedBeforeDateTimePicker
			// 
			_emailReceivedBeforeDateTimePicker.EditValue = new DateTime(2011, 3, 25, 0, 0, 0, 0);
			_emailReceivedBeforeDateTimePicker.Location = new Point(577, 53);
			_emailReceivedBeforeDateTimePicker.Name = "_emailReceivedBeforeDateTimePicker";
			_emailReceivedBeforeDateTimePicker.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(ButtonPredefines.Combo)});
			_emailReceivedBeforeDateTimePicker.Properties.VistaTimeProperties.Buttons.AddRange(new EditorButton[] {
				new EditorButton()});
			_emailReceivedBeforeDateTimePicker.Size = new Size(95, 20);
			_emailReceivedBeforeDateTimePicker.TabIndex = 25;
			// 
			// _emailSentLAndLabel
			// 
			_emailSentLAndLabel.AutoSize = true;
			_emailSentLAndLabel.Location = new Point(549, 28);
			_emailSentLAndLabel.Name = "_emailSentLAndLabel";
			_emailSentLAndLabel.Size = new Size(25, 13);
			_emailSentLAndLabel.TabIndex = 27;
			_emailSentLAndLabel.Text = "and";
			// 
			// _emailAddr1TextBox
			// 
			_emailAddr1TextBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			_emailAddr1TextBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
			_emailAddr1TextBox.Location = new Point(99, 26);
			_emailAddr1TextBox.Name = "_emailAddr1TextBox";
			_emailAddr1TextBox.PreferenceFile = "";
			_emailAddr1TextBox.Size = new Size(224, 20);
			_emailAddr1TextBox.TabIndex = 19;
			// 
			// _emailAddr2TextBox
			// 
			_emailAddr2TextBox.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			_emailAddr2TextBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
			_emailAddr2TextBox.Location = new Point(99, 53);
			_emailAddr2TextBox.Name = "_emailAddr2TextBox";
			_emailAddr2TextBox.PreferenceFile = "";
			_emailAddr2TextBox.Size = new Size(224, 20);
			_emailAddr2TextBox.TabIndex = 23;
			// 
			// _emaiReceivedAndLabel
			// 
			_emaiReceivedAndLabel.AutoSize = true;
			_emaiReceivedAndLabel.Location = new Point(549, 53);
			_emaiReceivedAndLabel.Name = "_emaiReceivedAndLabel";
			_emaiReceivedAndLabel.Size = new Size(25, 13);
			_emaiReceivedAndLabel.TabIndex = 28;
			_emaiReceivedAndLabel.Text = "and";
			// 
			// _emailSendAfterDateTimePicker
			// 
			_emailSendAfterDateTimePicker.EditValue = new DateTime(2011, 3, 25, 0, 0, 0, 0);
			_emailSendAfterDateTimePicker.Location = new Point(448, 25);
			_emailSendAfterDateTimePicker.Name = "_emailSendAfterDateTimePicker";
			_emailSendAfterDateTimePicker.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(ButtonPredefines.Combo)});
			_emailSendAfterDateTimePicker.Properties.VistaTimeProperties.Buttons.AddRange(new EditorButton[] {
				new EditorButton()});
			_emailSendAfterDateTimePicker.Size = new Size(95, 20);
			_emailSendAfterDateTimePicker.TabIndex = 20;
			// 
			// _emailSentLabel
			// 
			_emailSentLabel.AutoSize = true;
			_emailSentLabel.Location = new Point(347, 28);
			_emailSentLabel.Name = "_emailSentLabel";
			_emailSentLabel.Size = new Size(73, 13);
			_emailSentLabel.TabIndex = 29;
			_emailSentLabel.Text = "Sent between";
			// 
			// _emailReceivedAfterDateTimePicker
			// 
			_emailReceivedAfterDateTimePicker.EditValue = new DateTime(2011, 3, 25, 0, 0, 0, 0);
			_emailReceivedAfterDateTimePicker.Location = new Point(448, 52);
			_emailReceivedAfterDateTimePicker.Name = "_emailReceivedAfterDateTimePicker";
			_emailReceivedAfterDateTimePicker.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(ButtonPredefines.Combo)});
			_emailReceivedAfterDateTimePicker.Properties.VistaTimeProperties.Buttons.AddRange(new EditorButton[] {
				new EditorButton()});
			_emailReceivedAfterDateTimePicker.Size = new Size(95, 20);
			_emailReceivedAfterDateTimePicker.TabIndex = 24;
			// 
			// _emailReceivedLabel
			// 
			_emailReceivedLabel.AutoSize = true;
			_emailReceivedLabel.Location = new Point(347, 53);
			_emailReceivedLabel.Name = "_emailReceivedLabel";
			_emailReceivedLabel.Size = new Size(97, 13);
			_emailReceivedLabel.TabIndex = 30;
			_emailReceivedLabel.Text = "Received between";
			// 
			// _createdBeforeDateTimePicker
			// 
			_createdBeforeDateTimePicker.EditValue = new DateTime(2011, 3, 25, 0, 0, 0, 0);
			_createdBeforeDateTimePicker.Location = new Point(587, 20);
			_createdBeforeDateTimePicker.Name = "_createdBeforeDateTimePicker";
			_createdBeforeDateTimePicker.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(ButtonPredefines.Combo)});
			_createdBeforeDateTimePicker.Properties.VistaTimeProperties.Buttons.AddRange(new EditorButton[] {
				new EditorButton()});
			_createdBeforeDateTimePicker.Size = new Size(95, 20);
			_createdBeforeDateTimePicker.TabIndex = 7;
			// 
			// _lastModifiedByLabel
			// 
			_lastModifiedByLabel.AutoSize = true;
			_lastModifiedByLabel.Location = new Point(8, 128);
			_lastModifiedByLabel.Name = "_lastModifiedByLabel";
			_lastModifiedByLabel.Size = new Size(83, 13);
			_lastModifiedByLabel.TabIndex = 20;
			_lastModifiedByLabel.Text = "Last modified by";
			// 
			// _modifiedBeforeDateTimePicker
			// 
			_modifiedBeforeDateTimePicker.EditValue = new DateTime(2011, 3, 25, 0, 0, 0, 0);
			_modifiedBeforeDateTimePicker.Location = new Point(587, 46);
			_modifiedBeforeDateTimePicker.Name = "_modifiedBeforeDateTimePicker";
			_modifiedBeforeDateTimePicker.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(ButtonPredefines.Redo)});
			_modifiedBeforeDateTimePicker.Properties.VistaTimeProperties.Buttons.AddRange(new EditorButton[] {
				new EditorButton()});
			_modifiedBeforeDateTimePicker.Size = new Size(95, 20);
			_modifiedBeforeDateTimePicker.TabIndex = 10;
			// 
			// _createdBeforeLabel
			// 
			_createdBeforeLabel.AutoSize = true;
			_createdBeforeLabel.Location = new Point(559, 23);
			_createdBeforeLabel.Name = "_createdBeforeLabel";
			_createdBeforeLabel.Size = new Size(25, 13);
			_createdBeforeLabel.TabIndex = 21;
			_createdBeforeLabel.Text = "and";
			// 
			// _createdByOwnerComboBox
			// 
			_createdByOwnerComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			_createdByOwnerComboBox.FormattingEnabled = true;
			_createdByOwnerComboBox.Location = new Point(109, 98);
			_createdByOwnerComboBox.Name = "_createdByOwnerComboBox";
			_createdByOwnerComboBox.Size = new Size(224, 21);
			_createdByOwnerComboBox.TabIndex = 14;
			// 
			// _modifiedBeforeLabel
			// 
			_modifiedBeforeLabel.AutoSize = true;
			_modifiedBeforeLabel.Location = new Point(559, 49);
			_modifiedBeforeLabel.Name = "_modifiedBeforeLabel";
			_modifiedBeforeLabel.Size = new Size(25, 13);
			_modifiedBeforeLabel.TabIndex = 22;
			_modifiedBeforeLabel.Text = "and";
			// 
			// _createdByLabel
			// 
			_createdByLabel.AutoSize = true;
			_createdByLabel.Location = new Point(7, 101);
			_createdByLabel.Name = "_createdByLabel";
			_createdByLabel.Size = new Size(58, 13);
			_createdByLabel.TabIndex = 23;
			_createdByLabel.Text = "Created by";
			// 
			// _createdAfterDateTimePicker
			// 
			_createdAfterDateTimePicker.EditValue = new DateTime(2011, 3, 25, 0, 0, 0, 0);
			_createdAfterDateTimePicker.Location = new Point(458, 19);
			_createdAfterDateTimePicker.Name = "_createdAfterDateTimePicker";
			_createdAfterDateTimePicker.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(ButtonPredefines.Combo)});
			_createdAfterDateTimePicker.Properties.VistaTimeProperties.Buttons.AddRange(new EditorButton[] {
				new EditorButton()});
			_createdAfterDateTimePicker.Size = new Size(95, 20);
			_createdAfterDateTimePicker.TabIndex = 6;
			// 
			// _createdAfterDateTimeLabel
			// 
			_createdAfterDateTimeLabel.AutoSize = true;
			_createdAfterDateTimeLabel.Location = new Point(356, 23);
			_createdAfterDateTimeLabel.Name = "_createdAfterDateTimeLabel";
			_createdAfterDateTimeLabel.Size = new Size(88, 13);
			_createdAfterDateTimeLabel.TabIndex = 24;
			_createdAfterDateTimeLabel.Text = "Created between";
			// 
			// _modifiedAfterDateTimePicker
			// 
			_modifiedAfterDateTimePicker.EditValue = new DateTime(2011, 3, 25, 0, 0, 0, 0);
			_modifiedAfterDateTimePicker.Location = new Point(458, 45);
			_modifiedAfterDateTimePicker.Name = "_modifiedAfterDateTimePicker";
			_modifiedAfterDateTimePicker.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(ButtonPredefines.Combo)});
			_modifiedAfterDateTimePicker.Properties.VistaTimeProperties.Buttons.AddRange(new EditorButton[] {
				new EditorButton()});
			_modifiedAfterDateTimePicker.Size = new Size(95, 20);
			_modifiedAfterDateTimePicker.TabIndex = 9;
			// 
			// _modifiedAfterLabel
			// 
			_modifiedAfterLabel.AutoSize = true;
			_modifiedAfterLabel.Location = new Point(357, 49);
			_modifiedAfterLabel.Name = "_modifiedAfterLabel";
			_modifiedAfterLabel.Size = new Size(91, 13);
			_modifiedAfterLabel.TabIndex = 25;
			_modifiedAfterLabel.Text = "Modified between";
			// 
			// _documentContentLabel
			// 
			_documentContentLabel.AutoSize = true;
			_documentContentLabel.Location = new Point(356, 101);
			_documentContentLabel.Name = "_documentContentLabel";
			_documentContentLabel.Size = new Size(44, 13);
			_documentContentLabel.TabIndex = 26;
			_documentContentLabel.Text = "Content";
			// 
			// _statusLabel
			// 
			_statusLabel.AutoSize = true;
			_statusLabel.Location = new Point(356, 75);
			_statusLabel.Name = "_statusLabel";
			_statusLabel.Size = new Size(37, 13);
			_statusLabel.TabIndex = 27;
			_statusLabel.Text = "Status";
			// 
			// _extensionLabel
			// 
			_extensionLabel.AutoSize = true;
			_extensionLabel.Location = new Point(7, 75);
			_extensionLabel.Name = "_extensionLabel";
			_extensionLabel.Size = new Size(53, 13);
			_extensionLabel.TabIndex = 28;
			_extensionLabel.Text = "Extension";
			// 
			// _documentNameLabel
			// 
			_documentNameLabel.AutoSize = true;
			_documentNameLabel.Location = new Point(7, 49);
			_documentNameLabel.Name = "_documentNameLabel";
			_documentNameLabel.Size = new Size(35, 13);
			_documentNameLabel.TabIndex = 29;
			_documentNameLabel.Text = "Name";
			// 
			// _documentContentTextBox
			// 
			_documentContentTextBox.Location = new Point(458, 98);
			_documentContentTextBox.Name = "_documentContentTextBox";
			_documentContentTextBox.Size = new Size(224, 20);
			_documentContentTextBox.TabIndex = 15;
			// 
			// _documentStatusComboBox
			// 
			_documentStatusComboBox.DocumentStatus = -1;
			_documentStatusComboBox.Location = new Point(458, 72);
			_documentStatusComboBox.Name = "_documentStatusComboBox";
			_documentStatusComboBox.Size = new Size(224, 20);
			_documentStatusComboBox.TabIndex = 13;
			// 
			// _extensionTextBox
			// 
			_extensionTextBox.Location = new Point(109, 72);
			_extensionTextBox.Name = "_extensionTextBox";
			_extensionTextBox.Size = new Size(224, 20);
			_extensionTextBox.TabIndex = 11;
			// 
			// _documentNameTextBox
			// 
			_documentNameTextBox.Location = new Point(109, 46);
			_documentNameTextBox.Name = "_documentNameTextBox";
			_documentNameTextBox.Size = new Size(224, 20);
			_documentNameTextBox.TabIndex = 8;
			// 
			// _documentIdTextBox
			// 
			_documentIdTextBox.Location = new Point(109, 20);
			_documentIdTextBox.Name = "_documentIdTextBox";
			_documentIdTextBox.Size = new Size(224, 20);
			_documentIdTextBox.TabIndex = 5;
			// 
			// _documentNumberLabel
			// 
			_documentNumberLabel.AutoSize = true;
			_documentNumberLabel.Location = new Point(7, 23);
			_documentNumberLabel.Name = "_documentNumberLabel";
			_documentNumberLabel.Size = new Size(66, 13);
			_documentNumberLabel.TabIndex = 30;
			_documentNumberLabel.Text = "Document #";
			// 
			// _archiveTypePanel
			// 
			_archiveTypePanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_archiveTypePanel.Controls.Add(_archiveGroupBox);
			_archiveTypePanel.Location = new Point(4, 4);
			_archiveTypePanel.Name = "_archiveTypePanel";
			_archiveTypePanel.Size = new Size(714, 57);
			_archiveTypePanel.TabIndex = 2;
			// 
			// _archiveGroupBox
			// 
			_archiveGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			_archiveGroupBox.Controls.Add(_archiveTypeLabel);
			_archiveGroupBox.Controls.Add(_clientCaseAttributeComboBox);
			_archiveGroupBox.Controls.Add(_archiveTypeComboBox);
			_archiveGroupBox.Controls.Add(_ccAttrAutoTextBox);
			_archiveGroupBox.Controls.Add(_libraryComboBox);
			_archiveGroupBox.Location = new Point(4, 4);
			_archiveGroupBox.Name = "_archiveGroupBox";
			_archiveGroupBox.Size = new Size(703, 50);
			_archiveGroupBox.TabIndex = 0;
			_archiveGroupBox.TabStop = false;
			_archiveGroupBox.Text = "Archive";
			// 
			// _archiveTypeLabel
			// 
			_archiveTypeLabel.AutoSize = true;
			_archiveTypeLabel.Location = new Point(8, 23);
			_archiveTypeLabel.Name = "_archiveTypeLabel";
			_archiveTypeLabel.Size = new Size(31, 13);
			_archiveTypeLabel.TabIndex = 5;
			_archiveTypeLabel.Text = "Type";
			// 
			// _clientCaseAttributeComboBox
			// 
			_clientCaseAttributeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			_clientCaseAttributeComboBox.FormattingEnabled = true;
			_clientCaseAttributeComboBox.Location = new Point(360, 20);
			_clientCaseAttributeComboBox.Name = "_clientCaseAttributeComboBox";
			_clientCaseAttributeComboBox.Size = new Size(121, 21);
			_clientCaseAttributeComboBox.TabIndex = 4;
			// 
			// _archiveTypeComboBox
			// 
			_archiveTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			_archiveTypeComboBox.FormattingEnabled = true;
			_archiveTypeComboBox.Location = new Point(109, 20);
			_archiveTypeComboBox.Name = "_archiveTypeComboBox";
			_archiveTypeComboBox.Size = new Size(224, 21);
			_archiveTypeComboBox.TabIndex = 1;
			// 
			// _ccAttrAutoTextBox
			// 
			_ccAttrAutoTextBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			_ccAttrAutoTextBox.Location = new Point(495, 20);
			_ccAttrAutoTextBox.Margin = new Padding(0);
			_ccAttrAutoTextBox.Name = "_ccAttrAutoTextBox";
			_ccAttrAutoTextBox.Size = new Size(187, 24);
			_ccAttrAutoTextBox.TabIndex = 2;
			// 
			// _libraryComboBox
			// 
			_libraryComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			_libraryComboBox.FormattingEnabled = true;
			_libraryComboBox.Location = new Point(360, 20);
			_libraryComboBox.Name = "_libraryComboBox";
			_libraryComboBox.Size = new Size(322, 21);
			_libraryComboBox.TabIndex = 3;
			_libraryComboBox.Visible = false;
			// 
			// DocumentSearchPanel
			// 
			Controls.Add(_mainPanel);
			Name = "DocumentSearchPanel";
			Size = new Size(721, 373);
			_mainPanel.ResumeLayout(false);
			_buttonPanel.ResumeLayout(false);
			_documentGroupBox.ResumeLayout(false);
			_documentGroupBox.PerformLayout();
			_emailGroupBox.ResumeLayout(false);
			_emailGroupBox.PerformLayout();
			((ISupportInitialize)(_emailSendBeforeDateTimePicker.Properties.VistaTimeProperties)).EndInit();
			((ISupportInitialize)(_emailSendBeforeDateTimePicker.Properties)).EndInit();
			((ISupportInitialize)(_emailReceivedBeforeDateTimePicker.Properties.VistaTimeProperties)).EndInit();
			((ISupportInitialize)(_emailReceivedBeforeDateTimePicker.Properties)).EndInit();
			((ISupportInitialize)(_emailSendAfterDateTimePicker.Properties.VistaTimeProperties)).EndInit();
			((ISupportInitialize)(_emailSendAfterDateTimePicker.Properties)).EndInit();
			((ISupportInitialize)(_emailReceivedAfterDateTimePicker.Properties.VistaTimeProperties)).EndInit();
			((ISupportInitialize)(_emailReceivedAfterDateTimePicker.Properties)).EndInit();
			((ISupportInitialize)(_createdBeforeDateTimePicker.Properties.VistaTimeProperties)).EndInit();
			((ISupportInitialize)(_createdBeforeDateTimePicker.Properties)).EndInit();
			((ISupportInitialize)(_modifiedBeforeDateTimePicker.Properties.VistaTimeProperties)).EndInit();
			((ISupportInitialize)(_modifiedBeforeDateTimePicker.Properties)).EndInit();
			((ISupportInitialize)(_createdAfterDateTimePicker.Properties.VistaTimeProperties)).EndInit();
			((ISupportInitialize)(_createdAfterDateTimePicker.Properties)).EndInit();
			((ISupportInitialize)(_modifiedAfterDateTimePicker.Properties.VistaTimeProperties)).EndInit();
			((ISupportInitialize)(_modifiedAfterDateTimePicker.Properties)).EndInit();
			_archiveTypePanel.ResumeLayout(false);
			_archiveGroupBox.ResumeLayout(false);
			_archiveGroupBox.PerformLayout();
			ResumeLayout(false);
		}
		#endregion

        #region private.helper.class
        /// <summary>
        /// Wraps a library descriptor so the library dropdown can hold it and display its name.
        /// </summary>
        private class LibraryComboItem
        {
            private IDocumentLibraryInfoDescriptor _libDes = null;

            public LibraryComboItem(IDocumentLibraryInfoDescriptor libDes)
            {
                _libDes = libDes;
            }

			public IDocumentLibraryInfoDescriptor LibraryDescriptor
			{
				get { return _libDes; }
			}

            public override string ToString()
            {
                // The ComboBox displays items through ToString, so the library's Name is what the
                // user sees.
                return _libDes.Name;
            }
        }
        #endregion
	}
}
