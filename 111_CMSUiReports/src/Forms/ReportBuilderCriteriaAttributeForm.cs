/*
 * Lets the user pick one data driven attribute from a ModelAttributesTreeView. Callers pass the
 * candidates through AttributeModels, may preselect one, show the form, and then read
 * SelectedAttribute or SelectedAttributeKey. Choosing an attribute in the tree closes the form
 * with OK, just like Save.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Ui.Reports.Forms;

namespace CMS.Ui.Reports.Forms
{
	/// <summary>
	/// Form for selecting a data driven attribute for report criteria.
	/// </summary>
	public partial class ReportBuilderCriteriaAttributeForm : CMS.Ui.Forms.CMSForm
	{
		/// <summary>
		/// Write only; the dictionary goes straight to the tree view.
		/// </summary>
		public Dictionary<string, IDataDrivenAttributeModel> AttributeModels
		{
			set
			{
				this.modelAttributeTreeView.AttributeModels = value;
			}
		}

		public IDataDrivenAttributeModel SelectedAttribute
		{
			get { return this.modelAttributeTreeView.Selected; }

			set { this.modelAttributeTreeView.Selected = value; }
		}

		public string SelectedAttributeKey
		{
			get { return this.modelAttributeTreeView.SelectedKey; }
		}

		private ModelAttributesTreeView modelAttributeTreeView = null;

		public ReportBuilderCriteriaAttributeForm()
		{
			InitializeComponent();
			CustomInitializeComponent();
		}

		private void CustomInitializeComponent()
		{
			this.Text = string.Format(Text, DomainManager.Instance.Domain);

			this.modelAttributeTreeView = new ModelAttributesTreeView();
			this.modelAttributeTreeView.Dock = DockStyle.Fill;
			this.modelAttributeTreeView.AttributeSelected += new ModelAttributesTreeView.AttributeSelectedHandler(OnModelAttributeSelected);
			this.fillPanel.Controls.Add(this.modelAttributeTreeView);
		}

		/// <summary>
		/// Selecting an attribute acts as Save, so a single choice ends the dialog.
		/// </summary>
		private void OnModelAttributeSelected(string name, IDataDrivenAttributeModel attribute)
		{
			this.OnSaveClicked(this, EventArgs.Empty);
		}

		private void OnSaveClicked(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void OnCancelClicked(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
}
