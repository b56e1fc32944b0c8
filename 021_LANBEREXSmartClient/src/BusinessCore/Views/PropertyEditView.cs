/*
 * Edits a list of properties and, for each one, its lookup values, using DevExpress tree lists
 * bound to objects the presenter supplies. OnLoad tells the presenter the view is ready, fills the
 * property-type picker from an enum and asks for every property; the presenter answers through
 * UpdateProperties, whose list becomes the virtual data of the left tree. Focusing a property
 * rebinds the detail panel and the values tree to that one record, so the add and delete buttons
 * act on the presenter's own lists. Commit swaps any leftover placeholder names for display names
 * before handing off to the presenter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.BusinessCore.Properties;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.Views;

using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

using BindingSource = System.Windows.Forms.BindingSource;
using ControlUpdateMode = System.Windows.Forms.ControlUpdateMode;
using DataSourceUpdateMode = System.Windows.Forms.DataSourceUpdateMode;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
	[SmartPart]
	public class PropertyEditView : BaseView, IPropertyEditView, ISettingsItemView, ICommitableView
	{
		/// <summary>
		/// Set only through the injected Presenter property; OnLoad, LoadProperties and Commit all
		/// use it, so injection must come before the control loads.
		/// </summary>
		private PropertyEditViewPresenter _presenter;

		private IContainer components;
		private TreeList propertyTreeList;
		private TreeList propertyValueTreeList;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colPropertyDisplayName;
		private DevExpress.XtraTreeList.Columns.TreeListColumn propertyIDColumn;
		private BindingSource propertiesBindingSource;
		private DevExpress.XtraTreeList.Columns.TreeListColumn propertyValueNameColumn;
		private BindingSource propertyValuesBindingSource;
		private DevExpress.XtraTreeList.Columns.TreeListColumn propertyValueValueColumn;
		private DevExpress.XtraTreeList.Columns.TreeListColumn propertyValueDescriptionColumn;
		private SimpleButton valueDeleteButton;
		private SimpleButton valueAddButton;
		private DevExpress.XtraTreeList.Columns.TreeListColumn propertyValueIDColumn;
		private DevExpress.XtraTreeList.Columns.TreeListColumn propertyValuePropertyIDColumn;
		private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
		private LookUpEdit dataTypeLookUpEdit;
		private TextEdit textEdit1;
		private LabelControl labelControl4;
		private LabelControl labelControl3;
		private CheckEdit isLookUpCheckEdit;
		private GroupControl lookupGroupControl;
		private GroupControl groupControl3;
		private SimpleButton propertyDeleteButton;
		private SimpleButton propertyAddButton;
		private BindingSource dataTypeBindingSource;
		private GroupControl groupControl2;
		private PanelControl panelControl1;
		private LookUpEdit propTypeLookUpEdit;
		private LabelControl labelControl1;
		private BindingSource propertyTypeBindingSource;

		public PropertyEditView()
		{
			this.InitializeComponent();
			
			// One-way binding (Never writes back) that keeps the lookup group enabled exactly
			// while the checkbox is checked.
			this.lookupGroupControl.DataBindings.Add("Enabled", this.isLookUpCheckEdit, "Checked", false, DataSourceUpdateMode.Never).ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
			// Enabled follows IsSystem only after the Format handler below inverts it, so a system
			// property (IsSystem true) gives a disabled panel.
			this.panelControl1.DataBindings.Add("Enabled", this.propertiesBindingSource, "IsSystem", false, DataSourceUpdateMode.Never).ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
			// Index 0 is the binding added just above, because InitializeComponent adds no
			// bindings to this panel.
			this.panelControl1.DataBindings[0].Format += (sender, args) =>
			{
				args.Value = !(Boolean) args.Value;
			};
			// Same inverted rule for the delete button: a system property cannot be deleted from
			// here.
			this.propertyDeleteButton.DataBindings.Add("Enabled", this.propertiesBindingSource, "IsSystem", false, DataSourceUpdateMode.Never).ControlUpdateMode = ControlUpdateMode.OnPropertyChanged;
			this.propertyDeleteButton.DataBindings[0].Format += (sender, args) =>
			{
				args.Value = !(Boolean) args.Value;
			};

		}

		/// <summary>
		/// ObjectBuilder builds a fresh presenter for each view; the setter links it back to this
		/// view and switches both filters off.
		/// </summary>
		[CreateNew]
		public PropertyEditViewPresenter Presenter
		{
			set
			{
				this._presenter = value;
				this._presenter.View = this;

				this._presenter.IsPropertyFiltered = false;
				this._presenter.IsPropertyValueFiltered = false;
			}
		}

		/// <summary>
		/// Order matters: the presenter must be ready before LoadProperties, and null asks for
		/// properties of every type.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			this._presenter.OnViewReady();

			this.propertyTypeBindingSource.DataSource = EnumUtils.ToBindingList<PropertyType, PropertyTypeInfo>();

			this.LoadProperties(null);
		}



		/// <summary>
		/// The placeholder name is what Commit later searches for; the new row goes straight into
		/// the list the tree reads.
		/// </summary>
		private void propertyAddButton_Click(object sender, EventArgs e)
		{
			(this.propertyTreeList.DataSource as RootTreeListNode<UIPropertyTreeData>).List.Add(new UIPropertyTreeData(new Property { PropertyName = "<New Property>" }));
		}

		private void propertyDeleteButton_Click(object sender, EventArgs e)
		{
			RootTreeListNode<UIPropertyTreeData> dataSource = (this.propertyTreeList.DataSource as RootTreeListNode<UIPropertyTreeData>);
			UIPropertyTreeData data = this.propertyTreeList.GetDataRecordByNode(this.propertyTreeList.FocusedNode) as UIPropertyTreeData;

			dataSource.List.Remove(data);
		}

		/// <summary>
		/// Nothing happens when no property is focused; the new value holds a reference to its
		/// parent property.
		/// </summary>
		private void valueAddButton_Click(object sender, EventArgs e)
		{
			UIPropertyTreeData data = this.propertyTreeList.GetDataRecordByNode(this.propertyTreeList.FocusedNode) as UIPropertyTreeData;
			if (data == null)
			{
				return;
			}
			data.PropertyValues.Add(new UIPropertyValueTreeData(data, new PropertyValue()));
		}

		private void valueDeleteButton_Click(object sender, EventArgs e)
		{
			UIPropertyTreeData data = this.propertyTreeList.GetDataRecordByNode(this.propertyTreeList.FocusedNode) as UIPropertyTreeData;
			UIPropertyValueTreeData value = this.propertyValueTreeList.GetDataRecordByNode(this.propertyValueTreeList.FocusedNode) as UIPropertyValueTreeData;
			if (data == null)
			{
				return;
			}
			data.PropertyValues.Remove(value);
		}

		private void isLookUpCheckEdit_CheckedChanged(object sender, EventArgs e)
		{
			// Repeats in code what the binding set in the constructor already does.
			this.lookupGroupControl.Enabled = this.isLookUpCheckEdit.Checked;
		}


		private void filterButtonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			
		}

		private void filterButtonEdit_KeyUp(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Return:
					break;
				default:
					break;
			}
		}

		private void addButton_Click(object sender, EventArgs e)
		{
			
		}

		private void deleteButton_Click(object sender, EventArgs e)
		{
			// Acts only when a value node is focused.
			if (this.propertyValueTreeList.FocusedNode != null)
			{
				this.propertyValueTreeList.DeleteNode(this.propertyValueTreeList.FocusedNode);
			}
		}

		#region ISettingsItemView Members

		void ISettingsItemView.LoadSettings()
		{
			
		}

		#endregion

		#region ICommitableView Members

		void ICommitableView.Cancel()
		{
		}

		/// <summary>
		/// Example: a row added as "&lt;New Property&gt;" and then shown as "Color" gets
		/// PropertyName "Color" before the save; the result is true whatever the presenter does.
		/// </summary>
		bool ICommitableView.Commit()
		{
			(this.propertyTreeList.DataSource as RootTreeListNode<UIPropertyTreeData>).List.Where(rn => rn.PropertyName == "<New Property>").ForEach(rn => rn.PropertyName = rn.PropertyDisplayName);
			_presenter.Commit();
			return true;
		}

		#endregion

		public void LoadSettings()
		{

		}

		public void LoadProperties(PropertyType? propertyType)
		{
			// A fixed type locks the type picker; null leaves it editable.
			propTypeLookUpEdit.Properties.ReadOnly = propertyType != null;
			this._presenter.LoadProperties(propertyType);
		}
		
		/// <summary>
		/// Called back by the presenter; wrapping the list as a virtual root makes each item a
		/// top-level node, and the first one, if any, is selected.
		/// </summary>
		void IPropertyEditView.UpdateProperties(BindingList<UIPropertyTreeData> properties)
		{
			this.propertyTreeList.DataSource = new RootTreeListNode<UIPropertyTreeData>(properties);
			if (this.propertyTreeList.Nodes.Count > 0)
			{
				this.propertyTreeList.Nodes[0].Selected = true;
			}
		}

		void IPropertyEditView.OnUpdateLookUp(IList<PropertyDataTypeInfo> dataTypes)
		{
			// The data-type editor shows DisplayName and stores InternalValue in the bound
			// DataType.
			this.dataTypeBindingSource.DataSource = dataTypes;
		}

		private void SaveChanges()
		{
			this._presenter.Commit();
		}

		private void propertyTreeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
		{
			// Nodes whose record is not a UIPropertyTreeData leave the current binding as it is.
			UIPropertyTreeData data = this.propertyTreeList.GetDataRecordByNode(e.Node) as UIPropertyTreeData;
			if (data == null)
			{
				return;
			}
			// Every field bound to propertiesBindingSource now shows this record.
			this.propertiesBindingSource.DataSource = data;
			this.propertyValueTreeList.DataSource = new RootTreeListNode<UIPropertyValueTreeData>(data.PropertyValues);
		}

		private void propertyValueTreeList_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
		{
			// Only a right-click that lands on a node does anything.
			TreeListNode node = this.propertyValueTreeList.CalcHitInfo(e.Point).Node;
			if (node == null)
			{
				return;
			}

			UIPropertyValueTreeData data = this.propertyValueTreeList.GetDataRecordByNode(node) as UIPropertyValueTreeData;
			if (data != null)
			{
				// When the clicked value's property has child properties, a new value is appended
				// under the first of them, pointing at that child's Inner; an empty list adds
				// nothing.
				var properties = data.Property.Properties;
				if (properties.Count > 0)
				{
					Property value = properties.First().Inner;
					data.PropertyValues.Add(new UIPropertyValueTreeData(properties.First(), new PropertyValue { Property = value }));
				}
			}
		}

		/// <summary>
		/// Frees the designer container along with the base view's resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Designer layout; the two unbound nodes it appends are replaced once UpdateProperties
		/// sets a virtual DataSource.
		/// </summary>
		private void InitializeComponent()
		{
			this.valueDeleteButton = new DevExpress.XtraEditors.SimpleButton();
			this.valueAddButton = new DevExpress.XtraEditors.SimpleButton();
			this.propertyValueTreeList = new DevExpress.XtraTreeList.TreeList();
			this.propertyValueNameColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.propertyValueValueColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.propertyValueDescriptionColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.propertyValueIDColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.propertyValuePropertyIDColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.repositoryItemLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
			this.propertyValuesBindingSource = new System.Windows.Forms.BindingSource();
			this.propertiesBindingSource = new System.Windows.Forms.BindingSource();
			this.propertyTreeList = new DevExpress.XtraTreeList.TreeList();
			this.colPropertyDisplayName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.propertyIDColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.isLookUpCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.lookupGroupControl = new DevExpress.XtraEditors.GroupControl();
			this.dataTypeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
			this.dataTypeBindingSource = new System.Windows.Forms.BindingSource();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
			this.propertyDeleteButton = new DevExpress.XtraEditors.SimpleButton();
			this.propertyAddButton = new DevExpress.XtraEditors.SimpleButton();
			this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.propTypeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
			this.propertyTypeBindingSource = new System.Windows.Forms.BindingSource();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.propertyValueTreeList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.propertyValuesBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.propertiesBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.propertyTreeList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.isLookUpCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lookupGroupControl)).BeginInit();
			this.lookupGroupControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataTypeLookUpEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTypeBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
			this.groupControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
			this.groupControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.propTypeLookUpEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.propertyTypeBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// valueDeleteButton
			// 
			this.valueDeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.valueDeleteButton.Location = new System.Drawing.Point(82, 195);
			this.valueDeleteButton.Name = "valueDeleteButton";
			this.valueDeleteButton.Size = new System.Drawing.Size(70, 22);
			this.valueDeleteButton.TabIndex = 10;
			this.valueDeleteButton.Text = "&Delete";
			this.valueDeleteButton.Click += new System.EventHandler(this.valueDeleteButton_Click);
			// 
			// valueAddButton
			// 
			this.valueAddButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.valueAddButton.Location = new System.Drawing.Point(5, 195);
			this.valueAddButton.Name = "valueAddButton";
			this.valueAddButton.Size = new System.Drawing.Size(71, 22);
			this.valueAddButton.TabIndex = 9;
			this.valueAddButton.Text = "&Add";
			this.valueAddButton.Click += new System.EventHandler(this.valueAddButton_Click);
			// 
			// propertyValueTreeList
			// 
			this.propertyValueTreeList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.propertyValueTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
			this.propertyValueNameColumn,
			this.propertyValueValueColumn,
			this.propertyValueDescriptionColumn,
			this.propertyValueIDColumn,
			this.propertyValuePropertyIDColumn});
			this.propertyValueTreeList.Location = new System.Drawing.Point(5, 23);
			this.propertyValueTreeList.Name = "propertyValueTreeList";
			this.propertyValueTreeList.OptionsMenu.EnableNodeMenu = false;
			this.propertyValueTreeList.OptionsBehavior.AutoFocusNewNode = true;
			this.propertyValueTreeList.OptionsBehavior.EnableFiltering = true;
			this.propertyValueTreeList.OptionsView.ShowHorzLines = false;
			this.propertyValueTreeList.OptionsView.ShowIndentAsRowStyle = true;
			this.propertyValueTreeList.OptionsView.ShowIndicator = false;
			this.propertyValueTreeList.OptionsView.ShowVertLines = false;
			this.propertyValueTreeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemLookUpEdit1});
			this.propertyValueTreeList.Size = new System.Drawing.Size(360, 166);
			this.propertyValueTreeList.TabIndex = 7;
			this.propertyValueTreeList.PopupMenuShowing += new DevExpress.XtraTreeList.PopupMenuShowingEventHandler(this.propertyValueTreeList_PopupMenuShowing);
			// 
			// propertyValueNameColumn
			// 
			this.propertyValueNameColumn.Caption = "Description";
			this.propertyValueNameColumn.FieldName = "Name";
			this.propertyValueNameColumn.Name = "propertyValueNameColumn";
			this.propertyValueNameColumn.Visible = true;
			this.propertyValueNameColumn.VisibleIndex = 0;
			this.propertyValueNameColumn.Width = 65;
			// 
			// propertyValueValueColumn
			// 
			this.propertyValueValueColumn.Caption = "Value";
			this.propertyValueValueColumn.FieldName = "Value";
			this.propertyValueValueColumn.Name = "propertyValueValueColumn";
			this.propertyValueValueColumn.Visible = true;
			this.propertyValueValueColumn.VisibleIndex = 1;
			this.propertyValueValueColumn.Width = 70;
			// 
			// propertyValueDescriptionColumn
			// 
			this.propertyValueDescriptionColumn.Caption = "Description";
			this.propertyValueDescriptionColumn.FieldName = "Description";
			this.propertyValueDescriptionColumn.Name = "propertyValueDescriptionColumn";
			this.propertyValueDescriptionColumn.Width = 192;
			// 
			// propertyValueIDColumn
			// 
			this.propertyValueIDColumn.Caption = "PropertyValueID";
			this.propertyValueIDColumn.FieldName = "PropertyValueID";
			this.propertyValueIDColumn.Name = "propertyValueIDColumn";
			// 
			// propertyValuePropertyIDColumn
			// 
			this.propertyValuePropertyIDColumn.Caption = "Property";
			this.propertyValuePropertyIDColumn.ColumnEdit = this.repositoryItemLookUpEdit1;
			this.propertyValuePropertyIDColumn.FieldName = "PropertyID";
			this.propertyValuePropertyIDColumn.Name = "propertyValuePropertyIDColumn";
			// 
			// repositoryItemLookUpEdit1
			// 
			this.repositoryItemLookUpEdit1.AutoHeight = false;
			this.repositoryItemLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemLookUpEdit1.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
			new DevExpress.XtraEditors.Controls.LookUpColumnInfo("PropertyName", "Property", 75, DevExpress.Utils.FormatType.None, Resources.View_Control_Property, true, DevExpress.Utils.HorzAlignment.Near)});
			this.repositoryItemLookUpEdit1.DisplayMember = "PropertyName";
			this.repositoryItemLookUpEdit1.Name = "repositoryItemLookUpEdit1";
			this.repositoryItemLookUpEdit1.ValueMember = "PropertyID";
			// 
			// propertyValuesBindingSource
			// 
			this.propertyValuesBindingSource.AllowNew = true;
			this.propertyValuesBindingSource.DataMember = "PropertyValues";
			this.propertyValuesBindingSource.DataSource = this.propertiesBindingSource;
			// 
			// propertiesBindingSource
			// 
			this.propertiesBindingSource.AllowNew = true;
			this.propertiesBindingSource.DataSource = typeof(UIPropertyTreeData);
			// 
			// propertyTreeList
			// 
			this.propertyTreeList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.propertyTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
			this.colPropertyDisplayName,
			this.propertyIDColumn});
			this.propertyTreeList.Location = new System.Drawing.Point(3, 3);
			this.propertyTreeList.Name = "propertyTreeList";
			this.propertyTreeList.OptionsMenu.EnableNodeMenu = false;
			this.propertyTreeList.BeginUnboundLoad();
			this.propertyTreeList.AppendNode(new object[2], -1);
			this.propertyTreeList.AppendNode(new object[2], 0);
			this.propertyTreeList.EndUnboundLoad();
			this.propertyTreeList.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.propertyTreeList.OptionsView.ShowFocusedFrame = false;
			this.propertyTreeList.OptionsView.ShowHorzLines = false;
			this.propertyTreeList.OptionsView.ShowIndentAsRowStyle = true;
			this.propertyTreeList.OptionsView.ShowIndicator = false;
			this.propertyTreeList.OptionsView.ShowVertLines = false;
			this.propertyTreeList.Size = new System.Drawing.Size(207, 331);
			this.propertyTreeList.TabIndex = 4;
			this.propertyTreeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.propertyTreeList_FocusedNodeChanged);
			// 
			// colPropertyDisplayName
			// 
			this.colPropertyDisplayName.AppearanceHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.colPropertyDisplayName.AppearanceHeader.Options.UseFont = true;
			this.colPropertyDisplayName.Caption = "Properties";
			this.colPropertyDisplayName.FieldName = "PropertyDisplayName";
			this.colPropertyDisplayName.MinWidth = 38;
			this.colPropertyDisplayName.Name = "colPropertyDisplayName";
			this.colPropertyDisplayName.OptionsColumn.AllowEdit = false;
			this.colPropertyDisplayName.OptionsColumn.ReadOnly = true;
			this.colPropertyDisplayName.UnboundType = UnboundColumnType.String;
			this.colPropertyDisplayName.Visible = true;
			this.colPropertyDisplayName.VisibleIndex = 0;
			this.colPropertyDisplayName.Width = 66;
			// 
			// propertyIDColumn
			// 
			this.propertyIDColumn.Caption = "PropertyID";
			this.propertyIDColumn.FieldName = "PropertyID";
			this.propertyIDColumn.Name = "propertyIDColumn";
			this.propertyIDColumn.OptionsColumn.AllowEdit = false;
			this.propertyIDColumn.OptionsColumn.ReadOnly = true;
			// 
			// isLookUpCheckEdit
			// 
			this.isLookUpCheckEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.propertiesBindingSource, "IsLookUp", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.isLookUpCheckEdit.Location = new System.Drawing.Point(71, 84);
			this.isLookUpCheckEdit.Name = "isLookUpCheckEdit";
			this.isLookUpCheckEdit.Properties.Caption = "Lookup Property";
			this.isLookUpCheckEdit.Size = new System.Drawing.Size(142, 19);
			this.isLookUpCheckEdit.TabIndex = 3;
			this.isLookUpCheckEdit.CheckedChanged += new System.EventHandler(this.isLookUpCheckEdit_CheckedChanged);
			// 
			// lookupGroupControl
			// 
			this.lookupGroupControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lookupGroupControl.Controls.Add(this.propertyValueTreeList);
			this.lookupGroupControl.Controls.Add(this.valueDeleteButton);
			this.lookupGroupControl.Controls.Add(this.valueAddButton);
			this.lookupGroupControl.Location = new System.Drawing.Point(7, 135);
			this.lookupGroupControl.Name = "lookupGroupControl";
			this.lookupGroupControl.Size = new System.Drawing.Size(370, 222);
			this.lookupGroupControl.TabIndex = 14;
			this.lookupGroupControl.Text = "Lookup Values";
			// 
			// dataTypeLookUpEdit
			// 
			this.dataTypeLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.propertiesBindingSource, "DataType", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.dataTypeLookUpEdit.Location = new System.Drawing.Point(73, 58);
			this.dataTypeLookUpEdit.Name = "dataTypeLookUpEdit";
			this.dataTypeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dataTypeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
			new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayName", "DisplayName", 67, DevExpress.Utils.FormatType.None, Resources.View_Control_Property, true, DevExpress.Utils.HorzAlignment.Near)});
			this.dataTypeLookUpEdit.Properties.DataSource = this.dataTypeBindingSource;
			this.dataTypeLookUpEdit.Properties.DisplayMember = "DisplayName";
			this.dataTypeLookUpEdit.Properties.ShowFooter = false;
			this.dataTypeLookUpEdit.Properties.ShowHeader = false;
			this.dataTypeLookUpEdit.Properties.ValueMember = "InternalValue";
			this.dataTypeLookUpEdit.Size = new System.Drawing.Size(140, 20);
			this.dataTypeLookUpEdit.TabIndex = 2;
			// 
			// dataTypeBindingSource
			// 
			this.dataTypeBindingSource.DataSource = typeof(PropertyDataTypeInfo);
			// 
			// textEdit1
			// 
			this.textEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.textEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.propertiesBindingSource, "PropertyDisplayName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.textEdit1.Location = new System.Drawing.Point(73, 32);
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.Size = new System.Drawing.Size(283, 20);
			this.textEdit1.TabIndex = 1;
			// 
			// labelControl4
			// 
			this.labelControl4.Location = new System.Drawing.Point(10, 61);
			this.labelControl4.Name = "labelControl4";
			this.labelControl4.Size = new System.Drawing.Size(54, 13);
			this.labelControl4.TabIndex = 0;
			this.labelControl4.Text = "Data Type:";
			// 
			// labelControl3
			// 
			this.labelControl3.Location = new System.Drawing.Point(10, 35);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new System.Drawing.Size(31, 13);
			this.labelControl3.TabIndex = 0;
			this.labelControl3.Text = "Name:";
			// 
			// groupControl3
			// 
			this.groupControl3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.groupControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.groupControl3.Controls.Add(this.propertyTreeList);
			this.groupControl3.Controls.Add(this.propertyDeleteButton);
			this.groupControl3.Controls.Add(this.propertyAddButton);
			this.groupControl3.Location = new System.Drawing.Point(3, 3);
			this.groupControl3.Name = "groupControl3";
			this.groupControl3.Size = new System.Drawing.Size(210, 365);
			this.groupControl3.TabIndex = 15;
			this.groupControl3.Text = "groupControl3";
			// 
			// propertyDeleteButton
			// 
			this.propertyDeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.propertyDeleteButton.Location = new System.Drawing.Point(107, 340);
			this.propertyDeleteButton.Name = "propertyDeleteButton";
			this.propertyDeleteButton.Size = new System.Drawing.Size(70, 22);
			this.propertyDeleteButton.TabIndex = 10;
			this.propertyDeleteButton.Text = "&Delete";
			this.propertyDeleteButton.Click += new System.EventHandler(this.propertyDeleteButton_Click);
			// 
			// propertyAddButton
			// 
			this.propertyAddButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.propertyAddButton.Location = new System.Drawing.Point(30, 340);
			this.propertyAddButton.Name = "propertyAddButton";
			this.propertyAddButton.Size = new System.Drawing.Size(71, 22);
			this.propertyAddButton.TabIndex = 9;
			this.propertyAddButton.Text = "&Add";
			this.propertyAddButton.Click += new System.EventHandler(this.propertyAddButton_Click);
			// 
			// groupControl2
			// 
			this.groupControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupControl2.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupControl2.AppearanceCaption.Options.UseFont = true;
			this.groupControl2.Controls.Add(this.panelControl1);
			this.groupControl2.Controls.Add(this.lookupGroupControl);
			this.groupControl2.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.propertiesBindingSource, "PropertyDisplayName", true));
			this.groupControl2.Location = new System.Drawing.Point(219, 6);
			this.groupControl2.Name = "groupControl2";
			this.groupControl2.Size = new System.Drawing.Size(382, 362);
			this.groupControl2.TabIndex = 16;
			this.groupControl2.Text = "Property Details";
			// 
			// panelControl1
			// 
			this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl1.Controls.Add(this.propTypeLookUpEdit);
			this.panelControl1.Controls.Add(this.textEdit1);
			this.panelControl1.Controls.Add(this.isLookUpCheckEdit);
			this.panelControl1.Controls.Add(this.labelControl4);
			this.panelControl1.Controls.Add(this.dataTypeLookUpEdit);
			this.panelControl1.Controls.Add(this.labelControl1);
			this.panelControl1.Controls.Add(this.labelControl3);
			this.panelControl1.Location = new System.Drawing.Point(5, 23);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(372, 106);
			this.panelControl1.TabIndex = 15;
			// 
			// propTypeLookUpEdit
			// 
			this.propTypeLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.propertiesBindingSource, "PropertyTypeID", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.propTypeLookUpEdit.Location = new System.Drawing.Point(73, 6);
			this.propTypeLookUpEdit.Name = "propTypeLookUpEdit";
			this.propTypeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.propTypeLookUpEdit.Properties.DataSource = this.propertyTypeBindingSource;
			this.propTypeLookUpEdit.Properties.DisplayMember = "DisplayName";
			this.propTypeLookUpEdit.Properties.ValueMember = "Value";
			this.propTypeLookUpEdit.Size = new System.Drawing.Size(140, 20);
			this.propTypeLookUpEdit.TabIndex = 4;
			// 
			// propertyTypeBindingSource
			// 
			this.propertyTypeBindingSource.DataSource = typeof(PropertyTypeInfo);
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(10, 9);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(28, 13);
			this.labelControl1.TabIndex = 0;
			this.labelControl1.Text = "Type:";
			// 
			// PropertyEditView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.groupControl2);
			this.Controls.Add(this.groupControl3);
			this.MinimumSize = new System.Drawing.Size(604, 371);
			this.Name = "PropertyEditView";
			this.Size = new System.Drawing.Size(604, 371);
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.propertyValueTreeList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.propertyValuesBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.propertiesBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.propertyTreeList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.isLookUpCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lookupGroupControl)).EndInit();
			this.lookupGroupControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataTypeLookUpEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTypeBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
			this.groupControl3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
			this.groupControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.panelControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.propTypeLookUpEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.propertyTypeBindingSource)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Root object for TreeList virtual mode: its children are the items of one BindingList,
		/// its own cell shows "-", and writing a cell through it throws NotSupportedException.
		/// </summary>
		private class RootTreeListNode<TData> : TreeList.IVirtualTreeListData
		{
			private BindingList<TData> _data;

			public RootTreeListNode(BindingList<TData> data)
			{
				_data = data;
			}

			/// <summary>
			/// Returns the same BindingList passed to the constructor, so adding or removing
			/// through it changes the presenter's list.
			/// </summary>
			public BindingList<TData> List
			{
				get
				{
					return _data;
				}
			}

			void TreeList.IVirtualTreeListData.VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info)
			{
				info.CellData = "-";
			}

			void TreeList.IVirtualTreeListData.VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info)
			{
				info.Children = _data;
			}

			void TreeList.IVirtualTreeListData.VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info)
			{
				throw new NotSupportedException();
			}
		}
	}
}
