using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Ui.Forms;

namespace CMS.Ui.DataDriven.Render.Forms
{
	/// <summary>
	/// 	Form used to confirm address selection that has arisen from site checking
	/// </summary>
	public partial class AutoAddressConfirmationForm : Form
	{
		private List<string> selected = null;
		public List<string> Selected
		{
			get { return selected; }
		}

		/// <summary>
		/// Each inner list holds one row's column texts and is kept as the item's Tag, so Selected
		/// returns that same list. The title shows the domain and the row count.
		/// </summary>
		public List<List<string>> DataSet
		{
			set
			{
				listView.BeginUpdate();
				listView.Items.Clear();

				foreach (List<string> addressInfo in value)
				{
					listView.Items.Add(new ListViewItem(addressInfo.ToArray())).Tag = addressInfo;
				}

				listView.Sort();
				listView.EndUpdate();

				Text = String.Format("{0} - Confirm Address ({1} found)", DomainManager.Instance.Domain, listView.Items.Count);
			}
		}

		/// <summary>
		/// 	constructor
		/// </summary>
		public AutoAddressConfirmationForm(bool capscan = false)
		{
			InitializeComponent();
			listView.MultiSelect = false;
			listView.KeyDown += OnKeyDown;
			// Set as the form's CancelButton so Escape routes to OnCancel without a visible
			// button.
			var btn = new Button();
			CancelButton = btn;
			btn.Click += OnCancel;

			//Cap scan has a single line for the streetname, so this will allow that to display
			if (capscan)
			{
				// In this mode only the first column is shown; extra strings in a row still stay
				// in its Tag.
				listView.Columns.Remove(stateHeader);
				listView.Columns.Remove(postcodeHeader);
				listView.Width = 447;
				suburbHeader.Text = "Address";
				suburbHeader.Width = 250;
			}
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			// Enter behaves like a double-click on the selected row.
			if (e.KeyCode == Keys.Return)
			{
				OnDoubleClick(sender, EventArgs.Empty);
			}
		}

		/// <summary>
		/// 	Cancel and close
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnCancel(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// 	double click event - set and close
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnDoubleClick(object sender, EventArgs e)
		{
			// With nothing selected the form stays open and Selected remains null, as it also does
			// after cancelling.
			if (listView.SelectedItems.Count == 0)
			{
				return;
			}

			selected = listView.SelectedItems[0].Tag as List<string>;
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
