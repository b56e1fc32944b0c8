#pragma warning disable 0660
using DevExpress.Utils.Win;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Ui;
using CMS.Ui.DataDriven.Render;
using CMS.Ui.Util;

namespace CMS.Ui.Forms.DataDriven.Forms.DataTypes
{
    /// <summary>
    /// Represents the type of an attribute is an entity
    /// </summary>
    class EntityAttributeType : AAttributeType
    {
        private FieldEditForm form;
        public EntityAttributeType( FieldEditForm form ) : base( "Entity" )
        {
            this.form = form;
        }

        public override Dictionary<String, String> HeaderAttributes
        {
            get
            {
                // The base dictionary is extended with the entity summary and prefix flags before
                // it is returned.
                var result = base.HeaderAttributes;
                result[ "summarydisplay.entity" ] = "true" ;
                result[ "inherited.prefix.start" ] = "true";
                return result;
            }
        }

        public override object SampleData
        {
            get { return string.Empty; }
        }

        public override String SqlClass
        {
            get { return "CMS.Business.DataDriven.Persistence.OneToManySqlTypeFactory,CMSOneToManyServerLibrary"; }
        }

        public override Dictionary<String, String> SqlClassAttributes
        {
            get
            {
                return new Dictionary<String, String>()
                {
                    {"model", "Entity"},
                    {"singleton", "false"}
                };
            }
        }

        public override String UiClass
        {
            get { return "CMS.Ui.DataDriven.Render.OneToOneTypeRenderer,CMSOneToManyRendererLibrary"; }
        }

        public override Dictionary<String, String> UiClassAttributes
        {
            get
            {
                // The entity renderer is configured for the Entity model, with manytomany set to
                // true.
                var result = base.UiClassAttributes;
                result[ "model" ] = "Entity";
                result[ "manytomany" ] = "true";
                return result;
            }
        }

        public override List<APropertyListItem> Properties
        {
            get
            {
                // Type-specific properties come first, then a separator, then the shared base
                // list.
                var result = new List<APropertyListItem>()
                {
                    new DisplayNewButtonProperty(),
                    new SeparatorPropertyItem()
                };
                result.AddRange(base.Properties);
                return result;
            }
        }

        public override bool IsType(string type, IDataDrivenAttributeModel att)
        {
            // The type text is matched as a prefix of UiClass, so a shorter class name without the
            // assembly part also matches.
            if (UiClass.StartsWith(type))
            {
                // The UI class prefix matches several one-to-one renderers. Only those whose
                // "model" attribute is "Entity" (ignoring case) are entity fields.
                if (att.UiControl.Attributes.ContainsKey("model") && String.Compare(att.UiControl.Attributes["model"].ToString(), "Entity", StringComparison.OrdinalIgnoreCase) == 0)
                    return true;
            }
            return false;
        }

        public override String SqlName
        {
            get 
            { 
                // The "fk_" prefix is added only when it is missing, so repeated reads never
                // double it. For example, "owner" becomes "fk_owner".
                return form.Attribute.SqlName.StartsWith("fk_") ? form.Attribute.SqlName : "fk_" + form.Attribute.SqlName;
            }
        }
    }

    /// <summary>
    /// Represents the type of an attribute is a document
    /// </summary>
    class DocumentAttributeType : AAttributeType
    {
        public DocumentAttributeType() : base( "Document" )
        {
        }

        public override Object SampleData
        {
            get { return string.Empty ; }
        }

        public override String SqlClass
        {
            get { return "CMS.Business.DataDriven.Persistence.IntSqlTypeFactory,CMSDataDrivenServerLibrary"; }
        }

        public override String UiClass
        {
            get { return "CMS.Ui.DataDriven.Render.DocumentLinkTypeRenderer" ; }
        }
    }

    /// <summary>
    /// The Decimal type of attribute
    /// </summary>
    class DecimalAttributeType : AAttributeType
    {
        private FieldEditForm form { get; set; }

        public DecimalAttributeType( FieldEditForm form ) : base( "Decimal" )
        {
            this.form = form;
            // After the type is set, the decimal settings panel is shown. The sender must be the
            // FieldEditForm; any other sender is ignored.
            base.AfterSetEvent += delegate( object sender, EventArgs args )
                {
                    //Show the decimal controls
                    FieldEditForm formObj = sender as FieldEditForm;
                    if( formObj != null )
                    {
                        formObj.DecimalControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                    }
                };
        }

        public override Object SampleData
        {
            get { return 123.45 ; }
        }

