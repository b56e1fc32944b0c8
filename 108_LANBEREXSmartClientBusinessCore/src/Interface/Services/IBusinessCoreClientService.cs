/*
 * Declares the WCF service contract that the smart client uses to load matters, clients and
 * employees, read the business-core configuration, search matters, properties and divisions, and
 * save matters. Entity results come back as Formatted wrappers. Matter searches are paged through
 * PageInfo into a PagedList.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using LANBEREX.BusinessCore.Interface.Configuration;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.SmartClient.BusinessCore.Interface.Services
{
    [SuppressMessage("Microsoft.Design", "CA1005:AvoidExcessiveParametersOnGenericTypes", Justification = "From Template")]
    [ServiceContract]
    public interface IBusinessCoreClientService
    {
        #region Private Implementation

        #region Matter

        [OperationContract]
        FormattedMatter GetMatterByNumber(string matterNumber);

        /// <summary>
        /// This overload of GetMatterByID adds a reload flag. FindEmployeesByCriteria and
        /// FindMattersByCriteriaSet take the same kind of flag.
        /// </summary>
        [OperationContract]
        FormattedMatter GetMatterByID(long matterID, bool reload);

        [OperationContract]
        FormattedMatter GetMatterByIDForEditing(long matterID);

        [OperationContract]
        FormattedMatter GetMatterByID(long matterID);
        
        #endregion

        #region Client

        [OperationContract]
        FormattedClient GetClientByID(long clientId);

        #endregion

        #region Employee

        [OperationContract]
        FormattedEmployee GetEmployeeByUserName(string userName);

        [OperationContract]
        IList<FormattedEmployee> FindEmployeesByCriteria(EmployeeSearchCriteria criteria, bool reload);

        [OperationContract]
        FormattedEmployee GetEmployeeByID(long employeeId);

        [OperationContract]
        FormattedEmployee GetEmployeeByUserID(long userId);

        #endregion

        #region BusinessCore
        
        [OperationContract]
        BusinessCoreConfig GetBusinessCoreConfig();
        
        #endregion

        #region Search

        [OperationContract]
        PagedList<FormattedMatter> FindMattersByCriteriaSet(MatterSearchCriteria criteria, PageInfo pageInfo);

        [OperationContract]
        PagedList<FormattedMatter> FindMattersByCriteriaSet(MatterSearchCriteria criteria, PageInfo pageInfo, bool reload);

        /// <summary>
        /// Returns only matter IDs rather than loaded FormattedMatter objects.
        /// </summary>
        [OperationContract]
        IList<long> FindMatterIdsForClient(MatterIdSearchCriteria criteria);

        /// <summary>
        /// propertyTypeId is nullable, so a caller may pass no type.
        /// </summary>
        [OperationContract]
        PropertyDataAggregate[] FindProperties(long? propertyTypeId);

        /// <summary>
        /// C# callers of this interface fill in the null default at compile time, so
        /// FindDivisions() passes a null PageInfo.
        /// </summary>
        [OperationContract]
        Division[] FindDivisions(PageInfo page = null);

        #endregion

        #region Update

        /// <summary>
        /// Takes the wrapper rather than a raw Matter, and returns a FormattedMatter from the save.
        /// </summary>
        [OperationContract]
        FormattedMatter SaveMatter(FormattedMatter formattedMatter);

        #endregion
        #endregion
    }
}
