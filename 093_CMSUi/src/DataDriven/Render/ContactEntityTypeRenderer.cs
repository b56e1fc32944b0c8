/*
 * Lets a user pick a contact entity for a data-driven field, shows the choice in a read-only text
 * box, and copies mapped values from that contact into the owning record's attributes. A lookup
 * starts from the Find button, Ctrl+F or a double-click on an empty box. It runs EntitySearchForm,
 * turns the chosen entity or party into a contact ID, reloads that contact and wraps it with
 * ContactEntitySqlTypeFactory before assigning Value. Every Value assignment goes through
 * SetValue, which refreshes the text and buttons, runs validation and may raise ValueChanged.
 * Initialise must run before a lookup so that the attach prefix, category filters and display
 * format read from configuration take effect. Once a value is set, AutoPopulateContactAttributes
 * pushes contact attributes into info.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;

using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Persistence;
using CMS.Business.Contact;
using CMS.Business.Hooks;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Entity;
using EntitySearchForm = CMS.Ui.Forms.Entity.EntitySearchForm;
using CMS.Ui.Diary.Contact;
using CMS.Business.Diary;
using CMS.Business.Domain;
using CMS.Ui.Util;
using CMS.Util;

namespace CMS.Ui.DataDriven.Render
{
    public class ContactEntityTypeRenderer : ADefaultRenderer
    {
        #region Instance Globals
        //holds a reference to the associated contact info
        private IDataDrivenInfo contactInfo = null;
        //holds the value of the configuration attribute to attach the contact attributes to
        private string attachTo = String.Empty;
        /// <summary>
        /// Category names from configuration; each one is turned into a search decorator in
        /// OnLookupClicked and is created first if it does not exist.
        /// </summary>
        private List<string> categories = new List<string>();
        /// <summary>
        /// Key searched case-insensitively in an attribute model's Attributes to find which contact
        /// attribute role feeds that field.
        /// </summary>
        private static readonly string CONTACT_ROLE = "contactattribute";
        /// <summary>
        /// Configuration keys read by Initialise; DISPLAY_FORMAT is matched against the Description
        /// text of the enum values below.
        /// </summary>
        private static readonly string ATTACHTO = "attachto";
        private static readonly string CONTACT_CATEGORY = "contactcategory";
        private static readonly string DISPLAY_FORMAT = "displayFormat";
        /// <summary>
        /// Chooses how SetValue builds the text box text; the Description strings are what
        /// configuration values are compared with.
        /// </summary>
        private enum DisplayFormats
        {
            [Description("Name")]
            NAME,
            [Description("NameAndCompany")]
            NAME_AND_COMPANY,
            [Description("AggregateParty")]
            AGGREGATE_PARTY
        }

        /// <summary>
        /// With AGGREGATE_PARTY, SetValue keeps the "Name\Company" text it builds first, with no
        /// override.
        /// </summary>
        private DisplayFormats displayFormat = DisplayFormats.AGGREGATE_PARTY;
        #endregion

        #region Looks

        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.Button findButton;
        private System.Windows.Forms.Button openButton;
        /// <summary>
        /// Read-only editor, so its text changes only through SetValue, CopyValue or the lookup and
        /// edit handlers.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit textBox;
        private IContainer components = null;
        /// <summary>
        /// Passed to the search form as ShowParties.
        /// </summary>
        private bool allowPartyAggregation = true;
        /// <summary>
        /// Whether or not this renderer aggregates parties
        /// </summary>
        public bool AllowPartyAggregation
        {
            get
            {
                return allowPartyAggregation;
            }
            // Setting true while the format is AGGREGATE_PARTY switches it to NAME, so the default
            // renderer shows just the contact name. Setting false never changes the format.
            set
            {
                allowPartyAggregation = value;
                if ((allowPartyAggregation) && (displayFormat == DisplayFormats.AGGREGATE_PARTY))
                {
                    displayFormat = DisplayFormats.NAME;
                }
            }
        }
        #endregion

        #region Construction
        public ContactEntityTypeRenderer()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }

        /// <summary>
        /// Runs after InitializeComponent because the text box must already exist before handlers
        /// are wired to it. When "cms.renderer.fix.height" is true, the control's height is capped
        /// at its current Height.
        /// </summary>
        void CustomInitializeComponent()
        {
            this.textBox.DoubleClick += new EventHandler(OnEditClicked);
            this.textBox.KeyDown += new KeyEventHandler(OnKeyDown);

            if (CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
            {
                MaximumSize = new System.Drawing.Size(MAX_WIDTH, Height);
            }
        }
        #endregion

        #region Update Overrides

        /// <summary>
        /// Focus is reported from the editor only, so focus on the Find or Open buttons does not
        /// count.
        /// </summary>
        public override bool HasUserFocus { get { return textBox.EditorContainsFocus; } }
        public override event EventHandler ValueChanged;
        /// <summary>
        /// Only the Find button is disabled in display-only mode; Open keeps its state, and the key
        /// and double-click handlers check displayOnly themselves.
        /// </summary>
        public override bool DisplayOnly
        {
            get
            {
                return base.displayOnly;
            }
            set
            {
                this.displayOnly = value;
                findButton.Enabled = !value;
            }
        }

        /// <summary>
        /// Applies a new contact (or null) to the field. notifyingChanges is swapped in for the
        /// duration of the call and restored in finally, so a nested or failing call never leaves
        /// the caller's notification setting changed.
        /// </summary>
        public override void SetValue(object value, bool notifyChanges)
        {
            bool lastNotifyValue = notifyingChanges;
            notifyingChanges = notifyChanges;
            try
            {
                // Any value that is not an IDataDrivenInfo is treated like null and clears the
                // field.
                contactInfo = value as IDataDrivenInfo;
                if (contactInfo != null)
                {
                    findButton.Text = "Edit";
                    openButton.Enabled = true;

                    #region Get company where contact is directly involved in
                    // A company name is found only along a single path: exactly one involvement,
                    // then exactly one party on it, then that party's ENTITY attribute holding an
                    // IDataDrivenInfo. Zero or several at either step leaves the name empty.
                    string companyName = string.Empty;
                    IDataDrivenAttribute attribute = EntityUtil.GetAttribute(KnownEntityAttributeRoles.ENTITIES, contactInfo);
                    if ((attribute != null) && (attribute.Value is OneToManyCollection)
                        && ((attribute.Value as OneToManyCollection).Count == 1))
                    {
                        attribute = EntityUtil.GetAttribute(KnownEntityAttributeRoles.PARTIES, (attribute.Value as OneToManyCollection)[0]);
                        if ((attribute != null) && (attribute.Value is OneToManyCollection))
                        {
                            OneToManyCollection partyCollection = attribute.Value as OneToManyCollection;
                            if ((partyCollection != null) && (partyCollection.Count == 1))
                            {
                                IDataDrivenAttribute partyAttribute = EntityUtil.GetAttribute(KnownContactAttributeRoles.ENTITY, partyCollection[0]);
                                IDataDrivenInfo party = ((partyAttribute != null) && (partyAttribute.Value is IDataDrivenInfo))
                                    ? partyAttribute.Value as IDataDrivenInfo : null;
                                if (party != null)
                                {
                                    companyName = party.Name;
                                }
                            }
                        }
                    }
                    #endregion

                    // Default text, e.g. contact "Smith" with company "Acme" gives "Smith\Acme";
                    // with no company just "Smith". The two branches below replace it for
                    // NAME_AND_COMPANY and NAME.
                    textBox.Text = (!String.IsNullOrEmpty(companyName))
                        ? String.Format("{0}\\{1}", contactInfo.Name, companyName)
                        : contactInfo.Name;

                    if (displayFormat == DisplayFormats.NAME_AND_COMPANY)
                    {
                        // Uses the value's own ToString, so the exact text depends on the wrapped
                        // contact type.
                        textBox.Text = value.ToString();
                    }
                    else if ((displayFormat == DisplayFormats.NAME) && (value is IDataDrivenInfo))
                    {
                        textBox.Text = (value as IDataDrivenInfo).Name;
                    }
                }
                else
                {
                    openButton.Enabled = false;
                    textBox.Text = String.Empty;
                }
                // Validation runs before listeners are told, so a ValueChanged handler sees the
                // updated validation state.
                RunValidation();
                // Listeners are notified only when the caller asked for it and the field is
                // editable.
                if (notifyingChanges && !DisplayOnly && ValueChanged != null)
                {
                    ValueChanged(this, new System.EventArgs());
                }
            }
            finally
            {
                notifyingChanges = lastNotifyValue;
            }
        }

        public override object Value { get { return contactInfo; } set { SetValue(value, true); } }

        /// <summary>
        /// Write-only. A non-null value goes through Value, so the event fires with notification.
        /// Null clears the field directly: it skips SetValue, RunValidation and the open button,
        /// and raises ValueChanged even in display-only mode.
        /// </summary>
        public override object CopyValue
        {
            set
            {
                if (value != null)
                {
                    this.Value = value;
                }
                else
                {
                    contactInfo = null;
                    textBox.Text = String.Empty;
                    if (ValueChanged != null)
                    {
                        ValueChanged(this, new EventArgs());
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns false without reading any keys when the base initialisation fails.
        /// </summary>
        public override bool Initialise(System.Collections.Hashtable configAttributes)
        {
            if (!base.Initialise(configAttributes))
            {
                return false;
            }

            if (configAttributes.ContainsKey(ATTACHTO))
            {
                this.attachTo = Convert.ToString(configAttributes[ATTACHTO]);
            }

            // Both category keys accept a ';'-separated list, e.g. "Client;Supplier" becomes two
            // entries. CATEGORY is checked second, so when both keys are present its list wins.
            if (configAttributes.ContainsKey(CONTACT_CATEGORY))
            {
                this.categories = new List<string>(Convert.ToString(configAttributes[CONTACT_CATEGORY]).Split(';'));
            }

            if (configAttributes.ContainsKey(CATEGORY))
            {
                this.categories = new List<string>(Convert.ToString(configAttributes[CATEGORY]).Split(';'));
            }

            // A present but empty format, or "NameAndCompany" in any letter case, selects
            // NAME_AND_COMPANY. Any other text leaves the current format in place.
            if (configAttributes.ContainsKey(DISPLAY_FORMAT))
            {
                string format = configAttributes[DISPLAY_FORMAT] as string;
                if (string.IsNullOrEmpty(format) || CaseInsensitiveComparer.Default.Compare(format, EnumUtil.GetDescription(DisplayFormats.NAME_AND_COMPANY)) == 0) 
                {
                    this.displayFormat = DisplayFormats.NAME_AND_COMPANY;
                }
            }
            return true;
        }

        /// <summary>
        /// The panel holding the text box and both buttons is what the base renderer treats as the
        /// value control.
        /// </summary>
        protected override Control getValueControl()
        {
            return this.panel;
        }
        #region Events
        /// <summary>
        /// Ctrl+F searches with the text currently shown. Delete or Backspace clears the contact
        /// and raises a notified change.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (!displayOnly && e.KeyCode == Keys.F && e.Control && findButton.Enabled)
            {
                OnLookupClicked(textBox.Text);
                return;
            }

            if (!displayOnly && (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back))
            {
                SetValue(null, true);
            }
        }

        //triggered by button
        private void OnButtonClick(object sender, System.EventArgs e)
        {
            // An empty search text skips AutoSearch, so the search dialog is always shown.
            OnLookupClicked(String.Empty);
        }

        /// <summary>
        /// Resolves the user's choice to a contact and assigns it. First a search entity (and
        /// possibly a master party) is picked, then it is mapped to a contact ID in the extending
        /// contact model, then the contact is reloaded and wrapped.
        /// </summary>
        private void OnLookupClicked(string searchText)
        {
            EntitySearchForm form = new EntitySearchForm(false);
            form.DependencyChain = this.Info.DependencyChain;
            form.ShowParties = AllowPartyAggregation;
            form.AllowCopy = false;
            form.ExtendingModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CONTACT);
            // Each configured category adds its ReplacementPrefix as a decorator only once. A
            // category whose lookup and creation both fail is skipped, and the decorators are set
            // only if at least one prefix is left.
            if ((categories != null) && (categories.Count > 0))
            {
                List<string> lFilters = new List<string>();
                foreach (string cat in categories)
                {
                    // Ensure the category exists
                    ContactCategoryInfo info = ContactCategoryMgmtSessionSingleton.Session.GetContactCategoryName(cat);
                    if (info == null)
                    {
                        // A missing category is created with INVALID_ID and the category name used
                        // for both name arguments.
                        info = new ContactCategoryInfo(CMS.Business.Util.InfoBase.INVALID_ID, cat, cat);
                        if (!ContactCategoryMgmtSessionSingleton.Session.CreateContactCategory(ref info, CMS.Ui.Util.Authentication.Instance.LoggedOnUser))
                        {
                            info = null;
                        }
                    }
                    if ((info != null) && (!lFilters.Contains(info.ReplacementPrefix)))
                    {
                        lFilters.Add(info.ReplacementPrefix);
                    }
                }
                if (lFilters.Count > 0)
                {
                    form.Decorators = lFilters;
                }
            }

            form.StartPosition = FormStartPosition.CenterScreen;
            Cursor.Current = Cursors.WaitCursor;
            List<EntityInvolvement> involvement = null;
            IDataDrivenEntityInfoDescriptor entity = null;
            IDataDrivenEntityInfoDescriptor party = null;
            int partyID = CMS.Business.Util.InfoBase.INVALID_ID;
            // Result counts decide the path: several results fill the form for the user to pick,
            // exactly one is taken directly along with its involvement so no dialog is needed, and
            // none leaves the text in the form's search box.
            if (!String.IsNullOrEmpty(searchText))
            {
                //search the database for the entity
                //using the text provided
                Dictionary<IDataDrivenEntityInfoDescriptor, List<string>> results = form.AutoSearch(searchText);
                if ((results != null) && (results.Count > 1))
                {
                    //show list of results
                    form.Results = results;
                    form.ResultsView.Focus();
                }
                else if ((results != null) && (results.Count == 1))
                {
                    //set the values
                    foreach (IDataDrivenEntityInfoDescriptor res in results.Keys)
                    {
                        entity = res;
                        break;
                    }
                    involvement = EntityUtil.Instance.FindEntityInvolvement(entity);
                }
                else
                {
                    form.AutoSearchText = searchText;
                }
            }
            // The dialog opens unless the single-result path produced both an entity and its
            // involvement; Cancel abandons the lookup.
            if ((entity == null) || (involvement == null))
            {
                //ok now show the form.
                DialogResult result = form.ShowDialog();
                if (result == DialogResult.Cancel)
                {
                    return;
                }
                entity = form.SelectedEntity;
                party = form.SelectedMasterEntity;
                // partyID falls back to the entity's own ID when no master party was chosen; that
                // is what later selects the "without parties" form.
                partyID = (party != null) ? party.ID : entity.ID;
                // Involvement comes from the party when it differs from the entity, otherwise from
                // the entity unless one is already known.
                if ((party != null) && (party != entity))
                {
                    involvement = EntityUtil.Instance.FindEntityInvolvement(party);
                }
                else
                {
                    if ((involvement == null) || (involvement.Count == 0))
                    {
                        involvement = EntityUtil.Instance.FindEntityInvolvement(entity);
                    }
                }
            }
            #region get involvement
            int contactID = CMS.Business.Util.InfoBase.INVALID_ID;
            // Model IDs are compared case-insensitively. When neither the entity nor the party is
            // itself a contact, the involvement rows are searched for contact rows.
            if ( (entity != null) && (string.Compare(entity.ModelId, form.ExtendingModel.ID, true) == 0) )
            {
                contactID = entity.ID;
            }
            else if ((party != null) && (string.Compare(party.ModelId, form.ExtendingModel.ID, true) == 0))
            {
                contactID = party.ID;
            }
            else
            {
                // we need to specifically select the contact involvement
                List<EntityInvolvement> rows = new List<EntityInvolvement>();
                // only show contacts
                foreach (EntityInvolvement involve in involvement)
                {
                    if (string.Compare(involve.ModelName, form.ExtendingModel.ID, true) == 0)
                    {
                        rows.Add(involve);
                    }
                }

                // No contact row shows a message and stops; one row is used directly; several open
                // a selection dialog, and Cancel there stops too.
                if (rows.Count == 0)
                {
                    MessageBox.Show(string.Format("'{0}' is not a {1}", entity.Name, form.ExtendingModel.ModelName),
                                    DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (rows.Count == 1)
                {
                    contactID = rows[0].Id;
                }
                else
                {
                    // launch the selection dialog
                    EntityInvolvementSelectionForm selectionForm = new EntityInvolvementSelectionForm();
                    selectionForm.Involvement = rows;
                    selectionForm.StartPosition = FormStartPosition.CenterScreen;
                    if (selectionForm.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }
                    contactID = selectionForm.SelectedInvolvement.Id;
                }
            }
            #endregion
            // This local contactInfo hides the field; the field changes only when Value is
            // assigned below.
            IDataDrivenInfo contactInfo = EntityUtil.Instance.Session.FindByPrimaryKey(form.ExtendingModel.ID, contactID);
            if (contactInfo == null)
            {
                MessageBox.Show(string.Format("The contact {0} no longer exists.", entity.Name),
                                DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

	        // In the single-result path partyID is still INVALID_ID, so this check is skipped.
	        // Otherwise it is replaced by the ID in the reloaded contact's "entity" attribute when
	        // that holds an IDataDrivenInfo.
	        if (partyID != CMS.Business.Util.InfoBase.INVALID_ID)
	        {
		        //now check the involvement
		        IDataDrivenAttribute attribute = EntityUtil.GetAttribute("entity", contactInfo);
                if ((attribute != null) && (attribute.Value is IDataDrivenInfo))
                {
                    partyID = (attribute.Value as IDataDrivenInfo).ID;
                }
	        }

            #region Set Value
            // When the party resolves to the chosen entity itself, the contact is stored without
            // parties; otherwise it is tied to the chosen entity's ID.
            if (partyID == entity.ID)
            {
                Value = ContactEntitySqlTypeFactory.ContactWithoutParties(contactInfo);
            }
            else
            {
                Value = ContactEntitySqlTypeFactory.ContactWithSelectedParty(contactInfo, entity.ID);
            }
            #endregion

            // Must follow the Value assignment, because auto-population reads the contactInfo
            // field that SetValue has just set.
            AutoPopulateContactAttributes();
        }

        // The case when a user edits a contact person. 
        private void OnEditClicked(object sender, EventArgs e)
        {
            // Reached by double-clicking the text box or pressing Open. An empty field starts a
            // lookup with the shown text instead of editing.
            if (displayOnly)
            {
                return;
            }

            if (contactInfo == null)
            {
                //allow user to lookup the value
                OnLookupClicked(textBox.Text);
            }
            else
            {
                #region get involvement
                // Walks ENTITIES (needs exactly one), then PARTIES, then "Party", taking the first
                // item at the last two steps. Any gap leaves partyID as INVALID_ID.
                int partyID = CMS.Business.Util.InfoBase.INVALID_ID;
                IDataDrivenAttribute attribute = EntityUtil.GetAttribute(KnownEntityAttributeRoles.ENTITIES, contactInfo);
                if ((attribute != null) && (attribute.Value is OneToManyCollection) && ((attribute.Value as OneToManyCollection).Count == 1))
                {
                    attribute = EntityUtil.GetAttribute(KnownEntityAttributeRoles.PARTIES, (attribute.Value as OneToManyCollection)[0]);
                    if ((attribute != null) && (attribute.Value is OneToManyCollection) && ((attribute.Value as OneToManyCollection).Count > 0))
                    {
                        attribute = EntityUtil.GetAttribute("Party", (attribute.Value as OneToManyCollection)[0]);
                        if ((attribute != null) && (attribute.Value is OneToManyCollection) && ((attribute.Value as OneToManyCollection).Count > 0))
                        {
                            partyID = ((attribute.Value as OneToManyCollection)[0]).ID;
                        }
                    }
                }
                #endregion


                // Reload the entity via session to get fresh info
                IDataDrivenInfo entity = EntityUtil.Instance.Session.FindByPrimaryKey(contactInfo.Model.ID, contactInfo.ID);
                // The contact is reloaded first so the editor opens current data, and a record
                // deleted in the meantime is reported instead of opened.
                if (entity == null)
                {
                    MessageBox.Show(string.Format("The contact {0} no longer exists.", contactInfo.Name),
                                    DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // A false result from the contact editor leaves the field unchanged.
                if (!ContactUiController.Open(entity, false))
                {
                    return;
                }


                #region Update the type
        // Rebuilds "Category Type" from the sorted business types joined by ';', e.g. Supplier and
        // Client become "Client;Supplier".
        IDataDrivenAttribute categoryAttr = EntityUtil.GetAttribute("Category Type", entity);
                if (categoryAttr != null)
                {
                    StringBuilder types = new StringBuilder();
                    List<string> lTypes = ContactDataDrivenContextHook.BusinessTypes(entity);
                    lTypes.Sort();
                    foreach (string type in lTypes)
                    {
                        if (types.Length != 0)
                        {
                            types.Append(';');
                        }
                        types.Append(type);
                    }
                    categoryAttr.Value = types.ToString();
                    // Clear the dirty flag as we cannot save to two tables in one action
                    categoryAttr.IsDirty = false;
                }
                #endregion

                #region Recreate Contact
                // Without a party found on the reloaded path, the contact is wrapped without
                // parties; otherwise it is bound to that party ID.
                Value = (partyID == CMS.Business.Util.InfoBase.INVALID_ID)
                    ? ContactEntitySqlTypeFactory.ContactWithoutParties(entity)
                    : ContactEntitySqlTypeFactory.ContactWithSelectedParty(entity, partyID);
                #endregion

                // Refreshes mapped fields, since the user may have changed the contact in the
                // editor.
                AutoPopulateContactAttributes();
            }
        }

        #region Helper Methods

        /// <summary>
        /// gets the contact auto populate role
        /// </summary>
        /// <param name="attribute"></param>
        /// <returns></returns>
        protected string GetContactAutopopulateRole(IDataDrivenAttribute attribute)
        {
            //look for the attribute on the attribute model.
            foreach (string key in attribute.Model.Attributes.Keys)
            {
                // Keys are compared case-insensitively; the first match wins and its value's
                // ToString is the role. Empty means the attribute is not fed from the contact.
                if (String.Compare(key, CONTACT_ROLE, true) == 0)
                {
                    return attribute.Model.Attributes[key].ToString();
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// autopopulates the extended fields in with values from the contact (if they exist)
        /// </summary>
        protected void AutoPopulateContactAttributes()
        {
            // Nothing is filled in when there is no info record to write into.
            if (info == null)
            {
                return;
            }

            //get each of the extended attributes
            foreach (IDataDrivenAttribute attribute in info.Attributes)
            {
                //check if the extended attribute is of the correct role, then we are good to go
                string role = GetContactAutopopulateRole(attribute);

                if (String.IsNullOrEmpty(role))
                {
                    continue;
                }

                //check here if the autopopulate role has the roleToAttachTo prefix for filtering
                if (!String.IsNullOrEmpty(attachTo) && !role.StartsWith(attachTo))
                {
                    continue;
                }

                //remove the attachto - e.g. contactxyz.attribute remove from role
                //need to check nullness of the attachto string to prevent
                //truncating all of the roles if people use the config forgetfully or wrongly
                //used to prevent an internal server error
                if (!String.IsNullOrEmpty(attachTo))
                {
                    try
                    {
                        // Takes the segment after the first '.', so "contactxyz.phone" gives
                        // "phone" and "a.b.c" gives "b". A role without '.' makes the index throw;
                        // the catch keeps it unchanged.
                        role = role.Split(new char[] { '.' })[1];
                    }
                    catch (Exception)
                    {
                        //do nothing here as this is just a remove of the attachto
                        //and we want the exact role side
                    }
                }

                // Roles with no matching attribute on the selected contact are skipped, leaving
                // the target field as it was.
                IDataDrivenAttribute contactAttribute = EntityUtil.GetAttribute(role, contactInfo);
                if (contactAttribute == null)
                {
                    continue;
                }

                //and set the value of the attribute
                attribute.Value = contactAttribute.Value;
            }
        }
        #endregion


        #region IDisplayable Members

        /// <summary>
        /// Disposes the designer container if one exists, then lets the base class release the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// required method to initialise the component
        /// </summary>
        private void InitializeComponent()
        {
            this.ddLabel = new System.Windows.Forms.Label();
            this.findButton = new System.Windows.Forms.Button();
            this.openButton = new System.Windows.Forms.Button();
            this.textBox = new DevExpress.XtraEditors.TextEdit();
            this.SuspendLayout();
            // 
            // label
            // 
            this.ddLabel.AutoSize = true;
            this.ddLabel.Location = new System.Drawing.Point(8, 8);
            this.ddLabel.Name = "label";
            this.ddLabel.Size = new System.Drawing.Size(81, 13);
            this.ddLabel.TabIndex = 0;
            this.ddLabel.Text = "Label is a horse";
            this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBox
            // 
            this.textBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right;
            this.textBox.Location = new System.Drawing.Point(0, 4);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(309, 20);
            this.textBox.TabIndex = 1;
            this.textBox.EditValue = string.Empty;
            this.textBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.textBox.Properties.ReadOnly = true;
            this.textBox.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            this.textBox.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.textBox.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
            // 
            // findButton
            // 
            this.findButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.findButton.Location = new System.Drawing.Point(312, 3);
            this.findButton.Name = "findButton";
            this.findButton.Size = new System.Drawing.Size(50, 21);
            this.findButton.TabIndex = 1;
            this.findButton.Text = "Find";
            this.findButton.UseVisualStyleBackColor = true;
            this.findButton.Click += new System.EventHandler(this.OnButtonClick);
            // 
            // openButton
            // 
            this.openButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.openButton.Location = new System.Drawing.Point(365, 3);
            this.openButton.Name = "openButton";
            this.openButton.Size = new System.Drawing.Size(50, 21);
            this.openButton.TabIndex = 3;
            this.openButton.Enabled = false;
            this.openButton.Text = "Open";
            this.openButton.UseVisualStyleBackColor = true;
            this.openButton.Click += new System.EventHandler(this.OnEditClicked);
            //
            // panel
            //
            this.panel = new System.Windows.Forms.Panel();
            this.panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel.Location = new System.Drawing.Point(93, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size (414, 28);
            this.panel.MaximumSize = new System.Drawing.Size (2000, 28);
            this.panel.Controls.Add(this.textBox);
            this.panel.Controls.Add(this.findButton);
            this.panel.Controls.Add(this.openButton);
            // 
            // ContactEntityTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel);
            this.Controls.Add(this.ddLabel);
            this.Name = "ContactEntityTypeRenderer";
            this.Size = new System.Drawing.Size(516, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
        #endregion
}