        public override String SqlClass
        {
            get { return "CMS.Business.DataDriven.Persistence.DecimalSqlTypeFactory,CMSDataDrivenServerLibrary" ; }
        }

        public override String SqlSize
        {
            // The size is written as precision "12" followed by the decimal places. For example, 2
            // places gives "12.2".
            get { return string.Format( "12.{0}" , form.DecimalPlaces ); }
        }

        public override String UiClass
        {
            get { return "CMS.Ui.DataDriven.Render.DecimalTypeRenderer" ; }
        }

        public override Dictionary<String , String> UiClassAttributes
        {
            get
            {
                var result = base.UiClassAttributes;
                result[ "decimal.places" ] = form.DecimalPlaces.ToString();
                return result;
            }
        }

        public override bool SupportsFormatting
        {
            get { return true; }
        }
    }

    /// <summary>
    /// The Hyperlink type of attribute
    /// </summary>
    class HyperlinkAttributeType : AAttributeType
    {
        private FieldEditForm form { get; set; }

        public HyperlinkAttributeType( FieldEditForm form ) : base( "Hyperlink" )
        {
            this.form = form;
            // After the type is set, the URL settings panel is shown when the sender is the
            // FieldEditForm.
            base.AfterSetEvent += delegate( object sender, EventArgs args )
                {
                    //Show the url controls
                    FieldEditForm formObj = sender as FieldEditForm;
                    if( formObj != null )
                    {
                        formObj.UrlControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                    }
                };
        }

        public override String SqlClass
        {
            get { return string.Empty ; }
        }

        public override String SqlSize
        {
            get { return string.Empty; }
        }

        public override String UiClass
        {
            get { return "CMS.Ui.DataDriven.Render.HyperlinkTypeRenderer"; }
        }

        public override Dictionary<String , String> UiClassAttributes
        {
            get
            {
                var result = base.UiClassAttributes;
                // The URL is taken from the form each time this is read, so it reflects the
                // current edit.
                result[ "url" ] = form.Url;
                result[ "label.forecolor" ] = "blue";
                result[ "label.underline" ] = "true";
                return result;
            }
        }
    }

    /// <summary>
    /// The Time type of attribute
    /// </summary>
    class TimeAttributeType : AAttributeType
    {
        public TimeAttributeType() : base( "Time" )
        {
        }

        public override Object SampleData
        {
            get { return DateTime.Now; }
        }

        public override String SqlClass
        {
            get { return  "CMS.Business.DataDriven.Persistence.SmallDateTimeSqlTypeFactory,CMSDataDrivenServerLibrary"; }
        }

        public override String UiClass
        {
            get { return "CMS.Ui.DataDriven.Render.TimeTypeRenderer"; }
        }

        public override Dictionary<String , String> UiClassAttributes
        {
            get
            {
                var result = base.UiClassAttributes;
                // Time fields allow no value, so an empty time can be saved.
                result[ "nullable" ] = "true" ;
                return result;
            }
        }

        public override bool SupportsFormatting
        {
            get { return true; }
        }

        public override List<APropertyListItem> Properties
        {
            get
            {
                var result = new List<APropertyListItem>()
                {
                    new AutoPopulateDateProperty(),
                    new TwentyFourHourProperty(),
                    new SeparatorPropertyItem()
                };
                result.AddRange(base.Properties);
                return result;
            }
        }

        /// <summary>
        /// Two tags are offered for each time field. The plain tag gives 12-hour output such as
        /// "02:30 PM", and the tag with the "TwentyFour" suffix gives "14:30".
        /// </summary>
        internal override IEnumerable<DisplayReplacement> GetDefaultTags( string text )
        {
            string tag = FormsDesignerHelper.SanitiseAndCamel( text ) ;
            return new []
            {
                new DisplayReplacement( new ReplacementTag( "CMS.Business.DataDriven.Formatter.DateTimeTagFormatter, CMSDataDrivenServerLibrary" ) {Tag = tag, UserDefined = true,
                    Attributes = new Hashtable( new Dictionary<string, string>() { { "format", "hh:mm tt" } } ) } , this),
                new DisplayReplacement( new ReplacementTag( "CMS.Business.DataDriven.Formatter.DateTimeTagFormatter, CMSDataDrivenServerLibrary" ) {Tag = tag + "TwentyFour", UserDefined = true,
                    Attributes = new Hashtable( new Dictionary<string, string>() { { "format", "HH:mm" } } ) } , this)
            } ;
        }
    }

