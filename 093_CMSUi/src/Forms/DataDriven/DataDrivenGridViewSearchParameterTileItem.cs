/*
 * Two WinForms classes: a search-parameter row and a small dialog for editing a folder list. In
 * the row, setting Model fills the attribute combo. Setting Attribute selects the matching item,
 * which fires OnAttributeChanged to build a value renderer and the allowed comparison operators.
 * Data then turns the chosen attribute, the renderer value and the operator into a
 * DDQueryParameter joined with " AND ". Pressing Enter in the value control raises SearchClicked.
 * The dialog returns OK or Cancel and exposes the typed folder text through Folders.
 */
using System;
using System.Windows.Forms;
using CMS.Ui.DataDriven;
using System.Collections;
using CMS.Business.DataDriven;
using CMS.Cache;
using CMS.Business.Util;
using CMS.Business.DataDriven.Persistence;
using CMS.Business.Domain;

namespace CMS.Ui.Forms.DataDriven
{
	public class DataDrivenGridViewSearchParameterTileItem : TileItem
	{
		[field: System.NonSerialized]
		public event EventHandler SearchClicked;

		public IDataDrivenModel Model
		{
			get
			{
				return model;
			}
			set
			{
				// Raising ignoreEvents while the items are cleared and refilled keeps
				// OnAttributeChanged from rebuilding the renderer midway.
				ignoreEvents = true;
				attributeCombo.Properties.Items.Clear();

				model = value;
				foreach (IDataDrivenAttributeModel attribObj in model.AttributeModels)
				{
					// Skips any attribute that has no group, no UI control class, or a control
					// carrying a "model" attribute.
					if (string.IsNullOrEmpty(attribObj.AttributeGroup)
						|| attribObj.UiControl == null
						|| string.IsNullOrEmpty(attribObj.UiControl.ClassName)
						|| attribObj.UiControl.Attributes.ContainsKey("model"))
					{
						continue;
					}

					attributeCombo.Properties.Items.Add(attribObj);
				}
				ignoreEvents = false;
			}
		}

		IRenderer renderer = null;
		DevExpress.XtraEditors.ComboBoxEdit compareComboBox = null;

		public IDataDrivenAttributeModel Attribute
		{
			get
			{
				return attribute;
			}
			set
			{
				// Matches by name, ignoring case, and only sets the combo selection; the attribute
				// field is filled when that selection fires OnAttributeChanged. If no name
				// matches, nothing changes, so Model must be set first.
				foreach (IDataDrivenAttributeModel attribObj in attributeCombo.Properties.Items)
				{
					if (string.Compare(value.Name, attribObj.Name, true) == 0)
					{
						attributeCombo.SelectedItem = attribObj;
						break;
					}
				}
			}
		}

		public override object Data
		{
			get
			{
				// Returns null until an attribute has produced a renderer; the setter discards its
				// value.
				if (renderer == null
					|| attribute == null)
				{
					return null;
				}

				return new DDQueryParameter(attribute.SqlName, renderer.Value, " AND ", Comparison);
			}
			set
			{

			}
		}

		public string Comparison
		{
			get
			{
				// Any text outside the listed cases gives " = ". The padding spaces let the result
				// sit between column and value, e.g. "!Like" gives " not like ".
				string comparison = " = ";

				switch (compareComboBox.Text)
				{
					case "=": comparison = " = "; break;
					case "!=": comparison = " != "; break;
					case "<": comparison = " < "; break;
					case "<=": comparison = " <= "; break;
					case ">": comparison = " > "; break;
					case ">=": comparison = " >= "; break;
					case "Like": comparison = " like "; break;
					case "!Like": comparison = " not like "; break;
				}

				return comparison;
			}
		}

		IDataDrivenAttributeModel attribute = null;

		Panel attributePanel = null;
		Panel fillPanel = null;
		DevExpress.XtraEditors.ComboBoxEdit attributeCombo = null;
		IDataDrivenModel model = null;
		bool ignoreEvents = false;

		public DataDrivenGridViewSearchParameterTileItem()
		{
			InitializeComponent();

			// Runs after InitializeComponent, because it styles the combos created there.
			CustomInitializeComponent();
		}

		public DataDrivenGridViewSearchParameterTileItem(IDataDrivenModel model, IDataDrivenAttributeModel attribute) : this()
		{
			Model = model;
			Attribute = attribute;
		}

		private void CustomInitializeComponent()
		{
			attributeCombo.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
			attributeCombo.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
			attributeCombo.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;

			compareComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			compareComboBox.Properties.Items.AddRange(new object[] { "=", ">", ">=", "<", "<=", "Like", "!Like", "!=" });
			compareComboBox.SelectedIndex = 0;
			compareComboBox.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
			compareComboBox.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
			compareComboBox.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
		}

