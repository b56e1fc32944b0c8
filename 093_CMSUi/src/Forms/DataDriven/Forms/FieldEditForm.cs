/*
 * Lets a user edit one field (attribute) of a data-driven model: a deep copy of the attribute is
 * loaded into the controls, and on save the edited values are written back onto that copy before
 * the dialog closes with OK. The caller passes the attribute and its model through
 * SetAttributeAndModel, which sets Attribute before Model because the Model setter compares each
 * model attribute with Attribute. The replacement tags shown in the grid live in ReplacementTags.
 * Tag names used by the model's other attributes are collected in existingTagNames so duplicates
 * can be flagged. The Save button is enabled only while both the name check and the tag check
 * pass. User-defined attributes that are saved are appended to the newAttributes list, which can
 * be supplied by the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Domain;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.DataDriven.Render;
using CMS.Ui.Forms.DataDriven.Forms.DataTypes;
using CMS.Ui.Util;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

namespace CMS.Ui.Forms.DataDriven.Forms
{
    /// <summary>
    /// Dialog for creating or editing a single field. The result is reported through DialogResult,
    /// the Attribute property (the edited copy) and, for user-defined fields, the shared
    /// newAttributes list.
    /// </summary>
    public class FieldEditForm : CMSForm
    {

       #region Fields

        /// <summary>
        /// Assembly-qualified type name that is written to the calculation formatter's ClassName
        /// and "class" entry on save, when the previous formatter had no "class" value of its own.
        /// </summary>
        private const string UNIVERSAL_FORMATTER = "CMS.Business.DataDriven.UniversalAttributeCalculationFormatter,CMSDataDrivenServerLibrary";

        /// <summary>
        /// Cache behind SelectedAttributeType. While it is null, the getter falls back to the row
        /// currently selected in the type combo.
        /// </summary>
        private AAttributeType setAttributeType;
        /// <summary>
        /// Set by SetReplacementsAsUserDefined. When true, saving strips every existing replacement
        /// tag from the attribute, not only the user-defined ones, before the grid tags are written
        /// back.
        /// </summary>
        private bool userDefinedReplacements = false;
        private ListView removedAttributeListView = null;
        /// <summary>
        /// The working copy being edited. The Attribute setter stores a deep copy, so edits stay
        /// off the caller's object unless the caller reads Attribute back after OK.
        /// </summary>
        private IDataDrivenAttributeModel attribute = null;
        private IDataDrivenModel model = null;
        /// <summary>
        /// Attributes already created in this designer session but not yet part of the model. It is
        /// consulted for index, role and name uniqueness, and a saved user-defined attribute is
        /// appended to it.
        /// </summary>
        private List<IDataDrivenAttributeModel> newAttributes = new List<IDataDrivenAttributeModel>();
        /// <summary>
        /// Attribute types offered in the type combo. The binding source can also receive an
        /// OtherAttributeType added by SetAttributeType.
        /// </summary>
        private List<AAttributeType> AttributeTypes = new List<AAttributeType>();
        /// <summary>
        /// Rows of the tag grid, bound through displayReplacementBindingSource. Each row wraps a
        /// replacement tag together with the attribute type used to render it.
        /// </summary>
        private List<DisplayReplacement> ReplacementTags = new List<DisplayReplacement>();
        private Color defaultColor = Color.White;
        /// <summary>
        /// Tags belonging to the model's other attributes, filled by the Model setter. A grid tag
        /// matching one of them, ignoring case, counts as in use and is marked Duplicate.
        /// </summary>
        private List<string> existingTagNames = new List<string>();
        private bool fromCopy = false;
        /// <summary>
        /// Name check result. Combined with validTag to decide whether the Save button is enabled.
        /// </summary>
        private bool validText = true;
        /// <summary>
        /// Tag check result, recomputed from the grid rows' warnings each time a tag cell is drawn.
        /// </summary>
        private bool validTag = true;
        /// <summary>
        /// Computed in SetAttributeAndModel before Attribute is assigned, so the Attribute setter
        /// can disable the list-elements text box for protected fields.
        /// </summary>
        private bool isProtectedAttribute = false;
        /// <summary>
        /// Also set before Attribute is assigned, because the setter calls UpdateProperties, which
        /// hides several standard properties for read-only fields.
        /// </summary>
        private bool isReadOnlyAttribute = false;

        #endregion Fields

        #region Constructor / Initialiser

        /// <summary>
        /// InitializeComponent must run first because CustomInitializeComponent fills the controls
        /// it creates. The tag grid and the formatter lookup get their data sources afterwards.
        /// </summary>
        public FieldEditForm()
        {
            // Builds every control, layout item and binding source and wires the event handlers.
            InitializeComponent();

            CustomInitializeComponent();
            displayReplacementBindingSource.DataSource = ReplacementTags;

            // Supplies the list of tag formatters that the grid's format column offers.
            iReplacementFormatterBindingSource.DataSource = FormsDesignerHelper.GetITagFormatters();
        }

        /// <summary>
        /// Wires Enter/Space and double-click on the property list to the toggle handler. Fills the
        /// model combo, skipping client, case and generic-case models and the model named "_blank",
        /// and selects the first model. Loads the attribute types and selects the string renderer
        /// type; because no attribute is passed, no OtherAttributeType can be added at this point.
        /// Finally it shows the advanced tab only to users with READ permission on "Edit Advanced
        /// Form Properties" and allows editing it only with UPDATE.
        /// </summary>
        private void CustomInitializeComponent()
        {
            // set up the double click event for the property list to perform the toggling
            // couldn't do it in the designer so do it here
            propertyListView.DoubleClick += this.OnPropertyDoubleClick;

            propertyListView.KeyDown += PropertyListView_KeyDown;

            this.Text = string.Format("{0} - Forms Designer - New Field", DomainManager.Instance.Domain);

            //we don't want to see all the models in here so that is why
            //we are filtering here

            foreach (IDataDrivenModel item in DDMdlCache.Instance.GetModels(false).Values)
            {
                if (item is IDataDrivenClientModel
                   || item is IGenericCaseDataDrivenModel
                   || item is IDataDrivenCaseModel
                   || item.ModelName == "_blank")
                {
                    continue;
                }
                modelComboBox.Items.Add(item);
            }

            if (modelComboBox.Items.Count > 0)
            {
                modelComboBox.SelectedIndex = 0;
            }


            AttributeTypes = FormsDesignerHelper.GetAttributeTypes(this);
            aAttributeTypeBindingSource.DataSource = AttributeTypes;
            SetAttributeType("CMS.Ui.DataDriven.Render.StringTypeRenderer", null);

            advancedPropertiesTabPage.PageVisible = RoleController.Instance.HasPermission("Edit Advanced Form Properties", new List<string>() { "READ" }, Authentication.Instance.LoggedOnUser.ID);
            advancedPropertiesGridView.OptionsBehavior.Editable = RoleController.Instance.HasPermission("Edit Advanced Form Properties", new List<string>() { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID);
        }

        /// <summary>
        /// Entry point for editing an existing field. The flags are computed first so the setters
        /// can use them. Attribute is set before Model because the Model setter skips the edited
        /// attribute's own tags by comparing Identifier values. For read-only fields the formula,
        /// formatter, default-value and tag controls are then disabled, and the title is marked.
        /// </summary>
        public void SetAttributeAndModel(IDataDrivenAttributeModel att, IDataDrivenModel mod)
        {
            // Protected fields keep their list-elements text box disabled in the Attribute setter.
            isProtectedAttribute = FormsDesignerHelper.IsAttributeProtected(mod, att);
            isReadOnlyAttribute = FormsDesignerHelper.IsAttributeReadOnly(mod, att);
            // Triggers the full population of the form from a deep copy of att; a null att leaves
            // the form as it is.
            Attribute = att;
            // Fills the same-as combos and existingTagNames; a null model is ignored.
            Model = mod;

            if (isReadOnlyAttribute)
            {
                sameAsCalculationClearButton.Enabled = false;
                sameAsClearButton.Enabled = false;
                sameCalculationCombo.Enabled = false;
                visibilityEditButton.Enabled = false;
                formatterEditButton.Enabled = false;
                defaultValueText.Enabled = false;
                tagEditGridControl.Enabled = false;
                // Appended to the caption that the Attribute setter has just written, so the
                // marker follows the field name.
                this.Text += " [PROTECTED]";
            }

        }

        #endregion

        #region Properties

        /// <summary>
        /// Exposes the standard property list so code outside the form can read or change its rows.
        /// </summary>
        public ListView PropertyListView 
        {
            get
            {
                return propertyListView;
            }
        }

        /// <summary>
        /// These layout items are exposed so their visibility can be switched from outside the
        /// form; UpdateVisiblePanels hides the URL and decimal items on every type change.
        /// </summary>
        public LayoutControlItem ToolTipControlItem
        {
            get { return toolTipLayoutControlItem; }
        }

        public LayoutControlItem UrlControlItem
        {
            get { return urlLayoutControlItem; }
        }

        public LayoutControlItem DecimalControlItem
        {
            get { return decimalPlacesLayoutControlItem; }
        }

        /// <summary>
        /// Calculation formula box; its Attributes keys are the attribute names referenced by the
        /// formula.
        /// </summary>
        public FormulaTextBox FormattingTextBox 
        { 
            get
            {
                return formattingTextBox;
            }
        }

        /// <summary>
        /// Gets the control values to be inserted in the form.
        /// </summary>
        internal string DropDownValuesTextBoxValues
        {
            // Trimmed list-elements text that OnAcceptClicked stores as the "elements" UI
            // attribute.
            get { return this.dropDownValuesTextBox.Text.Trim(); }
        }

        /// <summary>
        /// Gets the model to which to attach this field.
        /// </summary>
        internal string SelectedModelID
        {
            get
            {
                // Returns an empty string rather than null when no model is selected.
                IDataDrivenModel selectedModel = this.modelComboBox.SelectedItem as IDataDrivenModel;
                return selectedModel != null ? selectedModel.ID : string.Empty;
            }
        }

        internal int DecimalPlaces
        {
            get
            {
                // The designer limits this spin edit to whole numbers from 1 to 8.
                return Convert.ToInt32(decimalPlacesSpinEdit.Value);
            }
        }

        /// <summary>
        /// Quicklink screen URL.
        /// </summary>
        internal string Url
        {
            get { return urlTextEdit.Text; }
        }

        /// <summary>
        /// Gets the name of the new form. 
        /// </summary>
        internal string FormName
        {
            // Filtered through ValidateText, so "Date of birth!" yields "Date of birth". Save uses
            // this value for the label, the name, the role and the SQL name.
            get { return ValidateText(nameTextBox.Text); }
        }

        /// <summary>
        /// Gets or sets the selected attribute type.
        /// </summary>
        internal AAttributeType SelectedAttributeType
        {
            get
            {
                // Lazily falls back to the combo's selected row; once a type is cached, the combo
                // is not read again here.
                if (setAttributeType == null)
                    setAttributeType = attributeTypeComboBox.GetSelectedDataRow() as AAttributeType;

                return setAttributeType;
            }
            set { setAttributeType = value; }
        }

        /// <summary>
        /// Sets the list of removed attributes for the ability to add attribs back to the list
        /// </summary>
        public List<IDataDrivenAttributeModel> Hidden
        {
            // Builds one list item per attribute, labelled with the attribute name and carrying
            // the attribute in its Tag.
            set 
            {
                foreach (IDataDrivenAttributeModel att in value)
                {
                    ListViewItem selectedItem = new ListViewItem(att.Name);
                    selectedItem.Tag = att;
                }               
            }
        }        

        /// <summary>
        /// Allows validation to take place on if the form is currently in a valid format or if there are issues
        /// </summary>
        /// <param name="value"></param>
        public void ValidText(bool value) 
        {
            // Save is enabled only when both the name and the tag checks pass; each setter
            // re-evaluates the pair.
            validText = value;
            this.acceptButton.Enabled = value && validTag;
        }

        public void ValidTag(bool value)
        {
            validTag = value;
            this.acceptButton.Enabled = value && validText;
        }

        /// <summary>
        /// Marks every grid tag as user-defined (or not) and records the choice for save. Setting
        /// true also clears any Duplicate warning, so those rows stop blocking Save on the next
        /// redraw.
        /// </summary>
        public void SetReplacementsAsUserDefined(bool value)
        {
            userDefinedReplacements = value;
            foreach (DisplayReplacement tag in ReplacementTags)
            {
                tag.UserDefined = value;
                if (tag.UserDefined)
                {
                    tag.Warning = string.Empty;
                }
            }

        }

        /// <summary>
        /// Plain flag that the caller can set and read.
        /// </summary>
        public bool FromCopy
        {
            get { return fromCopy; }
            set { fromCopy = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Lets the caller supply the list that new attributes are appended to on save and that
        /// uniqueness checks read.
        /// </summary>
        public List<IDataDrivenAttributeModel> NewAttributes { set { newAttributes = value; } }

        /// <summary>
        /// Gtes or sets the data-driven model.
        /// </summary>
        public IDataDrivenModel Model
        {
            get { return model; }
            // Setting null is ignored. For every model attribute it offers the attribute in the
            // visibility same-as combo when its UI control has the visibility formula key
            // (compared ignoring case), and in the calculation combo when its formatter has a
            // "formula" entry. Both checks run before the edited attribute is skipped, so it can
            // appear in its own combos. Tags of every other attribute are collected for duplicate
            // detection.
            private set
            {
                if (value == null)
                    return;

                model = value;
                // Gives the visibility formula box the model whose attributes a formula may refer
                // to.
                visibilityText.model = model;

                foreach (IDataDrivenAttributeModel att in value.AttributeModels)
                {
                    if (att.UiControl != null && att.UiControl.Attributes != null)
                    {
                        foreach (string name in att.UiControl.Attributes.Keys)
                        {
                            // A control with several matching keys is added once per match.
                            if (String.Compare(name, DataDrivenAttributePanel.VISIBILITY_FORMULA, true) == 0)
                            {
                                sameVisibilityAsCombo.Items.Add(att);
                            }
                        }
                    }

                    if (att.AttributeFormatter != null && att.AttributeFormatter.Attributes != null)
                    {
                        if (att.AttributeFormatter.Attributes.ContainsKey("formula"))
                            sameCalculationCombo.Items.Add(att);
                    }

                    // Skips the edited field by Identifier, so its own tags are not treated as
                    // clashes.
                    if (this.Attribute.Identifier == att.Identifier)
                    {
                        // skip this attribute
                        continue;
                    }

                    // Attributes without replacements contribute no tags.
                    if (att.Replacements == null)
                    {
                        continue;
                    }

                    foreach (IReplacementTag tag in att.Replacements.Values)
                    {
                        existingTagNames.Add(tag.Tag);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected attribute from the model.  
        /// Prepopulates all the values for the given attribute
        /// </summary>
        public IDataDrivenAttributeModel Attribute
        {
            get
            {
                // Used when no attribute was given: creates a blank user-defined attribute with
                // Index -1, which OnAcceptClicked treats as new and assigns the next free index.
                if (attribute == null)
                {
                    attribute = new DataDrivenAttributeModel();
                    attribute.UserDefined = true;
                    attribute.Index = -1;
                    attribute.SqlClass = new SqlClass();
                    attribute.UiControl = new UIControl();
                    attribute.UserDefined = true;
                    attribute.SqlName = string.Empty;
                }
                return attribute;
            }
            // Stores a deep copy of the value, then selects the matching type and shows the panels
            // for it. It fills the model, elements, title, default, tooltip, role, decimal places,
            // URL, tags, visibility and formula controls. Finally it enables or disables editing
            // depending on whether the field is user-defined and published, and rebuilds the
            // property list and height.
            private set
            {
                if (value == null)
                {
                    return;
                }
                attribute = EntityUtil.DeepCopy<IDataDrivenAttributeModel>(value);

                AAttributeType selectedAttributeType = null;
                // The blank placeholder field only gets the combo text "Blank". No type is
                // resolved, so selectedAttributeType stays null, and the null checks later in the
                // setter skip the property and height refresh.
                if (string.Compare(value.Name, "__BLANK__", true) == 0)
                {
                    this.attributeTypeComboBox.SelectedText = "Blank";
                }
                else
                {
                    // Keeps the part before the first comma, so
                    // "CMS.Ui.DataDriven.Render.StringTypeRenderer,Assembly" becomes
                    // "CMS.Ui.DataDriven.Render.StringTypeRenderer" for matching against the known
                    // types.
                    string attributeClassName = this.attribute.UiControl.ClassName.Split(',')[0];
                    // Because value is not null here, SetAttributeType returns either a matching
                    // type or a new OtherAttributeType, so the later dereferences in this branch
                    // have a type to work with.
                    selectedAttributeType = SetAttributeType(attributeClassName, value);
                    UpdateVisiblePanels(selectedAttributeType);

                    // The stored "model" value can be either a model name or a model ID. When it
                    // differs from the model's name it is compared with the ID instead, and a
                    // model whose "role" attribute equals the value also matches, all ignoring
                    // case. The first match is selected.
                    if (modelListLayoutControlItem.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always && value.UiControl?.Attributes != null && value.UiControl.Attributes.ContainsKey("model"))
                    {
                        foreach (IDataDrivenModel model in modelComboBox.Items)
                        {
                            if (String.Compare(value.UiControl.Attributes["model"].ToString(),
                                             (value.UiControl.Attributes["model"].ToString() != model.ModelName
                                              ? model.ID
                                              : model.ModelName),
                                               StringComparison.OrdinalIgnoreCase) == 0 || ((model.Attributes.ContainsKey("role") && String.Compare(model.Attributes["role"], value.UiControl.Attributes["model"].ToString(), StringComparison.OrdinalIgnoreCase) == 0)))
                            {
                                modelComboBox.SelectedItem = model;
                                break;
                            }
                        }
                    }

                    // Types with a list-elements editor show the stored "elements" text, or an
                    // empty box when none is stored. Protected fields see it disabled.
                    if (selectedAttributeType.ShowElementListEditPanels)
                    {
                        elementsLayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                        dropDownValuesTextBox.Enabled = !isProtectedAttribute;
                        dropDownValuesTextBox.Text = value.UiControl.Attributes.ContainsKey("elements") ? value.UiControl.Attributes["elements"].ToString() : string.Empty;
                    }
                    else
                    {
                        elementsLayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    }

                    // Hide Text is ticked only when the type supports it and the stored label
                    // title is present but blank; save writes a single space as the title for
                    // hidden text.
                    noTextCheckEdit.Checked = selectedAttributeType.NoTextOption && value.UiControl.Attributes.ContainsKey(ADefaultRenderer.LABEL_TITLE) && string.IsNullOrWhiteSpace(value.UiControl.Attributes[ADefaultRenderer.LABEL_TITLE].ToString());
                }

                // Once a field is published, the model it belongs to can no longer be changed
                // here.
                this.modelComboBox.Enabled = value.IsPublished == false;
                this.Text = string.Format("{0} - Forms Designer - {1}", DomainManager.Instance.Domain, value.Name);
                this.defaultValueText.Text = attribute.DefaultValue != null ? attribute.DefaultValue : string.Empty;
                this.toolTipTextEdit.Text = attribute.Description != null ? attribute.Description : string.Empty;
                // Shows the name or title; the role list comes from the entity helper.
                this.nameTextBox.Text = EntityUtil.GetNameOrTitle(value);
                var roles = EntityUtil.GetRoles(value);
                // More than one role switches the label to its plural form; roles are shown joined
                // by commas, for example "amount,total".
                if (roles.Length > 1)
                {
                    this.roleLayoutControlItem.Text = "System Names";
                }
                else
                {
                    this.roleLayoutControlItem.Text = "System Name";
                }
                this.roleTextEdit.Text = roles.Length > 0 ? string.Join(",", roles) : "";
                // The scale comes from the part of SqlSize after the dot, so "18.4" yields 4.
                // Without a dot the value stays 2, and text that does not parse as an integer
                // leaves 0 because TryParse sets its output to zero on failure.
                int decimalPlaces = 2; // default as per old forms;
                // The scale can be edited only for user-defined fields that are not yet published.
                decimalPlacesSpinEdit.Enabled = value.IsPublished == false && value.UserDefined == true; // decimal places can be changed before publishing only
                if (!string.IsNullOrEmpty(attribute.SqlSize) && attribute.SqlSize.Split('.').Length > 1)
                {
                    int.TryParse(attribute.SqlSize.Split('.')[1], out decimalPlaces);
                }
                decimalPlacesSpinEdit.Value = decimalPlaces;

                // URL
                if (attribute.UiControl?.Attributes != null && attribute.UiControl.Attributes.ContainsKey("url") && !string.IsNullOrEmpty(attribute.UiControl.Attributes["url"].ToString()))
                {
                    urlTextEdit.Text = attribute.UiControl.Attributes["url"].ToString();
                }

                // Each stored tag is wrapped with the resolved type, which is null for the blank
                // field. The rows are added to whatever is already in ReplacementTags, and
                // ResetBindings makes the grid show them.
                if (value.Replacements != null)
                foreach (IReplacementTag attReplacementTag in value.Replacements.Values)
                {
                    ReplacementTags.Add(new DisplayReplacement(attReplacementTag, selectedAttributeType));
                }
                this.displayReplacementBindingSource.ResetBindings(false);

                if (value.UiControl.Attributes.ContainsKey("visibility"))
                {
                    visibilityText.Text = value.UiControl.Attributes["visibility"].ToString();
                }

                // Shows the stored calculation formula only when it is non-empty; a missing
                // formatter yields null through the conditional access and is skipped.
                if (!string.IsNullOrEmpty(attribute.AttributeFormatter?.Attributes["formula"]?.ToString()))
                {
                    formattingTextBox.Text = value.AttributeFormatter.Attributes["formula"].ToString();
                }


                //This means its part of the regular model, already existing in the database
                if (!attribute.UserDefined)
                {
                    // Fields that belong to the regular model keep their type and formatter fixed.
                    this.attributeTypeComboBox.Enabled = false;
                    formatterEditButton.Enabled = false;
                }
                else
                {
                    // A published user-defined field keeps its type fixed; an unpublished one has
                    // visibility editing enabled.
                    if (attribute.IsPublished ?? false)
                    {
                        this.attributeTypeComboBox.Enabled = false;
                    }
                    else
                    {
                        visibilityEditButton.Enabled = true;
                    }
                }


                //User can edit a attribute who isn't userdefined only if the formatter is editable in a forms designer
                formatterEditButton.Enabled = attribute.UserDefined && (attribute.AttributeFormatter == null || (attribute.AttributeFormatter as IAttributeCalculationFormatter) is IAttributeCalculationFormatter && (attribute.AttributeFormatter as IAttributeCalculationFormatter).EditableInFormsDesigner);

                //Kind of want this to be universal but not all sql has clear all function in it
                sameAsCalculationClearButton.Enabled = true;

                // Both refreshes need a resolved type, so they are skipped for the blank field.
                // The height is read from the stored "height" value because keepCurrent is false.
                if (selectedAttributeType != null)
                    UpdateProperties(selectedAttributeType);

                if (selectedAttributeType != null)
                    UpdateHeightValue(selectedAttributeType, false, false);
            }
        }

       
        /// <summary>
        /// Sets the function of the attribute in the <seealso cref="FieldEditForm"/>
        /// </summary>
        /// <param name="type">the type of attribute</param>
        /// <param name="att">the optional attribute being modified</param>
        private AAttributeType SetAttributeType(string type, IDataDrivenAttributeModel att)
        {
            // Picks the first known type whose IsType accepts the UI class name and attribute, and
            // sets it as the combo's value.
            var selectedAttributeType = AttributeTypes.FirstOrDefault(at => at.IsType(type, att));
            if (selectedAttributeType == null && att != null)
            {
                // When no known type matches an existing field, a catch-all type is built from the
                // field's SQL class, SQL size and UI class, with empty strings for missing parts.
                // It is added to the combo's list so the field can still be shown.
                selectedAttributeType = new OtherAttributeType(att.SqlClass?.ClassName ?? string.Empty, att.SqlSize,
                    att.UiControl?.ClassName ?? string.Empty);
                aAttributeTypeBindingSource.Add(selectedAttributeType);
                attributeTypeComboBox.ResetBindings();
                //Re-binding will have reset selected value to default thus need to set it by setting edit value to newly fudged type
                attributeTypeComboBox.EditValue = selectedAttributeType;
            }
            else
            {
                this.attributeTypeComboBox.EditValue = selectedAttributeType;
            }

            // Caches the result so SelectedAttributeType does not fall back to the combo.
            SelectedAttributeType = selectedAttributeType;

            // Types bound to a specific model select that model in the combo by ID, ignoring case,
            // for example a "model" entry equal to a model's ID.
            if (selectedAttributeType?.UiClassAttributes != null && selectedAttributeType.UiClassAttributes.ContainsKey("model"))
            {
                var modelElementsString = selectedAttributeType.UiClassAttributes["model"];
                foreach (IDataDrivenModel model in this.modelComboBox.Items)
                {
                    if (String.Compare(model.ID, modelElementsString, true) == 0)
                    {
                        this.modelComboBox.SelectedItem = model;
                        break;
                    }
                }
            }

            // Null only when nothing matched and no attribute was given.
            return selectedAttributeType;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Toggle the value of a property list item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPropertyDoubleClick(object sender, EventArgs e)
        {
            // Double-click, Enter and Space with no selection, or on a row without a property
            // object, do nothing.
            if (propertyListView.SelectedItems.Count == 0)
                return;

            ListViewItem item = propertyListView.SelectedItems[0];
            APropertyListItem propItem = item.Tag as APropertyListItem;
            if (propItem == null)
                return;

            // Toggles the value on the working copy, not on the list row.
            propItem.ToggleValue(Attribute);

            // Read after the toggle, so the comparison below detects only changes made by the
            // property's AfterToggleEvent.
            var beforeValue = propItem.GetValue(Attribute);

            //If the property has an event to call after being toggled then
            //call it.
            if (propItem.AfterToggleEvent != null)
            {
                // Runs the property's follow-up logic with this form as sender.
                propItem.AfterToggleEvent(this, null);
            }

            //Update the value in the listview to reflect the current value.
            item.SubItems[1].Text = propItem.GetValue(Attribute);

            // If the follow-up changed a read-only property, the user is told that the calculation
            // formula forced the value.
            if (propItem is ReadOnlyProperty && beforeValue != propItem.GetValue(Attribute))
            {
                MessageBox.Show("Readonly property has been set " + propItem.GetValue(Attribute).ToString() + " by Formulas \"" + formattingTextBox.Text + "\"", "Readonly Property", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Puts the caret in the name box when the dialog opens.
            nameTextBox.Focus();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Adds nothing beyond the base behaviour.
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// For the list of previously hidden attributes - this allows double clicking on an attribute to bring it back to the screen
        /// </summary>
        private void OnHiddenAttributeDoubleClicked(object sender, EventArgs e)
        {
            // Exactly one selected hidden attribute replaces the working field as is, without a
            // copy, and closes the dialog with OK.
            if (removedAttributeListView.SelectedItems.Count == 1
                && removedAttributeListView.SelectedItems[0].Tag is IDataDrivenAttributeModel)
            {//Single selected item in hidden list - set the attribute so it can be added back into the model
                attribute = removedAttributeListView.SelectedItems[0].Tag as IDataDrivenAttributeModel;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Cancel - close the form
        /// </summary>
        private void OnCancelClicked(object sender, EventArgs e)
        {
            // Leaves the working copy and newAttributes untouched.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Save of the selected attribute
        /// </summary>
        private void OnAcceptClicked(object sender, EventArgs e)
        {
            // Without a type, Save does nothing and the dialog stays open.
            if (string.IsNullOrWhiteSpace(attributeTypeComboBox.Text))
            {
                return;
            }

            //Small test formulas validation on what is in the formulas text area
            //Don't save the formulas if the some of the attributes in the formulas doesn't exist anymore.

            string name = this.FormName;

            // Formula checks run only while the visibility box is enabled. They map each formula
            // kind to the attribute names it references.
            if(visibilityText.Enabled)
            {
                Dictionary<string, List<string>> formulasToTest = new Dictionary<string, List<string>>()
                {
                    { "visibility", visibilityText.Attributes.Keys.ToList() }
                };


                //Text area is not visible on forms not applicable to add (copy etc) thus no need to test the format.
                if (formattingTabControl.TabPages.Contains(formattingPage))
                {
                    // The calculation formula is checked only while the calculation tab is
                    // present.
                    formulasToTest["formatter"] = formattingTextBox.Attributes.Keys.ToList();
                }

                foreach (string term in formulasToTest.Keys)
                {
                    // A formula that references no attributes needs no validation.
                    if(formulasToTest[term].Count == 0)
                        continue;
                    IAttributeCalculationFormatter attib;
                    // Visibility formulas are always validated with the universal formatter.
                    // Calculation formulas use the attribute's own formatter when one exists; if
                    // it is not a calculation formatter, the result is null and the check is
                    // skipped.
                    if( term == "visibility" || attribute.AttributeFormatter == null )
                    {
                        attib = new CMS.Business.DataDriven.UniversalAttributeCalculationFormatter();                        
                    }
                    else
                    {
                        attib = attribute.AttributeFormatter as IAttributeCalculationFormatter;
                    }

                    // FormulaValidate returns a pair of success and message. On failure the
                    // message is shown and the save stops, leaving the dialog open.
                    if(attib != null && attib.EditableInFormsDesigner)
                    {
                        var result = attib.FormulaValidate(model, attribute, formulasToTest[term], term);
                        if (!result.Item1)
                        {
                            MessageBox.Show(result.Item2, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                }
            }


            // Only used when the field must be created from scratch further down.
            int nextIndex = 1;

            // A new field takes the highest index among pending and model attributes plus one;
            // indices 3 and 7 in the model plus a pending 8 give 9. Max needs at least one
            // attribute across both lists.
            if (attribute == null || attribute.Index == -1)
            {
                List<IDataDrivenAttributeModel> allModels = new List<IDataDrivenAttributeModel>(newAttributes);
                allModels.AddRange(model.AttributeModels);
                attribute.Index = allModels.Max(ea => ea.Index) + 1;
            }

            // User-defined fields without a SQL name get one derived from the name, for example
            // "Due Date" gives "DueDate". Other fields keep their SQL name. CreateSafeSqlName
            // returns null when the name has no letters or digits.
            string sqlName = attribute != null ? (attribute.UserDefined && string.IsNullOrEmpty(attribute.SqlName) ? CreateSafeSqlName(name) : attribute.SqlName) : CreateSafeSqlName(name);

            // Fallback creation for a null field, mirroring the defaults of the Attribute getter,
            // with the index and SQL name already set.
            if (attribute == null)
            {
                attribute = new DataDrivenAttributeModel();
                attribute.UserDefined = true;
                attribute.Index = nextIndex;
                attribute.SqlClass = new SqlClass();
                attribute.UiControl = new UIControl();
                attribute.UserDefined = true;
                attribute.SqlName = sqlName;
                attribute.IsPublished = false;
            }
            attribute.DefaultValue = defaultValueText.Text.Trim();
            attribute.Description = toolTipTextEdit.Text.Trim();

            // A role is assigned only once, made unique against pending and model attributes;
            // "First Name" becomes "firstname", or "firstname_1" when taken.
            if (!attribute.Attributes.ContainsKey("role"))
                attribute.Attributes["role"] = ValidateRoleName(name, 0);


            //If "reset" the replacements and add them all as new replacements
            if (attribute.Replacements == null)
            {
                // Replacements are always non-null from here on, which the tag loops below rely
                // on.
                attribute.Replacements = new AttributeReplacements();
            }
            else
            {
                //Adding in all the new replacement tags
                //No longer keeping the not-userdefined tags in the model here.
                //Only the userdefined attribute newly created in the local model are kept in the formsDesigner model until stored in the backend.  
                foreach (IReplacementTag tag in attribute.Replacements.Values.Where(t => t.UserDefined || userDefinedReplacements).ToList())
                {
                    // Removes user-defined tags, or every tag when userDefinedReplacements is set.
                    // The ToList above materialises the selection first, so removing entries does
                    // not change the collection being enumerated.
                    attribute.Replacements.Remove(tag.Tag);
                }
            }

            // Grid tags are written back unless a kept tag with the same name, ignoring case, is
            // still on the attribute, so system tags are not overwritten.
            foreach (var replacement in ReplacementTags)
            {
                bool ignore = false;
                foreach (ReplacementTag item in attribute.Replacements.Values)
                {
                    if (String.Compare(item.Tag, replacement.Tag, true) == 0)
                    {
                        ignore = true;
                        break;
                    }
                }

                if (ignore)
                {
                    continue;
                }
                AddTag(replacement);
            }

            // A user-defined field left with no tags gets one generated from its name.
            if (attribute.Replacements.Count == 0 && attribute.UserDefined)
            {
                AddTag(name);
            }

            if (attribute.UiControl != null)
            {
                // Visibility is written only when non-blank. A blank box leaves any stored value,
                // which the edit and clear handlers remove instead.
                if (!string.IsNullOrWhiteSpace(this.visibilityText.Text))
                {
                    if (attribute.UiControl.Attributes.ContainsKey("visibility"))
                        attribute.UiControl.Attributes["visibility"] = this.visibilityText.Text.Trim();
                    else
                        attribute.UiControl.Attributes.Add("visibility", this.visibilityText.Text.Trim());
                }

                // List elements are saved only while the elements panel is shown.
                if (elementsLayoutControlItem.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always)
                {
                    if (attribute.UiControl.Attributes.ContainsKey("elements"))
                        attribute.UiControl.Attributes["elements"] = this.DropDownValuesTextBoxValues;
                    else
                        attribute.UiControl.Attributes.Add("elements", this.DropDownValuesTextBoxValues);
                }

                // for those types that use the height field

                if (SelectedAttributeType.ValidateHeight(heightSpinEdit.Value))
                {
                    attribute.UiControl.Attributes["height"] = heightSpinEdit.Value.ToString();
                }
                else if (attribute.UiControl.Attributes.ContainsKey("height"))
                {
                    attribute.UiControl.Attributes.Remove("height");
                }
                else
                    attribute.UiControl.Attributes["height"] = SelectedAttributeType.DefaultHeight.ToString();
            }


            // Fields from the regular model keep their definition and only get a label override
            // and the Overlayed flag. They are not added to newAttributes.
            if (attribute != null && !attribute.UserDefined)
            {
                //If user cancelled out of Title edit box let used save anyway without changing title.

                if (string.Compare(attribute.Name, name, StringComparison.CurrentCulture) != 0
                    && attribute.UiControl != null)
                {
                    // A renamed field stores the new name as its label, or a single space when
                    // Hide Text is ticked. An unchanged name clears the override to an empty
                    // string.
                    attribute.UiControl.Attributes[ADefaultRenderer.LABEL_TITLE] = noTextCheckEdit.Checked ? " " : name;
                }
                else
                {
                    attribute.UiControl.Attributes[ADefaultRenderer.LABEL_TITLE] = string.Empty;
                }
                attribute.Overlayed = true;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                // User-defined fields store the label directly and get the full definition from
                // the selected type below.
                attribute.UiControl.Attributes[ADefaultRenderer.LABEL_TITLE] = noTextCheckEdit.Checked ? " " : name;
                // The name is set only once, made unique against pending and model attributes and
                // the protected names.
                if (string.IsNullOrEmpty(attribute.Name))
                    attribute.Name = ValidateNameName(name, 0);

                //Add all the attribute that are kept in the handler's attributes
                if (SelectedAttributeType.HeaderAttributes != null)
                {
                    // Type-supplied header attributes overwrite same-named entries on the field.
                    foreach (KeyValuePair<string, string> header in SelectedAttributeType.HeaderAttributes)
                    {
                        if (attribute.Attributes.ContainsKey(header.Key))
                        {
                            attribute.Attributes[header.Key] = header.Value;
                        }
                        else
                        {
                            attribute.Attributes.Add(header.Key, header.Value);
                        }
                    }
                }

                attribute.Description = toolTipTextEdit.Text;

                if (attribute.SqlClass != null)
                {
                    // The SQL class, size and SQL name follow the selected type; a type-supplied
                    // SQL name overrides the generated one.
                    attribute.SqlClass.ClassName = SelectedAttributeType.ToSqlClass(attribute);
                }

                attribute.SqlSize = SelectedAttributeType.SqlSize;

                // No SqlName - create it
                // guarantees things like Header, Autopopulate, etc. will work with new fields that couldn't be knocked off otherwise
                if (string.IsNullOrEmpty(attribute.SqlName))
                {
                    // Fills a missing SQL name with the one generated above.
                    attribute.SqlName = sqlName;
                }

                if (SelectedAttributeType.SqlName != null)
                {
                    attribute.SqlName = SelectedAttributeType.SqlName;
                }

                // add all the sql class attributes
                if (SelectedAttributeType.SqlClassAttributes != null)
                {
                    // Type-supplied SQL class attributes overwrite same-named entries.
                    foreach (KeyValuePair<string, string> sqlAtt in SelectedAttributeType.SqlClassAttributes)
                    {
                        if (attribute.SqlClass.Attributes.ContainsKey(sqlAtt.Key))
                        {
                            attribute.SqlClass.Attributes[sqlAtt.Key] = sqlAtt.Value;
                        }
                        else
                        {
                            attribute.SqlClass.Attributes.Add(sqlAtt.Key, sqlAtt.Value);
                        }
                    }
                }

                // display stuff
                attribute.UiControl.ClassName = SelectedAttributeType.UiClass;
                // Type-supplied UI attributes overwrite same-named entries, including any "model"
                // or "height" written earlier.
                if (SelectedAttributeType.UiClassAttributes != null)
                {
                    foreach (KeyValuePair<string, string> uiAtt in SelectedAttributeType.UiClassAttributes)
                    {
                        if (attribute.UiControl.Attributes.ContainsKey(uiAtt.Key))
                            attribute.UiControl.Attributes[uiAtt.Key] = uiAtt.Value;
                        else
                            attribute.UiControl.Attributes.Add(uiAtt.Key, uiAtt.Value);
                    }
                }

                // A non-blank calculation replaces the formatter with a universal formatter. It
                // keeps the old formatter's "class" entry when there was one, otherwise it uses
                // UNIVERSAL_FORMATTER. It also stores the formula, enables text dates and
                // registers each referenced attribute with an empty default.
                if (SelectedAttributeType.SupportsFormatting && !string.IsNullOrWhiteSpace(formattingTextBox.Text))
                {
                    // have to re-create this puppy as it can only do bits of each others job - just sets up the type
                    string defaultAttributeClass = attribute.AttributeFormatter != null && attribute.AttributeFormatter.Attributes.ContainsKey("class") ? attribute.AttributeFormatter.Attributes["class"].ToString() : String.Empty;

                    attribute.AttributeFormatter = new UniversalAttributeCalculationFormatter();
                    attribute.AttributeFormatter.Attributes["class"] = attribute.AttributeFormatter.ClassName = string.IsNullOrEmpty(defaultAttributeClass) ? UNIVERSAL_FORMATTER : defaultAttributeClass;

                    attribute.AttributeFormatter.Attributes["text.dates"] = "true";
                    attribute.AttributeFormatter.Attributes["formula"] = formattingTextBox.Text;


                    ArrayList inputAttributes = new ArrayList();
                    foreach (string formulasAttribute in formattingTextBox.Attributes.Keys.ToList())
                    {
                        // Formula keys may be quoted; "'Amount'" is registered as "Amount".
                        inputAttributes.Add(new CMS.Business.DataDriven.Attribute(formulasAttribute.Trim('\''), new AttributeProperties(new Dictionary<string, string>
                    {
                        { "defaultvalue", "" }
                    })));
                    }
                    (attribute.AttributeFormatter as IAttributeTextFormatter).AddAttributes(inputAttributes);


                    // and set an attribute so the model won't save it
                    //this is a tricky bit to get right. The Universal formatter has to take the form name as a parameter
                    //so that it knows what value to set itself to in the local session and so that it appears as a formatter. 
                    //requirement to NOT save to the database interferes with this to there needs to be an additional "readonly" attribute (which also gives the expected behaviour integrating practices with the forms side of things).                    
                    if (attribute.UiControl.Attributes.ContainsKey("readonly"))
                        attribute.UiControl.Attributes["readonly"] = true.ToString();
                    else
                        attribute.UiControl.Attributes.Add("readonly", true.ToString());
                }

                // The caller sees the new field through the shared list after OK.
                newAttributes.Add(attribute);

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void OnSelectedSameAsComboVisibilityChanged(object sender, EventArgs e)
        {
            // Ignores a cleared selection (index -1), which the Clear button sets.
            if (this.sameVisibilityAsCombo.SelectedItem is IDataDrivenAttributeModel == false)
            {
                return;
            }

            // Copies the chosen attribute's visibility formula into the box. A value that is not a
            // string becomes null through the as-cast.
            IDataDrivenAttributeModel attribute = this.sameVisibilityAsCombo.SelectedItem as IDataDrivenAttributeModel;

            if (attribute.UiControl != null && attribute.UiControl.Attributes != null)
            {
                foreach (string name in attribute.UiControl.Attributes.Keys)
                {
                    if (String.Compare(name, DataDrivenAttributePanel.VISIBILITY_FORMULA, true) == 0)
                    {
                        visibilityText.Text = attribute.UiControl.Attributes[name] as string;
                        break;
                    }
                }
            }
        }

        private void OnSelectedSameAsComboCalculationChanged(object sender, EventArgs e)
        {
            // Ignores a cleared selection, as set by the calculation Clear button.
            if (this.sameCalculationCombo.SelectedItem is IDataDrivenAttributeModel == false)
            {
                return;
            }

            // Copies the chosen attribute's formula text; the formatter itself is not copied.
            IDataDrivenAttributeModel attribute = this.sameCalculationCombo.SelectedItem as IDataDrivenAttributeModel;

            if (attribute.AttributeFormatter != null)
            {
                if (attribute.AttributeFormatter.Attributes.ContainsKey("formula"))
                    formattingTextBox.Text = attribute.AttributeFormatter.Attributes["formula"] as string;
            }
        }


        /// <summary>
        /// Called when the user selects a new attribute type from the type combo
        /// </summary>
        private void OnSelectedTypeChanged(object sender, EventArgs e)
        {
            AAttributeType selType;

            // Returns when the new value is not a type or is the cached one. Otherwise it caches
            // the type and refreshes properties, panels and tags. The height keeps the current
            // spin value, unless the field has no name yet, in which case the stored or default
            // height is used.
            var selectedItem = attributeTypeComboBox.EditValue as AAttributeType;
            if (selectedItem != null && selectedItem != SelectedAttributeType)
            {
                SelectedAttributeType = selType = selectedItem;
            }
            else
            {
                return;
            }

            UpdateProperties(selType);
            UpdateVisiblePanels(selType);
            UpdateTags(selType);
            UpdateHeightValue(selType, true, string.IsNullOrEmpty(Attribute.Name));
        }

        /// <summary>
        /// Sets the range from MinHeight to 2000. With keepCurrent and not setDefault, it keeps the
        /// spin value. Otherwise it parses the stored "height"; if none is stored it uses
        /// MinHeight, or DefaultHeight when setDefault is set. A value the type rejects is replaced
        /// by DefaultHeight; for example stored "abc" parses to 0, which then falls back to the
        /// default.
        /// </summary>
        private void UpdateHeightValue(AAttributeType selType, bool keepCurrent, bool setDefault)
        {            
            heightSpinEdit.Properties.MinValue = selType.MinHeight;
            heightSpinEdit.Properties.MaxValue = 2000;

            int newValue;
            if (keepCurrent && !setDefault)
            {
                newValue = Convert.ToInt32(heightSpinEdit.Value);
            }
            else
            {
                var currentSetValue = GetUiControlValue("height");
                if (!string.IsNullOrEmpty(currentSetValue))
                    int.TryParse(currentSetValue, out newValue);
                else
                    if (!setDefault)
                    newValue = selType.MinHeight;
                else
                    newValue = selType.DefaultHeight;
            }

            heightSpinEdit.Value = selType.ValidateHeight(newValue) ? newValue : selType.DefaultHeight;
        }

        private string GetUiControlValue(string varName)
        {
            // Returns an empty string when the field has no UI control or no such key.
            if (attribute.UiControl != null && attribute.UiControl.Attributes.ContainsKey(varName))
            {
                return attribute.UiControl.Attributes[varName].ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Refreshes the property list to show the properties for the given type
        /// </summary>
        /// <param name="selectedAttributeType"></param>
        private void UpdateProperties(AAttributeType selectedAttributeType)
        {
            // Rebuilds the list from the type's properties, each row carrying its property in Tag.
            // For read-only fields, the listed standard properties are left out by display name,
            // plus "Allow Free Text" for List and "Autopopulate" for Date. Each row's value is
            // then filled from the working copy with an upper-case first letter, and its
            // AfterToggleEvent is fired so dependent controls match. The advanced grid gets a
            // fresh list of the type's advanced properties.
            this.propertyListView.Items.Clear();

            if (isReadOnlyAttribute)
            {
                // Excluding these attributes to prevent any modification to a protected control
                var itemToExlude = new List<string> { "Mandatory", "Summary", "Searchable", "Auditable", "Reportable", "Read Only" };
                if (selectedAttributeType.Name == "List")
                {
                    itemToExlude.Add("Allow Free Text");
                }
                else if (selectedAttributeType.Name == "Date")
                {
                    itemToExlude.Add("Autopopulate");
                }
                this.propertyListView.Items.AddRange(selectedAttributeType.Properties.Where((APropertyListItem p) => !itemToExlude.Contains(p.DisplayName)).Select((APropertyListItem i) => new ListViewItem(i.ToString())
                {
                    Tag = i
                }).ToArray<ListViewItem>());
            }
            else
            {
                this.propertyListView.Items.AddRange(selectedAttributeType.Properties.Select((APropertyListItem i) => new ListViewItem(i.ToString())
                {
                    Tag = i
                }).ToArray<ListViewItem>());
            }

            //Update all the values to the current attribute
            foreach (ListViewItem item in propertyListView.Items)
            {
                APropertyListItem listItem = item.Tag as APropertyListItem;
                if (listItem != null)
                {
                    if (item.SubItems.Count > 1)
                    {
                        // Rows are new after the rebuild, so normally the value column is added
                        // rather than overwritten.
                        item.SubItems[1].Text =  ToFirstLetterUpper(listItem.GetValue(Attribute));
                    }
                    else
                    {
                        item.SubItems.Add(ToFirstLetterUpper(listItem.GetValue(Attribute)));
                    }
                    //Condition done on listview creation. 
                    if (listItem.AfterToggleEvent != null)
                    {
                        listItem.AfterToggleEvent(this, null);
                    }
                }
            }

            // Batches the data source swap and refresh into one grid update.
            advancedPropertiesGridView.BeginUpdate();

            advancedPropertyListItemBindingSource.DataSource = new List<APropertyListItem>();
            (advancedPropertyListItemBindingSource.DataSource as List<APropertyListItem>).AddRange(selectedAttributeType.AdvancedProperties);
            advancedPropertiesGridView.RefreshData();
            advancedPropertiesGridView.EndUpdate();
        }

        /// <summary>
        /// Updates and resets the list of tags
        /// </summary>
        /// <param name="selectedAttributeType"></param>
        private void UpdateTags(AAttributeType selectedAttributeType)
        {
            // Offers default tags for the current name first, then points every row at the new
            // type so formats and samples follow it.
            this.ResetTags(nameTextBox.Text);

            foreach (DisplayReplacement tag in ReplacementTags)
            {
                tag.AttType = selectedAttributeType;
            }
            displayReplacementBindingSource.ResetBindings(false);
        }

        private void OnTextChanged(object sender, System.EventArgs e)
        {
            // Save is enabled only while the filtered name is non-blank; "!!!" filters to "" and
            // disables it.
            string text = ValidateText(nameTextBox.Text);

            this.ValidText(!string.IsNullOrWhiteSpace(text));
        }

        private void visibilityEditButton_Click(object sender, EventArgs e)
        {
            // Opens the formula editor on the working copy. On OK the text is replaced, and a
            // blank result removes the stored visibility entry.
            FormulaValueEditingForm editForm = new FormulaValueEditingForm(this.model, this.attribute, "Visibility", false);
            editForm.Value = visibilityText.Text;

            if (editForm.ShowDialog() == DialogResult.OK)
            {
                visibilityText.Text = editForm.Value;

                if (string.IsNullOrEmpty(visibilityText.Text.Trim()))
                    attribute.UiControl.Attributes.Remove("visibility");
            }

        }

        private void formatterEditButton_Click(object sender, EventArgs e)
        {
            // Date types open the editor with isAmendedOrIsPublished set. A blank result drops the
            // formatter. A formula referencing no attributes also drops it, warns and empties the
            // box. Otherwise the read-only property is set to whether a formatter still exists.
            FormulaValueEditingForm editForm = new FormulaValueEditingForm(this.model, this.attribute, "Formatter", isAmendedOrIsPublished: SelectedAttributeType is DateAttributeType);
            editForm.Value = formattingTextBox.Text;

            if (editForm.ShowDialog() == DialogResult.OK)
            {
                formattingTextBox.Text = editForm.Value;

                if (string.IsNullOrEmpty(formattingTextBox.Text.Trim()))
                {
                    attribute.AttributeFormatter = null;
                }

                if (editForm.Keys.Count == 0)
                {
                    attribute.AttributeFormatter = null;

                    MessageBox.Show("Formulas \"" + editForm.Value + "\" has no attributes in it.", "Invalid Formulas", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    formattingTextBox.Text = string.Empty;
                    return;
                }
                else
                {
                    UpdateReadOnlyProperty(attribute.AttributeFormatter != null);
                }
                
            }
        }

        private void PropertyListView_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter or Space toggles the selected property like a double-click.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Space)
            {
                this.OnPropertyDoubleClick(sender, e);
            }
        }

        /// <summary>
        /// The Type column shows the formatter's friendly name, or "String" when none is set. Tag
        /// cells in use are painted salmon and marked Duplicate, and a Tag cell that has become
        /// unique has its warning cleared. System tags without an error are grey. After each cell,
        /// Save availability is recomputed from all rows' warnings.
        /// </summary>
        private void Edit_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if (e.Column == colType && e.CellValue is IReplacementFormatter)
            {
                e.DisplayText = (e.CellValue as IReplacementFormatter).FriendlyName;
            }
            else if (e.Column == colType)
            {
                e.DisplayText = "String";
            }

            DisplayReplacement currentRow = this.tagEditView.GetRow(e.RowHandle) as DisplayReplacement;

            bool hasError = false;
            if (currentRow != null)
            {
                if (e.Column == colTag && TagInUse(e.CellValue as string))
                {

                    e.Appearance.BackColor = Color.Salmon;
                    hasError = true;
                    currentRow.Warning = "Duplicate";
                }

                // Unique means not used by another attribute and at most one occurrence in the
                // grid, ignoring case; only rows that currently carry a warning are reset.
                if (e.Column == colTag && !existingTagNames.Contains(e.CellValue as string, StringComparer.OrdinalIgnoreCase) && ReplacementTags.Count(rt => String.Compare(rt.Tag, e.CellValue as string, StringComparison.OrdinalIgnoreCase) == 0) <= 1 && !string.IsNullOrEmpty(currentRow.Warning))
                {
                    currentRow.Warning = string.Empty;
                    e.Appearance.BackColor = Color.White;
                }

                if (!currentRow.UserDefined && !hasError)
                {
                    e.Appearance.BackColor = Color.DarkGray;
                }
            }

            ValidTag(this.ReplacementTags.All(rt => string.IsNullOrEmpty(rt.Warning)));
        }

        private void Edit_ValidateRow(object sender, DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
        {
            // Committed rows always take the current type so samples render correctly.
            if (e.Row is DisplayReplacement)
            {
                (e.Row as DisplayReplacement).AttType = SelectedAttributeType;
            }

            //I don't understand...this seems to be a data-synching issue but since the replacement attribute it self
            //it self is actually bound to the left "Tag" list the list on right should update automatically
            this.iReplacementFormatterBindingSource.ResetBindings(false);

        }

        /// <summary>
        /// When the user hits "new row" in the grid view for tags
        /// </summary>
        private void Edit_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
        {
            // New rows are user-defined, which allows them to be edited and deleted, and they use
            // the current type.
            DisplayReplacement replacementRow = this.tagEditView.GetRow(e.RowHandle) as DisplayReplacement;

            if (replacementRow == null)
                return;

            if (SelectedAttributeType != null)
            {
                replacementRow.AttType = this.SelectedAttributeType;
            }
            replacementRow.UserDefined = true;
        }

        private bool TagInUse(string tagName)
        {

            // In use means matching another attribute's tag, or appearing more than once in the
            // grid, ignoring case; "Amount" and "amount" together count as two.
            return existingTagNames.Contains(tagName, StringComparer.OrdinalIgnoreCase) || ReplacementTags.Count(rt => string.Compare(rt.Tag, tagName, StringComparison.OrdinalIgnoreCase) == 0) > 1;
        }

        private void Edit_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete removes only user-defined rows or rows whose tag clashes; other system tags
            // stay.
            if (e.KeyCode == Keys.Delete)
            {
                //Check that it is not the active NewRow being rendered
                DisplayReplacement currentRow = this.tagEditView.GetRow(this.tagEditView.FocusedRowHandle) as DisplayReplacement;

                if (currentRow != null)
                {
                    if (currentRow.UserDefined || TagInUse(currentRow.Tag))
                    {
                        this.RemoveTag(currentRow);

                    }

                }

            }
        }

        /// <summary>
        /// Same rule as the Delete key, applied from the context menu.
        /// </summary>
        private void RemoveTagMenuItem_Click(object sender, EventArgs e)
        {
            //Check that it is not the active NewRow being rendered
            DisplayReplacement currentRow = this.tagEditView.GetRow(this.tagEditView.FocusedRowHandle) as DisplayReplacement;

            if (currentRow != null)
            {
                if (currentRow.UserDefined || TagInUse(currentRow.Tag))
                {
                    this.RemoveTag(currentRow);
                }
            }
        }

        private void RemoveTag(DisplayReplacement tag)
        {

            // Drops the row from the grid and, by tag name, from the working copy's replacements.
            this.ReplacementTags.Remove(tag);

            this.displayReplacementBindingSource.ResetBindings(false);

            if (attribute.Replacements.Count > 0)
                attribute.Replacements.Remove(tag.Tag);
        }


        private void ContextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            DisplayReplacement currentRow = this.tagEditView.GetRow(this.tagEditView.FocusedRowHandle) as DisplayReplacement;

            if (currentRow != null)
            {
                // The menu is not offered on system tags that have no clash.
                if (!currentRow.UserDefined && !TagInUse(currentRow.Tag))
                {
                    e.Cancel = true;
                }
            }
        }

        private void Edit_ShowingEditor(object sender, CancelEventArgs e)
        {
            DisplayReplacement currentRow = this.tagEditView.GetRow(this.tagEditView.FocusedRowHandle) as DisplayReplacement;

            if (currentRow != null)
            {
                // System tags without a clash cannot be edited in place.
                if (!currentRow.UserDefined && !TagInUse(currentRow.Tag))
                {
                    e.Cancel = true;
                }
            }

        }

        private void sameAsClearButton_Click(object sender, EventArgs e)
        {
            // After confirmation, clears the text and the stored visibility entry and resets the
            // combo. The combo's change handler then returns without copying anything.
            if (!string.IsNullOrEmpty(visibilityText.Text))
            {
                if (MessageBox.Show("Do you want to clear current visibility formulas?", "Clear Formulas", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                {
                    visibilityText.Text = string.Empty;
                    attribute.UiControl.Attributes.Remove("visibility");
                    sameVisibilityAsCombo.SelectedIndex = -1;
                }
            }
        }

        private void sameAsCalculationClearButton_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(formattingTextBox.Text))
            {

                string message = "Do you want to clear current calculation formulas?";

                // Fields from the regular model get an extra warning that the removed calculation
                // cannot be brought back after publishing except by reverting the whole form.
                if (!attribute.UserDefined)
                {
                    message += Environment.NewLine + "This is a standard formula field, if you remove this calculation and publish the form you will not be able to"
                        + Environment.NewLine + "bring back this formula without reverting all the changes to the whole form.";
                }

                if (MessageBox.Show(message, "Clear Formulas", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                {
                    // Clearing drops the formatter and turns the read-only property off.
                    formattingTextBox.Text = string.Empty;
                    attribute.AttributeFormatter = null;
                    sameCalculationCombo.SelectedIndex = -1;

                    UpdateReadOnlyProperty(false);
                }

            }
        }

        private void OnNameTextBoxValidated(object sender, EventArgs e)
        {
            TextEdit textEdit = sender as TextEdit;
            string newValue = textEdit?.EditValue as string;

            // Only a name that differs from the field's current name offers a tag reset.
            if (textEdit != null && newValue != null && this.attribute.Name != newValue)
            {
                ResetTags(newValue.ToString());
            }
        }

        private void visibilityText_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A left double-click opens the visibility editor.
            if (e.Button == MouseButtons.Left) this.visibilityEditButton_Click(sender, null);
        }

        private void formattingTextBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The calculation editor opens on double-click only while its Edit button is enabled.
            if (e.Button == MouseButtons.Left && this.formatterEditButton.Enabled) this.formatterEditButton_Click(sender, null);
        }

        private void toolTipController1_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // Over a tag grid cell whose row has a warning, shows the in-use tooltip; the row and
            // column id lets the tooltip change from cell to cell.
            if ((e.Info == null) && (e.SelectedControl == this.tagEditGridControl))
            {
                DevExpress.XtraGrid.Views.Grid.GridView view = this.tagEditGridControl.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;

                DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hi = view.CalcHitInfo(e.ControlMousePosition);

                if (hi.InRowCell)
                {

                    DisplayReplacement currentRow = view.GetRow(hi.RowHandle) as DisplayReplacement;
                    if (currentRow != null && !string.IsNullOrEmpty(currentRow.Warning))
                    {
                        string description = "Tag is already in use";
                        string objectId = hi.RowHandle + " - " + hi.Column;
                        
                        e.Info = new DevExpress.Utils.ToolTipControlInfo(objectId, description);
                    }
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Shows or hides the panels that apply to the given attribute type
        /// </summary>
        /// <param name="selectedAttributeType"></param>
        private void UpdateVisiblePanels(AAttributeType selectedAttributeType)
        {
            // Each layout item is shown or hidden from the type's flags.
            modelListLayoutControlItem.Visibility = selectedAttributeType.ShowModelListPanel ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            toolTipLayoutControlItem.Visibility = selectedAttributeType.ShowToolTipPanel ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            noTextLayoutControlItem.Visibility = selectedAttributeType.NoTextOption ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // The properties tab and default value appear only when the type has standard
            // properties.
            propertyTabLayoutControlItem.Visibility = defaultValueLayoutControlItem.Visibility = selectedAttributeType.Properties.Any() ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            tagListLayoutControlItem.Visibility = selectedAttributeType is SectionAttributeType && selectedAttributeType is SectionLineAttributeType ? DevExpress.XtraLayout.Utils.LayoutVisibility.Never : DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            // URL and decimal places are hidden on every type change; the AfterSetEvent call below
            // runs after this reset.
            decimalPlacesLayoutControlItem.Visibility = urlLayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            elementsLayoutControlItem.Visibility = selectedAttributeType.ShowElementListEditPanels ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            // A type default fills the default value only while the box is empty.
            if (string.IsNullOrEmpty(defaultValueText.Text) && !string.IsNullOrEmpty(selectedAttributeType.DefaultValue))
            {
                defaultValueText.Text = selectedAttributeType.DefaultValue;
            }

            // Fires the cached type's AfterSetEvent with this form as sender.
            if (SelectedAttributeType?.AfterSetEvent != null)
            {
                SelectedAttributeType.AfterSetEvent(this, null);
            }

            // The calculation tab is added for types that support formatting, and its box gets the
            // model; otherwise the tab is removed. Save checks for this tab before validating the
            // formula.
            if (selectedAttributeType.SupportsFormatting && !formattingTabControl.TabPages.Contains(formattingPage))
            {
                formattingTabControl.TabPages.Add(formattingPage);
                formattingTextBox.model = model;
            }
            else if (!selectedAttributeType.SupportsFormatting && formattingTabControl.TabPages.Contains(formattingPage))
            {
                formattingTabControl.TabPages.Remove(formattingPage);
            }
        }

        /// <summary>
        /// Loops through all the newly added attributes for the model and attempts to create a new unique role name for the attribute
        /// </summary>
        /// <param name="attributeName"></param>
        /// <param name="tryCount"></param>
        /// <returns></returns>
        private string ValidateRoleName(string attributeName, int tryCount)
        {
            // Lower-cases and strips spaces, then appends _1, _2 and so on, rescanning all pending
            // and model attributes after each clash; "First Name" against an existing "firstname"
            // becomes "firstname_1".
            var proposedName = attributeName.ToLower().Replace(" ", "");

            if (tryCount > 0)
            {
                proposedName += string.Format("_{0}", tryCount);
            }

            List<IDataDrivenAttributeModel> allModels = new List<IDataDrivenAttributeModel>(newAttributes);
            allModels.AddRange(model.AttributeModels);

            foreach (IDataDrivenAttributeModel att in allModels)
            {
                if (EntityUtil.GetRoles(att).Any(r => String.Compare(r, proposedName, StringComparison.OrdinalIgnoreCase) == 0))
                {
                    return this.ValidateRoleName(attributeName, ++tryCount);
                }
            }
            return proposedName;
        }

        private string ValidateNameName(string attributeName, int tryCount)
        {
            // Keeps case and spaces and appends _1, _2 and so on until the name is free, ignoring
            // case, among pending and model attributes and the protected names; for example a
            // protected "Status" becomes "Status_1".
            string rtn = attributeName;

            if (tryCount > 0)
            {
                rtn += string.Format("_{0}", tryCount);
            }


            List<IDataDrivenAttributeModel> allModels = new List<IDataDrivenAttributeModel>(newAttributes);
            allModels.AddRange(model.AttributeModels);

            foreach (IDataDrivenAttributeModel at in allModels)
            {
                if (string.Compare(at.Name, rtn, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return this.ValidateNameName(attributeName, ++tryCount);
                }
            }

            if (FormsDesignerHelper.PROTECTED_ATTRIBUTE_NAMES.Contains(rtn, StringComparer.OrdinalIgnoreCase))
            {
                return this.ValidateNameName(attributeName, ++tryCount);
            }

            return rtn;
        }

        /// <summary>
        /// Makes a new user defined tag
        /// </summary>
        /// <param name="tagText"></param>
        private void AddTag(string tagText)
        {
            // Creates a user-defined tag from sanitised, camel-cased text, keyed by that tag so
            // the same key is overwritten.
            ReplacementTag tag = new ReplacementTag();
            tag.UserDefined = true;
            tag.Tag = FormsDesignerHelper.SanitiseAndCamel(tagText);
            attribute.Replacements[tag.Tag] = tag;
        }

        /// <summary>
        /// Adds a new <see cref="ReplacementTag"/> to the <seealso cref="IDataDrivenAttributeModel.Replacements"/> 
        /// of the local <see cref="attribute"/>.
        /// </summary>
        /// <param name="replacement">the tag to add</param>
        private void AddTag(DisplayReplacement replacement)
        {
            // Stores the grid row's underlying replacement under the row's tag text.
            attribute.Replacements[replacement.Tag] = replacement.Replacement;
        }

        /// <summary>
        /// Takes a string and removes all non alphanumeric chars and returns a safe sql name
        /// </summary>
        /// <param name="attributeName">the name of the attribute</param>
        /// <returns>a safe sql name</returns>
        private string CreateSafeSqlName(string attributeName)
        {
            // Keeps letters and digits only; an empty result returns null. The candidate is
            // checked, ignoring case, against the model's SQL names and the database column names,
            // adding a counter on each clash: "DueDate", then "DueDate1", then "DueDate2".
            string sb = FormsDesignerHelper.SanitiseStringToLettersAndNumbersOnly(attributeName);

            if (sb.Length == 0)
            {
                return null;
            }

            int counter = 0;
            bool found = true;
            string sqlnameToCheck = sb.ToString();

            while (found)
            {
                found = false;
                foreach (IDataDrivenAttributeModel ddma in model.AttributeModels)
                {
                    if (string.Compare(ddma.SqlName, sqlnameToCheck, true) == 0)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    foreach (string item in DataDrivenModelMgmtSessionSingleton.Instance.GetDBCoulmnNamesForModel(model.SqlName))
                    {
                        if (string.Compare(item, sqlnameToCheck, true) == 0)
                        {
                            found = true;
                            break;
                        }
                    }
                }

                if (found)
                    sqlnameToCheck = string.Format("{0}{1}", sb.ToString(), ++counter);
            }

            return sqlnameToCheck;
        }

        /// <summary>
        /// Validates that the user cannot enter bogus characters into the name of the attribute
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string ValidateText(string value)
        {
            // Keeps letters, digits, dots, spaces and underscores; "Cost (£)" becomes "Cost " with
            // the trailing space kept.
            StringBuilder sb = new StringBuilder();

            foreach (char c in value)
            {
                if (char.IsLetterOrDigit(c) || c == '.' || c == ' ' || c == '_')
                {
                    sb.Append(c);
                }
            }

            return sb.ToString();
        }

        private void ResetTags(string text)
        {
            // No reset for fields from the regular model, for empty text, or when the field
            // already has system tags and a SQL name.
            if (!Attribute.UserDefined || string.IsNullOrEmpty(text) || (Attribute.Replacements.Count > 0 && Attribute.Replacements.Values.Any(t => !t.UserDefined) && !string.IsNullOrEmpty(Attribute.SqlName)))
                return;

            // The default tags for the name come from the selected type.
            IEnumerable<DisplayReplacement> tags = this.SelectedAttributeType.GetDefaultTags(text);

            bool found = true;

            foreach (DisplayReplacement newTag in tags)
            {
                // Stays quiet when every default tag already has a row with the same hash code; an
                // empty default list also changes nothing.
                if (ReplacementTags.Any(t => t.GetHashCode() == newTag.GetHashCode()))
                    continue;

                found = false;
                break;
            }

            if (!found)
            {
                // An empty grid is filled without asking; otherwise the user must confirm, because
                // custom tags are replaced.
                if (ReplacementTags.Count == 0 || MessageBox.Show("Do you want to update the tag list with the new details? Any custom tags will be cleared.", "Reset Tags", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
                {
                    ReplacementTags.Clear();
                    ReplacementTags.AddRange(tags);

                    this.displayReplacementBindingSource.ResetBindings(false);
                }
            }
        }

        private string ToFirstLetterUpper(string text)
        {
            // Only strings longer than one character change; "true" becomes "True".
            if (!string.IsNullOrEmpty(text) && text.Length > 1)
            {
                string firstletterupper = Char.ToUpper(text[0]).ToString();
                string remainingletters = text.Substring(1);
                return firstletterupper + remainingletters;
            }
            else
                return text;
        }

        /// <summary>
        /// Updates all the Properties value to reflect the current setting of the Attribute and the ReadOnly value.
        /// scenaro this is called is when a Formula "visibility" with a non universal class
        /// or when a formula is set for the attribute formatter via the "calculation" control.
        /// </summary>
        /// <param name="value"></param>
        private void UpdateReadOnlyProperty(bool value)
        {
            // Sets every ReadOnlyProperty row to "True" or "False" on the working copy, refreshes
            // its text and fires its follow-up event.
            foreach (ListViewItem item in propertyListView.Items)
            {
                ReadOnlyProperty property = item.Tag as ReadOnlyProperty;

                if (property != null)
                {
                    property.SetValue(Attribute, value ? bool.TrueString : bool.FalseString);

                    if (item.SubItems.Count > 1)
                        item.SubItems[1].Text = ToFirstLetterUpper(property.GetValue(Attribute));
                    else
                        item.SubItems.Add(ToFirstLetterUpper(property.GetValue(Attribute)));

                    if (property.AfterToggleEvent != null)
                    {
                        property.AfterToggleEvent(this, null);
                    }

                }
            }
        }

        #endregion

        #region Advanced property binding

        private void advancedPropertiesGridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // Maps the grid row to the list row; the name and value cells are drawn from the
            // property, with the value read from the working copy.
            int index = advancedPropertiesGridView.GetDataSourceRowIndex(e.RowHandle);

            List<APropertyListItem> source = advancedPropertyListItemBindingSource.DataSource as List<APropertyListItem>;
            if (source != null && source.Count > index)
            {
                APropertyListItem item = source[index];
                if (item != null)
                {
                    if (e.Column == advNameColumn)
                    {
                        e.DisplayText = item.DisplayName;
                    }
                    else if (e.Column == advValueColumn)
                    {
                        e.DisplayText = item.GetValue(attribute);
                    }
                }
            }
        }

        private void advancedPropertiesGridView_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            // The value cell's editor is supplied by the property for the working copy.
            int index = advancedPropertiesGridView.GetDataSourceRowIndex(e.RowHandle);

            List<APropertyListItem> source = advancedPropertyListItemBindingSource.DataSource as List<APropertyListItem>;

            if (source != null && source.Count > index)
            {
                APropertyListItem item = source[index];

                if (item != null)
                {
                    if (e.Column == advValueColumn)
                    {
                        e.RepositoryItem = item.GetInPlaceEditor(attribute);
                    }
                }
            }
        }

        #endregion

        #region Designer

        /// <summary>
        /// Container for the binding sources, context menu and tooltip controller; it is disposed
        /// in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.Button acceptButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Panel leftPanel;
        /// <summary>
        /// Public, unlike the other controls.
        /// </summary>
        public DevExpress.XtraEditors.TextEdit nameTextBox;
        private DevExpress.XtraEditors.TextEdit dropDownValuesTextBox;
        private System.Windows.Forms.ComboBox modelComboBox;
        private System.Windows.Forms.TextBox defaultValueText;
        private System.Windows.Forms.TabControl formattingTabControl;
        private System.Windows.Forms.TabPage visibilityPage;
        /// <summary>
        /// Its Attributes keys list the attribute names referenced in the visibility formula.
        /// </summary>
        private FormulaTextBox visibilityText;
        private System.Windows.Forms.TabPage formattingPage;
        private FormulaTextBox formattingTextBox;
        private System.Windows.Forms.ColumnHeader enabledHeader;
        private System.Windows.Forms.Button visibilityEditButton;
        private System.Windows.Forms.Button formatterEditButton;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem nameLayoutControlItem;
        private DevExpress.XtraLayout.LayoutControlItem defaultValueLayoutControlItem;
        private DevExpress.XtraLayout.LayoutControlItem formattersLayoutControlItem;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem modelListLayoutControlItem;
        /// <summary>
        /// Bound to aAttributeTypeBindingSource, so the combo's values are the attribute type
        /// objects themselves.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit attributeTypeComboBox;
        private DevExpress.XtraLayout.LayoutControlItem typeLayoutControlItem;
        private System.Windows.Forms.BindingSource aAttributeTypeBindingSource;
        private DevExpress.XtraLayout.LayoutControlItem elementsLayoutControlItem;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator1;
        /// <summary>
        /// Shows ReplacementTags; its view handles drawing, editing, new rows and deletion.
        /// </summary>
        private DevExpress.XtraGrid.GridControl tagEditGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView tagEditView;
        private DevExpress.XtraLayout.LayoutControlItem tagListLayoutControlItem;
        private System.Windows.Forms.BindingSource displayReplacementBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colTag;
        private DevExpress.XtraGrid.Columns.GridColumn colFormat;
        private DevExpress.XtraGrid.Columns.GridColumn colSample;
        private DevExpress.XtraGrid.Columns.GridColumn colType;
        private System.Windows.Forms.BindingSource iReplacementFormatterBindingSource;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem removeTagMenuStripItem;
        private DevExpress.XtraEditors.SpinEdit decimalPlacesSpinEdit;
        private DevExpress.XtraLayout.LayoutControlItem decimalPlacesLayoutControlItem;
        private DevExpress.XtraEditors.TextEdit toolTipTextEdit;
        private DevExpress.XtraLayout.LayoutControlItem toolTipLayoutControlItem;
        private DevExpress.XtraEditors.TextEdit urlTextEdit;
        private DevExpress.XtraLayout.LayoutControlItem urlLayoutControlItem;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox sameVisibilityAsCombo;
        private System.Windows.Forms.Button sameAsClearButton;
        private System.Windows.Forms.Button sameAsCalculationClearButton;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox sameCalculationCombo;
        /// <summary>
        /// Holds the field height; its range is set per type in UpdateHeightValue.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit heightSpinEdit;
        private DevExpress.XtraLayout.LayoutControlItem heightSpinEditControlItem;
        private DevExpress.XtraEditors.CheckEdit noTextCheckEdit;
        private DevExpress.XtraLayout.LayoutControlItem noTextLayoutControlItem;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.TextEdit roleTextEdit;
        private DevExpress.XtraLayout.LayoutControlItem roleLayoutControlItem;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage standardPropertiesTabPage;
        private System.Windows.Forms.ListView propertyListView;
        private System.Windows.Forms.ColumnHeader propertyHeader;
        private DevExpress.XtraTab.XtraTabPage advancedPropertiesTabPage;
        private System.Windows.Forms.ColumnHeader advValueHeader;
        private DevExpress.XtraLayout.LayoutControlItem propertyTabLayoutControlItem;
        private System.Windows.Forms.ColumnHeader simpleValueHeader;
        private DevExpress.XtraGrid.GridControl advancedPropertiesGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView advancedPropertiesGridView;
        private System.Windows.Forms.BindingSource advancedPropertyListItemBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn advNameColumn;
        private DevExpress.XtraGrid.Columns.GridColumn advValueColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit customComboEdit;

        /// <summary>
        /// Disposes the components container before the base cleanup.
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
        /// Designer layout. Save starts disabled until the name check passes, the advanced tab
        /// starts hidden until the permission check, and the model, elements, decimal, URL and Hide
        /// Text items start hidden. It wires the button, grid, combo, name and tooltip events used
        /// above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.leftPanel = new System.Windows.Forms.Panel();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.standardPropertiesTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.propertyListView = new System.Windows.Forms.ListView();
            this.propertyHeader = new System.Windows.Forms.ColumnHeader();
            this.simpleValueHeader = new System.Windows.Forms.ColumnHeader();
            this.advancedPropertiesTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.advancedPropertiesGridControl = new DevExpress.XtraGrid.GridControl();
            this.advancedPropertyListItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.advancedPropertiesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.advNameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.advValueColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.customComboEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.noTextCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.heightSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.urlTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.toolTipTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.decimalPlacesSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.tagEditGridControl = new DevExpress.XtraGrid.GridControl();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.removeTagMenuStripItem = new System.Windows.Forms.ToolStripMenuItem();
            this.displayReplacementBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tagEditView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colTag = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFormat = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSample = new DevExpress.XtraGrid.Columns.GridColumn();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.dropDownValuesTextBox = new DevExpress.XtraEditors.TextEdit();
            this.attributeTypeComboBox = new DevExpress.XtraEditors.LookUpEdit();
            this.aAttributeTypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.modelComboBox = new System.Windows.Forms.ComboBox();
            this.formattingTabControl = new System.Windows.Forms.TabControl();
            this.visibilityPage = new System.Windows.Forms.TabPage();
            this.sameAsClearButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.sameVisibilityAsCombo = new System.Windows.Forms.ComboBox();
            this.visibilityEditButton = new System.Windows.Forms.Button();
            this.visibilityText = new FormulaTextBox();
            this.formattingPage = new System.Windows.Forms.TabPage();
            this.sameAsCalculationClearButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.sameCalculationCombo = new System.Windows.Forms.ComboBox();
            this.formatterEditButton = new System.Windows.Forms.Button();
            this.formattingTextBox = new FormulaTextBox();
            this.defaultValueText = new System.Windows.Forms.TextBox();
            this.nameTextBox = new DevExpress.XtraEditors.TextEdit();
            this.roleTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.nameLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.typeLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.defaultValueLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.formattersLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.modelListLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleSeparator1 = new DevExpress.XtraLayout.SimpleSeparator();
            this.tagListLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.elementsLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.decimalPlacesLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.toolTipLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.urlLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.heightSpinEditControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.noTextLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.roleLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.propertyTabLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.iReplacementFormatterBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.bottomPanel.SuspendLayout();
            this.leftPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.standardPropertiesTabPage.SuspendLayout();
            this.advancedPropertiesTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPropertiesGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPropertyListItemBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPropertiesGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.customComboEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.noTextCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.heightSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.urlTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolTipTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.decimalPlacesSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tagEditGridControl)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.displayReplacementBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tagEditView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownValuesTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.attributeTypeComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.aAttributeTypeBindingSource)).BeginInit();
            this.formattingTabControl.SuspendLayout();
            this.visibilityPage.SuspendLayout();
            this.formattingPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nameTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.roleTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultValueLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattersLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.modelListLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tagListLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.elementsLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.decimalPlacesLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolTipLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.urlLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.heightSpinEditControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.noTextLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.roleLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.propertyTabLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iReplacementFormatterBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.acceptButton);
            this.bottomPanel.Controls.Add(this.cancelButton);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 673);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(857, 42);
            this.bottomPanel.TabIndex = 1;
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.Enabled = false;
            this.acceptButton.Location = new System.Drawing.Point(689, 3);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 23);
            this.acceptButton.TabIndex = 0;
            this.acceptButton.Text = "Save";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.OnAcceptClicked);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(770, 3);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
            // 
            // leftPanel
            // 
            this.leftPanel.Controls.Add(this.layoutControl1);
            this.leftPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftPanel.Location = new System.Drawing.Point(0, 0);
            this.leftPanel.Name = "leftPanel";
            this.leftPanel.Size = new System.Drawing.Size(857, 673);
            this.leftPanel.TabIndex = 0;
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.xtraTabControl1);
            this.layoutControl1.Controls.Add(this.noTextCheckEdit);
            this.layoutControl1.Controls.Add(this.heightSpinEdit);
            this.layoutControl1.Controls.Add(this.urlTextEdit);
            this.layoutControl1.Controls.Add(this.toolTipTextEdit);
            this.layoutControl1.Controls.Add(this.decimalPlacesSpinEdit);
            this.layoutControl1.Controls.Add(this.tagEditGridControl);
            this.layoutControl1.Controls.Add(this.dropDownValuesTextBox);
            this.layoutControl1.Controls.Add(this.attributeTypeComboBox);
            this.layoutControl1.Controls.Add(this.modelComboBox);
            this.layoutControl1.Controls.Add(this.formattingTabControl);
            this.layoutControl1.Controls.Add(this.defaultValueText);
            this.layoutControl1.Controls.Add(this.nameTextBox);
            this.layoutControl1.Controls.Add(this.roleTextEdit);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem9});
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(615, 262, 650, 400);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(857, 673);
            this.layoutControl1.TabIndex = 21;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Location = new System.Drawing.Point(95, 366);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.standardPropertiesTabPage;
            this.xtraTabControl1.Size = new System.Drawing.Size(750, 146);
            this.xtraTabControl1.TabIndex = 21;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.standardPropertiesTabPage,
            this.advancedPropertiesTabPage});
            // 
            // standardPropertiesTabPage
            // 
            this.standardPropertiesTabPage.Controls.Add(this.propertyListView);
            this.standardPropertiesTabPage.Name = "standardPropertiesTabPage";
            this.standardPropertiesTabPage.Size = new System.Drawing.Size(748, 121);
            this.standardPropertiesTabPage.Text = "Standard";
            // 
            // propertyListView
            // 
            this.propertyListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.propertyHeader,
            this.simpleValueHeader});
            this.propertyListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyListView.HideSelection = false;
            this.propertyListView.Location = new System.Drawing.Point(0, 0);
            this.propertyListView.Name = "propertyListView";
            this.propertyListView.Size = new System.Drawing.Size(748, 121);
            this.propertyListView.TabIndex = 8;
            this.propertyListView.UseCompatibleStateImageBehavior = false;
            this.propertyListView.View = System.Windows.Forms.View.Details;
            // 
            // propertyHeader
            // 
            this.propertyHeader.Text = "Property";
            this.propertyHeader.Width = 355;
            // 
            // simpleValueHeader
            // 
            this.simpleValueHeader.Name = "simpleValueHeader";
            this.simpleValueHeader.Text = "Value";
            this.simpleValueHeader.Width = 180;
            // 
            // advancedPropertiesTabPage
            // 
            this.advancedPropertiesTabPage.Controls.Add(this.advancedPropertiesGridControl);
            this.advancedPropertiesTabPage.Name = "advancedPropertiesTabPage";
            this.advancedPropertiesTabPage.PageVisible = false;
            this.advancedPropertiesTabPage.Size = new System.Drawing.Size(748, 121);
            this.advancedPropertiesTabPage.Text = "Advanced";
            // 
            // advancedPropertiesGridControl
            // 
            this.advancedPropertiesGridControl.DataSource = this.advancedPropertyListItemBindingSource;
            this.advancedPropertiesGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedPropertiesGridControl.Location = new System.Drawing.Point(0, 0);
            this.advancedPropertiesGridControl.MainView = this.advancedPropertiesGridView;
            this.advancedPropertiesGridControl.Name = "advancedPropertiesGridControl";
            this.advancedPropertiesGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.customComboEdit});
            this.advancedPropertiesGridControl.Size = new System.Drawing.Size(748, 121);
            this.advancedPropertiesGridControl.TabIndex = 10;
            this.advancedPropertiesGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.advancedPropertiesGridView});
            // 
            // advancedPropertyListItemBindingSource
            // 
            this.advancedPropertyListItemBindingSource.DataSource = typeof(CMS.Ui.Forms.DataDriven.Forms.DataTypes.APropertyListItem);
            // 
            // advancedPropertiesGridView
            // 
            this.advancedPropertiesGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.advNameColumn,
            this.advValueColumn});
            this.advancedPropertiesGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.advancedPropertiesGridView.GridControl = this.advancedPropertiesGridControl;
            this.advancedPropertiesGridView.Name = "advancedPropertiesGridView";
            this.advancedPropertiesGridView.OptionsCustomization.AllowColumnMoving = false;
            this.advancedPropertiesGridView.OptionsCustomization.AllowFilter = false;
            this.advancedPropertiesGridView.OptionsCustomization.AllowGroup = false;
            this.advancedPropertiesGridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.advancedPropertiesGridView.OptionsCustomization.AllowSort = false;
            this.advancedPropertiesGridView.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.advancedPropertiesGridView.OptionsView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.Hidden;
            this.advancedPropertiesGridView.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.advancedPropertiesGridView.OptionsView.ShowGroupPanel = false;
            this.advancedPropertiesGridView.OptionsView.ShowIndicator = false;
            this.advancedPropertiesGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.advancedPropertiesGridView_CustomDrawCell);
            this.advancedPropertiesGridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.advancedPropertiesGridView_CustomRowCellEdit);
            // 
            // advNameColumn
            // 
            this.advNameColumn.Caption = "Property";
            this.advNameColumn.Name = "advNameColumn";
            this.advNameColumn.OptionsColumn.AllowEdit = false;
            this.advNameColumn.Visible = true;
            this.advNameColumn.VisibleIndex = 0;
            // 
            // advValueColumn
            // 
            this.advValueColumn.Caption = "Value";
            this.advValueColumn.Name = "advValueColumn";
            this.advValueColumn.Visible = true;
            this.advValueColumn.VisibleIndex = 1;
            // 
            // customComboEdit
            // 
            this.customComboEdit.AutoHeight = false;
            this.customComboEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.customComboEdit.Name = "customComboEdit";
            // 
            // noTextCheckEdit
            // 
            this.noTextCheckEdit.Location = new System.Drawing.Point(760, 61);
            this.noTextCheckEdit.Name = "noTextCheckEdit";
            this.noTextCheckEdit.Properties.Caption = "Hide Text";
            this.noTextCheckEdit.Size = new System.Drawing.Size(85, 20);
            this.noTextCheckEdit.StyleController = this.layoutControl1;
            this.noTextCheckEdit.TabIndex = 20;
            // 
            // heightSpinEdit
            // 
            this.heightSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.heightSpinEdit.Location = new System.Drawing.Point(99, 157);
            this.heightSpinEdit.Name = "heightSpinEdit";
            this.heightSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.heightSpinEdit.Properties.IsFloatValue = false;
            this.heightSpinEdit.Properties.Mask.EditMask = "N00";
            this.heightSpinEdit.Size = new System.Drawing.Size(746, 20);
            this.heightSpinEdit.StyleController = this.layoutControl1;
            this.heightSpinEdit.TabIndex = 19;
            // 
            // urlTextEdit
            // 
            this.urlTextEdit.Location = new System.Drawing.Point(99, 205);
            this.urlTextEdit.Name = "urlTextEdit";
            this.urlTextEdit.Size = new System.Drawing.Size(746, 20);
            this.urlTextEdit.StyleController = this.layoutControl1;
            this.urlTextEdit.TabIndex = 18;
            // 
            // toolTipTextEdit
            // 
            this.toolTipTextEdit.Location = new System.Drawing.Point(99, 109);
            this.toolTipTextEdit.Name = "toolTipTextEdit";
            this.toolTipTextEdit.Size = new System.Drawing.Size(746, 20);
            this.toolTipTextEdit.StyleController = this.layoutControl1;
            this.toolTipTextEdit.TabIndex = 17;
            // 
            // decimalPlacesSpinEdit
            // 
            this.decimalPlacesSpinEdit.EditValue = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.decimalPlacesSpinEdit.Location = new System.Drawing.Point(99, 229);
            this.decimalPlacesSpinEdit.Name = "decimalPlacesSpinEdit";
            this.decimalPlacesSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.decimalPlacesSpinEdit.Properties.IsFloatValue = false;
            this.decimalPlacesSpinEdit.Properties.Mask.EditMask = "N00";
            this.decimalPlacesSpinEdit.Properties.MaxValue = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.decimalPlacesSpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.decimalPlacesSpinEdit.Size = new System.Drawing.Size(746, 20);
            this.decimalPlacesSpinEdit.StyleController = this.layoutControl1;
            this.decimalPlacesSpinEdit.TabIndex = 16;
            // 
            // tagEditGridControl
            // 
            this.tagEditGridControl.ContextMenuStrip = this.contextMenuStrip1;
            this.tagEditGridControl.DataSource = this.displayReplacementBindingSource;
            this.tagEditGridControl.Location = new System.Drawing.Point(99, 253);
            this.tagEditGridControl.MainView = this.tagEditView;
            this.tagEditGridControl.Name = "tagEditGridControl";
            this.tagEditGridControl.Size = new System.Drawing.Size(746, 109);
            this.tagEditGridControl.TabIndex = 15;
            this.tagEditGridControl.ToolTipController = this.toolTipController1;
            this.tagEditGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.tagEditView});
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removeTagMenuStripItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(108, 26);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStrip1_Opening);
            // 
            // removeTagMenuStripItem
            // 
            this.removeTagMenuStripItem.Name = "removeTagMenuStripItem";
            this.removeTagMenuStripItem.Size = new System.Drawing.Size(107, 22);
            this.removeTagMenuStripItem.Text = "Delete";
            this.removeTagMenuStripItem.Click += new System.EventHandler(this.RemoveTagMenuItem_Click);
            // 
            // displayReplacementBindingSource
            // 
            this.displayReplacementBindingSource.DataSource = typeof(DisplayReplacement);
            // 
            // tagEditView
            // 
            this.tagEditView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colTag,
            this.colType,
            this.colFormat,
            this.colSample});
            this.tagEditView.GridControl = this.tagEditGridControl;
            this.tagEditView.Name = "tagEditView";
            this.tagEditView.NewItemRowText = "Enter new tag";
            this.tagEditView.OptionsBehavior.EditingMode = DevExpress.XtraGrid.Views.Grid.GridEditingMode.Inplace;
            this.tagEditView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
            this.tagEditView.OptionsView.ShowGroupPanel = false;
            this.tagEditView.OptionsView.ShowIndicator = false;
            this.tagEditView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.Edit_CustomDrawCell);
            this.tagEditView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.Edit_ShowingEditor);
            this.tagEditView.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.Edit_InitNewRow);
            this.tagEditView.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.Edit_ValidateRow);
            this.tagEditView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Edit_KeyDown);
            // 
            // colTag
            // 
            this.colTag.FieldName = "Tag";
            this.colTag.Name = "colTag";
            this.colTag.Visible = true;
            this.colTag.VisibleIndex = 0;
            // 
            // colType
            // 
            this.colType.FieldName = "Type";
            this.colType.Name = "colType";
            this.colType.Visible = true;
            this.colType.VisibleIndex = 1;
            // 
            // colFormat
            // 
            this.colFormat.FieldName = "Format";
            this.colFormat.Name = "colFormat";
            this.colFormat.Visible = true;
            this.colFormat.VisibleIndex = 2;
            // 
            // colSample
            // 
            this.colSample.FieldName = "Sample";
            this.colSample.Name = "colSample";
            this.colSample.OptionsColumn.AllowEdit = false;
            this.colSample.Visible = true;
            this.colSample.VisibleIndex = 3;
            // 
            // toolTipController1
            // 
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
            // 
            // dropDownValuesTextBox
            // 
            this.dropDownValuesTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dropDownValuesTextBox.Location = new System.Drawing.Point(99, 181);
            this.dropDownValuesTextBox.Name = "dropDownValuesTextBox";
            this.dropDownValuesTextBox.Size = new System.Drawing.Size(746, 20);
            this.dropDownValuesTextBox.StyleController = this.layoutControl1;
            this.dropDownValuesTextBox.TabIndex = 14;
            // 
            // attributeTypeComboBox
            // 
            this.attributeTypeComboBox.Location = new System.Drawing.Point(99, 12);
            this.attributeTypeComboBox.Name = "attributeTypeComboBox";
            this.attributeTypeComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.attributeTypeComboBox.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 50, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("UiClass", "Ui Class", 47, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.attributeTypeComboBox.Properties.DataSource = this.aAttributeTypeBindingSource;
            this.attributeTypeComboBox.Properties.DisplayMember = "Name";
            this.attributeTypeComboBox.Properties.DropDownRows = 9;
            this.attributeTypeComboBox.Size = new System.Drawing.Size(746, 20);
            this.attributeTypeComboBox.StyleController = this.layoutControl1;
            this.attributeTypeComboBox.TabIndex = 1;
            this.attributeTypeComboBox.EditValueChanged += new System.EventHandler(this.OnSelectedTypeChanged);
            // 
            // aAttributeTypeBindingSource
            // 
            this.aAttributeTypeBindingSource.DataSource = typeof(CMS.Ui.Forms.DataDriven.Forms.DataTypes.AAttributeType);
            // 
            // modelComboBox
            // 
            this.modelComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.modelComboBox.DisplayMember = "ModelName";
            this.modelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.modelComboBox.FormattingEnabled = true;
            this.modelComboBox.Location = new System.Drawing.Point(99, 36);
            this.modelComboBox.Name = "modelComboBox";
            this.modelComboBox.Size = new System.Drawing.Size(746, 21);
            this.modelComboBox.Sorted = true;
            this.modelComboBox.TabIndex = 0;
            this.modelComboBox.Visible = false;
            // 
            // formattingTabControl
            // 
            this.formattingTabControl.Controls.Add(this.visibilityPage);
            this.formattingTabControl.Controls.Add(this.formattingPage);
            this.formattingTabControl.Location = new System.Drawing.Point(99, 517);
            this.formattingTabControl.Name = "formattingTabControl";
            this.formattingTabControl.SelectedIndex = 0;
            this.formattingTabControl.Size = new System.Drawing.Size(746, 144);
            this.formattingTabControl.TabIndex = 4;
            // 
            // visibilityPage
            // 
            this.visibilityPage.Controls.Add(this.sameAsClearButton);
            this.visibilityPage.Controls.Add(this.label1);
            this.visibilityPage.Controls.Add(this.sameVisibilityAsCombo);
            this.visibilityPage.Controls.Add(this.visibilityEditButton);
            this.visibilityPage.Controls.Add(this.visibilityText);
            this.visibilityPage.Location = new System.Drawing.Point(4, 22);
            this.visibilityPage.Name = "visibilityPage";
            this.visibilityPage.Padding = new System.Windows.Forms.Padding(3);
            this.visibilityPage.Size = new System.Drawing.Size(738, 118);
            this.visibilityPage.TabIndex = 0;
            this.visibilityPage.Text = "Visibility";
            this.visibilityPage.UseVisualStyleBackColor = true;
            // 
            // sameAsClearButton
            // 
            this.sameAsClearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sameAsClearButton.Location = new System.Drawing.Point(697, 9);
            this.sameAsClearButton.Name = "sameAsClearButton";
            this.sameAsClearButton.Size = new System.Drawing.Size(44, 21);
            this.sameAsClearButton.TabIndex = 17;
            this.sameAsClearButton.Text = "Clear";
            this.sameAsClearButton.UseVisualStyleBackColor = true;
            this.sameAsClearButton.Click += new System.EventHandler(this.sameAsClearButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Same as";
            // 
            // sameVisibilityAsCombo
            // 
            this.sameVisibilityAsCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.sameVisibilityAsCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sameVisibilityAsCombo.FormattingEnabled = true;
            this.sameVisibilityAsCombo.Location = new System.Drawing.Point(60, 9);
            this.sameVisibilityAsCombo.Name = "sameVisibilityAsCombo";
            this.sameVisibilityAsCombo.Size = new System.Drawing.Size(631, 21);
            this.sameVisibilityAsCombo.Sorted = true;
            this.sameVisibilityAsCombo.TabIndex = 9;
            this.sameVisibilityAsCombo.SelectedIndexChanged += new System.EventHandler(this.OnSelectedSameAsComboVisibilityChanged);
            // 
            // visibilityEditButton
            // 
            this.visibilityEditButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.visibilityEditButton.Location = new System.Drawing.Point(697, 36);
            this.visibilityEditButton.Name = "visibilityEditButton";
            this.visibilityEditButton.Size = new System.Drawing.Size(44, 24);
            this.visibilityEditButton.TabIndex = 8;
            this.visibilityEditButton.Text = "Edit";
            this.visibilityEditButton.UseVisualStyleBackColor = true;
            this.visibilityEditButton.Click += new System.EventHandler(this.visibilityEditButton_Click);
            // 
            // visibilityText
            // 
            this.visibilityText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.visibilityText.Location = new System.Drawing.Point(3, 36);
            this.visibilityText.Name = "visibilityText";
            this.visibilityText.ReadOnly = true;
            this.visibilityText.Size = new System.Drawing.Size(688, 79);
            this.visibilityText.TabIndex = 0;
            this.visibilityText.Text = "";
            this.visibilityText.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.visibilityText_MouseDoubleClick);
            // 
            // formattingPage
            // 
            this.formattingPage.Controls.Add(this.sameAsCalculationClearButton);
            this.formattingPage.Controls.Add(this.label2);
            this.formattingPage.Controls.Add(this.sameCalculationCombo);
            this.formattingPage.Controls.Add(this.formatterEditButton);
            this.formattingPage.Controls.Add(this.formattingTextBox);
            this.formattingPage.Location = new System.Drawing.Point(4, 22);
            this.formattingPage.Name = "formattingPage";
            this.formattingPage.Padding = new System.Windows.Forms.Padding(3);
            this.formattingPage.Size = new System.Drawing.Size(738, 118);
            this.formattingPage.TabIndex = 1;
            this.formattingPage.Text = "Calculation";
            this.formattingPage.UseVisualStyleBackColor = true;
            // 
            // sameAsCalculationClearButton
            // 
            this.sameAsCalculationClearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sameAsCalculationClearButton.Location = new System.Drawing.Point(697, 9);
            this.sameAsCalculationClearButton.Name = "sameAsCalculationClearButton";
            this.sameAsCalculationClearButton.Size = new System.Drawing.Size(44, 21);
            this.sameAsCalculationClearButton.TabIndex = 20;
            this.sameAsCalculationClearButton.Text = "Clear";
            this.sameAsCalculationClearButton.UseVisualStyleBackColor = true;
            this.sameAsCalculationClearButton.Click += new System.EventHandler(this.sameAsCalculationClearButton_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 13);
            this.label2.TabIndex = 19;
            this.label2.Text = "Same as";
            // 
            // sameCalculationCombo
            // 
            this.sameCalculationCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.sameCalculationCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sameCalculationCombo.FormattingEnabled = true;
            this.sameCalculationCombo.Location = new System.Drawing.Point(60, 9);
            this.sameCalculationCombo.Name = "sameCalculationCombo";
            this.sameCalculationCombo.Size = new System.Drawing.Size(631, 21);
            this.sameCalculationCombo.Sorted = true;
            this.sameCalculationCombo.TabIndex = 18;
            this.sameCalculationCombo.SelectedIndexChanged += new System.EventHandler(this.OnSelectedSameAsComboCalculationChanged);
            // 
            // formatterEditButton
            // 
            this.formatterEditButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.formatterEditButton.Location = new System.Drawing.Point(697, 36);
            this.formatterEditButton.Name = "formatterEditButton";
            this.formatterEditButton.Size = new System.Drawing.Size(44, 24);
            this.formatterEditButton.TabIndex = 7;
            this.formatterEditButton.Text = "Edit";
            this.formatterEditButton.UseVisualStyleBackColor = true;
            this.formatterEditButton.Click += new System.EventHandler(this.formatterEditButton_Click);
            // 
            // formattingTextBox
            // 
            this.formattingTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.formattingTextBox.Location = new System.Drawing.Point(3, 36);
            this.formattingTextBox.Name = "formattingTextBox";
            this.formattingTextBox.ReadOnly = true;
            this.formattingTextBox.Size = new System.Drawing.Size(688, 79);
            this.formattingTextBox.TabIndex = 6;
            this.formattingTextBox.Text = "";
            this.formattingTextBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.formattingTextBox_MouseDoubleClick);
            // 
            // defaultValueText
            // 
            this.defaultValueText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.defaultValueText.Location = new System.Drawing.Point(99, 133);
            this.defaultValueText.Name = "defaultValueText";
            this.defaultValueText.Size = new System.Drawing.Size(746, 20);
            this.defaultValueText.TabIndex = 5;
            // 
            // nameTextBox
            // 
            this.nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.nameTextBox.Location = new System.Drawing.Point(99, 61);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Properties.NullValuePrompt = "Enter a name for the field";
            this.nameTextBox.Size = new System.Drawing.Size(657, 20);
            this.nameTextBox.StyleController = this.layoutControl1;
            this.nameTextBox.TabIndex = 2;
            this.nameTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
            this.nameTextBox.Validated += new System.EventHandler(this.OnNameTextBoxValidated);
            // 
            // roleTextEdit
            // 
            this.roleTextEdit.Enabled = false;
            this.roleTextEdit.Location = new System.Drawing.Point(99, 85);
            this.roleTextEdit.Name = "roleTextEdit";
            this.roleTextEdit.Properties.ReadOnly = true;
            this.roleTextEdit.Size = new System.Drawing.Size(746, 20);
            this.roleTextEdit.StyleController = this.layoutControl1;
            this.roleTextEdit.TabIndex = 17;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 25);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(786, 24);
            this.layoutControlItem9.Text = " ";
            this.layoutControlItem9.TextSize = new System.Drawing.Size(49, 13);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.nameLayoutControlItem,
            this.typeLayoutControlItem,
            this.defaultValueLayoutControlItem,
            this.formattersLayoutControlItem,
            this.modelListLayoutControlItem,
            this.simpleSeparator1,
            this.tagListLayoutControlItem,
            this.elementsLayoutControlItem,
            this.decimalPlacesLayoutControlItem,
            this.toolTipLayoutControlItem,
            this.urlLayoutControlItem,
            this.heightSpinEditControlItem,
            this.noTextLayoutControlItem,
            this.roleLayoutControlItem,
            this.propertyTabLayoutControlItem});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(857, 673);
            this.Root.TextVisible = false;
            // 
            // nameLayoutControlItem
            // 
            this.nameLayoutControlItem.Control = this.nameTextBox;
            this.nameLayoutControlItem.Location = new System.Drawing.Point(0, 49);
            this.nameLayoutControlItem.Name = "nameLayoutControlItem";
            this.nameLayoutControlItem.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 2, 2, 2);
            this.nameLayoutControlItem.Size = new System.Drawing.Size(748, 24);
            this.nameLayoutControlItem.Text = "Name";
            this.nameLayoutControlItem.TextSize = new System.Drawing.Size(71, 13);
            // 
            // typeLayoutControlItem
            // 
            this.typeLayoutControlItem.Control = this.attributeTypeComboBox;
            this.typeLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.typeLayoutControlItem.Name = "typeLayoutControlItem";
            this.typeLayoutControlItem.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 2, 2, 2);
            this.typeLayoutControlItem.Size = new System.Drawing.Size(837, 24);
            this.typeLayoutControlItem.Text = "Type";
            this.typeLayoutControlItem.TextSize = new System.Drawing.Size(71, 13);
            // 
            // defaultValueLayoutControlItem
            // 
            this.defaultValueLayoutControlItem.Control = this.defaultValueText;
            this.defaultValueLayoutControlItem.Location = new System.Drawing.Point(0, 121);
            this.defaultValueLayoutControlItem.Name = "defaultValueLayoutControlItem";
            this.defaultValueLayoutControlItem.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 2, 2, 2);
            this.defaultValueLayoutControlItem.Size = new System.Drawing.Size(837, 24);
            this.defaultValueLayoutControlItem.Text = "Default";
            this.defaultValueLayoutControlItem.TextSize = new System.Drawing.Size(71, 13);
            // 
            // formattersLayoutControlItem
            // 
            this.formattersLayoutControlItem.Control = this.formattingTabControl;
            this.formattersLayoutControlItem.Location = new System.Drawing.Point(0, 505);
            this.formattersLayoutControlItem.Name = "formattersLayoutControlItem";
            this.formattersLayoutControlItem.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 2, 2, 2);
            this.formattersLayoutControlItem.Size = new System.Drawing.Size(837, 148);
            this.formattersLayoutControlItem.Text = " Formulas";
            this.formattersLayoutControlItem.TextSize = new System.Drawing.Size(71, 13);
            // 
            // modelListLayoutControlItem
            // 
            this.modelListLayoutControlItem.Control = this.modelComboBox;
            this.modelListLayoutControlItem.Location = new System.Drawing.Point(0, 24);
            this.modelListLayoutControlItem.Name = "modelListLayoutControlItem";
            this.modelListLayoutControlItem.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 2, 2, 2);
            this.modelListLayoutControlItem.Size = new System.Drawing.Size(837, 25);
            this.modelListLayoutControlItem.Text = "of";
            this.modelListLayoutControlItem.TextSize = new System.Drawing.Size(71, 13);
            this.modelListLayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // simpleSeparator1
            // 
            this.simpleSeparator1.AllowHotTrack = false;
            this.simpleSeparator1.Location = new System.Drawing.Point(0, 504);
            this.simpleSeparator1.Name = "simpleSeparator1";
            this.simpleSeparator1.Size = new System.Drawing.Size(837, 1);
            // 
            // tagListLayoutControlItem
            // 
            this.tagListLayoutControlItem.Control = this.tagEditGridControl;
            this.tagListLayoutControlItem.Location = new System.Drawing.Point(0, 241);
            this.tagListLayoutControlItem.Name = "tagListLayoutControlItem";
            this.tagListLayoutControlItem.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 2, 2, 2);
            this.tagListLayoutControlItem.Size = new System.Drawing.Size(837, 113);
            this.tagListLayoutControlItem.Text = "Tags";
            this.tagListLayoutControlItem.TextSize = new System.Drawing.Size(71, 13);
            // 
            // elementsLayoutControlItem
            // 
            this.elementsLayoutControlItem.Control = this.dropDownValuesTextBox;
            this.elementsLayoutControlItem.Location = new System.Drawing.Point(0, 169);
            this.elementsLayoutControlItem.Name = "elementsLayoutControlItem";
            this.elementsLayoutControlItem.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 2, 2, 2);
            this.elementsLayoutControlItem.Size = new System.Drawing.Size(837, 24);
            this.elementsLayoutControlItem.Text = "List Elements   ";
            this.elementsLayoutControlItem.TextSize = new System.Drawing.Size(71, 13);
            this.elementsLayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // decimalPlacesLayoutControlItem
            // 
            this.decimalPlacesLayoutControlItem.Control = this.decimalPlacesSpinEdit;
            this.decimalPlacesLayoutControlItem.Location = new System.Drawing.Point(0, 217);
            this.decimalPlacesLayoutControlItem.Name = "decimalPlacesLayoutControlItem";
            this.decimalPlacesLayoutControlItem.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 2, 2, 2);
            this.decimalPlacesLayoutControlItem.Size = new System.Drawing.Size(837, 24);
            this.decimalPlacesLayoutControlItem.Text = "Decimal Places";
            this.decimalPlacesLayoutControlItem.TextSize = new System.Drawing.Size(71, 13);
            this.decimalPlacesLayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // toolTipLayoutControlItem
            // 
            this.toolTipLayoutControlItem.Control = this.toolTipTextEdit;
            this.toolTipLayoutControlItem.Location = new System.Drawing.Point(0, 97);
            this.toolTipLayoutControlItem.Name = "toolTipLayoutControlItem";
            this.toolTipLayoutControlItem.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 2, 2, 2);
            this.toolTipLayoutControlItem.Size = new System.Drawing.Size(837, 24);
            this.toolTipLayoutControlItem.Text = "Tool Tip";
            this.toolTipLayoutControlItem.TextSize = new System.Drawing.Size(71, 13);
            // 
            // urlLayoutControlItem
            // 
            this.urlLayoutControlItem.Control = this.urlTextEdit;
            this.urlLayoutControlItem.Location = new System.Drawing.Point(0, 193);
            this.urlLayoutControlItem.Name = "urlLayoutControlItem";
            this.urlLayoutControlItem.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 2, 2, 2);
            this.urlLayoutControlItem.Size = new System.Drawing.Size(837, 24);
            this.urlLayoutControlItem.Text = "Url";
            this.urlLayoutControlItem.TextSize = new System.Drawing.Size(71, 13);
            this.urlLayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // heightSpinEditControlItem
            // 
            this.heightSpinEditControlItem.Control = this.heightSpinEdit;
            this.heightSpinEditControlItem.Location = new System.Drawing.Point(0, 145);
            this.heightSpinEditControlItem.Name = "heightSpinEditControlItem";
            this.heightSpinEditControlItem.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 2, 2, 2);
            this.heightSpinEditControlItem.Size = new System.Drawing.Size(837, 24);
            this.heightSpinEditControlItem.Text = "Height";
            this.heightSpinEditControlItem.TextSize = new System.Drawing.Size(71, 13);
            // 
            // noTextLayoutControlItem
            // 
            this.noTextLayoutControlItem.Control = this.noTextCheckEdit;
            this.noTextLayoutControlItem.Location = new System.Drawing.Point(748, 49);
            this.noTextLayoutControlItem.Name = "noTextLayoutControlItem";
            this.noTextLayoutControlItem.Size = new System.Drawing.Size(89, 24);
            this.noTextLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.noTextLayoutControlItem.TextVisible = false;
            this.noTextLayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // roleLayoutControlItem
            // 
            this.roleLayoutControlItem.Control = this.roleTextEdit;
            this.roleLayoutControlItem.CustomizationFormText = "Tool Tip";
            this.roleLayoutControlItem.Enabled = false;
            this.roleLayoutControlItem.Location = new System.Drawing.Point(0, 73);
            this.roleLayoutControlItem.Name = "roleLayoutControlItem";
            this.roleLayoutControlItem.OptionsToolTip.ToolTip = "Internal system name. This value is set by IxmeVex after the field is created and cannot be edited";
            this.roleLayoutControlItem.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 2, 2, 2);
            this.roleLayoutControlItem.Size = new System.Drawing.Size(837, 24);
            this.roleLayoutControlItem.Text = "System Name";
            this.roleLayoutControlItem.TextSize = new System.Drawing.Size(71, 13);
            // 
            // propertyTabLayoutControlItem
            // 
            this.propertyTabLayoutControlItem.Control = this.xtraTabControl1;
            this.propertyTabLayoutControlItem.Location = new System.Drawing.Point(0, 354);
            this.propertyTabLayoutControlItem.Name = "propertyTabLayoutControl";
            this.propertyTabLayoutControlItem.Size = new System.Drawing.Size(837, 150);
            this.propertyTabLayoutControlItem.Text = "Properties";
            this.propertyTabLayoutControlItem.TextSize = new System.Drawing.Size(71, 13);
            // 
            // iReplacementFormatterBindingSource
            // 
            this.iReplacementFormatterBindingSource.DataSource = typeof(CMS.Business.DataDriven.IReplacementFormatter);
            // 
            // FieldEditForm
            // 
            this.AcceptButton = this.acceptButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(857, 715);
            this.Controls.Add(this.leftPanel);
            this.Controls.Add(this.bottomPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FieldEditForm";
            this.bottomPanel.ResumeLayout(false);
            this.leftPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.standardPropertiesTabPage.ResumeLayout(false);
            this.advancedPropertiesTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.advancedPropertiesGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPropertyListItemBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advancedPropertiesGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.customComboEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.noTextCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.heightSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.urlTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolTipTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.decimalPlacesSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tagEditGridControl)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.displayReplacementBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tagEditView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownValuesTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.attributeTypeComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.aAttributeTypeBindingSource)).EndInit();
            this.formattingTabControl.ResumeLayout(false);
            this.visibilityPage.ResumeLayout(false);
            this.visibilityPage.PerformLayout();
            this.formattingPage.ResumeLayout(false);
            this.formattingPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nameTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.roleTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultValueLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattersLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.modelListLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tagListLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.elementsLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.decimalPlacesLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolTipLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.urlLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.heightSpinEditControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.noTextLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.roleLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.propertyTabLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iReplacementFormatterBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
