/*
 * Opens an employee editor by specializing the generic entity edit work item. It swaps in an
 * EmployeeEditView and its own window info, and keeps the selected FormattedEmployee from the
 * EmployeeEditEmployeeSelected topic. It uses that employee to retitle the window and to
 * rebroadcast the selection to smart parts added later. CreateEmployee and EditEmployee forward
 * straight to the view, which exists only once the base OnRunStarted has called
 * CreateEntityEditView.
 */
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.BusinessCore.Constants;
using LANBEREX.SmartClient.BusinessCore.Views;
using Microsoft.Practices.CompositeUI.EventBroker;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Resources;
using IconResources = LANBEREX.Infrastructure.Resources.IconResources;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.BusinessCore.WorkItems
{
    public class EmployeeEditWorkItem : EntityEditWorkItem
    {
        private EmployeeEditView editView;
        private WindowSmartPartInfo editViewSpInfo;
        private FormattedEmployee formattedEmployee;

        protected override void OnInitialized()
        {
            base.OnInitialized();
        }

        protected override void OnRunStarted()
        {
            base.OnRunStarted();
        }

        protected override IEntityEditView CreateEntityEditView()
        {
            // Stores a typed EmployeeEditView reference for CreateEmployee, EditEmployee and the
            // title updates, while the base class keeps the same object as IEntityEditView.
            return editView = SmartParts.AddNew<EmployeeEditView>();
        }


        protected override SmartPartInfo GetSmartPartInfo()
        {
            // Built once and cached, so later title changes mutate the same object. Being a
            // WindowSmartPartInfo, its icon is disposed by the base OnRunStarted right after the
            // view is shown.
            if (editViewSpInfo == null)
            {
                editViewSpInfo = new WindowSmartPartInfo
                {
                    Title = "Employee [Loading...]",
                    Icon = Icon.FromHandle(IconResources.EmployeeEdit_16.GetHicon())
                };
            }

            return editViewSpInfo;
        }

        /// <summary>
        /// Runs on the publisher's thread and only records the employee. The UI-thread subscription
        /// further down records it as well and also retitles the window.
        /// </summary>
        [EventSubscription(EventTopicNames.EmployeeEditEmployeeSelected)]
        public void OnEmployeeChanged(object sender, EventArgs<FormattedEmployee> e)
        {
            formattedEmployee = e.Data;
        }

        protected override void OnSmartPartAdded(object smartPart)
        {
            base.OnSmartPartAdded(smartPart);

            // Until an employee has been selected there is nothing to rebroadcast; the base call
            // above has already handled the generic entity topic.
            if (formattedEmployee == null)
            {
                return;
            }

            // Re-fires the stored employee to this work item's descendants, so a smart part added
            // after the selection still receives the current employee.
            EventTopics[EventTopicNames.EmployeeEditEmployeeSelected].Fire(this, new EventArgs<FormattedEmployee>(formattedEmployee), this, PublicationScope.Descendants);
        }

        #region IEmployeeEditView Members

        public virtual void CreateEmployee()
        {
            editView.CreateEmployee();
        }

        public virtual void EditEmployee(long employeeId)
        {
            editView.EditEmployee(employeeId);
        }

        #endregion

        [EventSubscription(EventTopicNames.EmployeeEditEmployeeSelected, ThreadOption=ThreadOption.UserInterface)]
        public void OnEmployeeEditEmployeeSelected(object sender, EventArgs<FormattedEmployee> e)
        {
            formattedEmployee = e.Data;
            
            // An EntityID of 0 gives the title "Employee [New]". Any other ID gives "Employee ["
            // plus the entity's FullName plus "]".
            if (formattedEmployee.EntityID != 0)
            {
                editViewSpInfo.Title = "Employee [" + formattedEmployee.Entity.FullName + "]";
            }
                
            else
            {
                editViewSpInfo.Title = "Employee [New]";
            }
            
            // Reapplies the mutated info so the main workspace refreshes the window caption.
            Workspaces["MainWorkspace"].ApplySmartPartInfo(editView, editViewSpInfo);
        }
    }
}
