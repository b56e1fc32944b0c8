/*
 * A WinForms control edits one report filter: an attribute picked from a tree combo, a display
 * title, a comparison operator, an optional default value entered through a data-driven renderer,
 * and an editable flag. ReportCriteriaTileItem hosts the control in a tile. It feeds the control a
 * two-element DataSource holding the model list and then the attribute-model dictionary. Its Value
 * property copies fields between the control and an IReportCriteria in both directions. Picking an
 * attribute, or switching the value selector to "default", runs SetAttribute, which rebuilds the
 * renderer; the renderer's ValueChanged then writes back into the control's defaultValue field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using CMS.Ui.DataDriven;
using CMS.Ui.DataDriven.Render;
using System.Windows.Forms;
using CMS.Business.Reports;
using DevExpress.XtraEditors.Controls;
using CMS.Business.DataDriven;
using CMS.Ui.Forms;
using CMS.Ui.Util;
using CMS.Business.Util;
using System.Drawing;
using System.Linq;

namespace CMS.Ui.Reports.Forms
{
    /// <summary>
    /// One row of editors laid out left to right: attribute tree, "as" label, title, operator,
    /// default selector, editable checkbox, and a panel for the value renderer.
    /// </summary>
    public class ReportCriteriaTileControl : UserControl
    {
        /// <summary>
        /// Holds only "" and "default": index 0 (blank) means no default value, index 1 means a
        /// default is supplied, which is why later code tests SelectedIndex != 0 or whitespace
        /// text.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit valueComboBox;
        private DevExpress.XtraEditors.ComboBoxEdit comparisonComboBox;
        private System.Windows.Forms.Label asLabel;
        private DevExpress.XtraEditors.TextEdit titleTextBox;
        /// <summary>
        /// Tree of attribute URIs whose levels are split on ReportsUtil.AttributeSeparator, set as
        /// PathChar in InitializeComponent.
        /// </summary>
        private CMS.Ui.Forms.ComboBoxTreeViewEdit attributeComboBox;
        /// <summary>
        /// Cleared and refilled by SetAttribute with the renderer's value control plus a spacer
        /// panel.
        /// </summary>
        private System.Windows.Forms.Panel rendererPanel;
        private DevExpress.XtraEditors.CheckEdit editableCheckBox;

        /// <summary>
        /// Write-only. It skips models with no UI control class or SQL name, and models whose type
        /// factory's empty default is a OneToManyCollection. If nothing survives, it returns before
        /// clearing the combo, so the previous items stay.
        /// </summary>
        public Dictionary<string, IDataDrivenAttributeModel> AttributeModels
        {
            set
            {
                List<string> models = new List<string>();

                foreach (string modelUri in value.Keys)
                {
                    IDataDrivenAttributeModel model = value[modelUri];
                    if (model == null || model.UiControl == null || string.IsNullOrEmpty(model.UiControl.ClassName) || string.IsNullOrWhiteSpace(model.SqlName))
                    {
                        continue; //cannot see attribute so do not add it
                    }

                    ISqlTypeFactoryEx factory = CMS.Cache.SqlTypeFactoryCache.Instance[ model] as ISqlTypeFactoryEx;
                    if (factory != null && factory.ToDefaultValue(string.Empty) is OneToManyCollection)
                    {
                        continue; //cannot test collections - filter them
                    }

                    models.Add(modelUri);
                }

                if (models.Count == 0)
                {
                    return; //no valid models so don't initialise fields.
                }

                // Sorted with the current culture before insertion, and the combo is sorted again
                // once filled.
                models.Sort(StringComparer.CurrentCulture);

                attributeComboBox.Clear();

                foreach (string modelUri in models)
                {
                    // Walks each URI's ancestor prefixes to collect those that are collections.
                    // For "A{sep}B{sep}C" the loop checks "A" and then "A{sep}B"; the leaf "C" is
                    // skipped because i stops before Length-1.
                    List<AttributeModelItem> collections = new List<AttributeModelItem>();
                    string[] toks = modelUri.Split(ReportsUtil.AttributeSeparator);

                    string tmp = string.Empty;
                    for (int i = 0; i < toks.Length - 1; i++)
                    {
                        tmp += toks[i];

                        // A prefix counts only if it is itself a key in the dictionary and has a
                        // SqlClass; its factory is looked up by class name, unlike the per-model
                        // lookup used in the filter above.
                        if (value.ContainsKey(tmp) && value[tmp].SqlClass != null)
                        {
                            ISqlTypeFactoryEx factory = CMS.Cache.SqlTypeFactoryCache.Instance[value[tmp].SqlClass.ClassName] as ISqlTypeFactoryEx;
                            if (factory != null && factory.ToDefaultValue(string.Empty) is OneToManyCollection)
                            {
                                collections.Add(new AttributeModelItem(tmp, value[tmp]));
                            }
                        }

                        // The separator is appended after each token so the next pass builds the
                        // following prefix.
                        tmp += ReportsUtil.AttributeSeparator.ToString();
                    }

                    // The tag carries the URI, its model and the collection ancestors found above.
                    attributeComboBox.AddValue(modelUri, new AttributeModelItem(modelUri, value[modelUri], collections.ToArray()));
                }

                attributeComboBox.Sort();
            }
        }

        public string Attribute
        {
            get
            {
                // Returns the empty string when nothing is selected or the tag is not an
                // AttributeModelItem.
                ComboBoxTreeViewEditItem item = attributeComboBox.SelectedValue;
                return item != null && item.Tag is AttributeModelItem ? (item.Tag as AttributeModelItem).AttributeUri : string.Empty;
            }
            set
            {
                attributeComboBox.SelectedText = value;
            }
        }
        public string Title
        {
            get
            {
                // Trimmed on read; the setter stores text unchanged.
                return titleTextBox.Text.Trim();
            }
            set
            {
                titleTextBox.Text = value;
            }
        }
        public AttributeComparison Comparison
        {
            get
            {
                // Maps the combo text back to the enum, ignoring case; empty or unrecognised text
                // falls back to EqualTo.
                string selectedItem = comparisonComboBox.Text;

                if (string.Compare(selectedItem, "=", true) == 0)
                {
                    return AttributeComparison.EqualTo;
                }
                else if (string.Compare(selectedItem, ">", true) == 0)
                {
                    return AttributeComparison.GreaterThan;
                }
                else if (string.Compare(selectedItem, ">=", true) == 0)
                {
                    return AttributeComparison.GreaterThanOrEqualTo;
                }
                else if (string.Compare(selectedItem, "<", true) == 0)
                {
                    return AttributeComparison.LessThan;
                }
                else if (string.Compare(selectedItem, "<=", true) == 0)
                {
                    return AttributeComparison.LessThanOrEqualTo;
                }
                else if (string.Compare(selectedItem, "Like", true) == 0)
                {
                    return AttributeComparison.Like;
                }
                else if (string.Compare(selectedItem, "!Like", true) == 0)
                {
                    return AttributeComparison.NotLike;
                }
                else if (string.Compare(selectedItem, "!=", true) == 0)
                {
                    return AttributeComparison.NotEqualTo;
                }
                else
                {
                    return AttributeComparison.EqualTo;
                }
            }
            set
            {
                // The description is matched against space-padded operator strings, e.g. " not
                // like " maps to "!Like"; when none match, the combo text is left as it was.
                string comparisonDescription = ReportsUtil.Instance.ToString(value);

                if (string.Compare(comparisonDescription, " = ", true) == 0)
                {
                    comparisonComboBox.Text = "=";
                }
                else if (string.Compare(comparisonDescription, " > ", true) == 0)
                {
                    comparisonComboBox.Text = ">";
                }
                else if (string.Compare(comparisonDescription, " >= ", true) == 0)
                {
                    comparisonComboBox.Text = ">=";
                }
                else if (string.Compare(comparisonDescription, " < ", true) == 0)
                {
                    comparisonComboBox.Text = "<";
                }
                else if (string.Compare(comparisonDescription, " <= ", true) == 0)
                {
                    comparisonComboBox.Text = "<=";
                }
                else if (string.Compare(comparisonDescription, " like ", true) == 0)
                {
                    comparisonComboBox.Text = "Like";
                }
                else if (string.Compare(comparisonDescription, " not like ", true) == 0)
                {
                    comparisonComboBox.Text = "!Like";
                }
                else if (string.Compare(comparisonDescription, " != ", true) == 0)
                {
                    comparisonComboBox.Text = "!=";
                }
            }
        }
        /// <summary>
        /// Backing value for the default, written by the DefaultValue setter, by OnValueChanged
        /// when the renderer changes, and by SetAttribute when it reconciles values.
        /// </summary>
        private object defaultValue = null;
        public object DefaultValue
        {
            get
            {
                // Returns null whenever the value selector is blank, whatever the field holds.
                return !string.IsNullOrWhiteSpace(valueComboBox.Text) ? defaultValue : null;
            }
            set
            {
                defaultValue = value;
                // Null selects the blank entry (index 0), anything else selects "default" (index
                // 1); this is the selection change the constructor subscribes
                // OnDefaultValueChanged to.
                valueComboBox.SelectedIndex = (defaultValue == null ? 0 : 1);
            }
        }
        public bool Editable
        {
            get
            {
                // With no default, the filter is treated as editable whatever the checkbox shows;
                // the tile item stores this as IsPrivate = !Editable.
                return string.IsNullOrWhiteSpace(valueComboBox.Text) || editableCheckBox.Checked;
            }
            set
            {
                editableCheckBox.Checked = value;
            }
        }

        /// <summary>
        /// SetAttribute resolves the attribute against the first model and gathers combo values
        /// from every model.
        /// </summary>
        public List<IDataDrivenModel> Models { get; set; } = new List<IDataDrivenModel>();

        /// <summary>
        /// Handlers are attached after InitializeComponent, so the designer's initial "default"
        /// text does not run them.
        /// </summary>
        public ReportCriteriaTileControl()
        {
            InitializeComponent();
            attributeComboBox.Watermark = "Click to select a Filter";
            titleTextBox.Properties.NullValuePrompt = "Filter text";
            titleTextBox.Properties.NullValuePromptShowForEmptyValue = true;
            attributeComboBox.TextEditStyle = TextEditStyles.DisableTextEditor;
            attributeComboBox.SelectionChanged += OnSelectedAttributeChanged;
            valueComboBox.SelectedValueChanged += OnDefaultValueChanged;
        }

        /// <summary>
        /// This method initializes this object
        /// </summary>
        private void InitializeComponent()
        {
            this.valueComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comparisonComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.asLabel = new System.Windows.Forms.Label();
            this.titleTextBox = new DevExpress.XtraEditors.TextEdit();
            this.attributeComboBox = new CMS.Ui.Forms.ComboBoxTreeViewEdit();
            this.rendererPanel = new System.Windows.Forms.Panel();
            this.editableCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.SuspendLayout();
            // 
            // valueComboBox
            // 
            this.valueComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.valueComboBox.Properties.Items.AddRange(new object[] {
            "",
            "default"});
            this.valueComboBox.Location = new System.Drawing.Point(436, 4);
            this.valueComboBox.Name = "valueComboBox";
            this.valueComboBox.Size = new System.Drawing.Size(59, 21);
            this.valueComboBox.TabIndex = 4;
            this.valueComboBox.ShowToolTips = true;
            this.valueComboBox.ToolTip = "Provides a value for this filter whenever the report is run";
            this.valueComboBox.Text = "default";
            // 
            // comparisonComboBox
            // 
            this.comparisonComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comparisonComboBox.Properties.Items.AddRange(new object[] {
            "=",
            ">",
            ">=",
            "<",
            "<=",
            "Like",
            "!Like",
            "!="});
            this.comparisonComboBox.Location = new System.Drawing.Point(386, 4);
            this.comparisonComboBox.Name = "comparisonComboBox";
            this.comparisonComboBox.Size = new System.Drawing.Size(44, 21);
            this.comparisonComboBox.TabIndex = 2;
            this.comparisonComboBox.ShowToolTips = true;
            // 
            // asLabel
            // 
            this.asLabel.AutoSize = true;
            this.asLabel.Location = new System.Drawing.Point(162, 8);
            this.asLabel.Name = "asLabel";
            this.asLabel.Size = new System.Drawing.Size(18, 13);
            this.asLabel.TabIndex = 1;
            this.asLabel.Text = "as";
            // 
            // titleTextBox
            // 
            this.titleTextBox.Location = new System.Drawing.Point(182, 4);
            this.titleTextBox.Name = "titleTextBox";
            this.titleTextBox.Size = new System.Drawing.Size(198, 20);
            this.titleTextBox.TabIndex = 1;
            // 
            // attributeComboBox
            // 
            this.attributeComboBox.Location = new System.Drawing.Point(0, 4);
            this.attributeComboBox.Name = "attributeComboBox";
            this.attributeComboBox.Size = new System.Drawing.Size(160, 21);
            this.attributeComboBox.TabIndex = 0;
            this.attributeComboBox.PathChar = CMS.Business.Reports.ReportsUtil.AttributeSeparator;
            // 
            // rendererPanel
            // 
            this.rendererPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rendererPanel.Location = new System.Drawing.Point(561, 0);
            this.rendererPanel.Name = "rendererPanel";
            this.rendererPanel.Size = new System.Drawing.Size(129, 30);
            this.rendererPanel.TabIndex = 5;
            // 
            // editableCheckBox
            // 
            this.editableCheckBox.AutoSize = true;
            this.editableCheckBox.Location = new System.Drawing.Point(501, 4);
            this.editableCheckBox.Name = "editableCheckBox";
            this.editableCheckBox.Size = new System.Drawing.Size(63, 17);
            this.editableCheckBox.TabIndex = 6;
            this.editableCheckBox.Text = "editable";
            this.editableCheckBox.ShowToolTips = true;
            this.editableCheckBox.ToolTip = "Can the user change the default value when the report is run";
            // 
            // ReportCriteriaTileControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rendererPanel);
            this.Controls.Add(this.attributeComboBox);
            this.Controls.Add(this.valueComboBox);
            this.Controls.Add(this.comparisonComboBox);
            this.Controls.Add(this.titleTextBox);
            this.Controls.Add(this.asLabel);
            this.Controls.Add(this.editableCheckBox);
            this.Name = "ReportCriteriaTileControl";
            this.Size = new System.Drawing.Size(690, 30);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// Rebuilds the renderer only when a valid item is selected and the value selector is not
        /// blank.
        /// </summary>
        private void OnSelectedAttributeChanged(object sender, EventArgs e)
        {
            AttributeModelItem item = attributeComboBox.SelectedValue != null ? attributeComboBox.SelectedValue.Tag as AttributeModelItem : null;
            if (item != null && valueComboBox.SelectedIndex != 0)
            {
                SetAttribute(item.AttributeUri);
            }
        }
        /// <summary>
        /// Hides the renderer and checkbox when there is no default or no selected attribute;
        /// otherwise shows them and rebuilds for the current attribute.
        /// </summary>
        private void OnDefaultValueChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(valueComboBox.Text) || string.IsNullOrWhiteSpace(attributeComboBox.SelectedText) || attributeComboBox.SelectedValue == null)
            {
                rendererPanel.Visible = editableCheckBox.Visible = false;
            }
            else
            {
                rendererPanel.Visible = editableCheckBox.Visible = true;

                AttributeModelItem item = attributeComboBox.SelectedValue != null ? attributeComboBox.SelectedValue.Tag as AttributeModelItem : null;
                if (item != null && item.Attribute != null)
                {
                    SetAttribute(item.AttributeUri);
                }
            }
        }

        /// <summary>
        /// Keeps the renderer's value as the default only while "default" is selected; the sender
        /// is cast to IRenderer.
        /// </summary>
        private void OnValueChanged(object sender, EventArgs e)
        {
            defaultValue = valueComboBox.SelectedIndex != 0 ? (sender as IRenderer).Value : null;
        }

        /// <summary>
        /// Reruns the selection handler with a placeholder sender, rebuilding the renderer for the
        /// current attribute.
        /// </summary>
        public void RefreshComboBox()
        {
            OnSelectedAttributeChanged(new Object(), new EventArgs());
        }

        /// <summary>
        /// Resolves the attribute, creates its renderer by type name, docks the renderer's value
        /// control, fills combo renderers with distinct values, and reconciles defaultValue with
        /// the renderer's value. Any exception is logged, and the cursor is restored in finally.
        /// </summary>
        private void SetAttribute(string attributeUri)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                rendererPanel.Controls.Clear();

                // A null or empty Models list leaves both model and info null.
                IDataDrivenModel model = Models != null && Models.Count > 0 ? Models[0] : null;
                IDataDrivenInfo info = model?.MakeInstance(false);
                IDataDrivenAttribute attribute = null;

                // For case models, the generic matter prefix is rewritten to "Case" plus the
                // separator before resolving.
                if ((model is CMS.Business.DataDriven.Case.IDataDrivenCaseModel || model is IGenericCaseDataDrivenModel) &&
                    attributeUri.StartsWith(ReportsUtil.Instance.GenericMatterModelPrefix))
                {
                    attributeUri = attributeUri.Replace(ReportsUtil.Instance.GenericMatterModelPrefix,
                        string.Format("Case{0}", ReportsUtil.AttributeSeparator));
                }

                // Fills attribute and model through ref; the model used later may differ from
                // Models[0].
                ReportsUtil.Instance.GetAttribute(attributeUri, info, ref attribute, ref model,
                    Authentication.Instance.LoggedOnUser);

                if (attribute == null)
                {
                    return;
                }

                // Names without an assembly part get ",CMSUiLibrary" appended so Type.GetType
                // looks in that assembly, e.g. "X.TextRenderer" becomes
                // "X.TextRenderer,CMSUiLibrary".
                string rendererTypeStr = attribute.Model.UiControl.ClassName;
                if (rendererTypeStr.IndexOf(',') == -1)
                {
                    rendererTypeStr = string.Format("{0},CMSUiLibrary", rendererTypeStr);
                }

                // Any type name containing CheckBoxTypeRenderer is swapped to YesNoTypeRenderer in
                // the same string.
                if (rendererTypeStr.IndexOf("CheckBoxTypeRenderer") != -1)
                {
                    rendererTypeStr = rendererTypeStr.Replace("CheckBoxTypeRenderer", "YesNoTypeRenderer");
                }

                Type rendererType = Type.GetType(rendererTypeStr);
                if (rendererType == null)
                {
                    CMSLogger.Logger.Error(string.Format("Cannot find datadriven renderer - {0}. Failed to create datadriven attribute - {1}", attribute.Model.UiControl, attribute.Model.Name));
                    return;
                }

                IRenderer renderer = Activator.CreateInstance(rendererType) as IRenderer;
                if (renderer == null)
                {
                    CMSLogger.Logger.Error(string.Format("Failed to create datadriven attribute '{0}' as create failed for renderer type - {1}", attribute.Model.Name, rendererType));
                    return;
                }

                // Built in order: the model's own UI attributes, then the common overrides, which
                // overwrite shared keys, then the info entries, with nullable forced to true.
                Hashtable overrides = new Hashtable();

                foreach (string key in attribute.Model.UiControl.Attributes.Keys)
                {
                    overrides[key] = attribute.Model.UiControl.Attributes[key];
                }

                foreach (string key in ADefaultRenderer.COMMON_ATTRIBUTE_OVERRIDES.Keys)
                {
                    overrides[key] = ADefaultRenderer.COMMON_ATTRIBUTE_OVERRIDES[key];
                }

                overrides[ADefaultRenderer.INFO_ATTRIBUTE_MODEL] = attribute;
                overrides[ADefaultRenderer.INFO_OBJECT] = model?.MakeInstance(false);
                overrides["nullable"] = bool.TrueString;

                renderer.Initialise(overrides);

                // The cast assumes the renderer derives from ADefaultRenderer.
                Control control = (renderer as ADefaultRenderer).ValueControl;
                renderer.Label = EntityUtil.GetNameOrTitle(attribute);
                renderer.MaxValue = attribute.Model.SqlSize;
                renderer.Alignment = ContentAlignment.MiddleLeft;

                control.Dock = DockStyle.Top;
                control.TabIndex = 0;
                rendererPanel.Controls.Add(control);

                // A 4-pixel spacer docked beside the value control in the panel.
                Panel dummyPanel = new Panel();
                dummyPanel.Dock = DockStyle.Top;
                dummyPanel.Size = new System.Drawing.Size(10, 4);

                rendererPanel.Controls.Add(dummyPanel);

                renderer.ValueChanged += OnValueChanged;
                // Each rebuild resets the editable checkbox to checked.
                editableCheckBox.Checked = true;

                ISqlTypeFactoryEx f = CMS.Cache.SqlTypeFactoryCache.Instance[ attribute.Model] as ISqlTypeFactoryEx;

                // Combo renderers get the distinct values collected from every model where the
                // attribute resolves; a current default missing from that list is reset to the
                // empty string.
                if (renderer is ComboTypeRenderer)
                {
                    IDataDrivenAttribute refAttrib = null;
                    IDataDrivenModel refModel = null;
                    List<string> list = new List<string>();

                    foreach (IDataDrivenModel m in Models)
                    {
                        IDataDrivenInfo modelInstance = m.MakeInstance(false);

                        if (ReportsUtil.Instance.GetAttribute(attributeUri, modelInstance, ref refAttrib, ref refModel,
                            Authentication.Instance.LoggedOnUser))
                        {
                            List<string> els = ComboBoxDataSourceUtil.Instance.GetDistinctElements(overrides,
                                modelInstance, attribute.Model, refModel);

                            list.AddRange(els);
                        }
                    }

                    list = list.Distinct().ToList();

                    if (!list.Contains<object>(defaultValue))
                    {
                        defaultValue = string.Empty;
                    }

                    (renderer as ComboTypeRenderer).AddItems(list);
                }

                // Captured after the combo reset, so it may already be the empty string.
                object origValue = defaultValue;

                // Seeds the renderer with the type's empty default value.
                if (f != null)
                {
                    renderer.Value = f.ToDefaultValue(string.Empty);
                }

                // With "default" selected, a previous value of the same runtime type is restored,
                // otherwise the renderer's seed becomes the default; with the blank selector the
                // default is cleared. For example, a saved string "Open" over a string-typed
                // renderer is restored, while a saved int over it is replaced by the renderer's
                // value.
                if (valueComboBox.SelectedIndex != 0 && origValue != null && renderer.Value != null && renderer.Value.GetType() == origValue.GetType())
                {
                    renderer.Value = origValue;
                }
                else if (valueComboBox.SelectedIndex != 0)
                {
                    defaultValue = renderer.Value;
                }
                else if (valueComboBox.SelectedIndex == 0)
                {
                    defaultValue = null;
                }

                // Visibility follows only the value selector here.
                rendererPanel.Visible = editableCheckBox.Visible = !string.IsNullOrWhiteSpace(valueComboBox.Text);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }

    /// <summary>
    /// A tile wrapping one ReportCriteriaTileControl and the IReportCriteria it edits.
    /// </summary>
    public class ReportCriteriaTileItem : TileItem
    {
        private readonly ReportCriteriaTileControl control = null;
        /// <summary>
        /// Starts as a new ReportCriteria so the Value getter has an object to fill before any
        /// criteria is assigned.
        /// </summary>
        private IReportCriteria criteria = new ReportCriteria();
        public override object DataSource
        {
            set
            {
                List<object> alldata = value as List<object>;

                // Requires exactly a List<IDataDrivenModel> and then a Dictionary<string,
                // IDataDrivenAttributeModel>; anything else throws with a user-facing message.
                if (alldata == null || alldata.Count != 2 || !(alldata[0] is List<IDataDrivenModel>) || !(alldata[1] is Dictionary<string, IDataDrivenAttributeModel>))
                {
                    throw new Exception("Please select something to report on before attempting to add a filter.");
                }

                // Models is set before AttributeModels, so any renderer rebuild triggered later
                // can read Models[0].
                control.Models = alldata[0] as List<IDataDrivenModel>;
                control.AttributeModels = alldata[1] as Dictionary<string, IDataDrivenAttributeModel>;
            }
        }

        public ReportCriteriaTileItem()
        {
            control = new ReportCriteriaTileControl();
            control.Dock = DockStyle.Fill;
            ControlPanel.Controls.Add(control);
            // A new filter starts with "=" selected.
            control.Comparison = AttributeComparison.EqualTo;
        }

        public ReportCriteriaTileItem(IReportCriteria criteria):this()
        {
            // Goes through the Value setter so the control is populated.
            this.Value = criteria;
        }

        public override object Data
        {

            get
            {
                return criteria;
            }
            set
            {
                // Stores without updating the control; a value that is not an IReportCriteria
                // stores null.
                criteria = value as IReportCriteria;
            }
        }
        public override object Value
        {

            get
            {
                // Copies the control's current state into the held criteria and returns that same
                // instance.
                criteria.Attribute = control.Attribute;
                criteria.Title = control.Title;
                criteria.Comparison = control.Comparison;
                criteria.DefaultValue = control.DefaultValue;
                criteria.IsPrivate = !control.Editable;

                return criteria;
            }
            set
            {
                // Non-criteria values are ignored. DefaultValue is pushed before Attribute so the
                // saved value sits in the control's field when selection rebuilds the renderer,
                // letting SetAttribute restore it when the types match.
                IReportCriteria crit = value as IReportCriteria;

                if (crit != null)
                {
                    criteria = crit;
                    control.DefaultValue = criteria.DefaultValue;
                    control.Attribute = criteria.Attribute;
                    control.Title = criteria.Title;
                    control.Comparison = criteria.Comparison;
                    control.Editable = !criteria.IsPrivate;
                }
            }
        }

        /// <summary>
        /// Delegates to the control to rebuild its renderer for the current attribute.
        /// </summary>
        public void RefreshComboBox()
        {
            control.RefreshComboBox();
        }
    }
}
