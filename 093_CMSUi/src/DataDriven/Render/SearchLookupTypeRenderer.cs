/*
 * Shows one data-driven attribute as a DevExpress SearchLookUpEdit. Its item list merges a
 * configured item string with a shared, keyed list read from ComboBoxDataSourceUtil. Initialise
 * reads the config attributes, sets the edit style and mouse-wheel behaviour, then calls
 * SetElements once to build lookUpElements, which becomes the editor's DataSource. User edits go
 * through OnEditValueChanged, which stores the value, writes a looked-up description into a second
 * attribute, validates and raises ValueChanged. The Edit button, visible only to certain roles,
 * rewrites the shared list and rebuilds the items.
 */
using System;
using System.Windows.Forms;
using CMS.Ui.Forms;
using CMS.Ui.Util;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using CMS.Ui.DataDriven.Forms;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Collections.Generic;
using CMS.Business.Util;
using CMS.Business;
using CMS.Config;
using System.Text.RegularExpressions;
using System.Linq;
using CMS.Business.DataDriven;

namespace CMS.Ui.DataDriven.Render
{
	public class SearchLookUpTypeRenderer : ADefaultRenderer, CMS.Ui.DataDriven.IRendererEx
	{

		/// <summary>
		/// Value holds items split at '|' into groups and at ';' into items. When it contains '~',
		/// bracketed groups such as "[Car~A;B]" are chosen by category and instance in SetElements.
		/// </summary>
		public static readonly string COMBO_ITEMS = "elements";
		public static string DROPDOWN_STYLE = "dropdownstyle";
		public static string DROPDOWN_STYLE_DROPDOWNLIST = "dropdownlist";
		public static string DROPDOWN_STYLE_DROPDOWN = "dropdown";
		public static string DROPDOWN_STYLE_HIDE = "hidetexteditor";
		public static string SORTED = "sorted";
		/// <summary>
		/// Splits item groups, and also splits the extra role names given under
		/// DATASOURCE_EDITOR_ROLES.
		/// </summary>
		public static readonly char ELEMENT_SEPARATER = '|';

		/// <summary>
		/// Inside a bracketed group, this marks the end of the category/instance prefix. Its
		/// presence anywhere in the items string turns on group selection.
		/// </summary>
		public static readonly char CATEGORY_SEPARATER = '~';

		public static string ENABLE_MOUSE_WHEEL = "enablemousewheel";

		/// <summary>
		/// A value of "true" or "false" (any case) makes SetElements build the key from model id,
		/// attribute name, category and instance. Any other value is used as the key itself.
		/// </summary>
		public static readonly string DATASOURCE = "datasource";

		public static string DATASOURCE_EDITOR_ROLES = "datasource.editors";

		/// <summary>
		/// Names another attribute of the same info that receives the description matched to the
		/// selected text.
		/// </summary>
		public static string LOOKUP_ATTRIBUTENAME = "lookup.attributename";

		/// <summary>
		/// Every match of this pattern is removed from each item, and the item is then trimmed.
		/// </summary>
		public static readonly string REGEXFILTER = "regexfilter";

		/// <summary>
		/// Bound as the editor's DataSource. Integer values passed to SetValue and ToDisplayValue
		/// are indexes into this list.
		/// </summary>
		private List<string> lookUpElements = new List<string>();

		/// <summary>
		/// Drops mouse-wheel events unless EnableMouseWheel is set, so by default wheel scrolling
		/// over the editor does nothing.
		/// </summary>
		public class SearchLookUpEditNoMouseWheel : SearchLookUpEdit
		{
            public bool EnableMouseWheel { get { return enablemousewheel; } set { enablemousewheel = value; } }
            
            protected override void OnMouseWheel(MouseEventArgs e)
			{
				//  Disable mouse scroll wheel
				if (enablemousewheel)
				{
					base.OnMouseWheel(e);
				}
			}

            private bool enablemousewheel = false;
		}

		/// <summary>
		/// CustomInitializeComponent uses the controls that InitializeComponent creates, so it must
		/// run second.
		/// </summary>
		public SearchLookUpTypeRenderer()
			: base()
		{
			InitializeComponent();
			CustomInitializeComponent();
		}
		protected Panel panel;
		protected Panel fillPanel;
		protected Panel rightPanel;
		protected SearchLookUpEditNoMouseWheel searchLookUpEdit;
		protected Button editButton;


		protected Hashtable configAttributes = null;



