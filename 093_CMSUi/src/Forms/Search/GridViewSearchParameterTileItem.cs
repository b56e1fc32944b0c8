/*
 * Lets the user build one search condition from a data-driven model: pick an attribute, pick a
 * comparison operator and enter a value in an editor created for that attribute. The Model setter
 * fills the attribute combo, and the Attribute setter selects a matching item there. Selecting an
 * item runs OnAttributeChanged, which builds the renderer, docks its value control in fillPanel
 * and narrows the operators to suit the attribute's SQL type. Data then packs the attribute's SQL
 * name, the renderer's value and the chosen operator into a DDQueryParameter. Model has to be set
 * before Attribute, because Attribute only searches items that are already in the combo.
 */
using CMS.Cache;
using CMS.Business.DataDriven;
using CMS.Ui.DataDriven;
using CMS.Ui.DataDriven.Render;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;
using DevExpress.XtraEditors;

namespace CMS.Ui.Forms.Search
{
    public class GridViewSearchParameterTileItem : TileItem
    {
        #region Events

        /// <summary>
        /// Raised when Return is pressed inside the value control, so a host can start a search
        /// without a button.
        /// </summary>
        public event EventHandler SearchClicked;

        #endregion Events

        #region Private fields

        /// <summary>
        /// Rebuilt on each attribute selection and null until that succeeds; Data returns null
        /// while it is null.
        /// </summary>
        private IRenderer renderer = null;
        private ComboBoxEdit compareComboBox = null;
        private IDataDrivenAttributeModel attribute = null;
        private Panel attributePanel = null;
        private Panel fillPanel = null;
        private ComboBoxEdit attributeCombo = null;
        private IDataDrivenModel model = null;
        /// <summary>
        /// Set while the Model setter refills the attribute combo, so OnAttributeChanged ignores
        /// selection changes caused by the refill.
        /// </summary>
        private bool ignoreEvents = false;

        #endregion Private fields

        #region Properties

        public IDataDrivenModel Model
        {
            get
            {
                return model;
            }
            set
            {
                // Clearing and adding items can change the selection; without this guard
                // OnAttributeChanged would build a renderer partway through the refill.
                ignoreEvents = true;
                attributeCombo.Properties.Items.Clear();
                model = value;
                foreach (IDataDrivenAttributeModel ddam in model.AttributeModels)
                {
                    // Offered attributes need a group, a UI control and a control class name, and
                    // must not carry a "model" UI attribute; when UiControl is null the left side
                    // is already true, so the right side is never evaluated.
                    if (!(!string.IsNullOrEmpty(ddam.AttributeGroup) && ddam.UiControl != null && !string.IsNullOrEmpty(ddam.UiControl.ClassName)) || ddam.UiControl.Attributes.ContainsKey("model"))
                    {
                        continue;
                    }

                    // The combo is Sorted, so the list order comes from the combo's sorting and
                    // not from the model's order.
                    attributeCombo.Properties.Items.Add(ddam);
                }

                ignoreEvents = false;
            }
        }

        public IDataDrivenAttributeModel Attribute
        {
            get
            {
                return attribute;
            }
            set
            {
                // Names are compared case-insensitively. Selecting a match fires
                // SelectedIndexChanged, and that handler, not this setter, assigns the attribute
                // field. If nothing matches, the selection and the field stay as they were.
                foreach (IDataDrivenAttributeModel compare in attributeCombo.Properties.Items)
                {
                    if (string.Compare(value.Name, compare.Name, true) == 0)
                    {
                        attributeCombo.SelectedItem = compare;
                        break;
                    }
                }
            }
        }

        public override object Data
        {
            get
            {
                // Returns null until an attribute has been chosen and its renderer built.
                if (renderer == null || attribute == null)
                {
                    return null;
                }

                // With "<=" chosen, the result is DDQueryParameter(attribute.SqlName,
                // renderer.Value, " AND ", " <= ").
                return new DDQueryParameter(attribute.SqlName, renderer.Value, " AND ", Comparison);
            }
            // Assignments are ignored, so the value can only be read.
            set
            {
            }
        }

        public string Comparison
        {
            get
            {
                // Kept when the text matches no case, for example when the combo is empty.
                string comparer = " = ";

                // roundabout way of getting the actual text being displayed for the combo - item.toString returns the actual class type instead of text
                switch (compareComboBox.Text)
                {
                    case "=":
                        comparer = " = ";
                        break;

                    case "!=":
                        comparer = " != ";
                        break;

                    case "<":
                        comparer = " < ";
                        break;

                    case "<=":
                        comparer = " <= ";
                        break;

                    case ">":
                        comparer = " > ";
                        break;

                    case ">=":
                        comparer = " >= ";
                        break;

                    // Every operator is padded with a space on each side; the two Like entries map
                    // to lowercase " like " and " not like ".
                    case "Like":
                        comparer = " like ";
                        break;

                    case "!Like":
                        comparer = " not like ";
                        break;
                }

                return comparer;
            }
        }

