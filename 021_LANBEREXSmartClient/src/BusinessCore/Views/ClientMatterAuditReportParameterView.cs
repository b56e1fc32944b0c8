/*
 * Collects the options for an audit report of client and matter changes and turns them into an
 * AuditEntryCriteria. Two check boxes switch the date and employee filters on through data
 * bindings, and an EmployeeSelector registered at load time fills the employee editor that
 * GetCriteria reads.
 */
using LANBEREX.SmartClient.BusinessCore.Controllers;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using System;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Library.Collections;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace LANBEREX.SmartClient.BusinessCore.Views {
	[SmartPartAttribute] 
    public partial class ClientMatterAuditReportParameterView: ReportParameterView {
        public ClientMatterAuditReportParameterView() 
        {
            InitializeComponent();

            // The bindings keep each editor disabled until its check box is ticked, and they can
            // only be added after InitializeComponent has created the controls.
            datePanelControl.DataBindings.Add("Enabled", periodCheckEdit, "Checked");
            this.employeeButtonEdit.DataBindings.Add("Enabled", this.employeeCheckEdit, "Checked");
            
        }

        protected override void OnLoad( EventArgs e )
        {
            EmployeeSelector selector = new EmployeeSelector( this.employeeButtonEdit );
            // The WorkItem's item collection holds the only reference to the selector.
            this.WorkItem.Items.Add( selector );
        }

        public AuditEntryCriteria GetCriteria() {
            // Unticked filters leave their fields null. UserID is set only when the editor holds a
            // FormattedEmployee, so an empty editor gives null. The fixed event names limit the
            // request to client and matter changes.
            var criteria = new AuditEntryCriteria() {
                MinDateTime = periodCheckEdit.Checked ? minDateEdit.DateTime : null,
                MaxDateTime = periodCheckEdit.Checked ? maxDateEdit.DateTime : null,
                UserID = employeeCheckEdit.Checked && this.employeeButtonEdit.EditValue != null && this.employeeButtonEdit.EditValue is FormattedEmployee ? ((FormattedEmployee)this.employeeButtonEdit.EditValue).Entity.UserID : null,
                EventName = new string[]{"BusinessCore.ClientChanged","BusinessCore.MatterChanged" },
            };

            return criteria;
        }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService {get;set;}
    }
}