		/// <summary>
		/// Uses the inherited info and attributeModel. Returns false without touching the editor
		/// when the base rejects the attributes.
		/// </summary>
		public override bool Initialise(Hashtable configAttributes)
		{
			if (!base.Initialise(configAttributes))
				return false;

            this.configAttributes = configAttributes;

            if (this.configAttributes.ContainsKey(LOOKUP_ATTRIBUTENAME))
            {
                lookUpAttributeName = (string)this.configAttributes[LOOKUP_ATTRIBUTENAME];
            }

			// "dropdown" gives Standard and "hidetexteditor" gives HideTextEditor. Any other
			// non-empty value, such as "dropdownlist", gives DisableTextEditor. When the key is
			// missing, the designer's DisableTextEditor stays.
			if (this.configAttributes.ContainsKey(DROPDOWN_STYLE) && !string.IsNullOrEmpty(this.configAttributes[DROPDOWN_STYLE] as string))
			{
				if (string.Compare(this.configAttributes[DROPDOWN_STYLE] as string, DROPDOWN_STYLE_DROPDOWN, true) == 0)
				{
					searchLookUpEdit.Properties.TextEditStyle = TextEditStyles.Standard;
				}
				else if (string.Compare(this.configAttributes[DROPDOWN_STYLE] as string, DROPDOWN_STYLE_HIDE, true) == 0)
				{
					searchLookUpEdit.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
				}
				else
				{
					searchLookUpEdit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
				}
			}

			if (this.configAttributes.ContainsKey(ENABLE_MOUSE_WHEEL) && !string.IsNullOrEmpty(this.configAttributes[ENABLE_MOUSE_WHEEL] as string))
			{
				// The comparison is case-sensitive, so only "True" turns the wheel on; "true"
				// leaves it off.
				searchLookUpEdit.EnableMouseWheel = (string.Compare(Convert.ToString(this.configAttributes[ENABLE_MOUSE_WHEEL]), bool.TrueString, false) == 0);
			}

			if (this.configAttributes.ContainsKey(COMBO_ITEMS))
			{
				elements = (string)this.configAttributes[COMBO_ITEMS];
			}

			// May narrow elements to one bracketed group. Also fills dataSourceKey and
			// dataSourceElements, which the Edit button and the description lookup use later.
			SetElements(searchLookUpEdit, this.configAttributes, ref elements,ref dataSourceKey,ref dataSourceElements, info, attributeModel);

			dd = info;

			// Both branches store info in Tag, because OnEditValueChanged reads it from there.
			// With the text editor enabled, TextChanged also routes typed text into the value.
			if (searchLookUpEdit.Properties.TextEditStyle == TextEditStyles.DisableTextEditor)
			{
				searchLookUpEdit.Tag = info;
				searchLookUpEdit.EditValueChanged += new EventHandler(OnEditValueChanged);
			}
			else
			{
				searchLookUpEdit.Tag = info;
				searchLookUpEdit.EditValueChanged += new EventHandler(OnEditValueChanged);
				searchLookUpEdit.TextChanged += new EventHandler(OnEditValueChanged);
			}

			searchLookUpEdit.Name = string.Format("searchLookUpEdit{0}", attributeModel.Name);
			searchLookUpEdit.Properties.DataSource = lookUpElements;
			searchLookUpEdit.Properties.NullText = string.Empty;

			return true;
		}

		public override bool HasUserFocus
		{
			// True only while the editor holds focus and an edit has happened since focus last
			// moved.
			get { return (searchLookUpEdit.ContainsFocus && changed); }
		}

		public override bool DisplayOnly
		{
			set { searchLookUpEdit.Properties.ReadOnly = value; }
			get { return searchLookUpEdit.Properties.ReadOnly; }
		}

		public override void SetValue(object value, bool notifyChanges)
		{
            // An int is treated as an index: with items [A,B,C], 2 becomes "C". An out-of-range
            // int stays an int and is dropped by the string check below.
            if (value is int)
            {
                int index = (int)value;
                if (index > -1 && index < lookUpElements.Count)
                {
                    value = lookUpElements[index];
                }
            }

			if (!(value is string))
				return;

			// Detaching stops a programmatic set from running the lookup write and validation.
			// TextChanged can still reach OnEditValueChanged, so the caller's notify choice is put
			// in place for this set and then restored.
			searchLookUpEdit.EditValueChanged -= new EventHandler(OnEditValueChanged);
			bool oldNotify = notifyingChanges;
			notifyingChanges = notifyChanges;
			searchLookUpEdit.EditValue = currentValue = (string)value;
			notifyingChanges = oldNotify;

			searchLookUpEdit.EditValueChanged += new EventHandler(OnEditValueChanged);
		}

