using System;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using LANBEREX.Infrastructure.Library;

namespace LANBEREX.SmartClient.BusinessCore.Interface.Services
{
    /// <summary>
    /// Contract for pulling remote files to the local machine.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1005:AvoidExcessiveParametersOnGenericTypes", Justification = "Matches generated code")]
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Signatures must be the same as generated code")]
    [ServiceContract]
    public interface IStorageClientService
    {
        /// <summary>
        /// Get the file at the remote URI location and returned the local filesystem location of the saved file
        /// </summary>
        /// <param name="remoteFilePath">Remote file location</param>
        /// <param name="findLatest">Find only the latest version of the file</param>
        /// <returns>Local filesystem location of the file</returns>
        [OperationContract]
        LocalFileInfo Download( Uri remoteFilePath, Boolean findLatest );
    }
}
