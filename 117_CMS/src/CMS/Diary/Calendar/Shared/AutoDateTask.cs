/*
 * Groups an info id and a task id with an attribute name and its date value, which is held as a
 * decimal rather than a DateTime.
 */
using System;

namespace CMS.Diary.Calendar.Shared
{
    [Serializable]
    public class AutoDateTask
    {
        public int InfoID { get; set; }

        public int TaskID { get; set; }

        public string AttributeName { get; set; }

        public decimal AttributeDate { get; set; }

        public AutoDateTask(int infoId, int taskId, string attributeName, decimal attributeDate)
        {
            InfoID = infoId;
            TaskID = taskId;
            AttributeName = attributeName;
            AttributeDate = attributeDate;
        }
    }
}