		public override object Value
		{
			get
			{
                return currentValue;
			}
			set
			{

                // This is a reference comparison, so an equal string held in a different instance
                // still goes through SetValue.
                if (!ReferenceEquals(currentValue, value))
                    SetValue(value, true);
			}
		}

		public override object CopyValue
		{
			set
			{
				// Any non-string becomes an empty string, which clears the editor.
				this.Value = value is string ? value : string.Empty;
			}
		}


		/// <summary>
		/// Strings are returned as they are, and -1 gives an empty string. Other ints are resolved
		/// against items built from the attribute model's config. Once Initialise has run,
		/// SetElements returns at once, so the renderer's existing list is used instead. Filtering
		/// and sorting in AddItems depend on this renderer's own configAttributes.
		/// </summary>
		public string ToDisplayValue(IDataDrivenAttribute attribute, IDataDrivenInfo info)
		{
			if (attribute.Value  is string)
			{
				return attribute.Value as string;
			}
			else if (attribute.Value  is int)
			{
                int index = (int)attribute.Value;

                if (index == -1)
                {
                    return string.Empty;
                }

                Hashtable config = new Hashtable();

				string elements = string.Empty;

				if (attribute.Model.UiControl.Attributes.ContainsKey(COMBO_ITEMS))
				{
					config[COMBO_ITEMS] = attribute.Model.UiControl.Attributes[COMBO_ITEMS];
					elements = config[COMBO_ITEMS] as string;
				}

				if (attribute.Model.UiControl.Attributes.ContainsKey(DATASOURCE))
				{
					config[DATASOURCE] = attribute.Model.UiControl.Attributes[DATASOURCE];
				}

                // Receive the key and the shared-list text so the renderer's own fields are left
                // alone. The shared items are still merged into the list.
                string DummyString = string.Empty;
                string DummyString2 = string.Empty;

                SetElements(searchLookUpEdit, config, ref elements, ref DummyString, ref DummyString2, info, attribute.Model);

                return (index >= 0 && index < lookUpElements.Count) ? lookUpElements[index].ToString() :  string.Empty;
			}
			else
				return string.Empty;
		}






		/// <summary>
		/// The layout gets the whole panel, editor plus Edit button, while ValueControl exposes
		/// only the editor.
		/// </summary>
		protected override Control getValueControl()
		{
			return panel;
		}


		public override Control ValueControl
		{
			get { return searchLookUpEdit; }
		}



		/// <summary>
		/// Raw text of the shared list as last read from ComboBoxDataSourceUtil.
		/// </summary>
		private string dataSourceElements = string.Empty;

		/// <summary>
		/// Configured item text, possibly narrowed to one bracketed group. It is null when the key
		/// is absent.
		/// </summary>
		private string elements = null;

		private string dataSourceKey = string.Empty;

        private string lookUpAttributeName = string.Empty;

		private bool changed = false;

        protected string currentValue = string.Empty;

		/// <summary>
		/// Makes SetElements build the list only once per renderer.
		/// </summary>
		private bool elementsSet = false;

		/// <summary>
		/// New items are checked against the existing list before regex filtering. Only this batch
		/// is then filtered, sorted and appended, so existing [B] plus sorted [A,B,C] gives
		/// [B,A,C].
		/// </summary>
		public void AddItems(List<string> items)
		{

			List<string> newItems = new List<string>();
			foreach(string i in items)
			{
				if (!lookUpElements.Contains(i))
				{
					newItems.Add(i);
				}
			}

			if (configAttributes != null && configAttributes.ContainsKey(REGEXFILTER))
			{
				newItems = RegexFilter(newItems);
			}

			if (configAttributes != null && configAttributes.ContainsKey(SORTED) && string.Compare(Convert.ToString(configAttributes[SORTED]), bool.TrueString, true) == 0)
			{
				newItems = SortItems(newItems);
			}

			lookUpElements.AddRange(newItems);


		}

		/// <summary>
		/// Sorts the given list in place in natural order and returns that same list.
		/// </summary>
		private List<string> SortItems(List<string> stringItems)
		{
			stringItems.Sort((x,y) =>
			{
				return NaturalSortUtil.Compare(x,y);
			});

			return stringItems;
		}