		private void InitializeComponent()
		{
			this.attributePanel = new System.Windows.Forms.Panel();
			this.attributeCombo = new DevExpress.XtraEditors.ComboBoxEdit();
			this.fillPanel = new System.Windows.Forms.Panel();
			this.compareComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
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
			this.attributeCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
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
			this.compareComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.compareComboBox.Size = new System.Drawing.Size(55, 20);
			this.compareComboBox.TabIndex = 1;
			this.compareComboBox.Properties.Sorted = false;
			// 
			// DataDrivenGridViewSearchParameterTileItem
			// 
			this.Controls.Add(this.fillPanel);
			this.Controls.Add(this.attributePanel);
			this.Name = "DataDrivenGridViewSearchParameterTileItem";
			this.Size = new System.Drawing.Size(714, 23);
			this.attributePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.attributeCombo.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.compareComboBox.Properties)).EndInit();
			this.ResumeLayout(false);

		}

		private void OnAttributeChanged(object sender, EventArgs e)
		{
			if (ignoreEvents
				|| model == null)
			{
				return;
			}
			attribute = attributeCombo.SelectedItem as IDataDrivenAttributeModel;
			// Cleared first, so Data returns null if any later step bails out.
			this.renderer = null;

			if (attribute == null)
			{
				return;
			}

			// A missing UiControl or class name ends the change silently, with no renderer.
			string renderer = null;
			try
			{
				renderer = attribute.UiControl.ClassName;

				if (string.IsNullOrEmpty(renderer))
				{
					return;
				}
			}
			catch (Exception)
			{
				return;
			}

			if (renderer.IndexOf(',') == -1)
			{
				// A bare type name gets a default assembly, e.g. "A.B.TextRenderer" becomes
				// "A.B.TextRenderer,CMSUiLibrary", so Type.GetType can resolve it.
				renderer = string.Format("{0},CMSUiLibrary", renderer);
			}

			Type rendererType = Type.GetType(renderer);

			if (rendererType == null)
			{
				CMSLogger.Logger.Error(string.Format("Cannot find datadriven renderer - {0}. Failed to create datadriven attribute - {1}", attribute.UiControl, attribute.Name));
				return;
			}

			// The result is null for any type not derived from ADefaultRenderer, which the
			// ValueControl steps below depend on.
			this.renderer = Activator.CreateInstance(rendererType) as CMS.Ui.DataDriven.Render.ADefaultRenderer;

			if (this.renderer == null)
			{
				CMSLogger.Logger.Error(string.Format("Failed to create datadriven attribute '{0}' as create failed for renderer type - {1}", attribute.Name, rendererType));
				return;
			}

            if (this.renderer is CMS.Ui.DataDriven.Render.UserComboTypeRenderer)
            {
                (this.renderer as CMS.Ui.DataDriven.Render.UserComboTypeRenderer).ShowInactiveOption = true;
            }

            Hashtable args = new Hashtable();

			foreach (string key in attribute.UiControl.Attributes.Keys)
			{
				args[key] = attribute.UiControl.Attributes[key];
			}

			// The common overrides are copied after the control's own attributes, so they win on
			// shared keys. "nullable" is forced true last.
			foreach (string key in CMS.Ui.DataDriven.Render.ADefaultRenderer.COMMON_ATTRIBUTE_OVERRIDES.Keys)
			{
				args[key] = CMS.Ui.DataDriven.Render.ADefaultRenderer.COMMON_ATTRIBUTE_OVERRIDES[key];
			}
			args["nullable"] = Boolean.TrueString;

			args[CMS.Ui.DataDriven.Render.ADefaultRenderer.INFO_ATTRIBUTE_MODEL] = this.attribute;
			args[CMS.Ui.DataDriven.Render.ADefaultRenderer.INFO_OBJECT] = model.MakeInstance(false);
			
			this.renderer.Initialise(args);

			ISqlTypeFactoryEx sqlTypeFactory = CMS.Cache.SqlTypeFactoryCache.Instance[attribute] as ISqlTypeFactoryEx;

			if (sqlTypeFactory != null)
			{
				// Seeds the renderer with the type's default for an empty string.
				this.renderer.Value = sqlTypeFactory.ToDefaultValue(string.Empty);
			}

			// Non-minimum dates are shown as the local calendar day.
			if (this.renderer.Value is DateTime && ((DateTime)this.renderer.Value) != DateTimeUtil.MIN_VALUE)
			{
				try
				{
					this.renderer.Value = ((DateTime)this.renderer.Value).ToLocalTime().Date;
				}
				catch (Exception ex)
				{
					CMSLogger.Logger.Error(ex);
				}
			}

			this.fillPanel.Controls.Clear();
			this.fillPanel.BringToFront();

			CMS.Ui.DataDriven.Render.ADefaultRenderer defaultRenderer = this.renderer as CMS.Ui.DataDriven.Render.ADefaultRenderer;
			Control control = defaultRenderer.ValueControl;
			control.KeyDown += OnAttributeValueKeyDown;
			control.Dock = DockStyle.Fill;
			// Moves the value control out of the renderer's own parent so it can fill this row.
			defaultRenderer.ValueControl.Parent.Controls.Remove(control);
			this.fillPanel.Controls.Add(control);
			compareComboBox.Properties.Items.Clear();
			// Spaces are removed before matching, so "...IntSqlTypeFactory,
			// CMSDataDrivenServerLibrary" still hits the numeric case. Unknown classes get all
			// eight operators.
			switch (attribute.SqlClass.ClassName.Replace(" ",""))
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
			// "=" is first in each list, so the operator resets to equality on every attribute
			// change.
			compareComboBox.SelectedIndex = 0;
			
		}

		private void OnAttributeValueKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
			{
				if (SearchClicked != null)
				{
					SearchClicked(this, new EventArgs());
				}
			}
		}
	}

	/// <summary>
	/// Modal editor for a folder string. Save and Cancel set DialogResult and close the form.
	/// </summary>
	public class DataDrivenModelProfileEditor : CMS.Ui.Forms.CMSForm
	{
		private System.Windows.Forms.Panel bottomPanel;
		private System.Windows.Forms.Button acceptButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.GroupBox foldersGroup;
		private System.Windows.Forms.TextBox foldersTextBox;

		public string Folders
		{
			get
			{
				return foldersTextBox.Text;
			}
			set
			{
				foldersTextBox.Text = value;
			}
		}

		private System.ComponentModel.IContainer components = null;

		public DataDrivenModelProfileEditor()
		{
			InitializeComponent();

			// The designer title "{0} - Folders" is filled with the current domain.
			this.Text = string.Format(this.Text, DomainManager.Instance.Domain);
		}

		private void OnTextChanged(object sender, EventArgs e)
		{
			// Blank or whitespace-only text disables Save. Setting Folders also raises this, so
			// the button state follows values set in code.
			acceptButton.Enabled = !string.IsNullOrWhiteSpace(foldersTextBox.Text);
		}

		private void OnAcceptClicked(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void OnCancelClicked(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.foldersGroup = new System.Windows.Forms.GroupBox();
            this.foldersTextBox = new System.Windows.Forms.TextBox();
            this.bottomPanel.SuspendLayout();
            this.foldersGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.acceptButton);
            this.bottomPanel.Controls.Add(this.cancelButton);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 201);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(518, 37);
            this.bottomPanel.TabIndex = 0;
            // 
            // acceptButton
            // 
            this.acceptButton.Location = new System.Drawing.Point(350, 3);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 23);
            this.acceptButton.TabIndex = 1;
            this.acceptButton.Text = "Save";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.OnAcceptClicked);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(431, 3);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
            // 
            // foldersGroup
            // 
            this.foldersGroup.Controls.Add(this.foldersTextBox);
            this.foldersGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.foldersGroup.Location = new System.Drawing.Point(0, 0);
            this.foldersGroup.Name = "foldersGroup";
            this.foldersGroup.Size = new System.Drawing.Size(518, 201);
            this.foldersGroup.TabIndex = 1;
            this.foldersGroup.TabStop = false;
            this.foldersGroup.Text = "Folders - Separated by ;";
            // 
            // foldersTextBox
            // 
            this.foldersTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.foldersTextBox.Location = new System.Drawing.Point(3, 16);
            this.foldersTextBox.Multiline = true;
            this.foldersTextBox.Name = "foldersTextBox";
            this.foldersTextBox.Size = new System.Drawing.Size(512, 182);
            this.foldersTextBox.TabIndex = 0;
            this.foldersTextBox.MaxLength = 2000;
            this.foldersTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // DataDrivenModelProfileEditor
            // 
            this.AcceptButton = this.acceptButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(518, 238);
            this.Controls.Add(this.foldersGroup);
            this.Controls.Add(this.bottomPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DataDrivenModelProfileEditor";
            this.Text = "{0} - Folders";
            this.bottomPanel.ResumeLayout(false);
            this.foldersGroup.ResumeLayout(false);
            this.foldersGroup.PerformLayout();
            this.ResumeLayout(false);

		}
	}
}
