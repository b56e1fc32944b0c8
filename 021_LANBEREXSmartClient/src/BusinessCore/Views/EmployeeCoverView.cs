/*
 * A view and its presenter that show one employee. When the view is attached, the presenter
 * fetches the job title and department properties from IBusinessCoreService, translates each into
 * a UIProperty, and passes them to OnUpdateLookUp, which fills the two combo boxes with their
 * values. The employee itself arrives through the EmployeeEditEmployeeChanged topic on the UI
 * thread, and UpdateData rebinds the field table to it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    /// <summary>
    /// The employee tab of the employee editor: the employee's number, job title and department
    /// (chosen from the job title and department properties), default rate and whether inactive.
    /// </summary>
    [SmartPart]
    public class EmployeeCoverView : BaseView, IEmployeeCoverView
    {
        private EmployeeCoverViewPresenter _presenter;
        /// <summary>
        /// Typed to FormattedEmployee, so the field bindings resolve before any employee arrives.
        /// </summary>
        private readonly BindingSource employeeBindingSource = new BindingSource { DataSource = typeof(FormattedEmployee) };
        private readonly ComboBoxEdit jobTitleComboBoxEdit = new ComboBoxEdit();
        private readonly ComboBoxEdit departmentComboBoxEdit = new ComboBoxEdit();

        public EmployeeCoverView()
        {
            var fields = new FieldTable { Dock = DockStyle.Top };
            fields.Add("Employee number", new TextEdit(), employeeBindingSource, "EmployeeNumber");
            // The bound value is the JobTitle text itself; the combo box only offers the values
            // sent to OnUpdateLookUp.
            fields.Add("Job title", jobTitleComboBoxEdit, employeeBindingSource, "JobTitle");
            fields.Add("Department", departmentComboBoxEdit, employeeBindingSource, "DepartmentName");
            fields.Add("Default rate", new TextEdit(), employeeBindingSource, "DefaultRate");
            fields.Add("Inactive", new CheckEdit(), employeeBindingSource, "Inactive");
            Controls.Add(fields);
        }

        [CreateNew]
        public EmployeeCoverViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        public void UpdateData(FormattedEmployee employee)
        {
            employeeBindingSource.DataSource = employee;
        }

        public void OnUpdateLookUp(UIProperty jobTitleList, UIProperty departmentList)
        {
            // Offers the raw Value of each property value; for example, a property whose values
            // are A and B offers exactly those two strings.
            jobTitleComboBoxEdit.Properties.Items.AddRange(jobTitleList.PropertyValues.Select(pv => pv.Value).ToArray());
            departmentComboBoxEdit.Properties.Items.AddRange(departmentList.PropertyValues.Select(pv => pv.Value).ToArray());
        }
    }

    /// <summary>
    /// Presenter of the employee tab: the job titles and departments, and the employee the editor
    /// has chosen.
    /// </summary>
    public class EmployeeCoverViewPresenter : BaseBusinessCorePresenter<IEmployeeCoverView>
    {
        protected override void OnViewSet()
        {
            // Lookups are pushed once, at the moment the view is attached.
            base.OnViewSet();
            View.OnUpdateLookUp(
                new UIProperty(EntityTranslatorService.Translate<Property>(BusinessCoreService.GetProperty(EmployeePropertyID.JobTitle))),
                new UIProperty(EntityTranslatorService.Translate<Property>(BusinessCoreService.GetProperty(EmployeePropertyID.Department))));
        }

        /// <summary>
        /// The UserInterface thread option marshals the handler onto the UI thread, so publishers
        /// may fire from any thread while the binding update stays on the control's thread.
        /// </summary>
        [EventSubscription("BusinessCore.EmployeeEditEmployeeChanged", ThreadOption.UserInterface)]
        public void OnEmployeeChanged(object sender, EventArgs<FormattedEmployee> e)
        {
            View.UpdateData(e.Data);
        }
    }
}
