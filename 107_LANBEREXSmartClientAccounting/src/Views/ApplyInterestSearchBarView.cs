/*
 * Search bar that gathers interest-calculation options and matter filters into one criteria object
 * with nested matter criteria. The calculation controls are bound to the criteria through
 * criteriaBindingSource, but the matter-filter controls have no bindings, so OnSearchClick copies
 * their values into the matter criteria before the base search runs. OnLoad runs its setup once:
 * it attaches selectors to the client and person editors, loads the category list and points the
 * binding sources at the live criteria. SetCriteria swaps in another criteria object and rebinds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.BusinessCore.Views.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using SelbeRa.Accounting.Resources;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views
{
	[SmartPart]
	public partial class ApplyInterestSearchBarView : SearchBarView
	{
		private UIApplyInterestSearchCriteria searchCriteria;
		private UIMatterSearchCriteria matterCriteria;

		public ApplyInterestSearchBarView()
		{
			this.InitializeComponent();
			this.searchCriteria = new UIApplyInterestSearchCriteria();
			// The matter criteria is the nested object of searchCriteria, so values written to it
			// travel with the criteria the search returns.
			this.matterCriteria = this.searchCriteria.MatterCriteria;

			// Each filter editor's Enabled follows its check box, which greys out unused filters;
			// OnSearchClick still checks the boxes itself before reading any editor.
			this.clientButtonEdit.DataBindings.Add("Enabled", this.clientCheckEdit, "Checked");
			this.matterNumberPanelControl.DataBindings.Add("Enabled", this.matterNumberCheckBox, "Checked");
			this.respPersonButtonEdit.DataBindings.Add("Enabled", this.respPersonCheckEdit, "Checked");
			this.actingPersonButtonEdit.DataBindings.Add("Enabled", this.actingPersonCheckEdit, "Checked");
			this.matterCategoryCheckedComboBoxEdit.DataBindings.Add("Enabled", this.matterCategoryCheckEdit, "Checked");
			this.openedPeriodPanelControl.DataBindings.Add("Enabled", this.openedPeriodCheckEdit, "Checked");

			this.actingPersonCheckEdit.Properties.Caption = UIResources.ActingPerson + ":";
			this.respPersonCheckEdit.Properties.Caption = UIResources.ResponsiblePerson + ":";
		}

		public override LANBEREX.SmartClient.Infrastructure.Interface.SearchCriteria SearchCriteria
		{
			get
			{
				return this.searchCriteria;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			// Keeps a repeated load from adding duplicate selectors to the WorkItem or rebinding
			// the sources.
			if (this.HasLoaded)
				return;

			base.OnLoad(e);

			ClientSelector clientSelector = new ClientSelector(this.clientButtonEdit);
			this.WorkItem.Items.Add(clientSelector);

			EmployeeSelector respPersonSelector = new EmployeeSelector(this.respPersonButtonEdit);
			this.WorkItem.Items.Add(respPersonSelector);

			EmployeeSelector actingPersonSelector = new EmployeeSelector(this.actingPersonButtonEdit);
			this.WorkItem.Items.Add(actingPersonSelector);

			// Values are translated to PropertyValue and sorted by Name; the category combo shows
			// Name and stores Value, which OnSearchClick casts to string.
			IList<PropertyValue> matterPropertyValues = this.BusinessCoreService.FindPropertyValues(9).Select(pv => this.EntityTranslatorService.Translate<PropertyValue>(pv)).OrderBy(pva => pva.Name).ToList<PropertyValue>();

			// Until now the binding sources hold only the types set in the designer, so the
			// controls show no data before this point.
			this.criteriaBindingSource.DataSource = this.searchCriteria;
			this.matterCriteriaBindingSource.DataSource = this.matterCriteria;
			this.matterCategoryBindingSource.DataSource = matterPropertyValues;
		}

		protected override void OnSearchClick(SearchEventArgs e)
		{
			// Unchecked box or empty editor both give null; otherwise the EditValue is cast to
			// FormattedClient and its ClientID is used.
			this.matterCriteria.ClientID = this.clientCheckEdit.Checked ? this.clientButtonEdit.EditValue == null ? null : new long?(((BusinessCore.BusinessEntities.FormattedClient)this.clientButtonEdit.EditValue).ClientID) : new long?();
			this.matterCriteria.ActingPersonID = this.actingPersonCheckEdit.Checked ? this.actingPersonButtonEdit.EditValue == null ? null : new long?(((BusinessCore.BusinessEntities.FormattedEmployee)this.actingPersonButtonEdit.EditValue).EmployeeID) : new long?();
			this.matterCriteria.ResponsiblePersonID = this.respPersonCheckEdit.Checked ? this.respPersonButtonEdit.EditValue == null ? null : new long?(((BusinessCore.BusinessEntities.FormattedEmployee)this.respPersonButtonEdit.EditValue).EmployeeID) : new long?();
			// Only items with CheckState.Checked are collected; a ticked box with no items checked
			// gives an empty array, not null.
			this.matterCriteria.MatterCategories = this.matterCategoryCheckEdit.Checked ? this.matterCategoryCheckedComboBoxEdit.Properties.Items.Cast<DevExpress.XtraEditors.Controls.CheckedListBoxItem>().Where<DevExpress.XtraEditors.Controls.CheckedListBoxItem>((ci => ci.CheckState == CheckState.Checked)).Select<DevExpress.XtraEditors.Controls.CheckedListBoxItem, object>((ci => ci.Value)).Cast<string>().ToArray<string>() : null;
			// Empty text counts as no bound, so a filled min with an empty max filters from the
			// min only.
			this.matterCriteria.MatterNumberMin = this.matterNumberCheckBox.Checked && !string.IsNullOrEmpty(this.minMatterNumberTextBox.Text) ? this.minMatterNumberTextBox.Text : null;
			this.matterCriteria.MatterNumberMax = this.matterNumberCheckBox.Checked && !string.IsNullOrEmpty(this.maxMatterNumberTextEdit.Text) ? this.maxMatterNumberTextEdit.Text : null;
			this.matterCriteria.OpenedOnMin = this.openedPeriodCheckEdit.Checked ? new DateTime?(this.billedMinDateEdit.DateTime) : new DateTime?();
			this.matterCriteria.OpenedOnMax = this.openedPeriodCheckEdit.Checked ? new DateTime?(this.billedMaxDateEdit.DateTime) : new DateTime?();
			// Runs last so the base search sees the matter criteria just filled in.
			base.OnSearchClick(e);
		}

		public void SetCriteria(UIApplyInterestSearchCriteria criteria)
		{
			this.searchCriteria = criteria;
			// matterCriteria must follow the new object, or OnSearchClick would write filters into
			// the old criteria.
			this.matterCriteria = criteria.MatterCriteria;

			this.criteriaBindingSource.DataSource = this.searchCriteria;
			this.matterCriteriaBindingSource.DataSource = this.matterCriteria;
		}

		/// <summary>
		/// Both services are injected by CompositeUI and are used by OnLoad to fill the category
		/// list.
		/// </summary>
		[ServiceDependency]
		public IBusinessCoreService BusinessCoreService { get; set; }
		[ServiceDependency]
		public IEntityTranslatorService EntityTranslatorService { get; set; }
	}
}