		/// <summary>
		/// Text, not EditValue, drives the description lookup. Listeners hear of the change only
		/// while notifying, when not read-only, and when subscribed.
		/// </summary>
		private void OnEditValueChanged(object sender, EventArgs e)
		{
			
			IDataDrivenInfo ddInfo = (sender as SearchLookUpEditNoMouseWheel).Tag as IDataDrivenInfo;

			Value = searchLookUpEdit.EditValue;

			string lookUpValue = string.Empty;
			lookUpValue = LookUpEquivalentDescription(searchLookUpEdit.Text);

			if(!string.IsNullOrEmpty(lookUpAttributeName))
            {
                ddInfo[lookUpAttributeName].Value = lookUpValue;
			}

			changed = true;
			RunValidation();

            if (notifyingChanges && !DisplayOnly && ValueChanged != null)
            {
                ValueChanged(this, e);
            }
        }

		/// <summary>
		/// Groups split at '|' and then at ';'. An exact match on the first part returns the
		/// second. For example, "Red;R01|Blue;B02" with "Blue" gives "B02", and a group with no
		/// second part is passed over.
		/// </summary>
		private string LookUpEquivalentDescription(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return string.Empty;
			}

			string[] items = dataSourceElements.Split(new char[] {ELEMENT_SEPARATER});

			foreach (string item in items)
			{
				string[] itemParts = item.Split(';');
				if (itemParts[0] == text)
				{
					if (itemParts.Count() > 1)
					{
						return itemParts[1];
					}
				}
			}

			return string.Empty;
		}

		private void OnComboMouseWheel(object sender, MouseEventArgs e)
		{
		}

		/// <summary>
		/// The dialog shows the shared list split only at ';', regex-filtered and naturally sorted.
		/// On OK it saves the list, reads it back and rebuilds the items without the regex filter.
		/// </summary>
		private void OnEditClicked(object sender, EventArgs e)
		{
			ComboTypeRendererDataSourceForm form = new ComboTypeRendererDataSourceForm();

			List<string> inputElements = dataSourceElements.Split(';').ToList<string>();

			if (configAttributes.ContainsKey(REGEXFILTER))
			{
				inputElements = RegexFilter(inputElements);
			}

			form.Elements = string.Join(char.ToString(';'),SortItems(inputElements).ToArray());

			form.StartPosition = FormStartPosition.CenterParent;

			if (form.ShowDialog() == DialogResult.OK)
			{
				ComboBoxDataSourceUtil.Instance.Set(dataSourceKey, form.Elements);

				string selectedElement = searchLookUpEdit.Text;

				lookUpElements.Clear();

				dataSourceElements = ComboBoxDataSourceUtil.Instance.Get(dataSourceKey);

				string allElements = elements ?? string.Empty;

				// A ';' is enough as the joiner because every '|' group is split at ';' anyway:
				// "A|B" and "C;D" give A, B, C, D.
				if (!string.IsNullOrEmpty(allElements) && !string.IsNullOrEmpty(dataSourceElements))
				{
					allElements = string.Format("{0};", allElements);
				}

				allElements = string.Format("{0}{1}", allElements, dataSourceElements ?? string.Empty);

				foreach (string item in allElements.Split(ELEMENT_SEPARATER))
				{
					string[] s = item.Split(';');

					foreach (string str in s)
					{
						if (!lookUpElements.Contains(str))
						{
							lookUpElements.Add(str);
						}
					}
				}

				if (configAttributes.ContainsKey(SORTED) && string.Compare(Convert.ToString(configAttributes[SORTED]), bool.TrueString, true) == 0)
				{
					lookUpElements = SortItems(lookUpElements);
				}

				// The prior selection is kept. When nothing was selected, the dialog's last added
				// item is chosen instead.
				searchLookUpEdit.EditValue = string.IsNullOrEmpty(selectedElement) && !string.IsNullOrEmpty(form.LastAdded) ? form.LastAdded : selectedElement;

			}
		}

		/// <summary>
		/// Built-in roles that may edit the shared list. SetElements appends the configured roles.
		/// </summary>
		private List<string> UserRoleList = new List<string>() { "Administrator","Dropdown Editor"};

		/// <summary>
		/// The input list is rewritten in place. A missing or empty pattern returns it unchanged.
		/// For example, pattern "\s*\(old\)" turns "Red (old)" into "Red".
		/// </summary>
		private List<string> RegexFilter(List<string> stringItems)
		{
			List<string> filteredList = new List<string>();

			string regexString = configAttributes[REGEXFILTER] as string;

			if (string.IsNullOrEmpty(regexString))
			{
				return stringItems;
			}

			foreach(string s in stringItems)
			{
				filteredList.Add(Regex.Replace(s,regexString,string.Empty).Trim());
			}

			stringItems.Clear();
			stringItems.AddRange(filteredList);
			return stringItems;
		}

