/*
 * Edits a multi report: its name, category and description, a set of checked user roles, and an
 * ordered list of existing reports moved in from a reports tree view. Assigning Report only stores
 * the object. OnLoad then builds the role list and pushes that object into the controls through
 * the private _Report setter, and reading Report rebuilds the object from the controls through the
 * _Report getter. A double click moves a report from the tree into the list, and Delete or
 * Backspace moves it back. A checked list row marks a merge report. Every edit goes through
 * OnDirty, which enables Save, and OnSaveClicked validates the input before closing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Reports;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Util;

namespace CMS.Ui.Reports.Forms
{
	/// <summary>
	/// Form for building a report that combines several existing reports.
	/// </summary>
	public partial class MultiReportBuilderForm : CMS.Ui.Forms.CMSForm
	{
		/// <summary>
		/// Gets and sets the IMultiReportInfo instance edited by this form.
		/// </summary>
		public IMultiReportInfo Report
		{
			// Each read copies the current control values into the stored object, so callers read
			// it after the dialog closes with OK.
			get
			{
				return _Report;
			}

			// Only stores the object, because the controls are filled later in OnLoad, after the
			// role items exist; it must be set before the form is shown.
			set
			{
				reportInfo = value;
			}
		}

		/// <summary>
		/// Cleared while the _Report setter fills the controls and set at the end of OnLoad.
		/// </summary>
		private bool loaded = false;
		/// <summary>
		/// True after any edit; it drives the Save button and the discard prompt in
		/// OnCancelledClicked.
		/// </summary>
		private bool dirty = false;
		private IMultiReportInfo reportInfo = null;
		/// <summary>
		/// Holds the reports still available to add; a report sits either here or in
		/// reportsListView, moved by OnReportDoubleClicked and OnReportsListViewKeyDown.
		/// </summary>
		private ReportsTreeView reportsTreeView = null;

		public MultiReportBuilderForm()
		{
			InitializeComponent();
			// Runs after InitializeComponent because it adds to reportsPanel and formats the title
			// text the designer created.
			CustomInitializeComponent();
		}

		/// <summary>
		/// The title holds a {0} placeholder filled with the domain. Text edits, role checks,
		/// report checks and drag reordering all reach OnDirty. MultiSelect is off, so the Delete
		/// handler only needs the first selected item.
		/// </summary>
		private void CustomInitializeComponent()
		{
			this.reportsTreeView = new ReportsTreeView(true);
			this.reportsTreeView.Dock = DockStyle.Fill;
			this.reportsPanel.Controls.Add(this.reportsTreeView);
			this.reportsTreeView.DoubleClick += new EventHandler(this.OnReportDoubleClicked);

			this.Text = string.Format(Text, DomainManager.Instance.Domain);

			this.nameTextBox.TextChanged += new EventHandler(this.OnDirty);
			this.categoryTextBox.TextChanged += new EventHandler(this.OnDirty);
			this.descriptionTextBox.TextChanged += new EventHandler(this.OnDirty);
			this.userRoleListView.ItemCheck += new ItemCheckEventHandler(this.OnSecurityRoleChecked);

			this.reportsListView.ItemChecked += new ItemCheckedEventHandler(this.OnReportItemChecked);
			this.reportsListView.KeyDown += new KeyEventHandler(this.OnReportsListViewKeyDown);
			this.reportsListView.OrderChanged += new EventHandler(this.OnReportOrderChanged);
			this.reportsListView.MultiSelect = false;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Each user role becomes a checkbox item tagged with its UserRoleInfo; the two
			// administrator roles start checked.
			ArrayList userRoles = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.User.GetAllUserRoles());
			foreach (UserRoleInfo userRole in userRoles)
			{
				ListViewItem item
					= this.userRoleListView.Items.Add(userRole.Name);
				item.Tag = userRole;
				if ((userRole.Name == "Administrator") || (userRole.Name == "Report Administrator"))
				{
					item.Checked = true;
				}
			}

			// Fills the controls from the object given to Report; this needs the role items added
			// above.
			this._Report = this.reportInfo;

			this.loaded = true;
			// Filling the text boxes fires TextChanged and marks the form dirty, so the flag and
			// the Save button are reset after loading.
			this.dirty = false;
			this.acceptButton.Enabled = false;
		}

		private void OnReportOrderChanged(object sender, EventArgs e)
		{
			this.OnDirty(this.reportsListView, EventArgs.Empty);
		}

		private void OnReportsListViewKeyDown(object sender, KeyEventArgs e)
		{
			// Delete or Backspace returns the selected report to the tree view.
			if ((e.KeyCode == Keys.Delete) || (e.KeyCode == Keys.Back))
			{
				if (this.reportsListView.SelectedItems.Count == 0)
				{
					return;
				}
	
				IReportInfo report = this.reportsListView.SelectedItems[0].Tag as IReportInfo;
				if (report == null)
				{
					return;
				}

				this.reportsListView.SelectedItems[0].Remove();
				this.reportsTreeView.Add(report);
				this.OnDirty(this.reportsListView, EventArgs.Empty);
			}
		}

		private void OnReportDoubleClicked(object sender, EventArgs e)
		{
			IReportInfo report = this.reportsTreeView.Report;
			if (report == null)
			{
				return;
			}

			// Multi reports cannot nest. Any other report is appended unchecked, with an empty
			// first cell under Merge Criteria, and is taken out of the tree.
			if (report is IMultiReportInfo)
			{
				MessageBox.Show("It is not possible to add a multi report to a multi report.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				ListViewItem item = new ListViewItem(string.Empty);
				item.SubItems.Add(report.Name);
				item.SubItems.Add(report.Category);
				item.Tag = report;
				item.Checked = false;
				this.reportsListView.Items.Add(item);
				this.reportsTreeView.Remove(report);
			}
		}

		private void OnReportItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// Runs on both check and uncheck. Each role of the report is found by exact name and
			// checked, and unchecking a report unchecks no role.
			OnDirty(reportsListView, EventArgs.Empty);

			//Check the security groups if any of the reports have a security group
			IReportInfo report = e.Item.Tag as IReportInfo;
			foreach (string securityRoleName in report.UserRoles)
			{
				foreach (ListViewItem listViewItem in this.userRoleListView.Items)
				{
					if (listViewItem.Text.Equals(securityRoleName))
					{
						listViewItem.Checked = true;
						break;
					}
				}
			}
		}

		private void OnSecurityRoleChecked(object sender, ItemCheckEventArgs e)
		{
			// ItemCheck fires before the change, so setting e.NewValue back to Checked cancels an
			// uncheck.
			ListViewItem userRole = this.userRoleListView.Items[e.Index];
			IUserRoleInfo userRoleInfo = userRole.Tag as IUserRoleInfo;
			if (userRoleInfo == null)
			{
				return;
			}

			//Administrators have access to all Reports
			if ((userRoleInfo.Name == "Administrator") || (userRoleInfo.Name == "Report Administrator"))
			{
				// The two administrator roles can never be unchecked, even by the loop in the
				// _Report setter that clears every role.
				e.NewValue = CheckState.Checked;
				return;
			}

			//If any one of the reports has the security group checked, disallow unchecking it
			foreach (ListViewItem item in this.reportsListView.CheckedItems)
			{
				// A role required by any checked report stays checked. Only a change that reaches
				// the end of this method marks the form dirty.
				IReportInfo report = item.Tag as IReportInfo;
				foreach (string securityRoleName in report.UserRoles)
				{
					if (securityRoleName.Equals(userRoleInfo.Name))
					{
						e.NewValue = CheckState.Checked;
						return;
					}
				}
			}

			this.OnDirty(this, EventArgs.Empty);
		}

		private void OnSaveClicked(object sender, System.EventArgs e)
		{
			List<string> errors = new List<string>();
			// All problems are collected before one message is shown. For example, an empty name
			// and no reports give a header citing '2' issue(s), followed by both lines.
			if (this.userRoleListView.CheckedItems.Count == 0)
			{
				errors.Add("Please select at least one Security User Role for this Report.");
			}

			if (string.IsNullOrEmpty(this.nameTextBox.Text))
			{
				errors.Add("Please enter the Name of this Report.");
			}

			if (string.IsNullOrEmpty(this.categoryTextBox.Text))
			{
				errors.Add("Please enter a Category for this Report.");
			}

			if (this.reportsListView.Items.Count == 0)
			{
				errors.Add("Please add at least one Column for this Report.");
			}

			if (errors.Count == 0)
			{
				// The caller then reads Report, which rebuilds the object from the controls.
				this.DialogResult = DialogResult.OK;
				this.dirty = false;
				this.Close();
			}
			else
			{
				StringBuilder allErrors = new StringBuilder();
				allErrors.AppendFormat("Please fix the following '{0}' issue(s) before attempting to save this report.", errors.Count);
				allErrors.AppendLine();
				allErrors.AppendLine();
				foreach (string error in errors)
				{
					allErrors.AppendLine(error);
				}

				MessageBox.Show(allErrors.ToString(), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void OnCancelledClicked(object sender, System.EventArgs e)
		{
			// Asks only when there are unsaved edits; answering No keeps the form open.
			if (this.dirty)
			{
				if (MessageBox.Show("There are unsaved changes to this report, are you sure you want to cancel?",
						string.Format("{0} - Discard Changes", DomainManager.Instance.Domain),
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
			}

			this.DialogResult = DialogResult.Cancel;
			this.dirty = false;
			this.Close();
		}

		private void OnDirty(object sender, EventArgs e)
		{
			this.dirty = true;
			// Save becomes enabled only after an edit.
			this.acceptButton.Enabled = this.dirty;
		}

		private IMultiReportInfo _Report
		{
			get
			{
				// Writes trimmed text and new lists into the same object that was assigned, so the
				// caller's instance changes in place.
				this.reportInfo.Name = this.nameTextBox.Text.Trim();
				this.reportInfo.Category = this.categoryTextBox.Text.Trim();
				this.reportInfo.Description = this.descriptionTextBox.Text.Trim();

				this.reportInfo.Reports = new List<IReportInfo>();
				this.reportInfo.MergeReports = new List<IReportInfo>();
				foreach (ListViewItem item in this.reportsListView.Items)
				{
					// Checked rows go to MergeReports and unchecked rows to Reports, each in list
					// view order. For example, rows A (checked), B, C give MergeReports [A] and
					// Reports [B, C].
					List<IReportInfo> list = item.Checked ? this.reportInfo.MergeReports : this.reportInfo.Reports;
					list.Add(item.Tag as IReportInfo);
				}

				List<string> userRoles = new List<string>();
				foreach (ListViewItem checkedUserRole in this.userRoleListView.CheckedItems)
				{
					// Roles are stored by display text, which the setter and OnReportItemChecked
					// match on.
					userRoles.Add(checkedUserRole.Text);
				}
				this.reportInfo.UserRoles = userRoles;

				return this.reportInfo;
			}

			set
			{
				this.reportInfo = value;
				this.loaded = false;

				this.reportInfo = value;
				this.nameTextBox.Text = this.reportInfo.Name;
				this.categoryTextBox.Text = this.reportInfo.Category;
				this.descriptionTextBox.Text = this.reportInfo.Description;

				// Clears the role checks before applying the saved ones; the ItemCheck handler
				// keeps the administrator roles checked.
				foreach (ListViewItem item in this.userRoleListView.Items)
				{
					item.Checked = false;
				}

				// Plain reports are added unchecked before merge reports are added checked, so a
				// reloaded list shows all plain reports first. Each one leaves the tree so it
				// cannot be added twice.
				foreach (IReportInfo report in this.reportInfo.Reports)
				{
					ListViewItem item = new ListViewItem(string.Empty);
					item.SubItems.Add(report.Name);
					item.SubItems.Add(report.Category);
					item.Tag = report;
					item.Checked = false;
					this.reportsListView.Items.Add(item);
					this.reportsTreeView.Remove(report);
				}

				foreach (IReportInfo mergeReport in this.reportInfo.MergeReports)
				{
					ListViewItem item = new ListViewItem(string.Empty);
					item.SubItems.Add(mergeReport.Name);
					item.SubItems.Add(mergeReport.Category);
					item.Tag = mergeReport;
					item.Checked = true;
					this.reportsListView.Items.Add(item);
					this.reportsTreeView.Remove(mergeReport);
				}

				// Saved role names are matched exactly against item text, and names with no
				// matching item are ignored.
				foreach (string securityRoleName in this.reportInfo.UserRoles)
				{
					foreach (ListViewItem listViewItem in this.userRoleListView.Items)
					{
						if (listViewItem.Text.Equals(securityRoleName))
						{
							listViewItem.Checked = true;
							break;
						}
					}
				}
			}
		}
	}
}
