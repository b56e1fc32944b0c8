/*
 * Downloads files from the storage service into uniquely named temp files and remembers them in a
 * cache keyed by remote URI, so repeat requests reuse the local copy. With findLatest set, the
 * server is asked for a newer version based on the cached timestamp.
 */
using System;
using System.IO;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Services;
using Common.Logging;
using Microsoft.Practices.CompositeUI;
using TransferRequest = LANBEREX.Infrastructure.Interface.Services.TransferRequest;
using Microsoft.Practices.EnterpriseLibrary.Caching;

namespace LANBEREX.SmartClient.BusinessCore.Services
{
    public class StorageClientService : BaseModuleService, IStorageClientService
    {
        #region Fields

        private static readonly ILog Log = LogManager.GetLogger(typeof (StorageClientService));

        /// <summary>
        /// Maps remote URI strings to LocalFileInfo; every access to it goes through
        /// storageCacheLock.
        /// </summary>
        private ICacheManager storageCache;
        private Object storageCacheLock = new Object();
        #endregion

        public StorageClientService()
        {
            this.storageCache = this.CreateCache();
        }

        #region Properties

        [ServiceDependency]
        public IStorageService StorageService { protected get; set; }

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// The whole lookup and download runs under one lock, so concurrent requests for the same
        /// file download it only once.
        /// </summary>
        public LocalFileInfo Download(Uri remoteFilePath, bool findLatest)
        {
            lock (this.storageCacheLock)
            {
                LocalFileInfo localFileInfo = (LocalFileInfo)storageCache.GetData(remoteFilePath.ToString());

                // A cached entry whose local file has been deleted is treated as missing, and the
                // file is downloaded again in full.
                if ((localFileInfo == null) || (!File.Exists(localFileInfo.LocalLocation)))
                {
                    RemoteFileInfo remoteFileInfo = StorageService.Download(new TransferRequest { Location = remoteFilePath });
                    localFileInfo = CacheRemoteInfo(remoteFilePath, remoteFileInfo);
                }
                else if (findLatest)
                {
                    // Sends the cached timestamp with the request; a reply with null Data keeps
                    // the cached copy, and any other reply replaces it.
                    RemoteFileInfo remoteFileInfo = StorageService.Download(new TransferRequest { Location = remoteFilePath, Timestamp = localFileInfo.Timestamp });
                    if (remoteFileInfo.Data != null)
                    {
                        localFileInfo = CacheRemoteInfo(remoteFilePath, remoteFileInfo);
                    }
                }
                return localFileInfo;
            }
        }

        private LocalFileInfo CacheRemoteInfo(Uri remoteFilePath, RemoteFileInfo remoteFileInfo)
        {
            LocalFileInfo localFileInfo = new LocalFileInfo
            {
                LocalLocation = SaveFileLocally(remoteFileInfo),
                FileName = remoteFileInfo.FileName,
                Timestamp = remoteFileInfo.Timestamp
            };
            storageCache.Add(remoteFilePath.ToString(), localFileInfo);
            return localFileInfo;
        }

        private string SaveFileLocally(RemoteFileInfo remoteFileInfo)
        {
            // Puts a GUID in front of the file name, giving for example "<temp>/<guid>report.pdf",
            // so two URIs with the same file name get separate local files.
            string localFilePath = System.IO.Path.GetTempPath() + System.Guid.NewGuid().ToString() + remoteFileInfo.FileName;

            System.IO.File.WriteAllBytes(localFilePath, remoteFileInfo.Data);

            return localFilePath;
        }
        #endregion
    }
}
