/*
 * Renders a data-driven field whose value is a model name, chosen from a sorted DevExpress combo
 * box whose text cannot be typed. Initialise applies length, read-only, alignment and mask
 * attributes, then fills the list from DDMdlCache or EntityUtil according to the "models"
 * attribute, wrapping each model in a ModelItem whose ToString gives the display and sort text.
 * SetValue selects the first item whose name or category and instance match a string. Every
 * selection change, from code or the user, runs OnSelectedIndexChanged, which stores the model
 * name, validates and raises ValueChanged when notifications are on. The changed flag marks user
 * edits for HasUserFocus and is cleared by every non-null SetValue.
 */
namespace CMS.Ui.DataDriven.Render
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;

    using CMS.Business.DataDriven;
    using CMS.Business.DataDriven.Case;
    using CMS.Business.Util;
    using CMS.Ui.DataDriven.Forms;

    using DevExpress.XtraEditors.Repository;

    public class ModelTypeRenderer : ADefaultRenderer
    {
        /// <summary>
        /// Combo box entry wrapping one model. Display, sorting, CompareTo and GetHashCode all go
        /// through ToString, so two wrappers with the same text compare as equal.
        /// </summary>
        private class ModelItem : IComparable
        {
            public IDataDrivenModel Model { get => this.model; set => this.model = value; }

            private IDataDrivenModel model = null;

            public ModelItem (IDataDrivenModel model)
            {
                this.model = model;
            }

            public override int GetHashCode ()
            {
                return this.ToString().GetHashCode();
            }

            /// <summary>
            /// Case models show as Category|Instance, so category A with instance 1 gives "A|1";
            /// other models show their ModelName, and a wrapper with no model shows an empty
            /// string.
            /// </summary>
            public override string ToString ()
            {
                if (this.model == null)
                {
                    return string.Empty;
                }
                else if (this.model is IDataDrivenCaseModel)
                {
                    return string.Format("{0}|{1}", (this.model as IDataDrivenCaseModel).Category, (this.model as IDataDrivenCaseModel).Instance);
                }
                else
                {
                    return this.model.ModelName;
                }
            }

            /// <summary>
            /// Compares the two ToString results with a culture-sensitive string comparison; any
            /// item sorts after null.
            /// </summary>
            public int CompareTo (object obj)
            {
                if (obj == null)
                {
                    return 1;
                }
                else
                {
                    return this.ToString().CompareTo(obj.ToString());
                }
            }
        }

        public ModelTypeRenderer ()
        {
            this.InitializeComponent ();
            this.CustomInitializeComponent ();
        }

        public override event EventHandler ValueChanged;

        /// <summary>
        /// Unlike the date renderer, a null table counts as success and leaves the combo box empty
        /// with default settings.
        /// </summary>
        public override bool Initialise (Hashtable configAttributes)
        {
            if (!base.Initialise (configAttributes))
            {
                return false;
            }
            else
            {
                if (configAttributes == null)
                {
                    return true;
                }

                // A value int.Parse rejects is logged and leaves MaxLength unchanged.
                string maxLength = configAttributes[LENGTH_ATTR] as string;
                if (!string.IsNullOrEmpty (maxLength))
                {
                    try
                    {
                        this.comboBox.Properties.MaxLength = int.Parse (maxLength);
                    }
                    catch (Exception)
                    {
                        CMSLogger.Logger.Error ("Failed to set maxlength attr=" + maxLength + " on StringTypeRenderer.");
                    }
                }

                // The combo box stays enabled but read-only, and readOnly is kept so that turning
                // DisplayOnly off later does not make it editable again.
                if (configAttributes.ContainsKey (ADefaultRenderer.READONLY) && String.Compare (configAttributes[ADefaultRenderer.READONLY] as String, bool.TrueString, true) == 0)
                {
                    this.comboBox.Enabled = true;
                    this.comboBox.Properties.ReadOnly = true;
                    this.readOnly = true;
                }

                this.comboBox.Properties.Sorted = true;
                this.comboBox.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
                this.comboBox.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
                this.comboBox.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;

                // Setting alignment.
                this.comboBox.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                this.comboBox.Properties.Appearance.Options.UseTextOptions = true;

                // Marking each Spin event handled keeps spinning from stepping through the items;
                // CustomInitializeComponent also turns the mouse wheel off.
                this.comboBox.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler (this.OnStopSpin);

                // Alignment the normal text box.
                if (configAttributes.ContainsKey(TEXT_ALIGN))
                {
                    DevExpress.Utils.HorzAlignment align = DevExpress.Utils.HorzAlignment.Near;
                    string name = (configAttributes[TEXT_ALIGN] as string).Trim();
                    if (String.Compare(name, "middle", true) == 0)
                        align = DevExpress.Utils.HorzAlignment.Center;
                    else if (String.Compare(name, "right", true) == 0)
                        align = DevExpress.Utils.HorzAlignment.Far;

                    this.comboBox.Properties.Appearance.TextOptions.HAlignment = align;
                }

                // Setting edit mask if required.
                if (configAttributes.ContainsKey (EDIT_MASK))
                {
                    this.comboBox.Properties.Mask.EditMask = System.Convert.ToString (configAttributes[EDIT_MASK]);
                }

                // Attached here rather than in the constructor, so selections made before
                // Initialise do not reach OnSelectedIndexChanged.
                this.comboBox.SelectedIndexChanged += new EventHandler (this.OnSelectedIndexChanged);

                //  Populate with the relavent models.
                var models = configAttributes.ContainsKey("models") ? (string)configAttributes["models"] : "all";
                List<IDataDrivenModel> modelsList = new List<IDataDrivenModel>();
                // A blank or "all" attribute, or none at all, lists every cached model; "matters"
                // lists case models and "entities" the aggregated entity models. Any other value
                // is read as semicolon-separated model names, for example "A;B", and names the
                // cache does not return are skipped.
                if (string.IsNullOrWhiteSpace(models) || string.Compare(models, "all", true) == 0)
                {
                    modelsList = new List<IDataDrivenModel>(DDMdlCache.Instance.GetModels(true).Values);
                }
                else if (string.Compare(models, "matters", true) == 0)
                {
                    modelsList = new List<IDataDrivenModel>(DDMdlCache.Instance.GetModels<IDataDrivenCaseModel>(false).Values);
                }
                else if (string.Compare(models, "entities", true) == 0)
                {
                    modelsList = EntityUtil.AggregateModels(KnownDataDrivenEntities.ENTITY, false);
                }  
                else
                {
                    foreach (var m in models.Split(';'))
                    {
                        var model = DDMdlCache.Instance.GetModel(m);
                        if (model != null)
                            modelsList.Add(model);
                    }
                }

                // Entries are added as given, so a name listed twice produces two items.
                foreach (IDataDrivenModel model in modelsList)
                {
                    this.comboBox.Properties.Items.Add(new ModelItem(model));
                }

                return true;
            }
        }

        /// <summary>
        /// True only while the editor has focus and the selection has changed since the last
        /// SetValue.
        /// </summary>
        public override bool HasUserFocus
        {
            get
            {
                return this.comboBox.EditorContainsFocus && this.changed;
            }
        }

        /// <summary>
        /// The combo box stays visible in display-only mode and is just made read-only; configured
        /// read-only keeps it read-only either way.
        /// </summary>
        public override bool DisplayOnly
        {
            get
            {
                return this.displayOnly;
            }

            set
            {
                this.displayOnly = value;
                this.comboBox.Properties.ReadOnly = value || this.readOnly;
            }
        }

        /// <summary>
        /// A null value is ignored. The string is compared case-insensitively with each item's
        /// ModelName, "Category - Instance" and "Category|Instance", and the first match is
        /// selected and its ModelName stored. With no match, the selection and currentValue stay as
        /// they were.
        /// </summary>
        public override void SetValue (object value, bool notifyChanges)
        {
            if (value == null)
            {
                return;
            }
            else
            {
                bool notifyWasSet = this.notifyingChanges;

                // Selecting an item raises OnSelectedIndexChanged straight away, which reads this
                // flag to decide whether to raise ValueChanged; the caller's setting is restored
                // afterwards.
                this.notifyingChanges = notifyChanges;

                foreach (ModelItem modelItem in this.comboBox.Properties.Items)
                {
                    if (string.Compare(modelItem.Model.ModelName, value as string, true) == 0 ||
                        string.Compare(string.Format("{0} - {1}", modelItem.Model.Category, modelItem.Model.Instance), value as string, true) == 0 ||
                        string.Compare(string.Format("{0}|{1}", modelItem.Model.Category, modelItem.Model.Instance), value as string, true) == 0)
                    {
                        comboBox.SelectedItem = modelItem;
                        this.currentValue = modelItem.Model.ModelName;
                        break;
                    }
                }
                this.notifyingChanges = notifyWasSet;

                // Cleared after the selection because OnSelectedIndexChanged set it, so a value
                // set from code never counts as a user edit.
                this.changed = false;
            }
        }

        public override object Value
        {
            get
            {
                return this.currentValue;
            }

            set
            {
                this.SetValue(value, true);
            }
        }

        /// <summary>
        /// Non-string values become an empty string, which then goes through SetValue's matching.
        /// </summary>
        public override object CopyValue
        {
            set
            {
                this.Value = value is string ? value : string.Empty;
            }
        }

        /// <summary>
        /// Null is ignored and an empty string gives 99. A string keeps only the part before the
        /// first ".", so "12.5" gives 12; other values go through Convert.ToInt32. Anything that
        /// fails to convert also gives 99.
        /// </summary>
        public override object MaxValue
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                
                try
                {
                    this.comboBox.Properties.MaxLength = (value is string && string.IsNullOrEmpty (Convert.ToString(value)) ? 99 : Convert.ToInt32(value is string ? (value as string).Split('.')[0] : value));
                }
                catch (Exception)
                {
                    this.comboBox.Properties.MaxLength = 99;
                }
            }
        }

        public override object MinValue
        {
            set
            {
                // Do nothing.
            }
        }

        protected override System.Windows.Forms.Control getValueControl ()
        {
            return this.comboBox;
        }

        private void OnStopSpin (object sender, DevExpress.XtraEditors.Controls.SpinEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// When the selection is not a ModelItem, the editor text is stored instead of a model
        /// name. The changed flag is set here on every selection change, and SetValue resets it.
        /// </summary>
        private void OnSelectedIndexChanged (object sender, EventArgs e)
        {
            ModelItem selected = this.comboBox.SelectedItem as ModelItem;
            this.currentValue = selected == null ? this.comboBox.Text : selected.Model.ModelName;
            this.changed = true;

            // If there are and event handlers, call them.
            this.RunValidation ();
            if (this.notifyingChanges && !this.DisplayOnly && this.ValueChanged != null)
            {
                this.ValueChanged (this, e);
            }
        }

        /// <summary>
        /// Mouse-wheel changes are turned off. With cms.renderer.fix.height on, the renderer cannot
        /// grow taller than its current height.
        /// </summary>
        private void CustomInitializeComponent ()
        {
            this.comboBox.Properties.AllowMouseWheel = false;
            if (Config.CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
                this.MaximumSize = new System.Drawing.Size(MAX_WIDTH, this.Height);
        }

        protected override void Dispose (bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose (disposing);
        }

        /// <summary>
        /// The text editor is disabled, so the shown value comes from the items list rather than
        /// typing.
        /// </summary>
        private void InitializeComponent ()
        {
            this.ddLabel = new System.Windows.Forms.Label();
            this.comboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.SuspendLayout();

            // 
            // ddLabel
            // 
            this.ddLabel.AutoSize = true;
            this.ddLabel.Location = new System.Drawing.Point(8, 8);
            this.ddLabel.Name = "label";
            this.ddLabel.Size = new System.Drawing.Size(81, 13);
            this.ddLabel.TabIndex = 0;
            this.ddLabel.Text = "Label is a horse";
            this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBox
            // 
            this.comboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBox.Location = new System.Drawing.Point(93, 4);
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(414, 20);
            this.comboBox.TabIndex = 1;
            this.comboBox.EditValue = string.Empty;
            this.comboBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.comboBox.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            this.comboBox.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.comboBox.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
            this.comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBox.Properties.Sorted = true;
            // 
            // ModelTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboBox);
            this.Controls.Add(this.ddLabel);
            this.Name = "ModelTypeRenderer";
            this.Size = new System.Drawing.Size(516, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected DevExpress.XtraEditors.ComboBoxEdit comboBox;        
        /// <summary>
        /// Set by OnSelectedIndexChanged, cleared at the end of SetValue and read by HasUserFocus.
        /// </summary>
        protected bool changed = false;
        /// <summary>
        /// ModelName of the selected item, or the editor text when nothing is selected; empty until
        /// a selection is made.
        /// </summary>
        protected string currentValue = string.Empty;
        /// <summary>
        /// Set from the read-only attribute and combined with displayOnly in the DisplayOnly
        /// setter.
        /// </summary>
        protected bool readOnly = false;
        protected static string LENGTH_ATTR = "maxlength";
        private System.ComponentModel.IContainer components = null;
        protected static string TEXT_ALIGN = "text.alignment";
        protected static string EDIT_MASK = "edit.mask";
    }
}
