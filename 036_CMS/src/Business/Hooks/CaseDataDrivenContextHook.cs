/*
 * Sends case lifecycle events to CaseDataDrivenContextHookQueueManager, which writes each case's
 * context label as "Case" or "Archived Case". PostUpdateHook returns true without touching the
 * queue; the refresh after an update goes through PostUpdateHookEx instead.
 */
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Data.Hooks;
using System.Collections.Concurrent;

namespace CMS.Business.Hooks {
    public class CaseDataDrivenContextHook : DataDrivenContextHook, IDDMatterCrudHook {

        public CaseDataDrivenContextHook() {
        }

        public override bool PostCreateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo) {
            return CaseDataDrivenContextHookQueueManager.Instance.Create(ddInfo, userInfo, "Case");
        }

        public override bool PostUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo) {
            return true;
        }

        /// <summary>
        /// Picks "Archived Case" when the case persistence session reports the case closed and
        /// "Case" otherwise. Update then deletes the stored context and saves it again under that
        /// label.
        /// </summary>
        public bool PostUpdateHookEx(IDataDrivenInfo ddInfo, IUserInfo userInfo) {
            return CaseDataDrivenContextHookQueueManager.Instance.Update(
                ddInfo, userInfo, 
                (CMS.Business.DataDriven.Persistence.DataDrivenCasePersistenceSession.Instance.IsClosed(ddInfo.ID))
                    ? "Archived Case"
                    : "Case");
        }

        /// <summary>
        /// Writes straight to EntityContextPersistence without going through the queue, so it runs
        /// on the caller's thread even when the worker thread is on.
        /// </summary>
        public bool PostUpdateNameHook(IDataDrivenInfo ddInfo, IUserInfo userInfo) {
            return EntityContextPersistence.Instance.UpdateName(ddInfo.ID, ddInfo.Name);
        }

        public override bool PostDeleteHook(IDataDrivenInfo ddInfo, IUserInfo userInfo) {
            return CaseDataDrivenContextHookQueueManager.Instance.Delete(ddInfo, userInfo);
        }

        public override bool PostArchiveHook(IDataDrivenInfo ddInfo, IUserInfo userInfo) {
            return CaseDataDrivenContextHookQueueManager.Instance.Update(
                ddInfo, userInfo,
                 "Archived Case");
        }

        public override bool PostReactivateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo) {
            return CaseDataDrivenContextHookQueueManager.Instance.Update(
                ddInfo, userInfo,
                "Case");
        }

        public bool PostConvertHook(ICaseInfoDescriptor caseDes, IUserInfo userInfo) {
            return EntityContextPersistence.Instance.UpdateModel(caseDes.ID, caseDes.ModelId);
        }
    }
}
