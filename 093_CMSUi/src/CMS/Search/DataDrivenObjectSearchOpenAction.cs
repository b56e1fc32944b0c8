/*
 * Handles only the properties action for data-driven search results. A contact entity, matched by
 * model id case-insensitively, is loaded by primary key and opened in the contact UI. Every other
 * descriptor is passed to DataDrivenInfoController. Other action types do nothing.
 */
using CMS.Business.DataDriven;
using CMS.Ui.DataDriven;
using CMS.Ui.Diary.Contact;

namespace CMS.Search
{
    public class DataDrivenObjectSearchOpenAction : ISearchResultOpenAction
    {
        IDataDrivenModel _model = null;

        public DataDrivenObjectSearchOpenAction(IDataDrivenModel model)
        {
            _model = model;
        }

        public void Execute(IDDInfoDescriptor oid, SearchResultOpenActionType actionType)
        {
            switch (actionType)
            {
                case SearchResultOpenActionType.PROPERTIES:
                    if ((oid is IDataDrivenEntityInfoDescriptor) && string.Compare((oid as IDataDrivenEntityInfoDescriptor).ModelId, KnownDataDrivenEntities.CONTACT, true) == 0)
                    {                        
                        // The contact is loaded from the result's own model id and id before it is
                        // opened.
                        ContactUiController.Open(EntityUtil.Instance.Session.FindByPrimaryKey(oid.ModelId, oid.ID));
                    }
                    else
                    {
                        DataDrivenInfoController.Instance.OnOpenItem(oid);
                    }
                    break;
            }
        }
    }
}
