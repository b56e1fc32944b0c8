/*
 * Renders a data-driven attribute as a vertical group of radio buttons, and separately renders a
 * text attribute whose input mask comes from a configured regular expression. Initialise reads the
 * option list from configuration attributes and, optionally, from a stored data source.
 * SetElements then has AddItems build one radio button per option inside fillPanel, and a blank
 * option gets a free-text editor beside it. The chosen text is kept in currentValue, which Value
 * returns. Radio clicks can raise ValueChanged at once, while typing in the free-text editor is
 * delayed by a timer and flushed on focus loss or by FlushEvents.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Forms;
using CMS.Ui.Util;
using CMS.Ui.DataDriven.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;

namespace CMS.Ui.DataDriven.Render
{
	public class RadioTypeRenderer : ADefaultRenderer, IRendererEx
	{
		/// <summary>
		/// Configuration key whose value lists the options separated by ELEMENT_SEPARATER,
		/// optionally grouped as bracketed key~list sections chosen by category and instance.
		/// </summary>
		public static readonly string COMBO_ITEMS = "elements";
		public static string DROPDOWN_STYLE_HIDE = "hidetexteditor";
		public static string SORTED = "sorted";
		public static readonly char ELEMENT_SEPARATER = ';';
		/// <summary>
		/// Separates a group's key from its option list inside a bracketed section, as in
		/// [key~a;b]; its presence anywhere in the elements string turns on group selection.
		/// </summary>
		public static readonly char CATEGORY_SEPARATER = '~';
		public static string ENABLE_MOUSE_WHEEL = "enablemousewheel";
		/// <summary>
		/// Configuration key: any value other than true or false (any case) names the stored list
		/// directly, while true or false makes SetElements derive the key from the model and
		/// attribute.
		/// </summary>
		public static readonly string DATASOURCE = "datasource";
		/// <summary>
		/// Configuration key with extra role names, separated by ELEMENT_SEPARATER, that
		/// SetElements appends to UserRoleList.
		/// </summary>
		public static string DATASOURCE_EDITOR_ROLES = "datasource.editors";



		protected Panel panel;
		protected Panel fillPanel;
		protected Panel rightPanel;
		protected Button editButton;
		/// <summary>
		/// Free-text editor created by AddItems for a blank option; its Tag holds that option's
		/// radio button.
		/// </summary>
		protected TextEdit otherTextEdit;

		protected Hashtable configAttributes = null;
		/// <summary>
		/// Option list read from the data source under dataSourceKey; appended after the configured
		/// elements and changed through the Edit dialog.
		/// </summary>
		private string dataSourceElements = string.Empty;
		private string elements = null;
		private string dataSourceKey = string.Empty;

		/// <summary>
		/// Value reported by Value; set by SetValue, by a checked radio button or by typing in
		/// otherTextEdit.
		/// </summary>
		protected string currentValue = string.Empty;

		/// <summary>
		/// Guards SetElements so the buttons are built once; OnEditClicked clears it to force a
		/// rebuild.
		/// </summary>
		private bool elementsSet = false;
		/// <summary>
		/// Roles that may see the Edit button.
		/// </summary>
		private List<string> UserRoleList = new List<string>()
		{
			"Administrator",
			"Dropdown Editor",
		};

		/// <summary>
		/// Restarted on each keystroke in otherTextEdit so ValueChanged fires only after typing
		/// pauses for the configured interval.
		/// </summary>
		protected System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer(); // event trigger timer
		/// <summary>
		/// True while a free-text change has not yet been reported through ValueChanged.
		/// </summary>
		protected bool changed = false;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;


		public RadioTypeRenderer()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// add any needed initialisations here
			CustomInitializeComponent();

		}

		#region Event handler

		public override event EventHandler ValueChanged;

		#endregion // Event handler

		/// <summary>
		/// Builds the buttons through SetElements, using the inherited info and attributeModel,
		/// only after base initialisation succeeds; otherwise returns false with nothing built.
		/// </summary>
		public override bool Initialise(Hashtable configAttributes)
		{
			if (!base.Initialise(configAttributes)) return false;

			this.configAttributes = configAttributes;

			if (this.configAttributes.ContainsKey(COMBO_ITEMS))
				elements = (string)this.configAttributes[COMBO_ITEMS];

			SetElements(this.configAttributes, ref elements, ref dataSourceKey, ref dataSourceElements, info, attributeModel);

			return true;
		}

		#region Implementation of IRenderer

		/// <summary>
		/// Maps to the enabled state of panel, so display-only mode covers every radio button and
		/// the free-text editor.
		/// </summary>
		public override bool DisplayOnly
		{
			get { return !panel.Enabled; }
			set { panel.Enabled = !value; }
		}

		/// <summary>
		/// Checks the radio button whose text matches the value ignoring case; a non-blank value
		/// that matches none goes into the free-text editor and checks the blank option when both
		/// exist, otherwise no button changes.
		/// </summary>
		public override void SetValue(object value, bool notifyChanges)
		{
			// Get empty field (if configed) to case in to for dynamic value.
			RadioButton emptyRB = null;

			// Check if it an exisit value... 
			bool foundRB = false;

			foreach (Control rb in fillPanel.Controls)
			{
				if (rb is RadioButton && string.IsNullOrWhiteSpace((rb as RadioButton).Text))
					emptyRB = rb as RadioButton;

				// Checking a button raises CheckedChanged, so OnValueChanged runs here, before
				// currentValue is assigned below.
				if (rb is RadioButton && (rb as RadioButton).Text.Equals(value.ToString(), StringComparison.InvariantCultureIgnoreCase))
				{
					(rb as RadioButton).Checked = true;
					foundRB = true;
					break;
				}
			}

			// If no exisit value found and value is not empty and the text edit exist; use it.
			if (foundRB == false && !string.IsNullOrWhiteSpace(value.ToString()) && otherTextEdit != null && emptyRB != null)
			{
				otherTextEdit.EditValue = value;
				emptyRB.Checked = true;
			}

			// Remember setting new value
			bool changed = notifyingChanges;
			// notifyingChanges takes the caller's flag for the assignment and then gets its
			// earlier value back.
			notifyingChanges = notifyChanges;
			// A non-string value leaves currentValue null.
			currentValue = value as string;
			notifyingChanges = changed;
		}

		public override object Value
		{
			get { return currentValue; }
			set { SetValue(value, true); }
		}

		public override object CopyValue
		{
			// Non-string values are stored as an empty string through Value, which calls SetValue
			// with notifyChanges true.
			set { Value = (value is string) ? value : string.Empty; }
		}

		public string ToDisplayValue(IDataDrivenAttribute attribute, IDataDrivenInfo info)
		{
			if (attribute.Value is string)
				return attribute.Value as string;
			else
				return string.Empty;
		}

		protected override Control getValueControl()
		{
			return panel;
		}

		public override Control ValueControl
		{
			get { return panel; }
		}

		/// <summary>
		/// Reports a pending free-text change immediately instead of waiting for the timer.
		/// </summary>
		public override void FlushEvents()
		{
			if (timer != null && changed)
			{
				OnTimerElapsed(this, EventArgs.Empty);
			}
		}

		#endregion // Implementation of IRenderer

		#region Methods and Functions

		/// <summary>
		/// Stacks one radio button per item down fillPanel at index times the button height: for
		/// three items of height h, rows start at 0, h and 2h and the control becomes 3h high.
		/// IndexOf finds the first match, so a repeated item takes the position and tab index of
		/// its first occurrence.
		/// </summary>
		public void AddItems(List<string> items)
		{
			int height = 0;
			foreach (var item in items)
			{
				RadioButton rb = new RadioButton();
				rb.Location = new Point(0, items.IndexOf(item) * rb.Height);
				height = rb.Height;
				rb.Text = item;
				rb.TabIndex = items.IndexOf(item);

				// A blank item is the free-text option: a TextEdit is laid on its row 20 pixels
				// in, sized to reach the panel's right edge, and linked back through Tag.
				if (string.IsNullOrWhiteSpace(item))
				{
					otherTextEdit = new TextEdit();
					otherTextEdit.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
									| AnchorStyles.Left)
									| AnchorStyles.Right));
					otherTextEdit.Location = new Point(rb.Location.X + 20, rb.Location.Y);
					otherTextEdit.Name = "otherTextEdit";
					otherTextEdit.Size = new Size(fillPanel.Width - otherTextEdit.Location.X, 20);
					otherTextEdit.TabIndex = items.IndexOf(item);
					otherTextEdit.EditValue = string.Empty;
					otherTextEdit.Properties.Mask.MaskType = MaskType.None;
					// Copies this renderer's skin settings so the editor matches the rest of the
					// control.
					otherTextEdit.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
					otherTextEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
					otherTextEdit.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
					otherTextEdit.Tag = rb;

					otherTextEdit.TextChanged += new EventHandler(OnOtherTextEditTextChanged);
					otherTextEdit.LostFocus += new EventHandler(OnOtherTextEditLostFocus);

					fillPanel.Controls.Add(otherTextEdit);
				}
				rb.CheckedChanged += new EventHandler(OnValueChanged);
				fillPanel.Controls.Add(rb);
			}

			// Height stays 0 when items is empty, leaving the size unchanged.
			if (height != 0)
			{
				Size = new Size(Width, height * items.Count);
			}
		}

		/// <summary>
		/// Fires as the timer elapses.
		/// </summary>
		private void OnTimerElapsed(object sender, EventArgs e)
		{
			// Stops the timer first so one pause gives one notification, and clears changed so a
			// later lost focus does not report it again; exceptions from handlers are logged
			// rather than escaping the tick.
			try
			{
				if (timer != null)
				{
					timer.Stop();
				}

				changed = false;

				if (ValueChanged != null)
				{
					ValueChanged(this, e);
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
		}

		#endregion // Methods and Functions

		#region Event handler

		/// <summary>
		/// Typing makes the text the current value and checks the linked blank option, which also
		/// runs OnValueChanged; ValueChanged is then deferred by restarting the timer.
		/// </summary>
		private void OnOtherTextEditTextChanged(object sender, EventArgs e)
		{
			changed = true;
			currentValue = otherTextEdit.Text;
			if (!(otherTextEdit.Tag as RadioButton).Checked)
			{
				(otherTextEdit.Tag as RadioButton).Checked = true;
			}
			RunValidation();
			if (notifyingChanges && !DisplayOnly && ValueChanged != null)
			{
				timer.Stop();
				timer.Start();
			}
		}

		/// <summary>
		/// Leaving the editor reports an unreported change at once and cancels the pending tick;
		/// changed is cleared either way.
		/// </summary>
		private void OnOtherTextEditLostFocus(object sender, EventArgs e)
		{
			if (changed && notifyingChanges && !DisplayOnly && ValueChanged != null)
			{
				timer.Stop();
				ValueChanged(this, e);
			}
			changed = false;
		}

		/// <summary>
		/// Each switch raises CheckedChanged on both the button being cleared and the one being
		/// checked; only the checked one updates currentValue, taking the free-text editor's value
		/// for the blank option.
		/// </summary>
		private void OnValueChanged(object sender, EventArgs e)
		{
			if (!(sender is RadioButton))
				return;

			RadioButton radioButton = sender as RadioButton;
			if (!radioButton.Checked) return;

			currentValue = string.IsNullOrWhiteSpace(radioButton.Text) && otherTextEdit != null ? otherTextEdit.EditValue.ToString() : radioButton.Text;
			RunValidation();
			if (notifyingChanges && !DisplayOnly && ValueChanged != null)
			{
				ValueChanged(this, e);
			}
		}

		/// <summary>
		/// Opens the data source dialog with the stored list; on OK it saves the new list under
		/// dataSourceKey, removes every button, rebuilds them through SetElements and passes the
		/// earlier value back to SetValue with notifyChanges false.
		/// </summary>
		private void OnEditClicked(object sender, EventArgs e)
		{
			var comboTypeRendererDataSourceForm = new ComboTypeRendererDataSourceForm();
			comboTypeRendererDataSourceForm.Elements = dataSourceElements;
			comboTypeRendererDataSourceForm.StartPosition = FormStartPosition.CenterParent;
			if (comboTypeRendererDataSourceForm.ShowDialog() == DialogResult.OK)
			{
				ComboBoxDataSourceUtil.Instance.Set(dataSourceKey, comboTypeRendererDataSourceForm.Elements);
				// Obviously not the best way to refresh.
				string tempValue = currentValue;
				fillPanel.Controls.Clear();

				elementsSet = false;
				SetElements(configAttributes, ref elements, ref dataSourceKey, ref dataSourceElements, info, attributeModel);
				SetValue(tempValue, false);
			}
		}

		/// <summary>
		/// Sets the timer interval from configuration, 500 ms by default, hides the Edit panel
		/// until SetElements finds a matching role, and can cap the height at the designed height.
		/// </summary>
		private void CustomInitializeComponent()
		{
			// Modify to set sensetive delay time in appconfig
			timer.Interval = CMSConfigurationSettings.GetConfigInt("cms.ui.renderer.event.delay", 500);
			timer.Tick += new EventHandler(OnTimerElapsed);

			rightPanel.Visible = false;
			if (CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
			{
				// Force height to be no greater than the assigned height...
				MaximumSize = new Size(MAX_WIDTH, Height);
			}
		}

		/// <summary>
		/// Builds the option list: a bracketed group is selected first, stored data-source items
		/// are appended, the result is optionally sorted, and AddItems creates the buttons.
		/// </summary>
		private void SetElements(Hashtable configAttributes, ref string elements, ref string dataSourceKey, ref string dataSourceElements, IDataDrivenInfo ddInfo, IDataDrivenAttributeModel attributeModel)
		{
			if (elementsSet) return;
			elementsSet = true;

			// Group selection runs only when elements contains '~'. Each [key~list] section
			// becomes a dictionary entry, and a section without '~' gets the empty key. For
			// [A~x;y][w] with category A and instance 1 the lookup tries A1, then A, and finds
			// x;y; with no key matched, elements becomes empty.
			if (configAttributes.ContainsKey(COMBO_ITEMS)
				&& !(elements.IndexOf(CATEGORY_SEPARATER) == -1)
				&& configAttributes.ContainsKey(INFO_OBJECT)
				&& ddInfo != null
				)
			{
				AttributeProperties aProperties = ddInfo.Model.Attributes;
				// An attribute set registered under configSessionKey overrides the model's own
				// category and instance.
				if (DataDrivenControlEx.CONFIG_SESSIONS.ContainsKey(configSessionKey))
				{
					aProperties = DataDrivenControlEx.CONFIG_SESSIONS[configSessionKey];
				}
				string category = aProperties[CATEGORY];
				string instance = aProperties[INSTANCE];

				if (category == null) category = string.Empty;
				if (instance == null) instance = string.Empty;
				string categoryInstance = string.Format("{0}{1}", category, instance);


				Dictionary<string, string> elementsKeyValue = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

				// The lazy match ends each section at its first ']', so a list cannot contain ']'.
				foreach (var item in new Regex("\\[.*?\\]", RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Matches(elements))
				{
					string value = item.ToString().Substring(1, item.ToString().Length - 2);
					string key = string.Empty;
					int pos = value.IndexOf(CATEGORY_SEPARATER);
					if (pos != -1)
					{
						key = value.Substring(0, pos);
						value = value.Substring(pos + 1, value.Length - (pos + 1));
					}
					// A later section with the same key, compared ignoring case, replaces the
					// earlier one.
					elementsKeyValue[key] = value;
				}

				// Try and firgure out the correct list
				if (elementsKeyValue.ContainsKey(categoryInstance))
				{
					elements = elementsKeyValue[categoryInstance];
				}
				else
					if (elementsKeyValue.ContainsKey(category))
				{
					elements = elementsKeyValue[category];
				}
				else
					if (elementsKeyValue.ContainsKey(instance))
				{
					elements = elementsKeyValue[instance];
				}
				else
					if (elementsKeyValue.ContainsKey(string.Empty))
				{
					elements = elementsKeyValue[string.Empty];
				}
				else
				{
					elements = string.Empty;
				}
			}

			if (configAttributes.ContainsKey(DATASOURCE))
			{
				if (string.Compare((string)configAttributes[DATASOURCE], bool.TrueString, true) != 0
					&& string.Compare((string)configAttributes[DATASOURCE], bool.FalseString, true) != 0
				)
					dataSourceKey = (string)configAttributes[DATASOURCE];
				else
				if (ddInfo != null)
				{
					AttributeProperties aProperties = ddInfo.Model.Attributes;
					if (DataDrivenControlEx.CONFIG_SESSIONS.ContainsKey(configSessionKey))
					{
						aProperties = DataDrivenControlEx.CONFIG_SESSIONS[configSessionKey];
					}
					string category = aProperties[CATEGORY];
					string instance = aProperties[INSTANCE];
					if (category == null) category = string.Empty;
					if (instance == null) instance = string.Empty;
					// For example, model 5, attribute Colour, category A and instance 1 give the
					// key 5.Colour.A.1.
					dataSourceKey = string.Format("{0}.{1}.{2}.{3}", ddInfo.ModelId, attributeModel != null ? attributeModel.Name : string.Empty, category, instance);
				}

				// check if user have the correct role then:
				if (configAttributes.ContainsKey(DATASOURCE_EDITOR_ROLES)
					&& !string.IsNullOrWhiteSpace((string)configAttributes[DATASOURCE_EDITOR_ROLES]))
					UserRoleList.AddRange(((string)configAttributes[DATASOURCE_EDITOR_ROLES]).Split(ELEMENT_SEPARATER));

				// One matching role is enough to show the Edit button.
				foreach (string role in UserRoleList)
				{
					if (Authentication.Instance.LoggedOnUser.HasRole(role))
					{
						rightPanel.Visible = true;
						break;
					}
				}

				dataSourceElements = ComboBoxDataSourceUtil.Instance.Get(dataSourceKey);
			}

			// For elements x;y and stored p;q the combined list is x;y;p;q; with no elements it is
			// just p;q.
			string elementString = elements ?? string.Empty;
			if (!string.IsNullOrWhiteSpace(dataSourceElements))
			{
				string separator = !string.IsNullOrWhiteSpace(elementString) ? ELEMENT_SEPARATER.ToString() : string.Empty;
				elementString = string.Format("{0}{1}{2}", elementString, separator, dataSourceElements).Trim();
			}

			if (!string.IsNullOrEmpty(elementString))
			{
				// Splitting keeps empty entries, so an empty segment such as in a;;b or a trailing
				// separator becomes the blank free-text option.
				List<string> combolist = elementString.Split(ELEMENT_SEPARATER).ToList();
				// Sorting applies only when the sorted attribute equals true, ignoring case.
				bool isSorted = configAttributes.ContainsKey(SORTED) && String.Compare(Convert.ToString(configAttributes[SORTED]), bool.TrueString, true) == 0;
				if (isSorted)
				{
					combolist.Sort(StringComparer.InvariantCultureIgnoreCase);
				}
				AddItems(combolist);
			}
		}
		#endregion // Event handler

		#region Component Designer generated code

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ddLabel = new System.Windows.Forms.Label();
			this.panel = new System.Windows.Forms.Panel();
			this.fillPanel = new System.Windows.Forms.Panel();
			this.rightPanel = new System.Windows.Forms.Panel();
			this.editButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// Label
			// 
			this.ddLabel.AutoSize = true;
			this.ddLabel.Location = new System.Drawing.Point(8, 8);
			this.ddLabel.Name = "label";
			this.ddLabel.Size = new System.Drawing.Size(81, 13);
			this.ddLabel.TabIndex = 0;
			this.ddLabel.Text = "Label is a horse";
			this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// fillPanel
			// 
			this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fillPanel.Size = new System.Drawing.Size(346, 28);
			// 
			// editButton
			// 
			this.editButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.editButton.Location = new System.Drawing.Point(2, 0);
			this.editButton.Name = "editButton";
			this.editButton.Size = new System.Drawing.Size(48, 20);
			this.editButton.TabIndex = 1;
			this.editButton.Text = "Edit";
			this.editButton.Click += new System.EventHandler(OnEditClicked);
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
			this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.panel.Location = new System.Drawing.Point(93, 4);
			this.panel.Name = "dateEdit";
			this.panel.Size = new System.Drawing.Size(414, 24);
			this.panel.TabIndex = 1;
			// 
			// RadioTypeRenderer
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

		#endregion // Component Designer generated code
	}

	public class RegexStringTypeRenderer : StringTypeRenderer
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		#region Constructors

		public RegexStringTypeRenderer()
		{
		}

		/// <summary>
		/// Sets the regex attribute as the text box mask's EditMask; a mask the editor rejects is
		/// logged and initialisation still succeeds, while a missing or empty attribute turns
		/// masking off.
		/// </summary>
		public override bool Initialise(Hashtable configAttributes)
		{
			if (!base.Initialise(configAttributes))
				return false;

			string regex = configAttributes[REGEX] as string;
			if (!string.IsNullOrEmpty(regex))
			{
				try
				{
					textBox.Properties.Mask.EditMask = regex;
				}
				catch (Exception)
				{
					CMSLogger.Logger.Error("Failed to set regex attr=" + regex + " on RegexStringTypeRenderer.");
				}
			}
			else
				textBox.Properties.Mask.MaskType = MaskType.None;

			return true;
		}


		#endregion // Constructors

		#region Event handler
		/// <summary>
		/// Configuration key holding the mask expression.
		/// </summary>
		private static readonly string REGEX = "regex";
		#endregion // Event handler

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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
			this.textBox.Properties.Mask.UseMaskAsDisplayFormat = true;
			// 
			// RegexStringTypeRenderer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.textBox);
			this.Controls.Add(this.ddLabel);
			this.Name = "RegexStringTypeRenderer";
			this.Size = new System.Drawing.Size(516, 28);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion Component Designer generated code
	}
}