    /// <summary>
    /// For all other values this class is used
    /// </summary>
    class OtherAttributeType : AAttributeType
    {
        private String customSqlClass { get; set; }
        public override String SqlClass
        {
            get { return customSqlClass; }
        }
        private String customSqlSize { get; set; }
        public override String SqlSize
        {
            get { return customSqlSize; }
        }
        private String customUiClass { get; set; }
        public override String UiClass
        {
            get { return customUiClass; }
        }

        /// <summary>
        /// The SQL class, size and UI class are passed through unchanged for types not covered by a
        /// specific class.
        /// </summary>
        public OtherAttributeType( String sqlClass , String sqlSize , String uiClass ) : base( "Other" )
        {
            customSqlClass = sqlClass;
            customSqlSize = sqlSize;
            customUiClass = uiClass;
        }
    }

    /// <summary>
    /// An item that can be placed in the property list for display/edit
    /// </summary>
    abstract class APropertyListItem
    {
        internal string DisplayName { get; set; }
        internal String DefaultValue;
        internal String ElementName;
        internal String Value;
        internal ClassType ClassType;
        /// <summary>
        /// Handlers receive the FieldEditForm as the sender. They quietly do nothing when the
        /// sender is something else.
        /// </summary>
        internal EventHandler AfterToggleEvent;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="displayName">The name to display</param>
        /// <param name="elementName">The name of the element</param>
        /// <param name="defaultValue">The default value</param>
        /// <param name="classType">Indicates where it belongs</param>
        protected APropertyListItem( string displayName , String elementName, String defaultValue , ClassType classType )
        {
            DisplayName = displayName;
            this.ClassType = classType;
            ElementName = elementName;
            DefaultValue = defaultValue;
        }

        /// <summary>
        /// The name of this item
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return DisplayName;
        }

        /// <summary>
        /// Gets the value of this property item from the attribute
        /// </summary>
        /// <param name="attribute"></param>
        /// <returns></returns>
        public virtual String GetValue( IDataDrivenAttributeModel attribute )
        {
            switch ( ClassType )
            {
                case ClassType.UiControl:
                    return ( ( attribute != null && attribute.UiControl != null ) && attribute.UiControl.Attributes.ContainsKey( ElementName ) ) ? attribute.UiControl.Attributes[ ElementName ].ToString() : DefaultValue;
                case ClassType.SqlControl:
                    return ( ( attribute != null && attribute.SqlClass != null ) && attribute.SqlClass.Attributes.ContainsKey( ElementName ) ) ? attribute.SqlClass.Attributes[ ElementName ].ToString() : DefaultValue;
                case ClassType.Header:
                    // Header attributes are read as strings directly. The other two branches call
                    // ToString on the stored object.
                    return ( attribute != null && attribute.Attributes != null && attribute.Attributes.ContainsKey( ElementName ) ) ? attribute.Attributes[ ElementName ] : DefaultValue;
            }
            // ClassType values without a case, such as Body, always read the default here and are
            // never written by SetValue. Subclasses using them must override both methods.
            return DefaultValue;
        }

