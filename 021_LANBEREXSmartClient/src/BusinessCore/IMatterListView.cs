/*
 * Matter list contract built on the shared item-list view. It searches by keywords or by client
 * id, shows paged results together with the criteria that produced them, and fills the status type
 * lookups. Extension column values arrive in a separate call.
 */
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace LANBEREX.SmartClient.BusinessCore
{
    public interface IMatterListView : IItemListView
    {
        //-----------------------------------------------------------------------------------

        #region Properties

        FormattedMatter SelectedMatter { get; }

        bool AllowCreate { get; set; }
        bool LoadDefaultData { get; set; }

        #endregion


        #region Search Methods

        void ListByKeywords(string keywords);

        void ListByClient(long clientId);

        #endregion


        #region Update Methods

        /// <summary>
        /// Updates the view so it may display the results of the search performed in <see cref="ListByKeywords"/> or <see cref="ListByClient"/>.
        /// </summary>
        /// <param name="matters">The loaded items.</param>
        void UpdateView(IPagedList<FormattedMatter> matters, MatterSearchCriteria criteria);

        void UpdateLookupData(IList<MatterStatusTypeInfo> matterStatusTypes);

        /// <summary>
        /// The two overloads scope the list either to one client or to one employee.
        /// </summary>
        void SetContextMode(FormattedClient client);
        void SetContextMode(FormattedEmployee employee);

        /// <summary>
        /// The outer key is the matter object and the inner concurrent map goes from column name to
        /// value.
        /// </summary>
        void OnUpdateExtensionColumnValues(IDictionary<FormattedMatter, ConcurrentDictionary<string, object>> extensionValues);

        #endregion
    }
}
