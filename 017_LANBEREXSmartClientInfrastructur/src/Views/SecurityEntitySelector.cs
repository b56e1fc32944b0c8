using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using DevExpress.XtraEditors.Repository;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    /// <summary>
    /// Picks a user or group for an editor's button: the security entity list opens to choose one,
    /// and the chosen entity is the editor's value.
    /// </summary>
    public class SecurityEntitySelector : ItemSelector<UISecurityEntity>
    {
        private SecurityEntityListView selectorView;

        public SecurityEntitySelector(RepositoryItemButtonEdit buttonEdit)
            : base(buttonEdit)
        {
        }

        protected override IItemListView CreateItemListView()
        {
            if (selectorView == null)
            {
                selectorView = WorkItem.SmartParts.AddNew<SecurityEntityListView>();
                selectorView.ListViewMode = ListViewModes.SelectSingleMode;
            }
            return selectorView;
        }

        protected override string ItemSelectorTitle
        {
            get { return "Select User or Group"; }
        }

        public override object GetKey(UISecurityEntity item)
        {
            return item.SecurityGuid;
        }
    }
}
