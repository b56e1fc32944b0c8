using System;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Collections;

using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Infrastructure.Interface.EventArgs;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Drawing;
using LANBEREX.Infrastructure.Resources;
using IxmeVex.BusinessCore.Client.Views;

namespace IxmeVex.BusinessCore.Client.WorkItems
{
    /// <summary>
    /// Edit View for an Employee
    /// </summary>
    public class EmployeeEditWorkItem : EntityEditWorkItem    
    {
        /// <summary>
        /// Entity edit view for Employee
        /// </summary>
        IntegratedEmployeeEditView editView = null;
        /// <summary>
        /// Smart part info
        /// </summary>
        private WindowSmartPartInfo editViewSpInfo = null;       

        /// <summary>
        /// Formatted Employee
        /// </summary>
        private FormattedEmployee formattedEmployee = null;

        protected override void OnInitialized()
        {
            base.OnInitialized();
        }

        protected override void OnRunStarted()
        {
            base.OnRunStarted();
        }

        /// <summary>
        /// Create Entity Edit View
        /// </summary>
        protected override IxmeVex.BusinessCore.Client.Views.IIntegratedEntityEditView CreateEntityEditView()
        {
            // The view is kept in a field so CreateEmployee, EditEmployee and the title update can
            // reach it; those calls need this to have run first.
            return editView = SmartParts.AddNew<IntegratedEmployeeEditView>();
        }

        /// <summary>
        /// Get Edit View smart part info
        /// </summary>
        /// <returns></returns>
        protected override SmartPartInfo GetSmartPartInfo()
        {
            // Created once and reused, so later title changes edit the same info object that the
            // workspace was shown with.
            return editViewSpInfo ?? (editViewSpInfo = new WindowSmartPartInfo { Title = "Employee [Loading...]", Icon = Icon.FromHandle(IconResources.EmployeeEdit_16.GetHicon()) });   
        }

        /// <summary>
        /// Another employee has been opened in the same workspace
        /// </summary>
        /// <param name="e"></param>
        [EventSubscription("BusinessCore.EmployeeEditEmployeeChanged")]
        public void OnEmployeeChanged(object sender, EventArgs<FormattedEmployee> e)
        {
            formattedEmployee = e.Data;
        }
        
        /// <summary>
        /// Runs for every smart part added to this work item, so a part added after an employee was
        /// loaded is told which employee is current.
        /// </summary>
        protected override void OnSmartPartAdded(object smartPart)
        {
            base.OnSmartPartAdded(smartPart);

            // Nothing has been loaded yet, so there is no employee to announce.
            if (formattedEmployee == null) return; //abort

            // Descendants scope keeps the notice inside this work item, so other open employee
            // windows are not retitled.
            EventTopics["BusinessCore.EmployeeEditEmployeeChanged"].Fire(this, new EventArgs<FormattedEmployee>(formattedEmployee), this, PublicationScope.Descendants);
        }

        /// <summary>
        /// Create new employee
        /// </summary>
        public virtual void CreateEmployee()
        {
            this.editView.CreateEmployee();
        }

        /// <summary>
        /// Edit specified employee
        /// </summary>
        /// <param name="employeeId"></param>
        public virtual void EditEmployee(long employeeId)        
        {            
            this.editView.EditEmployee(employeeId);            
        }

        /// <summary>
        /// Employee Edit has loaded an Employee from the server.
        /// </summary>
        /// <param name="currentEmployee"></param>
        /// <returns></returns>
        /// <remarks>Don't rename without renaming in subscription as well.</remarks>
        [EventSubscription("BusinessCore.EmployeeEditEmployeeChanged", ThreadOption.UserInterface)]
        public void OnEmployeeEditEmployeeSelected(object sender, EventArgs<FormattedEmployee> e)
        {
            this.formattedEmployee = e.Data;
            // An EntityID of 0 marks an employee not yet saved, which has no name to show.
            if (this.formattedEmployee.EntityID != 0L)
            {
                this.editViewSpInfo.Title = "Employee [" + this.formattedEmployee.Entity.FullName + "]";
            }
            else 
            {
                this.editViewSpInfo.Title = "Employee [New]";
            }
            // The title change only reaches the window once the info is applied again.
            this.Workspaces["MainWorkspace"].ApplySmartPartInfo(this.editView, this.editViewSpInfo);
        }
    }
}