		/// <summary>
		/// Gaining and losing focus both clear the flag, so HasUserFocus needs a fresh edit.
		/// </summary>
		private void OnFocusChanged(object sender, EventArgs e)
		{
			changed = false;
		}

		/// <summary>
		/// The edit panel starts hidden until SetElements checks the user's roles.
		/// </summary>
		private void CustomInitializeComponent()
		{

			searchLookUpEdit.Properties.MouseWheel += new MouseEventHandler(OnComboMouseWheel);

			rightPanel.Visible = false;

			searchLookUpEdit.GotFocus += new EventHandler(OnFocusChanged);
			searchLookUpEdit.LostFocus += new EventHandler(OnFocusChanged);

			if (CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
			{
				MaximumSize = new Size(MAX_WIDTH, Height);
			}

		}



		private IDataDrivenInfo dd = null;

		/// <summary>
		/// Order matters: pick the category group, resolve the data-source key and button
		/// visibility, read the shared list, merge, split, then AddItems.
		/// </summary>
		private void SetElements(SearchLookUpEdit comboBox, Hashtable configAttributes, ref string elements, ref string dataSourceKey, ref string dataSourceElements, IDataDrivenInfo ddInfo, IDataDrivenAttributeModel attributeModel)
		{

			if (elementsSet)
				return;

			elementsSet = true;


			// Needs INFO_OBJECT and info, otherwise the bracketed text stays as it is. The keys
			// are case-insensitive and tried as category+instance, category, instance, then the
			// unprefixed group, else empty. With "[Car~A;B][C]", category "Car" and an empty
			// instance, the result is "A;B".
			if (configAttributes.ContainsKey(COMBO_ITEMS) && elements.IndexOf(CATEGORY_SEPARATER) != -1)
			{
				if (configAttributes.ContainsKey(INFO_OBJECT))
				{
					if (ddInfo != null)
					{
						AttributeProperties attributeProperties = ddInfo.Model.Attributes;
						// A stored config session under configSessionKey takes the place of the
						// model's own attributes.
						if (DataDrivenControlEx.CONFIG_SESSIONS.ContainsKey(configSessionKey))
							attributeProperties = DataDrivenControlEx.CONFIG_SESSIONS[configSessionKey];

						string category = attributeProperties[CATEGORY];
						string instance = attributeProperties[INSTANCE];
						if (category == null) category = string.Empty;
						if (instance == null) instance = string.Empty;
						string categoryInstance = string.Format("{0}{1}", category, instance);
						
						Dictionary<string, string> categoryInstanceToLists = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
						foreach (Match match in new Regex(@"\[.*?\]", RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Matches(elements))
						{
							string instanceList = match.Value.Substring(1, match.Value.Length - 2);
							string prefix = string.Empty;
							int prefixIndex = instanceList.IndexOf(CATEGORY_SEPARATER);
							if (prefixIndex != -1)
							{
								prefix = instanceList.Substring(0, prefixIndex);
								instanceList = instanceList.Substring(prefixIndex + 1, instanceList.Length - (prefixIndex+1));
							}
							categoryInstanceToLists[prefix] = instanceList;
						}

						if (categoryInstanceToLists.ContainsKey(categoryInstance))
						{
							elements = categoryInstanceToLists[categoryInstance];
						}
						else if (categoryInstanceToLists.ContainsKey(category))
						{
							elements = categoryInstanceToLists[category];
						}
						else if (categoryInstanceToLists.ContainsKey(instance))
						{
							elements = categoryInstanceToLists[instance];
						}
						else if (categoryInstanceToLists.ContainsKey(string.Empty))
						{
							elements = categoryInstanceToLists[string.Empty];
						}
						else
						{
							elements = string.Empty;
						}					
					}
				}
			}

			if (configAttributes.ContainsKey(DATASOURCE))
			{
				if (string.Compare((string)configAttributes[DATASOURCE], bool.TrueString, true) == 0
					|| string.Compare((string)configAttributes[DATASOURCE], bool.FalseString, true) == 0)
				{
					if (ddInfo != null)
					{
						AttributeProperties attributeProperties = ddInfo.Model.Attributes;
						if (DataDrivenControlEx.CONFIG_SESSIONS.ContainsKey(configSessionKey))
							attributeProperties = DataDrivenControlEx.CONFIG_SESSIONS[configSessionKey];

						string category = attributeProperties[CATEGORY];
						string instance = attributeProperties[INSTANCE];
						if (category == null) category = string.Empty;
						if (instance == null) instance = string.Empty;

						// For example, model id 12, attribute "Colour", category "Car" and
						// instance "1" give "12.Colour.Car.1".
						dataSourceKey = string.Format("{0}.{1}.{2}.{3}",
							ddInfo.ModelId,
							attributeModel != null ? attributeModel.Name : string.Empty,
							category,instance
							);
					}
				}
				else
				{
					dataSourceKey = (string)configAttributes[DATASOURCE];
				}

				if (configAttributes.ContainsKey(DATASOURCE_EDITOR_ROLES) && !string.IsNullOrWhiteSpace((string)configAttributes[DATASOURCE_EDITOR_ROLES]))
				{
					UserRoleList.AddRange(((string)configAttributes[DATASOURCE_EDITOR_ROLES]).Split(ELEMENT_SEPARATER));
				}
				// The edit button, which rewrites the shared list, shows only to a holder of one of
				// these roles.
				rightPanel.Visible = UserRoleList.Exists(r => Authentication.Instance.LoggedOnUser.HasRole(r));

				dataSourceElements = ComboBoxDataSourceUtil.Instance.Get(dataSourceKey);
			}

			string allElements = elements ?? string.Empty;

			// Config items and shared items are joined with '|' only when both are present. Every
			// resulting piece then goes to AddItems.
			if (!string.IsNullOrWhiteSpace(dataSourceElements))
			{
				string separator = !string.IsNullOrWhiteSpace(allElements) ? ELEMENT_SEPARATER.ToString() : string.Empty;
				allElements = string.Format("{0}{1}{2}", allElements, separator, dataSourceElements).Trim();
			}

			if (!string.IsNullOrEmpty(allElements))
			{
				List<string> parts = new List<string>();

				foreach (string item in allElements.Split(ELEMENT_SEPARATER))
				{
					string[] s = item.Split(';');
					parts.AddRange(s);
				}

				AddItems(parts);
			}
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.searchLookUpEdit = new SearchLookUpTypeRenderer.SearchLookUpEditNoMouseWheel();
			this.ddLabel = new System.Windows.Forms.Label();
			this.panel = new System.Windows.Forms.Panel();
			this.fillPanel = new System.Windows.Forms.Panel();
			this.rightPanel = new System.Windows.Forms.Panel();
			this.editButton = new System.Windows.Forms.Button();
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
			// searchLookUpEdit
			// 
			this.searchLookUpEdit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.searchLookUpEdit.Location = new System.Drawing.Point(0, 0);
			this.searchLookUpEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.searchLookUpEdit.Name = "searchLookUpEdit";
			this.searchLookUpEdit.Size = new System.Drawing.Size(344, 20);
			this.searchLookUpEdit.TabIndex = 1;
			this.searchLookUpEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
			this.searchLookUpEdit.EditValue = string.Empty;
			this.searchLookUpEdit.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
			this.searchLookUpEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
			this.searchLookUpEdit.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
			// 
			// fillPanel
			// 
			this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fillPanel.Controls.Add(this.searchLookUpEdit);
			this.fillPanel.Size = new System.Drawing.Size(346, 28);
			// 
			// editButton
			// 
			this.editButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.editButton.Location = new System.Drawing.Point(2, 0);
			this.editButton.Name = "lookUpButton";
			this.editButton.Size = new System.Drawing.Size(48, 20);
			this.editButton.TabIndex = 1;
			this.editButton.Text = "Edit";
			this.editButton.Click += new System.EventHandler(this.OnEditClicked);
			// 
			// rightPanel
			// 
			this.rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.rightPanel.Size = new System.Drawing.Size(50, 28);
			this.rightPanel.Controls.Add(this.editButton);
			// 
			// panel
			// 
			this.panel.Controls.Add(this.fillPanel);
			this.panel.Controls.Add(this.rightPanel);
			this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.panel.Location = new System.Drawing.Point(93, 4);
			this.panel.Name = "dateEdit";
			this.panel.Size = new System.Drawing.Size(414, 24);
			this.panel.TabIndex = 1;
			// 
			// ComboTypeRenderer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel);
			this.Controls.Add(this.ddLabel);
			this.Name = "ComboTypeRenderer";
			this.Size = new System.Drawing.Size(516, 28);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Raised only from OnEditValueChanged.
		/// </summary>
		public override event EventHandler ValueChanged;
    }



}
