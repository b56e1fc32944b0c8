/*
 * Storage front contract with the same upload, download, delete, exists and file-name operations
 * as IStorageEngine, plus RegisterStorageEngine for adding engines. It shares that contract's
 * namespace and session mode.
 */
using System;
using System.ServiceModel;

namespace LANBEREX.Infrastructure.Interface.Services
{
    [ServiceContract(Name = "IStorageService", Namespace = "http://schemas.ledgerworks.example/services/3.2.9/", SessionMode = SessionMode.Allowed)]
    public interface IStorageService
    {
        [OperationContract]
        void RegisterStorageEngine(IStorageEngine storageEngine);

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
