/*
 * Builds the document folder structure for an info record from a data-driven model's folder
 * profile, preferring the profile persisted for the model and falling back to the model's own
 * Profile; both entry points log any exception and return normally.
 */
using System;
using CMS.Business.DataDriven;
using CMS.Business.Doc.Folder;
using CMS.Business.Util;
using System.Linq;

namespace CMS.Data.Archive
{
    public class ArchiveFolderUtil
    {
        private ArchiveFolderUtil()
        {
        }

        #region public properties

        /// <summary>
        ///     Retrieves the singleton instance.
        /// </summary>
        public static ArchiveFolderUtil Instance
        {
            get { return instance; }
        }

        /// <summary>Retrieves the session instance.</summary>
        /// <value>Session.</value>
        public IDocumentFolderMgmtSession Session => DocumentFolderMgmtSessionSingleton.Instance;

        #endregion

        #region public methods

        /// <summary>
        /// Creates the folder profile through the management session; a null model or a null
        /// session does nothing.
        /// </summary>
        public void CreateNew(int infoId, IDataDrivenModel model)
        {
            if (model is null) return;

            try
            {
                var session = Session;
                if (session != null)
                {
                    var list = DataDrivenModelProfilePersistence.Instance.Get(model.ID);
                    session.CreateFolderProfile(infoId, (list == null) ? model.Profile : list.ToArray());
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        /// <summary>
        /// Resolves the folder path of each profile item for the record, passing true as the last
        /// argument; an invalid id or a null model does nothing.
        /// </summary>
        public void Upgrade(int infoId, IDataDrivenModel model)
        {
            if (infoId == InfoBase.INVALID_ID || model == null) return;
            try
            {
                var profile = DataDrivenModelProfilePersistence.Instance.Get(model.ID);
                if (profile == null)
                    profile = model.Profile.ToList();
                foreach (var item in profile)
                {
                    DocumentFolderMgmtSessionSingleton.Instance.GetFolderPath(infoId, InfoBase.INVALID_ID, item, true);
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
        }

        #endregion

        #region private fields and properties
        /// <summary>
        /// Created once when the type initialises; the private constructor keeps this the only
        /// instance.
        /// </summary>
        private static ArchiveFolderUtil instance = new ArchiveFolderUtil();
        #endregion
    }
}
