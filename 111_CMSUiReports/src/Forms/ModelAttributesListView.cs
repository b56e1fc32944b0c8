/*
 * Shows named data-driven attribute models as rows of a single-column list view sorted ascending,
 * and reports the user's choice. Setting AttributeModels clears the rows, then rebuilds both the
 * rows and this control's own dictionary. Add, Remove and Contains act on the rows directly, so
 * later calls to them do not change that dictionary. A double-click or Return raises
 * AttributeSelected with the row's title and model, and a left-button drag of the selected row
 * starts a copy drag-drop that carries the model.
 */
namespace CMS.Ui.Reports.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
	using CMS.Business;
	using CMS.Business.DataDriven;
    using CMS.Ui.Forms;


    public class ModelAttributesListView : UserControl
    {
		public delegate void AttributeSelectedHandler(string name, IDataDrivenAttributeModel attribute);		
		[field: NonSerialized]
		public event AttributeSelectedHandler AttributeSelected;

		private BaseListView innerListView;
		private IContainer components = null;

		#region Public Properties
		public Dictionary<string, IDataDrivenAttributeModel> AttributeModels
		{
			get => attributeModels;
			set
			{
				// Only the rows are cleared here; the previous dictionary is then replaced. A null
				// value throws at value.Keys after the rows are already gone.
				this.Clear();

				attributeModels = new Dictionary<string, IDataDrivenAttributeModel>();
				foreach (string name in value.Keys)
				{
					IDataDrivenAttributeModel attributeModel = value[name];
					// Entries without a model, a UI control or a control class name get neither a
					// row nor a dictionary entry.
					if ((attributeModel == null) || (attributeModel.UiControl == null) || string.IsNullOrEmpty(attributeModel.UiControl.ClassName))
						continue;

					// A key that differs only in case from an earlier one gets no row of its own,
					// because Add skips it, but it is still stored in the dictionary below.
					Add(name, attributeModel);
					attributeModels[name] = attributeModel;
				}
			}
		}
		/// <summary>
		/// Stays null until AttributeModels is first set, so the getter returns null before then.
		/// </summary>
		private Dictionary<string, IDataDrivenAttributeModel> attributeModels = null;


		#endregion

		public ModelAttributesListView()
        {
            // The designer setup must run first, because the custom setup configures the inner
            // list view it creates.
            InitializeComponent();

			CustomInitializeComponent();
		}

        //*****************************************************************************
        //
        // <summary>
        // Initializes new Controls that could not be put into the designer.
        // </summary>
        //
        //*****************************************************************************
        private void CustomInitializeComponent()
        {
			//------------------------------------------------------------
			// list view of the attributes
			//
			innerListView.MultiSelect = false;
			innerListView.GridLines = true;
			innerListView.HideSelection = false;
			innerListView.FullRowSelect = true;
			innerListView.DoubleClick += this.OnAttributeSelected;
			innerListView.KeyDown += this.OnAttributeKeyDown;

			//------------------------------------------------------------
			// the remaining structure (row/columns/images) of the list view
			//
			ColumnHeader item = new ColumnHeader();
			item.Text = "Attribute";
			item.Width = -2;
			innerListView.Columns.Add(item);
			innerListView.InitialSortedColumn = 0;
			innerListView.Sorting = SortOrder.Ascending;

			innerListView.ItemDrag += new ItemDragEventHandler(OnAttributeDragged);
		}

		#region Public Methods

		//*****************************************************************************
		//
		// <summary>
		// Get/Set the selected attribute
		// </summary>
		//
		//*****************************************************************************
		public IDataDrivenAttributeModel Selected
		{
			get 
			{
				// Returns null unless exactly one row is selected, or when that row's Tag is not
				// an attribute model.
				return (innerListView.SelectedItems.Count == 1) ? innerListView.SelectedItems[0].Tag as IDataDrivenAttributeModel : null;
			}
			set
			{
				// Rows are matched by model Name rather than by reference, and only the first
				// match is selected. If no row matches, the selection is left as it was.
				foreach (ListViewItem item in innerListView.Items)
					if ((item.Tag is IDataDrivenAttributeModel) && ((item.Tag as IDataDrivenAttributeModel).Name == value.Name))
					{
						item.Selected = true;
						break;
					}
			}
		}

		//*****************************************************************************
		//
		// <summary>
		// Clears the list
		// </summary>
		//
		//*****************************************************************************
		public void Clear()
		{
			innerListView.Items.Clear();
		}

		//*****************************************************************************
		//
		// <summary>
		// Add the model attribute to the list view
		// </summary>
		//
		//*****************************************************************************
		public void Add(string title, IDataDrivenAttributeModel attribute)
		{
            // Contains compares titles ignoring case, so "Name" and "name" share a single row and
            // the first one added keeps it.
            if (this.Contains(title))
                return;

			ListViewItem item = new ListViewItem(title);
			item.Tag = attribute;
			innerListView.Items.Add(item);
		}

		//*****************************************************************************
		//
		// <summary>
		// Remove the model attribute from the list view
		// </summary>
		//
		//*****************************************************************************
		public void Remove(string title, IDataDrivenAttributeModel attribute)
		{
			// A row is removed only when both its model Name and its exact, case-sensitive title
			// match, unlike the case-insensitive check in Contains. Only the first such row is
			// removed.
			ListViewItem found = null;
			foreach (ListViewItem item in innerListView.Items)
				if ((item.Tag is IDataDrivenAttributeModel) && ((item.Tag as IDataDrivenAttributeModel).Name == attribute.Name) && title == item.Text)
				{
					found = item;
					break;
				}

			if (found != null)
				found.Remove();
		}

		//*****************************************************************************
		//
		// <summary>
		// Returns if it contains the title
		// </summary>
		//
		//*****************************************************************************
		public bool Contains(string title)
		{
			// This is a linear scan of every row, comparing titles with ignoreCase set to true.
			foreach (ListViewItem item in innerListView.Items)
				if (String.Compare(item.Text, title, true) == 0)
				{
					return true;
				}

			return false;
		}
		#endregion
		#region Event Handlers

		//*****************************************************************************
		//
		// <summary>
		// Event handler for on attribute dragged event
		// </summary>
		//
		//*****************************************************************************
		private void OnAttributeDragged(object sender, ItemDragEventArgs e)
		{
			// Only left-button drags start drag-drop.
			if (e.Button != MouseButtons.Left)
				return;

			IDataDrivenAttributeModel attribute = this.Selected;
			if (attribute == null)
				return;

			// The model object itself is the drag data, so a drop target receives the
			// IDataDrivenAttributeModel.
			innerListView.DoDragDrop(attribute, DragDropEffects.Copy);
		}

		//*****************************************************************************
		//
		// <summary>
		// Event handler for on attribute selected event
		// </summary>
		//
		//*****************************************************************************
		private void OnAttributeSelected(object sender, EventArgs e)
		{
			// A non-null Selected means exactly one row is selected, which makes SelectedItems[0]
			// valid below.
			IDataDrivenAttributeModel attribute = this.Selected;
			if ((attribute == null) || (AttributeSelected == null))
				return;

			AttributeSelected(innerListView.SelectedItems[0].Text, attribute);
		}

		//*****************************************************************************
		//
		// <summary>
		// Event handler for key down by key
		// </summary>
		//
		//*****************************************************************************
		private void OnAttributeKeyDown(object sender, KeyEventArgs e)
		{
			// Return reuses the double-click path, so the keyboard and the mouse raise the same
			// event.
			if (e.KeyCode == Keys.Return)
				OnAttributeSelected(sender, EventArgs.Empty);
		}
		#endregion

		#region Component Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.innerListView = new BaseListView();
			this.SuspendLayout();
			// 
			// innerListView
			// 
			this.innerListView.Dock = DockStyle.Fill;
			this.innerListView.Location = new Point(0, 0);
			this.innerListView.Name = "innerListView";
			this.innerListView.Size = new Size(270, 388);
			this.innerListView.TabIndex = 0;
			// 
			// ModelAttributesListView
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.innerListView);
			this.Name = "ModelAttributesListView";
			this.Size = new Size(270, 388);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
