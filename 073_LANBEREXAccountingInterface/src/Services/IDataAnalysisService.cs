/*
 * Declares the data analysis service: tasks are queued for fact processing and marked processed or
 * failed, cubes are built from a name and criteria, their data fetched as a stream by id, and
 * layouts saved, listed, read and deleted.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using LANBEREX.Accounting.Interface.DataTypes;
using System.IO;
using LANBEREX.Infrastructure.Interface.Exceptions;
using LANBEREX.Infrastructure.Security;

namespace LANBEREX.Accounting.Interface.Services
{
    [ServiceContract]
    public interface IDataAnalysisService
    {
        /// <summary>
        /// MarkAsProcessed and MarkAsFailed have no OperationContract, so the service contract does
        /// not expose them.
        /// </summary>
        void MarkAsProcessed(long taskId);

        void MarkAsFailed(long taskId, Exception ex);

        #region Methods
        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ApplicationFault))]
        void QueueForProcessing(IEnumerable<FactProcessTaskInfo> tasks);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ApplicationFault))]
        CubeDataSetInfo MakeCube(string cubeName, string criteriaData);

        /// <summary>
        /// From here on, operations declare only AuthenticationFault, not ApplicationFault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        Stream GetCubeData(Guid id);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        long SaveLayout(CubeLayoutData data);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        void DeleteLayout(long layoutId);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        IList<CubeLayoutInfo> FindLayouts(string cubeName);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        CubeLayoutData GetLayout(long layoutId);
        #endregion
    }
}
