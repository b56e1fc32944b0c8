/*
 * Employee list contract built on the shared item-list view. It searches by keywords and takes
 * paged formatted results with the criteria used. The selected employee is exposed as a domain
 * Employee rather than a formatted one.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;

namespace LANBEREX.SmartClient.BusinessCore.Views
{
    public interface IEmployeeListView : IItemListView
    {
        //-----------------------------------------------------------------------------------
        
        #region Properties

        Employee SelectedEmployee { get; }

        bool LoadDefaultData { get; set; }

        #endregion


        #region Search Methods

        void ListByKeywords(string keywords);

        #endregion

        #region Update Methods

        void OnUpdateData(IPagedList<FormattedEmployee> employees, UIEmployeeSearchCriteria criteria);

        #endregion
    }
}
