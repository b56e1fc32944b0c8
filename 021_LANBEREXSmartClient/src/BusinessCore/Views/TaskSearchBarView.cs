/*
 * Task search bar whose advanced panel holds a "Show Completed Tasks" check box. The check box is
 * bound to a FormattedTaskSearchCriteria instance, which the bar exposes as its SearchCriteria. On
 * load, an employee binding source is filled from the business service.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.Infrastructure.Interface.Services;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
	[SmartPart]
	public class TaskSearchBarView : SearchBarView
	{
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.CheckEdit showCompletedCheckEdit;
		private BindingSource employeeBindingSource;
		private BindingSource criteriaBindingSource;

		public TaskSearchBarView()
		{
			InitializeComponent();

			// Assigned after InitializeComponent, which replaces the designer's type-only data
			// source with a live instance. The check box writes into it on each change.
			formattedCriteria = new FormattedTaskSearchCriteria();
			criteriaBindingSource.DataSource = formattedCriteria;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
            // Lists only the first 200 employees. The service call runs now, but Select is lazy,
            // so translation happens when the binding source enumerates.
            var allEmployees = BusinessCoreService.FindEmployeesByCriteria(new EmployeeSearchCriteria(), new PageInfo(0, 200)).Select(ea => new FormattedEmployee(EntityTranslatorService.Translate<Employee>(ea)));
            employeeBindingSource.DataSource = allEmployees;
		}

		private FormattedTaskSearchCriteria formattedCriteria;
		public override SearchCriteria SearchCriteria => formattedCriteria;

		/// <summary>
		/// Both services are injected by the CompositeUI container and must be set before OnLoad
		/// runs.
		/// </summary>
		[ServiceDependency]
		public IBusinessCoreService BusinessCoreService { get; set; }

		[ServiceDependency]
		public IEntityTranslatorService EntityTranslatorService { get; set; }

		protected override void Dispose(bool disposing)
		{
			// The components container owns both binding sources.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.showCompletedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.criteriaBindingSource = new BindingSource(this.components);
			this.employeeBindingSource = new BindingSource(this.components);
			((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).BeginInit();
			this.advancedPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.showCompletedCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.employeeBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// advancedPanel
			// 
			this.advancedPanel.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.advancedPanel.AppearanceCaption.Options.UseFont = true;
			this.advancedPanel.Controls.Add(this.showCompletedCheckEdit);
			this.advancedPanel.Size = new System.Drawing.Size(459, 64);
			// 
			// showCompletedCheckEdit
			// 
			this.showCompletedCheckEdit.DataBindings.Add(new Binding("EditValue", this.criteriaBindingSource, "ShowCompleted", true, DataSourceUpdateMode.OnPropertyChanged));
			this.showCompletedCheckEdit.Location = new System.Drawing.Point(5, 29);
			this.showCompletedCheckEdit.Name = "showCompletedCheckEdit";
			this.showCompletedCheckEdit.Properties.Caption = "Show Completed Tasks";
			this.showCompletedCheckEdit.Size = new System.Drawing.Size(142, 19);
			this.showCompletedCheckEdit.TabIndex = 0;
			// 
			// criteriaBindingSource
			// 
			this.criteriaBindingSource.DataSource = typeof(FormattedTaskSearchCriteria);
			// 
			// employeeBindingSource
			// 
			this.employeeBindingSource.DataSource = typeof(FormattedEmployee);
			// 
			// TaskSearchBarView
			// 
			this.AdvancedOptionsVisible = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.Name = "TaskSearchBarView";
			this.Size = new System.Drawing.Size(459, 94);
			((System.ComponentModel.ISupportInitialize)(this.advancedPanel)).EndInit();
			this.advancedPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.showCompletedCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.criteriaBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.employeeBindingSource)).EndInit();
			this.ResumeLayout(false);
		}
    }
}