        /// <summary>
        /// Sets the value from the property item into the attribute
        /// </summary>
        /// <param name="attribute">The attribute to set</param>
        /// <param name="value">The value to set</param>
        /// <returns>True if successful</returns>
        public virtual bool SetValue( IDataDrivenAttributeModel attribute , String value )
        {
            Value = value;
            switch ( ClassType )
            {
                case ClassType.UiControl:
                    if ( attribute != null && attribute.UiControl != null )
                    {
                        attribute.UiControl.Attributes[ ElementName ] = value;
                        return true;
                    }
                    return false;
                case ClassType.SqlControl:
                    if ( attribute != null && attribute.SqlClass != null )
                    {
                        attribute.SqlClass.Attributes[ ElementName ] = value;
                        return true;
                    }
                    return false;
                case ClassType.Header:
                    // For header items the attribute is not null-checked, unlike the UiControl and
                    // SqlControl branches.
                    attribute.Attributes[ ElementName ] = value;
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Toggles the value of the property 
        /// </summary>
        /// <param name="attribute">The attribute to toggle the value to</param>
        internal virtual void ToggleValue( IDataDrivenAttributeModel attribute )
        {
            // Only an exact "True" (ignoring case) flips to False. Any other stored text,
            // including empty, flips to True.
            SetValue( attribute , String.Compare( GetValue( attribute ) , bool.TrueString , StringComparison.OrdinalIgnoreCase ) == 0 ? bool.FalseString : bool.TrueString );
        }

        /// <summary>
        /// Default to having no inplace editor
        /// </summary>
        internal virtual EditorType EditorType
        {
            get { return EditorType.Default; }
        }

        /// <summary>
        /// Default to having no inplace editor
        /// </summary>
        /// <param name="attribute"></param>
        /// <returns>null</returns>
        internal virtual RepositoryItem GetInPlaceEditor( IDataDrivenAttributeModel attribute )
        {
            return null;
        }
    }

    /// <summary>
    /// Specific property item for the Mandatory property
    /// </summary>
    class MandatoryProperty : APropertyListItem
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MandatoryProperty() : base( "Mandatory" , "mandatory" , bool.FalseString ,ClassType.Body )
        {
            
        }

        /// <summary>
        /// Gets the value of the attribute,ensuring that it is not blank
        /// </summary>
        /// <param name="attribute">The attribute to retrieve the value from</param>
        /// <returns>Whether it is mandatory</returns>
        public override string GetValue( IDataDrivenAttributeModel attribute )
        {
            // The mandatory state lives on the attribute's Mandatory flag, not in an attribute
            // dictionary. DefaultValue is returned only for a null attribute.
            return ( attribute?.Mandatory.ToString() ) ?? DefaultValue;
        }

        /// <summary>
        /// Sets the mandatory property of the item
        /// </summary>
        /// <param name="attribute">The attribute to set the value on</param>
        /// <param name="value">The value to actually set</param>
        /// <returns>True if successful</returns>
        public override bool SetValue( IDataDrivenAttributeModel attribute, string value )
        {
            Value = value ;
            // Any text other than "true" (ignoring case), including null, clears the flag.
            attribute.Mandatory = String.Compare( value , bool.TrueString , StringComparison.OrdinalIgnoreCase ) == 0 ;
            return true ;
        }
    }
    
    /// <summary>
    /// Specific property item for the Reportble property
    /// </summary>
    class ReportableProperty : APropertyListItem
    {
        public ReportableProperty() : base( "Reportable" , "reportable" , bool.FalseString , ClassType.Header )
        {
        }
    }
    
    /// <summary>
    /// Specific property item for the Auditble property
    /// </summary>
    class AuditableProperty : APropertyListItem
    {
        public AuditableProperty() : base( "Auditable" , "audit" , bool.FalseString , ClassType.Header )
        {
        }
    }

    /// <summary>
    /// Specific property item for the can edit property
    /// </summary>
    class HasDatasourceProperty : APropertyListItem
    {
        private FieldEditForm form;
        public HasDatasourceProperty(FieldEditForm form) : base("Can Edit", "datasource", bool.FalseString, ClassType.UiControl)
        {
            this.form = form;
        }

        /// <summary>
        /// Gets the value of the attribute,ensuring that it is not blank
        /// </summary>
        /// <param name="attribute">The attribute to retrieve the value from</param>
        /// <returns>Whether it has a datasource</returns>
        public override string GetValue(IDataDrivenAttributeModel attribute)
        {
            // Any non-empty stored datasource reads as True, whatever its text, so a value written
            // by SetValue round-trips as True.
            return ((attribute != null && attribute.UiControl != null) && attribute.UiControl.Attributes.ContainsKey(ElementName)) ?
                (String.IsNullOrEmpty(attribute.UiControl.Attributes[ElementName].ToString()) ? bool.FalseString : bool.TrueString ) : DefaultValue;
        }

        /// <summary>
        /// Sets the datasource property of the item
        /// </summary>
        /// <param name="attribute">The attribute to set the value on</param>
        /// <param name="value">The value to actually set</param>
        /// <returns>True if successful</returns>
        public override bool SetValue(IDataDrivenAttributeModel attribute, string value)
        {
            Value = value;
            if (String.Compare(value, bool.TrueString, StringComparison.OrdinalIgnoreCase) == 0)
            {
                // The datasource value is built from the model ID and the form name joined by "-".
                // ToggleValue blocks this when FormName is empty, so the value never ends with a
                // bare "-".
                attribute.UiControl.Attributes[ElementName] = form.Model.ID + "-" + form.FormName;
            }
            else
            {
                // False removes the key instead of storing an empty string, so GetValue returns
                // DefaultValue (False) afterwards.
                if (attribute.UiControl.Attributes.ContainsKey(ElementName))
                {
                    attribute.UiControl.Attributes.Remove(ElementName);
                }
            }
            
            return true;
        }

