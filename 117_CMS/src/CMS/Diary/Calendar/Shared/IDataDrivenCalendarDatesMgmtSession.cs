/*
 * Manages auto date details and the tasks linked to info objects by ID. It can list, create and
 * update the details, and it can link a task to an info attribute, update that link, or remove it.
 */
using System.Collections.Generic;

namespace CMS.Diary.Calendar.Shared
{
    public interface IDataDrivenCalendarDatesMgmtSession
    {
        #region Auto dates

        List<AutoDateDetails> GetAutoDateDetails();
        void CreateAutoDateDetails(AutoDateDetails autoDateDetails);
        void UpdateAutoDateDetails(AutoDateDetails autoDateDetails);
        List<AutoDateTask> GetTasksForInfo(int infoId);
        /// <summary>
        /// The task date is passed as a decimal, not a DateTime, and UpdateInfoTaskLink takes the
        /// same type.
        /// </summary>
        void LinkTaskToInfo(int taskId, int infoId, string attributeName, decimal taskDate);
        void UpdateInfoTaskLink(int taskId, decimal attributeDate);
        void RemoveInfoTaskLink(int taskId);

        #endregion
    }

}
