using System;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Document status wrapper class.
    /// </summary>
    [Serializable]
    public class DocumentStatusAttribute
    {
        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public DocumentStatusAttribute()
        {
        }

        /// <summary>
        /// Parameterised constructor.
        /// </summary>
        /// <param name="statusId"></param>
        /// <param name="statusName"></param>
        public DocumentStatusAttribute(int statusId, string statusName)
        {
            this.statusId = statusId;
            this.statusName = statusName;
        }

        /// <summary>
        /// -1 marks "no status chosen", and both the activity and the validator test for it.
        /// </summary>
        private int statusId = -1;
        /// <summary>
        /// Identifier of the Status.
        /// </summary>
        public int StatusId
        {
            set { statusId = value; }
            get { return statusId; }
        }

        private string statusName = string.Empty;
        /// <summary>
        /// Friendly name of the Status.
        /// </summary>
        public string StatusName
        {
            set { statusName = value; }
            get { return statusName; }
        }

        #region Overrides

        /// <summary>
        /// Compare 
        /// </summary>
        public override bool Equals(object obj)
        {
            DocumentStatusAttribute attribute = obj as DocumentStatusAttribute;
            if (attribute == null)
            {
                return false;
            }

            // Equality and hashing use the id alone, so two instances with the same id but
            // different names compare equal.
            return attribute.statusId == statusId;
        }

        /// <summary>
        /// Hash code of the status identifier.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return statusId.GetHashCode();
        }

        /// <summary>
        /// And report as a string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return statusName;
        }

        #endregion

    }
}