        internal override void ToggleValue(IDataDrivenAttributeModel attribute)
        {
            // SetValue needs a form name to build the datasource value, so toggling is refused
            // until one is entered.
            if (string.IsNullOrEmpty(form.FormName))
            {
                MessageBox.Show("Please enter a field name before setting this value", "Warning",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            else base.ToggleValue(attribute);
        }
    }

    /// <summary>
    /// Specific property item for the can edit property
    /// </summary>
    class CanEditProperty : APropertyListItem
    {
        public CanEditProperty() : base("Allow Free Text", ComboTypeRenderer.DROPDOWN_STYLE, bool.FalseString, ClassType.UiControl)
        {
        }

        /// <summary>
        /// Gets the value of the attribute,ensuring that it is not blank
        /// </summary>
        /// <param name="attribute">The attribute to retrieve the value from</param>
        /// <returns>Whether free text is allowed</returns>
        public override string GetValue(IDataDrivenAttributeModel attribute)
        {
            // Only the DROPDOWN style counts as free text. Any other stored style, including
            // DROPDOWNLIST, reads as False.
            return ((attribute != null && attribute.UiControl != null) && attribute.UiControl.Attributes.ContainsKey(ElementName)) ?
                String.Compare(attribute.UiControl.Attributes[ElementName].ToString(), ComboTypeRenderer.DROPDOWN_STYLE_DROPDOWN, true) == 0 ?
                    bool.TrueString : bool.FalseString : DefaultValue;
        }

        /// <summary>
        /// Sets the dropdown style property of the item
        /// </summary>
        /// <param name="attribute">The attribute to set the value on</param>
        /// <param name="value">The value to actually set</param>
        /// <returns>True if successful</returns>
        public override bool SetValue(IDataDrivenAttributeModel attribute, string value)
        {
            Value = value;
            // The boolean is stored as a dropdown style constant, not as "True"/"False", so
            // GetValue has to map it back.
            attribute.UiControl.Attributes[ElementName] = String.Compare(value, bool.TrueString, StringComparison.OrdinalIgnoreCase) == 0 ? 
                ComboTypeRenderer.DROPDOWN_STYLE_DROPDOWN : ComboTypeRenderer.DROPDOWN_STYLE_DROPDOWNLIST;
            return true;
        }
    }

    /// <summary>
    /// A blank row that sets the type's own properties apart from the shared ones; it holds no value.
    /// </summary>
    class SeparatorPropertyItem : APropertyListItem
    {
        public SeparatorPropertyItem() : base( string.Empty , string.Empty , string.Empty , ClassType.Body )
        {
        }
    }

    /// <summary>
    /// Specific property item for the Autopopulate property: the renderer starts the field at now.
    /// </summary>
    class AutoPopulateDateProperty : APropertyListItem
    {
        public AutoPopulateDateProperty() : base( "Autopopulate" , "checked" , bool.FalseString , ClassType.UiControl )
        {
        }
    }

    /// <summary>
    /// Specific property item for the 24 Hour property, kept as the time field's format: "HH:mm" for a
    /// 24-hour clock, else the short time pattern "t" that the renderer uses by default.
    /// </summary>
    class TwentyFourHourProperty : APropertyListItem
    {
        public TwentyFourHourProperty() : base( "24 Hour" , "timeformat" , bool.FalseString , ClassType.UiControl )
        {
        }

        public override string GetValue( IDataDrivenAttributeModel attribute )
        {
            string format = base.GetValue( attribute );
            return format == bool.FalseString ? format : ( format == "HH:mm" ).ToString();
        }

        public override bool SetValue( IDataDrivenAttributeModel attribute , string value )
        {
            return base.SetValue( attribute , String.Compare( value , bool.TrueString , StringComparison.OrdinalIgnoreCase ) == 0 ? "HH:mm" : "t" );
        }
    }

    /// <summary>
    /// Specific property item for the Bold property
    /// </summary>
    class BoldProperty : APropertyListItem
    {
        public BoldProperty() : base( "Bold" , "label.bold" , bool.FalseString, ClassType.UiControl )
        {
        }
    }

    /// <summary>
    /// Specific property item for the Searchable property
    /// </summary>
    class SearchableProperty : APropertyListItem
    {
        public SearchableProperty() : base( "Searchable" , "searchable" , bool.FalseString , ClassType.Header )
        {
        }

        public override bool SetValue( IDataDrivenAttributeModel attribute, string value )
        {
            Value = value ;
            attribute.Attributes[ ElementName ] = value ;
            // The first time a field becomes searchable, a search name is seeded from the trimmed
            // SqlName. An existing searchName is kept, and setting the field back to false never
            // removes it.
            if ( String.Equals( value , "true" , StringComparison.InvariantCultureIgnoreCase ) && !attribute.Attributes.ContainsKey( "searchName"))
            {
                attribute.Attributes.Add("searchName", attribute.SqlName.Trim());
            }
            return true;
        }
    }

    /// <summary>
    /// Specific property item for the Summary Display property
    /// </summary>
    class SummaryProperty : APropertyListItem
    {
        public SummaryProperty() : base( "Summary" , "summarydisplay" , bool.FalseString , ClassType.Header )
        {
        }
    }

    /// <summary>
    /// Specific property item for the Read only property
    /// </summary>
    class ReadOnlyProperty : APropertyListItem
    {
        public ReadOnlyProperty()
            : base("Read Only", "readonly", bool.FalseString, ClassType.UiControl )
        {
            AfterToggleEvent += delegate( object sender , EventArgs args )
                {
                    //Find if formatting text is available and then update it
                    FieldEditForm formObj = sender as FieldEditForm;
                    // Once formatting text is present, read-only is forced to True. The value is
                    // not toggled, so the user cannot clear it while the text remains.
                    if( formObj != null && !String.IsNullOrEmpty(formObj.FormattingTextBox.Text))
                    {
                        //It has to be showing
                        ListViewItem row = formObj.PropertyListView.SelectedItems.Count > 0 ? formObj.PropertyListView.SelectedItems[ 0 ] : null ;
                        if( row == null )
                        {
                            //Find it
                            foreach( ListViewItem item in formObj.PropertyListView.Items )
                            {
                                if( item.Tag is ReadOnlyProperty )
                                {
                                    row = item ;
                                    break ;
                                }
                            }
                        }
                        if( row == null )
                        {
                            return ;
                        }
                        this.SetValue(formObj.Attribute, bool.TrueString);
                        // The list cell is updated by hand because SetValue writes only to the
                        // attribute.
                        row.SubItems[1].Text = bool.TrueString ;
                    }
                };
        }
    }

    /// <summary>
    /// Specific property item for the Detailed layout
    /// </summary>
    class DetailedLayoutProperty : APropertyListItem
    {
        public DetailedLayoutProperty() 
            : base("Detailed Layout", "layout" , bool.FalseString, ClassType.UiControl )
        {
            AfterToggleEvent += delegate(object sender, EventArgs args)
                {
                    //Change the tooltip on the field edit object to say two line
                    FieldEditForm formObj = sender as FieldEditForm;
                    if (formObj != null)
                    {
                        // In detailed layout the tooltip field is relabelled as the second line of
                        // the field.
                        formObj.ToolTipControlItem.Text = String.Compare( this.Value, bool.TrueString, StringComparison.OrdinalIgnoreCase) == 0 ? "2nd Line" : "Tool Tip";
                    }
                };
        }

        public override string GetValue(IDataDrivenAttributeModel attribute)
        {
            // Value is refreshed on every read so that the AfterToggleEvent handler sees the
            // current layout when it picks the tooltip label.
            Value = ((attribute != null && attribute.UiControl != null) && attribute.UiControl.Attributes.ContainsKey(ElementName)) ?
                String.Compare( attribute.UiControl.Attributes[ ElementName ].ToString() , "detailed" , StringComparison.OrdinalIgnoreCase) == 0 ? bool.TrueString : bool.FalseString : DefaultValue;
            return Value;
        }

        public override bool SetValue(IDataDrivenAttributeModel attribute, string value)
        {
            Value = value;
            // False stores an empty string rather than removing the key. GetValue reads that as
            // False because only "detailed" matches.
            attribute.UiControl.Attributes[ElementName] = String.Compare( value , bool.TrueString , StringComparison.OrdinalIgnoreCase) == 0 ? "detailed" : String.Empty;
            return true;
        }
    }

    class DisplayNewButtonProperty : APropertyListItem
    {
        public DisplayNewButtonProperty()
            : base("Display New Button", "displayNewButton", bool.FalseString, ClassType.UiControl)
        {
        }
    }

    /// <summary>
    /// Specific property item for the colour property
    /// </summary>
    class ColourProperty : APropertyListItem
    {
        internal Color Fore = Color.Black;
        internal Color Back = SystemColors.Control;
        public ColourProperty() 
            : base("Colour", "backcolor" , String.Empty , ClassType.UiControl )
        {
            AfterToggleEvent += delegate(object sender, EventArgs args)
                {
                    //Find if formatting text is available and then update it
                    FieldEditForm formObj = sender as FieldEditForm;
                    // Recolours this property's row in the list to preview the chosen colour,
                    // using the colours that SetValue computed.
                    if (formObj != null )
                    {
                        //It has to be showing
                        ListViewItem row = formObj.PropertyListView.SelectedItems.Count > 0 ? formObj.PropertyListView.SelectedItems[ 0 ] : null;
                        if (row == null)
                        {
                            //Find it
                            foreach (ListViewItem item in formObj.PropertyListView.Items)
                            {
                                if (item.Tag is ColourProperty)
                                {
                                    row = item;
                                    break;
                                }
                            }
                        }
                        if (row == null)
                        {
                            return;
                        }
                        row.BackColor = this.Back ;
                        row.ForeColor = this.Fore ;
                        formObj.PropertyListView.Refresh();
                    }
                };
        }

        public override bool SetValue(IDataDrivenAttributeModel attribute, string value)
        {
            Value = value;
            attribute.UiControl.Attributes[ ElementName ] = value ;
            // Clearing the colour restores the list row to system colours. The stored "backcolor"
            // is set to the empty value and "forecolor" is cleared too.
            if (String.IsNullOrEmpty(value))
            {
                attribute.UiControl.Attributes[ "forecolor" ] = String.Empty ;
                this.Back = SystemColors.Control;
                this.Fore = SystemColors.ControlText;
                return true;
            }
            else
            {
                // ToColor never throws. A value it cannot parse becomes SystemColors.Control, so
                // the luma test still runs on a usable colour.
                this.Back = this.ToColor(value);
                // Calculate the perceptive luminance (aka luma) - human eye favors green color... 
                double luma = ( ( 0.299 * this.Back.R ) + ( 0.587 * this.Back.G ) + ( 0.114 * this.Back.B ) );
                // 150 is the cut-off between a black and a white font. An empty "forecolor" means
                // the renderer falls back to its default text colour rather than being forced to
                // black.
                if (luma > 150)
                {
                    // Bright colors - black font
                    attribute.UiControl.Attributes[ "forecolor" ] = String.Empty ;
                    this.Fore = Color.Black;
                }
                else
                {
                    // Dark colors - white font
                    attribute.UiControl.Attributes[ "forecolor" ] = "#ffffff";
                    this.Fore = Color.White;
                }
                return true;
            }
        }

        /// <summary>
        /// Converts a string into a colour
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        protected Color ToColor(string color)
        {
            try
            {
                // A value starting with "#" is parsed as an HTML colour, for example "#ff0000".
                // Any other value is looked up as a named colour. An unknown name gives an empty
                // colour with zero components, so it is read as dark and gets a white font.
                return String.IsNullOrEmpty(color) ? SystemColors.Control : (color.StartsWith("#") ? System.Drawing.ColorTranslator.FromHtml(color) : Color.FromName(color));
            }
            catch (Exception)
            {
                return SystemColors.Control;
            }
        }

        /// <summary>
        /// Open the colour picker dialog if available
        /// </summary>
        /// <param name="attribute"></param>
        internal override void ToggleValue(IDataDrivenAttributeModel attribute)
        {
            ColorPickerForm form = new ColorPickerForm(this.GetValue(attribute));
            form.StartPosition = FormStartPosition.CenterParent;
            DialogResult res = form.ShowDialog();
            if (res == System.Windows.Forms.DialogResult.OK)
            {
                this.SetValue(attribute, form.Value);
            }
            else if (res == DialogResult.Abort)
            {
                this.SetValue(attribute, String.Empty);
            }
        }
    }

    /// <summary>
    /// Basic property for storing the create/edit of roles it can use
    /// This would be used to restrict editing of a field
    /// </summary>
    class CreatePermission : APropertyListItem
    {
        private List<String> EditorRoles = new List<string>();

        public CreatePermission() : base( "Create\\Edit Role", "createoreditrole" , String.Empty  ,ClassType.Header )
        {

        }

        /// <summary>
        /// Open the role picker if available
        /// </summary>
        /// <param name="attribute"></param>
        internal override void ToggleValue(IDataDrivenAttributeModel attribute)
        {
            // The stored roles are a ";"-separated list. An empty value splits into one empty
            // entry, not an empty list.
            UserRolePickerForm form = new UserRolePickerForm(this.GetValue(attribute).Split(';').ToList(), true );
            form.StartPosition = FormStartPosition.CenterParent;
            if (form.ShowDialog() == DialogResult.OK)
            {
                // The chosen roles are joined back with ";", so the value round-trips through the
                // Split above.
                this.SetValue(attribute, string.Join(";", form.Value.ToArray()));
            }
        }
    }

    /// <summary>
    /// Basic property for storing the user roles is can use
    /// This would be used to restrict the display of certain options in a combo for example
    /// </summary>
    class AllowedUserRolesProperty : APropertyListItem
    {
        private List<String> EditorRoles = new List<string>();

        public AllowedUserRolesProperty()
            : base("User Role Filter", "userRole", String.Empty, ClassType.UiControl)
        {

        }

        /// <summary>
        /// Open the role picker if available
        /// </summary>
        /// <param name="attribute"></param>
        internal override void ToggleValue(IDataDrivenAttributeModel attribute)
        {
            UserRolePickerForm form = new UserRolePickerForm(this.GetValue(attribute).Split(';').ToList(), false);
            form.StartPosition = FormStartPosition.CenterParent;
            if (form.ShowDialog() == DialogResult.OK)
            {
                this.SetValue(attribute, string.Join(";", form.Value.ToArray()));
            }
        }
    }

    /// <summary>
    /// Specific property item for the Migration Key property
    /// </summary>
    class MigrationKeyProperty : APropertyListItem
    {
        /// <summary>
        /// The options that can be picked from
        /// </summary>
        internal List<MigrationKeyDetail> options;
        internal RepositoryItemComboBox item;

        public MigrationKeyProperty()
            : base("Migration Mapping Key", "migrationkey", string.Empty, ClassType.Header)
        {
        }

        internal override EditorType EditorType
        {
            get
            {
                return EditorType.Combo;
            }
        }

        /// <summary>
        /// The combo is built once and cached. Its change handler captures the attribute from the
        /// first call, so later calls with a different attribute still write to the first one.
        /// </summary>
        internal override RepositoryItem GetInPlaceEditor( IDataDrivenAttributeModel attribute )
        {
            //Get the combo
            if (item == null)
            {
                item = new RepositoryItemComboBox();
                if (options == null)
                {
                    options = GetMigrationKeyOptions( attribute.Identifier );
                }
                item.Items.AddRange( options);
                item.EditValueChanged += delegate(object s , EventArgs e)
                {
                    // A picked item is stored by its Value. Typed text arrives as a plain string
                    // and is stored as entered.
                    MigrationKeyDetail migValue = ( s as ComboBoxEdit ).EditValue as MigrationKeyDetail ;
                    if( migValue != null )
                    {
                        this.SetValue( attribute , migValue.Value );
                    }
                    else
                    {
                        this.SetValue( attribute , ( s as ComboBoxEdit ).EditValue as String );
                    }
                };
            }
            return item ;
        }

        /// <summary>
        /// Gets the value for the in place editor
        /// </summary>
        /// <param name="attribute"></param>
        /// <returns></returns>
        public override string GetValue(IDataDrivenAttributeModel attribute)
        {
            string val = base.GetValue( attribute );
            if( options == null )
            {
                options = this.GetMigrationKeyOptions( attribute.Identifier );
            }
            // The stored key is shown as the matching option's display text, compared
            // case-insensitively. An unmatched key is shown raw.
            if( options.Count > 0 && options.Any( o => String.Compare( o.Value , val , true ) == 0 ) )
            {
                return options.First( o => String.Compare( o.Value , val , true ) == 0 ).ToString() ;
            }
            return val ;
        }

        private List<MigrationKeyDetail> GetMigrationKeyOptions( string id )
        {
            string model = string.Empty ;
            // The model name is the part of the identifier before the first ':'. Without a ':' (or
            // with it at index 0) the name is empty.
            if( id.IndexOf(':' ) > 0 )
                model = id.Split( ':' )[ 0 ] ;
            IDataDrivenModel mod = DDMdlCache.Instance.GetModel( model ) ;
            // An unknown model yields an empty option list, so the editor offers no choices and
            // GetValue returns the stored key.
            if( mod != null )
            {
                return mod.MigrationKeys.ToList() ;
            }
            return new List<MigrationKeyDetail>();
        }
    }
}