        #endregion Properties

        #region Public methods

        // This parameterless constructor is required by the VS designer, please do not remove it.
        public GridViewSearchParameterTileItem()
        {
            this.InitializeComponent();
            // Must follow InitializeComponent, which creates the combos this configures.
            this.CustomInitializeComponent();
        }

        public GridViewSearchParameterTileItem(IDataDrivenModel model, IDataDrivenAttributeModel attribute)
            : this()
        {
            // Model goes first so the Attribute setter can find the item among the combo entries
            // Model just added.
            Model = model;
            Attribute = attribute;
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Gives both combos the tile's look and feel and fills the operator combo with all eight
        /// operators. InitializeComponent leaves Sorted false, so the list keeps the order added
        /// and index 0 is "=".
        /// </summary>
        private void CustomInitializeComponent()
        {
            attributeCombo.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            attributeCombo.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            attributeCombo.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;

            compareComboBox.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            compareComboBox.Properties.Items.AddRange(new object[] { "=", ">", ">=", "<", "<=", "Like", "!Like", "!=" });
            compareComboBox.SelectedIndex = 0;
            compareComboBox.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            compareComboBox.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            compareComboBox.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
        }

        /// <summary>
        /// attributePanel is docked left and holds the two combos; fillPanel fills the rest and
        /// later hosts the renderer's value control.
        /// </summary>
        private void InitializeComponent()
        {
            this.attributePanel = new System.Windows.Forms.Panel();
            this.compareComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.attributeCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.attributePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.attributeCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.compareComboBox.Properties)).BeginInit();
            this.SuspendLayout();
            //
            // attributePanel
            //
            this.attributePanel.Controls.Add(this.compareComboBox);
            this.attributePanel.Controls.Add(this.attributeCombo);
            this.attributePanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.attributePanel.Location = new System.Drawing.Point(0, 0);
            this.attributePanel.Name = "attributePanel";
            this.attributePanel.Size = new System.Drawing.Size(189, 23);
            this.attributePanel.TabIndex = 0;
            //
            // attributeCombo
            //
            this.attributeCombo.Location = new System.Drawing.Point(1, 1);
            this.attributeCombo.Name = "attributeCombo";
            this.attributeCombo.Properties.Sorted = true;
            this.attributeCombo.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.attributeCombo.Size = new System.Drawing.Size(129, 20);
            this.attributeCombo.TabIndex = 0;
            this.attributeCombo.SelectedIndexChanged += new System.EventHandler(this.OnAttributeChanged);
            //
            // fillPanel
            //
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(189, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Padding = new System.Windows.Forms.Padding(1);
            this.fillPanel.Size = new System.Drawing.Size(525, 23);
            this.fillPanel.TabIndex = 2;
            //
            // compareComboBox
            //
            this.compareComboBox.Location = new System.Drawing.Point(133, 1);
            this.compareComboBox.Name = "compareComboBox";
            this.compareComboBox.Properties.Sorted = true;
            this.compareComboBox.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.compareComboBox.Size = new System.Drawing.Size(55, 20);
            this.compareComboBox.TabIndex = 1;
            this.compareComboBox.Properties.Sorted = false;
            //
            // GridViewSearchParameterTileItem
            //
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.attributePanel);
            this.Name = "GridViewSearchParameterTileItem";
            this.Size = new System.Drawing.Size(714, 23);
            this.attributePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.attributeCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.compareComboBox.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private void OnAttributeChanged(object sender, EventArgs e)
        {
            // Skips changes made during the Model refill and any change before a model is set.
            if (ignoreEvents || model == null)
            {
                return;
            }

            attribute = attributeCombo.SelectedItem as IDataDrivenAttributeModel;
            // Cleared first, so Data returns null if any later step gives up.
            renderer = null;

            if (attribute == null)
            {
                return;
            }

            string renderClass = null;

            // Reading ClassName throws when UiControl is null; any exception leaves the renderer
            // null and ends the method.
            try
            {
                renderClass = attribute.UiControl.ClassName;

                if (string.IsNullOrEmpty(renderClass))
                {
                    return;
                }
            }
            catch (Exception)
            {
                return;
            }

            // A bare name such as "A.B" becomes "A.B,CMSUiLibrary" so Type.GetType looks in that
            // assembly; a name that already has a comma is used as it is.
            if (renderClass.IndexOf(',') == -1)
            {
                renderClass = string.Format("{0},CMSUiLibrary", renderClass);
            }

            Type renderType = Type.GetType(renderClass);

            if (renderType == null)
            {
                Business.Util.CMSLogger.Logger.Error(string.Format("Cannot find datadriven renderer - {0}. Failed to create datadriven attribute - {1}", attribute.UiControl, attribute.Name));

                return;
            }

            // A type that does not derive from ADefaultRenderer gives null here and is logged
            // below.
            renderer = Activator.CreateInstance(renderType) as ADefaultRenderer;

            if (renderer == null)
            {
                Business.Util.CMSLogger.Logger.Error(string.Format("Failed to create datadriven attribute '{0}' as create failed for renderer type - {1}", attribute.Name, renderType));

                return;
            }

            if (renderer is UserComboTypeRenderer)
            {
                (renderer as UserComboTypeRenderer).ShowInactiveOption = true;
            }

            // Later writes win: the control's own attributes first, then the common overrides,
            // then nullable, the attribute model and a new model instance.
            Hashtable att = new Hashtable();

            foreach (String key in attribute.UiControl.Attributes.Keys)
            {
                att[key] = attribute.UiControl.Attributes[key];
            }

            foreach (string key in ADefaultRenderer.COMMON_ATTRIBUTE_OVERRIDES.Keys)
            {
                att[key] = ADefaultRenderer.COMMON_ATTRIBUTE_OVERRIDES[key];
            }

            att["nullable"] = Boolean.TrueString;
            att[ADefaultRenderer.INFO_ATTRIBUTE_MODEL] = attribute;
            att[ADefaultRenderer.INFO_OBJECT] = model.MakeInstance(false);

            renderer.Initialise(att);

            // Gets a default value from the attribute's SQL type factory for an empty string;
            // without a factory the renderer keeps its own value.
            ISqlTypeFactoryEx sqlTypeFactory = SqlTypeFactoryCache.Instance[attribute] as ISqlTypeFactoryEx;

            if (sqlTypeFactory != null)
            {
                renderer.Value = sqlTypeFactory.ToDefaultValue(string.Empty);
            }
            // Dates other than DateTimeUtil.MIN_VALUE are turned into the local date with the time
            // dropped; if that throws, the error is logged and the value is kept.
            if (renderer.Value is DateTime && (DateTime)renderer.Value != Business.Util.DateTimeUtil.MIN_VALUE)
            {
                try
                {
                    renderer.Value = ((DateTime)renderer.Value).ToLocalTime().Date;
                }
                catch (Exception ex)
                {
                    Business.Util.CMSLogger.Logger.Error(ex);
                }
            }

            // Removes the previous attribute's value control before the new one is added.
            fillPanel.Controls.Clear();
            fillPanel.BringToFront();
            Control c = (renderer as ADefaultRenderer).ValueControl;
            c.KeyDown += new KeyEventHandler(this.OnAttributeValueKeyDown);
            c.Dock = DockStyle.Fill;
            (renderer as ADefaultRenderer).ValueControl.Parent.Controls.Remove(c);
            fillPanel.Controls.Add(c);

            compareComboBox.Properties.Items.Clear();

            // Spaces are removed so that "X, CMSDataDrivenServerLibrary" still matches. Strings
            // and users get equality and Like, numbers and small dates get ordering, and any other
            // type gets all eight operators.
            switch (attribute.SqlClass.ClassName.Replace(" ", ""))
            {
                case "CMS.Business.DataDriven.Persistence.StringSqlTypeFactory,CMSDataDrivenServerLibrary":
                case "CMS.Business.DataDriven.Persistence.UserSqlTypeFactory,CMSDataDrivenServerLibrary":
                    compareComboBox.Properties.Items.AddRange(new object[] { "=", "Like", "!Like", "!=" });
                    break;

                case "CMS.Business.DataDriven.Persistence.IntSqlTypeFactory,CMSDataDrivenServerLibrary":
                case "CMS.Business.DataDriven.Persistence.DecimalSqlTypeFactory,CMSDataDrivenServerLibrary":
                case "CMS.Business.DataDriven.Persistence.SmallDateTimeSqlTypeFactory,CMSDataDrivenServerLibrary":
                    compareComboBox.Properties.Items.AddRange(new object[] { "=", ">", ">=", "<", "<=", "!=" });
                    break;

                default:
                    compareComboBox.Properties.Items.AddRange(new object[] { "=", ">", ">=", "<", "<=", "Like", "!Like", "!=" });
                    break;
            }

            // Each time the attribute changes, the operator goes back to the first entry, "=".
            compareComboBox.SelectedIndex = 0;
        }

        private void OnAttributeValueKeyDown(object sender, KeyEventArgs e)
        {
            // Only Return raises the event, and nothing happens when there are no subscribers.
            if (e.KeyCode == Keys.Return && SearchClicked != null)
            {
                SearchClicked(this, EventArgs.Empty);
            }
        }

        #endregion Private methods
    }
}
