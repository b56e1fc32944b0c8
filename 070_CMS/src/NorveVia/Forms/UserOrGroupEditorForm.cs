/*
 * Lets the user pick one security entity from a lookup list. On construction it fetches the
 * entities matching an empty criteria object from the profile service, projects each to its name
 * and security GUID, and binds that list to the lookup. The chosen row is read back through Value,
 * and the two buttons close the dialog with OK or Cancel.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;
using CMS.Business.Workflow.Requests;
using CMS.Business.Workflow;
using CMS.Ui.Forms;
using Microsoft.Practices.CompositeUI;

namespace NorveVia.Forms
{
    public partial class UserOrGroupEditorForm : CMSForm
    {
        public List<SecurityEntityWorkflowAggregate> securityEntityAggregates;

        /// <summary>
        /// The lookup's value member is Name, so setting Value selects by name rather than by GUID;
        /// setting null leaves the current selection as it is.
        /// </summary>
        public SecurityEntityWorkflowAggregate Value
        {
            get
            {
                return (SecurityEntityWorkflowAggregate)SecurityEntityLookUpEdit.GetSelectedDataRow();
            }
            set
            {
                if (value != null)
                {
                    SecurityEntityLookUpEdit.EditValue = value.Name;
                }
            }
        }

        public UserOrGroupEditorForm()
        {
            InitializeComponent();

            // This runs after InitializeComponent because the binding source it fills is created
            // there.
            LoadSecurityEntities();
        }

        private void LoadSecurityEntities()
        {
            SecurityEntityCriteria securityEntityCriteria = new SecurityEntityCriteria();

            securityEntityAggregates = ProfileService.FindSecurityEntities(securityEntityCriteria)
                .Select(se => new SecurityEntityWorkflowAggregate()
            {
                Name = se.SecurityEntity.Name,
                SecurityGuid = se.SecurityEntity.SecurityGuid
            }).ToList();

            securityEntityAggregateBindingSource.DataSource = securityEntityAggregates;
        }

        private void selectButton_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private IProfileService ProfileService
        {
            get { return Module.WorkItem.Services.Get<IProfileService>(); }
        }

    }
}
