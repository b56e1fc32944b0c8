/*
 * Acts as a data-driven CRUD hook that does work only on delete. After an object is deleted, its
 * watch date task activity data is removed through WatchDateTaskActivityPersistence, keyed by the
 * object's ID. Every other pre and post hook returns true without doing anything.
 */
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Data.Workflow.Activities;

namespace CMS.Business.Workflow.Activities
{
    /// <summary>
    /// Defines the hook that removes the watch task activity data of a deleted object
    /// </summary>
    public class WatchTaskActivityHook : IDDServerCrudHook
    {
        #region ctor

        /// <summary>
        /// The hook holds no fields, so construction sets up nothing.
        /// </summary>
        public WatchTaskActivityHook()
        {
        }

        #endregion

        #region IDDServerCrudHook Members

        public bool PreCreateHook( IDataDrivenInfo ddInfo, IUserInfo userInfo )
        {
            return true;
        }

        public bool PostCreateHook( IDataDrivenInfo ddInfo, IUserInfo userInfo )
        {
            return true;
        }

        public bool PreUpdateHook( IDataDrivenInfo ddInfo, IUserInfo userInfo )
        {
            return true;
        }

        public bool PostUpdateHook( IDataDrivenInfo ddInfo, IUserInfo userInfo )
        {
            return true;
        }

        public bool PreDeleteHook( IDataDrivenInfo ddInfo, IUserInfo userInfo )
        {
            // Nothing is cleaned up before the delete, so the watch data is left in place if the
            // delete itself does not happen.
            return true;
        }

        public bool PostDeleteHook( IDataDrivenInfo ddInfo, IUserInfo userInfo )
        {
            // The hook returns whatever the persistence Delete reports, so a failed removal comes
            // back as false.
            return WatchDateTaskActivityPersistence.Instance.Delete( ddInfo.ID );
        }

        public bool PreArchiveHook( IDataDrivenInfo ddInfo, IUserInfo userInfo )
        {
            return true;
        }

        public bool PostArchiveHook( IDataDrivenInfo ddInfo, IUserInfo userInfo )
        {
            return true;
        }

        public bool PreReactivateHook( IDataDrivenInfo ddInfo, IUserInfo userInfo )
        {
            return true;
        }

        public bool PostReactivateHook( IDataDrivenInfo ddInfo, IUserInfo userInfo )
        {
            return true;
        }

        #endregion
    }
}
