/*
 * Storage backend contract: Upload returns a TransferRequest, Download takes a TransferRequest,
 * and files are deleted, checked or named by Uri.
 */
using System;
using System.ServiceModel;

namespace LANBEREX.Infrastructure.Interface.Services
{
    [ServiceContract(Name = "IStorageEngine", Namespace = "http://schemas.ledgerworks.example/services/3.2.9/", SessionMode = SessionMode.Allowed)]
    public interface IStorageEngine
    {
        /// <summary>
        /// Scheme has no OperationContract, so it is not one of the service's operations.
        /// </summary>
        string Scheme { get; }

        [OperationContract]
        TransferRequest Upload(RemoteFileInfo data);

        [OperationContract]
        RemoteFileInfo Download(TransferRequest filePath);

        [OperationContract]
        bool Delete(Uri filePath);

        [OperationContract]
        bool Exists(Uri filePath);

        [OperationContract]
        string GetFileName(Uri filePath);
    }
}
