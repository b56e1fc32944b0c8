using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    /// <summary>
    /// The "Association Types" settings page: the kinds of association between entities, clients,
    /// matters and employees (names each way, category, description), edited in a grid; the
    /// changes are saved together.
    /// </summary>
    [SmartPart]
    public class AssociationTypeConfigView : BaseView, ISettingsItemView, ICommitableView
    {
        private readonly BindingSource associationTypeBindingSource = new BindingSource();
        private ItemTrackingList<AssociationTypeDecorator> associationTypes;

        public AssociationTypeConfigView()
        {
            FieldTable.Grid(associationTypeBindingSource, this, false, "ForwardName", "ReverseName", "Category", "Description", "IsInternal");
        }

        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        public void LoadSettings()
        {
            associationTypes = new ItemTrackingList<AssociationTypeDecorator>(BusinessCoreService.FindAssociationTypes().Select(at => new AssociationTypeDecorator(at)).ToList());
            associationTypeBindingSource.DataSource = associationTypes;
        }

        /// <summary>Saves the added and changed types and deletes the removed ones.</summary>
        public bool Commit()
        {
            if (associationTypes == null)
                return true;
            Validate();
            BusinessCoreService.SaveAssociationTypes(
                associationTypes.GetChanges(EntityChangeType.Added | EntityChangeType.Updated).Select(at => at.Inner).ToArray(),
                associationTypes.GetChanges(EntityChangeType.Deleted).Select(at => at.AssociationTypeID).ToArray());
            LoadSettings();
            return true;
        }

        public void Cancel()
        {
        }
    }
}
