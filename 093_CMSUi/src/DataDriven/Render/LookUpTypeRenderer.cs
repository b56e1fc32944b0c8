/*
 * A DevExpress combo box sits in a panel, next to a right-hand panel that holds an edit button and
 * starts hidden. Initialise stores the config, applies the text-edit style, the mouse-wheel
 * setting and sorting, and then calls SetComboBoxElements. That method runs once per instance and
 * builds the items from the elements attribute, possibly narrowed to one bracketed category
 * section, joined with a stored list fetched by a data source key. Entries are separated by '|'
 * and may be "code;description" pairs; only the code becomes an item. A change of selection or
 * text updates currentValue, can copy the matching description into another attribute, validates
 * and raises ValueChanged. The edit dialog saves a new stored list and rebuilds the items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using CMS.Business.Util;
using CMS.Config;
using CMS.Business.DataDriven;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Forms;

namespace CMS.Ui.DataDriven.Render
{
	/// <summary>
	/// Drop-down look-up editor. Items come from the "elements" attribute, which can be split by
	/// category, plus a stored list under a data source key. An edit button, shown only to a user
	/// holding one of the editor roles, lets that user change the stored list.
	/// </summary>
	public class LookUpTypeRenderer : ADefaultRenderer, IRendererEx
	{
		public static readonly string COMBO_ITEMS = "elements";
		public static string DROPDOWN_STYLE = "dropdownstyle";
		public static string DROPDOWN_STYLE_DROPDOWNLIST = "dropdownlist";
		public static string DROPDOWN_STYLE_DROPDOWN = "dropdown";
		public static string DROPDOWN_STYLE_HIDE = "hidetexteditor";
        public static string SORTED = "sorted";
        public static readonly char ELEMENT_SEPARATER = '|';
		public static readonly char CATEGORY_SEPARATER = '~';
		public static string ENABLE_MOUSE_WHEEL = "enablemousewheel";
        public static readonly string DATASOURCE = @"datasource";
        public static string DATASOURCE_EDITOR_ROLES = @"datasource.editors";
        //This attribute let you set the value of  the attribute to the 'Description' instead to its 'Code'
        public static string LOOKUP_ATTRIBUTENAME = @"lookup.attributename";

        protected Panel panel;
        protected Panel fillPanel;
        protected Panel rightPanel;
		/// <summary>
		/// Off by default, so wheel scrolling over the combo does not change its selection unless
		/// the attribute enables it.
		/// </summary>
		protected ComboBoxEditNoMouseWheel comboBox;
        protected Button editButton;

        protected Hashtable configAttributes = null;
        /// <summary>
        /// Raw stored list for dataSourceKey, kept so that codes can be mapped to descriptions
        /// later.
        /// </summary>
        string dataSourceElements = string.Empty;
        /// <summary>
        /// Raw elements attribute, which SetComboBoxElements may replace with a single category
        /// section.
        /// </summary>
        string elements = null;
        string dataSourceKey = string.Empty;
        //This attribute let you set the value of  the attribute to the 'Description' instead to its 'Code'
        string lookUpAttributeName = string.Empty;

        //'Administrator' and 'Dropdown Editor' role is added by default.        
        //It can be customized with 'datasource.editors' attribute.
        List<string> UserRoleList = new List<string>() { "Administrator", "Dropdown Editor" };

        private System.ComponentModel.IContainer components = null;

		public class ComboBoxEditNoMouseWheel : ComboBoxEdit
		{
			private bool enablemousewheel = false;

			public bool EnableMouseWheel
			{
				get
				{
					return this.enablemousewheel;
				}
				set
				{
					this.enablemousewheel = value;
				}
			}

            /// <summary>
            /// Skipping the base call stops the editor from acting on the wheel.
            /// </summary>
            protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
            {
                if (this.enablemousewheel)
                {
                    base.OnMouseWheel(e);
                }
            }
        }

		public LookUpTypeRenderer()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			CustomInitializeComponent();
		}

        /// <summary>
        /// Set by a selection, a text change or an edit; cleared on both focus gain and focus loss,
        /// so HasUserFocus reports only an edit made during the current focus.
        /// </summary>
        bool changed = false;

		public override event EventHandler ValueChanged;
        
        public override bool Initialise(Hashtable configAttributes)
		{
			if (!base.Initialise (configAttributes))
			{
				return false;
			}
			// configAttributes must be non-null from here on, because ContainsKey is called on it
			// directly.
			this.configAttributes = configAttributes;
            
            if (this.configAttributes.ContainsKey(LOOKUP_ATTRIBUTENAME))
            {
                lookUpAttributeName = (string)this.configAttributes[LOOKUP_ATTRIBUTENAME];
            }

            if (this.configAttributes.ContainsKey(DROPDOWN_STYLE) &&
				!string.IsNullOrEmpty(this.configAttributes[DROPDOWN_STYLE] as string))
			{
				// "dropdown" allows typing, "hidetexteditor" hides the text area, and any other
				// non-empty value disables typing. Without the attribute the designer's
				// DisableTextEditor stays.
				if (string.Compare(this.configAttributes[DROPDOWN_STYLE] as string, DROPDOWN_STYLE_DROPDOWN, true)==0)
				{
					this.comboBox.Properties.TextEditStyle = TextEditStyles.Standard;
				}
				else if (string.Compare(this.configAttributes[DROPDOWN_STYLE] as string, DROPDOWN_STYLE_HIDE, true)==0)
				{
					this.comboBox.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
				}
				else
				{
					this.comboBox.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
				}
			}
			if (this.configAttributes.ContainsKey(ENABLE_MOUSE_WHEEL) &&
				!String.IsNullOrEmpty(this.configAttributes[ENABLE_MOUSE_WHEEL] as string))
			{
				// The comparison is case-sensitive, so only "True" enables the wheel; "true"
				// disables it.
				this.comboBox.EnableMouseWheel = (string.Compare(
					Convert.ToString(this.configAttributes[ENABLE_MOUSE_WHEEL]),
					Boolean.TrueString, false) == 0);
			}
            this.comboBox.Properties.Sorted =
                this.configAttributes.ContainsKey(SORTED) &&
                String.Compare(
                    Convert.ToString(this.configAttributes[SORTED]),
					Boolean.TrueString, true) == 0;

			if (this.configAttributes.ContainsKey(COMBO_ITEMS))
			{
				elements = (string)this.configAttributes[COMBO_ITEMS];
            }
            // The fields are passed by ref so that the one-time fill can set them; info is kept in
            // dd so OnEditClicked can write the description attribute.
            SetComboBoxElements(comboBox, this.configAttributes, ref this.elements, ref this.dataSourceKey, ref this.dataSourceElements, info, this.attributeModel);
            this.dd = info;
			if (this.comboBox.Properties.TextEditStyle == TextEditStyles.DisableTextEditor)
			{
				this.comboBox.Tag = info;
				comboBox.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);
			}
			else
			{
				// Editable styles also listen to TextChanged, so typed text updates the value as
				// well as picked items.
				this.comboBox.Tag = info;
				comboBox.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);
				comboBox.TextChanged += new EventHandler(OnSelectedIndexChanged);
			}
            // The attribute name is appended so that each renderer's controls get distinct names.
            this.comboBox.Name = "comboBox" + this.attributeModel.Name;
            this.editButton.Name = "editButton" + this.attributeModel.Name;
			return true;
		}

		public override bool HasUserFocus
		{
			get
			{
                return comboBox.ContainsFocus && changed;
			}
		}

		public override bool DisplayOnly
		{
			get
			{
				return this.comboBox.Properties.ReadOnly;
			}
			set
			{
				this.comboBox.Properties.ReadOnly = value;
			}
		}

        protected string currentValue = string.Empty;		
		
		public override void SetValue(object value, bool notifyChanges)
		{
			if (value is int)
			{
				// An int is treated as an item index; an index out of range stays an int and is
				// ignored by the string check below.
				int index = (int) value;
				if (index > -1 && index < this.comboBox.Properties.Items.Count)
				{
					value = this.comboBox.Properties.Items[index];
				}
			}
			if (!(value is string))
			{
				return;
			}
            bool oldNotifyingChanges = notifyingChanges;
			notifyingChanges = notifyChanges;
			// Setting Text fires the change handlers while the temporary flag is in effect, so
			// ValueChanged is raised only if notifyChanges is true.
			comboBox.Text = currentValue = (value as string);			
            notifyingChanges = oldNotifyingChanges;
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

		public override object CopyValue
		{
			set
			{
				// Anything that is not a string clears the value to an empty string.
				Value = value is string ? value : string.Empty;
			}
		}

		public string ToDisplayValue(IDataDrivenAttribute attribute, IDataDrivenInfo info)
		{
			// A string is returned as it is, an int is read as an item index with -1 meaning
			// empty, and any other type gives an empty string.
			if (attribute.Value is string)
			{
				return attribute.Value as string;
			}
			if (attribute.Value is int)
			{
				int val = (int)attribute.Value;
				if (val == -1)
				{
					return  string.Empty;
				}
				Hashtable config = new Hashtable();
				string items = string.Empty;
				if (attribute.Model.UiControl.Attributes.ContainsKey(COMBO_ITEMS))
				{
					config[COMBO_ITEMS] = attribute.Model.UiControl.Attributes[COMBO_ITEMS];
					items = config[COMBO_ITEMS] as string;
				}
				if (attribute.Model.UiControl.Attributes.ContainsKey(DATASOURCE))
				{
					config[DATASOURCE] = attribute.Model.UiControl.Attributes[DATASOURCE];
				}
				string dataSourceKey = string.Empty;
				string dataSourceElements = string.Empty;
				// Because of the elementsSet guard, this fills the combo only if that has not
				// happened yet; otherwise the existing items are indexed. Example: items A, B, C
				// and val 2 give "C".
				SetComboBoxElements(comboBox, config, ref items, ref dataSourceKey, ref dataSourceElements, info, attribute.Model);
				return (val >= 0 && val < this.comboBox.Properties.Items.Count) 
					? this.comboBox.Properties.Items[val].ToString()
					: string.Empty;
			}
			return string.Empty;
		}

		protected override System.Windows.Forms.Control getValueControl()
		{
            // Layout uses the whole panel, combo and button together, while ValueControl exposes
            // only the combo.
            return this.panel;
		}

        public override Control ValueControl
        {
            get
            {
                return this.comboBox;
            }
        }

        public void AddItems(List<string> items)
        {
            AddItems(this.comboBox, items);
        }
        
        public void AddItems(ComboBoxEdit comboBox, List<string> items)
		{
			List<string> theItems = new List<string>();
			foreach (string item in items)
			{
				// Duplicates are checked only against items already in the combo, not within the
				// incoming list.
				if (!comboBox.Properties.Items.Contains(item))
				{
					theItems.Add(item);
				}
			}
            if (this.configAttributes != null && this.configAttributes.ContainsKey(SORTED) &&
                String.Compare(Convert.ToString(this.configAttributes[SORTED]),
                    Boolean.TrueString, true) == 0)
            {
                // Sorted here with NaturalSortUtil.Compare when the "sorted" attribute is true in
                // any case.
                theItems.Sort(delegate(string x, string y) { return NaturalSortUtil.Compare(x, y); });
            }
            // Turning combo sorting off keeps the order of the list as it was added.
            comboBox.Properties.Sorted = false;
            comboBox.Properties.Items.AddRange(theItems);
		}

		void OnSelectedIndexChanged(Object sender, EventArgs e)
		{
            // The Tag was set to the info object in Initialise.
            IDataDrivenInfo ddI = (sender as ComboBoxEditNoMouseWheel).Tag as IDataDrivenInfo;

            currentValue = comboBox.Text;

            //This attribute let you set the value of  the attribute to the 'Description' instead to its 'Code'
            string lookUpEquivDescrip = LookUpEquivalentDescription(comboBox.Text);            
            // The description is written on every change; a code with no match writes an empty
            // string.
            if (!string.IsNullOrEmpty(lookUpAttributeName))
            {
                ddI[lookUpAttributeName].Value = lookUpEquivDescrip;
            }

            changed = true;
            RunValidation();
			if (notifyingChanges && !DisplayOnly)
			{
				if (ValueChanged != null)
				{
					ValueChanged(this, e);
				}
			}
		}

		//This attribute let you set the value of  the attribute to the 'Description' instead to its 'Code'
		string LookUpEquivalentDescription(string text)
		{
			// Example: dataSourceElements "A;Alpha|B;Beta" with text "B" gives "Beta". Entries
			// without ';' never match, and the first match wins.
			string[] elements = this.dataSourceElements.Split(ELEMENT_SEPARATER);
			foreach (string element in elements)
			{
				string[] pair = element.Split(';');
				if(pair[0] == text && pair.Length > 1){
					return pair[1]; 
				}
			}
			return string.Empty;
		}

		void OnComboMouseWheel(Object sender, MouseEventArgs e)
		{			
		}

		void OnEditClicked(Object sender, EventArgs e)
		{
            LookUpTypeRendererDataSourceForm form = new LookUpTypeRendererDataSourceForm();
            form.Elements = dataSourceElements;
            // The dialog receives the current stored list as both its elements and its data source
            // value.
            form.DataSourceValue = this.dataSourceElements;
			form.StartPosition = FormStartPosition.CenterParent;
			if (form.ShowDialog() == DialogResult.OK) {
				//The vale in the datasource.elements will become more permanent overiding anything previously set
				ComboBoxDataSourceUtil.Instance.Set(dataSourceKey, form.DataSourceValue);

				// The text is saved before Clear so the selection can be restored after the
				// rebuild.
				string selectedText = comboBox.Text;
				comboBox.Properties.Items.Clear();

				dataSourceElements = ComboBoxDataSourceUtil.Instance.Get(dataSourceKey);
				// Example: elements "X|Y" and stored "A;Alpha" join to "X|Y|A;Alpha", which gives
				// the items X, Y and A.
				string totalElements = elements ?? string.Empty;
				if (!string.IsNullOrEmpty(totalElements) && !string.IsNullOrEmpty(dataSourceElements))
				{
					totalElements = string.Format("{0}{1}", totalElements, ELEMENT_SEPARATER);
				}
				totalElements = string.Format("{0}{1}", totalElements, dataSourceElements ?? string.Empty);
				if (totalElements != null)
				{
					foreach (string item in totalElements.Split(ELEMENT_SEPARATER))
					{
						if (!comboBox.Properties.Items.Contains(item))
						{
							string[] pair = item.Split(';');
							comboBox.Properties.Items.Add(pair[0]);
						}
					}
				}

				// The earlier selection is kept; if there was none, the entry last added in the
				// dialog is selected.
				comboBox.EditValue = string.IsNullOrEmpty(selectedText) && !string.IsNullOrEmpty(form.LastAdded)
										? form.LastAdded : selectedText;
				//This attribute let you set the value of  the attribute to the 'Description' instead to its 'Code'
				string lookUpEquivDescrip = form.LookUpEquiv;
				// With a lookup attribute configured, the text is forced to the last added entry,
				// and the dialog's description is written through dd.
				if (!string.IsNullOrEmpty(this.lookUpAttributeName))
				{
					comboBox.Text = form.LastAdded;
					this.dd[lookUpAttributeName].Value = lookUpEquivDescrip;
				}
				changed = true;
				RunValidation();

				if (notifyingChanges && !DisplayOnly)
				{
					if (ValueChanged != null)
					{
						ValueChanged(this, e);
					}
				}
			}
		}

        private void OnFocusChanged(Object sender, EventArgs e)
        {
            changed = false;
        }

		/// <summary>
		/// Must run after InitializeComponent. The edit panel stays hidden unless
		/// SetComboBoxElements finds a matching role.
		/// </summary>
		void CustomInitializeComponent()
		{
            //set the uniqies here
			comboBox.Properties.MouseWheel += new MouseEventHandler(OnComboMouseWheel);

            this.rightPanel.Visible = false;
			this.comboBox.GotFocus += new EventHandler(OnFocusChanged);
			this.comboBox.LostFocus += new EventHandler(OnFocusChanged);
            
			if (CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
			{
               this.MaximumSize = new System.Drawing.Size(MAX_WIDTH, this.Height);
			}
		}
		/// <summary>
		/// Guards SetComboBoxElements so that it runs once per instance, including calls from
		/// ToDisplayValue.
		/// </summary>
		bool elementsSet = false;
		private CMS.Business.DataDriven.IDataDrivenInfo dd = null;

		void SetComboBoxElements(ComboBoxEdit comboBox, Hashtable configAttributes,
                                ref string elements, ref string dataSourceKey,
                                ref string dataSourceElements, IDataDrivenInfo ddInfo,
                                IDataDrivenAttributeModel attributeModel)
		{
            if (elementsSet)
            {
                return;
            }
			elementsSet = true;
			
			// Category parsing happens only when the elements attribute exists, contains '~', and
			// an INFO_OBJECT key is configured.
			if (configAttributes.ContainsKey(COMBO_ITEMS) 
                && elements.IndexOf(CATEGORY_SEPARATER) != -1
                && configAttributes.ContainsKey(INFO_OBJECT))
			{
                if (ddInfo != null)
                {
                    RegexOptions opts = RegexOptions.IgnoreCase;
                    AttributeProperties attribProps = ddInfo.Model.Attributes;
                    //AUS-524 Getting attributes based on the configsession id
                    if (DataDrivenControlEx.CONFIG_SESSIONS.ContainsKey(configSessionKey))
                    {
                        attribProps = DataDrivenControlEx.CONFIG_SESSIONS[configSessionKey];
                    }
                    string category = attribProps[CATEGORY];
                    string instance = attribProps[INSTANCE];
                    if (category == null)
                    {
                        category = string.Empty;
                    }
                    if (instance == null)
                    {
                        instance = string.Empty;
                    }
                    // Category and instance are joined without a separator, e.g. "Sales" and "A"
                    // make "SalesA".
                    string key = string.Format("{0}{1}", category, instance);
                    Dictionary<string, string> categoryHash = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    // Example: "[Sales~A|B][~C|D]" gives {"Sales": "A|B", "": "C|D"}. A section
                    // without '~', such as "[E|F]", is stored under the empty category.
                    MatchCollection matches = new Regex(@"\[.*?\]", opts, CMSConfigurationSettings.RegexTimeout).Matches(elements);
                    foreach (Match match in matches)
                    {
                        string eleTemp = match.Value.Substring(1, match.Value.Length - 2);
                        string categoryTemp = string.Empty;

                        int idxCategoryTemp = eleTemp.IndexOf(CATEGORY_SEPARATER);
                        if (idxCategoryTemp != -1)
                        {
                            categoryTemp = eleTemp.Substring(0, idxCategoryTemp);
                            eleTemp = eleTemp.Substring(idxCategoryTemp+1, eleTemp.Length - (idxCategoryTemp + 1));
                        }
                        // Keys ignore case, and a later section with the same category overwrites
                        // an earlier one.
                        categoryHash[categoryTemp] = eleTemp;
                    }

                    // Lookup order is category plus instance, then category, then instance, then
                    // the empty category; if nothing matches, no elements remain.
                    if (categoryHash.ContainsKey(key))
                    {
                        elements = categoryHash[key];
                    }
                    else if (categoryHash.ContainsKey(category))
                    {
                        elements = categoryHash[category];
                    }
                    else if (categoryHash.ContainsKey(instance))
                    {
                        elements = categoryHash[instance];
                    }
                    else if (categoryHash.ContainsKey(string.Empty))
                    {
                        elements = categoryHash[string.Empty];
                    }
                    else
                    {
                        elements = string.Empty;
                    }
                }
			}


			if (configAttributes.ContainsKey(DATASOURCE))
			{
				// Any value other than true or false is used as the key itself. Either true or
				// false builds a key such as "M1.Price.Sales.A" from the model id, attribute name,
				// category and instance.
				if (string.Compare((string)configAttributes[DATASOURCE], bool.TrueString, true) != 0
				    && string.Compare((string)configAttributes[DATASOURCE], bool.FalseString, true) != 0)
				{
					dataSourceKey = (string)configAttributes[DATASOURCE];
				}
				else if (ddInfo != null)
				{
                    AttributeProperties attribProps = ddInfo.Model.Attributes;
                    //AUS-524 Getting attributes based on the configsession id
                    if (DataDrivenControlEx.CONFIG_SESSIONS.ContainsKey(configSessionKey))
                    {
                        attribProps = DataDrivenControlEx.CONFIG_SESSIONS[configSessionKey];
                    }
                    string category = attribProps[CATEGORY];
                    string instance = attribProps[INSTANCE];
                    if (category == null)
                    {
                        category = string.Empty;
                    }
                    if (instance == null)
                    {
                        instance = string.Empty;
                    }
                    dataSourceKey = string.Format("{0}.{1}.{2}.{3}",
                                                  ddInfo.ModelId, attributeModel != null ? attributeModel.Name : string.Empty,
                                                  category, instance);
				}
                // Extra editor roles are split on '|' and appended to the defaults; the
                // elementsSet guard ensures this happens only once.
                if (configAttributes.ContainsKey(DATASOURCE_EDITOR_ROLES) && !String.IsNullOrWhiteSpace((string)configAttributes[DATASOURCE_EDITOR_ROLES]))
                    UserRoleList.AddRange(((string)configAttributes[DATASOURCE_EDITOR_ROLES]).Split(ELEMENT_SEPARATER));
                // The edit button's panel is shown if the logged-on user holds any of the listed
                // roles.
                rightPanel.Visible = UserRoleList.Exists(r => Ui.Util.Authentication.Instance.LoggedOnUser.HasRole(r));

				dataSourceElements = ComboBoxDataSourceUtil.Instance.Get(dataSourceKey);
			}
			
            string totalElements = elements ?? string.Empty;
            
            //AUS-7171
            if (!string.IsNullOrWhiteSpace(dataSourceElements))
            {
                // A '|' is inserted only when both parts are non-blank, and the joined string is
                // trimmed.
                string ds = !string.IsNullOrWhiteSpace(totalElements)
                           ? ELEMENT_SEPARATER.ToString() : string.Empty;
                totalElements = string.Format("{0}{1}{2}", totalElements, ds, dataSourceElements).Trim();				
            }
            
            if (!string.IsNullOrEmpty(totalElements))
            {
				string[] tmp = totalElements.Split(ELEMENT_SEPARATER);
				List<string> tmp2 = new List<string>();
				foreach (string e in tmp)
				{
					string[] e2 = e.Split(';');
					// Only the text before the first ';' becomes an item, so codes are listed
					// rather than descriptions.
					tmp2.Add(e2[0]);
				}
				AddItems(comboBox, tmp2);				
			}
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.comboBox = new ComboBoxEditNoMouseWheel();
			this.ddLabel = new System.Windows.Forms.Label();
			this.panel = new System.Windows.Forms.Panel();
			this.fillPanel = new System.Windows.Forms.Panel();
			this.rightPanel = new System.Windows.Forms.Panel();
			this.editButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.ddLabel.AutoSize = true;
			this.ddLabel.Location = new System.Drawing.Point(8, 8);
			this.ddLabel.Name = "label";
			this.ddLabel.Size = new System.Drawing.Size(81, 13);
			this.ddLabel.TabIndex = 0;
			this.ddLabel.Text = "Label is a horse";
			this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.comboBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.comboBox.Location = new System.Drawing.Point(0, 0);
			this.comboBox.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
			this.comboBox.Name = "comboBox";
			this.comboBox.Size = new System.Drawing.Size(344, 20);
			this.comboBox.TabIndex = 1;
			this.comboBox.EditValue = string.Empty;
			this.comboBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
			this.comboBox.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
			this.comboBox.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
			this.comboBox.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
			this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fillPanel.Controls.Add(this.comboBox);
			this.fillPanel.Size = new System.Drawing.Size(346, 28);
			this.editButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.editButton.Location = new System.Drawing.Point(2, 0);
			this.editButton.Name = "lookUpButton";
			this.editButton.Size = new System.Drawing.Size(48, 20);
			this.editButton.TabIndex = 1;
			this.editButton.Image = CMS.Ui.Forms.Resources.Resources.audit;
			this.editButton.Click += new EventHandler(OnEditClicked);
			this.rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.rightPanel.Size = new System.Drawing.Size(50, 28);
			this.rightPanel.Controls.Add(this.editButton);
			this.panel.Controls.Add(this.fillPanel);
			this.panel.Controls.Add(this.rightPanel);
			this.panel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
				| System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panel.Location = new System.Drawing.Point(93, 4);
			this.panel.Name = "dateEdit";
			this.panel.Size = new System.Drawing.Size(414, 24);
			this.panel.TabIndex = 1;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel);
			this.Controls.Add(this.ddLabel);
			this.Name = "ComboTypeRenderer";
			this.Size = new System.Drawing.Size(516, 28);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
