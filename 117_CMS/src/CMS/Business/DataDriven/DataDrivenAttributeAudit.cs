/*
 * Holds one audit record for a data-driven attribute value: the info and model it belongs to, the
 * attribute name, the user, the version, the date, a comment and the recorded value. Every field
 * except Comment is set only through the full constructor and is then exposed read-only, so a
 * record is fixed once it is built. Comment alone can be changed afterwards.
 */
using System;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Business.DataDriven
{
    [Serializable]
    public class DataDrivenAttributeAudit : IDataDrivenAttributeAudit
    {
        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }
        public DateTime Date
        {
            get { return date; }
        }
        public int ID
        {
            get { return id; }
        }
        public int InfoId
        {
            get { return infoId; }
        }
        public string ModelId
        {
            get { return modelId; }
        }
        public string AttributeName
        {
            get { return attributeName; }
        }
        public IUserInfo User
        {
            get { return userInfo; }
        }
        public int Version
        {
            get { return version; }
        }
        public object Value
        {
            get { return value; }
        }

        #region Private Vars
        /// <summary>
        /// Unset records use sentinel defaults: invalid ids, version -1, the utility minimum date
        /// and the empty user. This lets a default-constructed audit be told apart from a loaded
        /// one.
        /// </summary>
        private int id = InfoBase.INVALID_ID;
        private int infoId = InfoBase.INVALID_ID;
        private string modelId = string.Empty;
        private string attributeName = string.Empty;
        private IUserInfo userInfo = UserInfo.EmptyUser;
        private int version = -1;
        private DateTime date = DateTimeUtil.MIN_VALUE;
        private string comment = string.Empty;
        private object value = null;
        #endregion

        /// <summary>
        /// Keeps every sentinel default; only Comment can be filled in later.
        /// </summary>
        public DataDrivenAttributeAudit() { }

        /// <summary>
        /// Copies each argument as given with no checks, so null strings or a null user replace the
        /// non-null defaults.
        /// </summary>
        public DataDrivenAttributeAudit(int id, int infoId, string modelId, string attributeName, IUserInfo userInfo, int version, DateTime date, string comment, object value)
        {
            this.id = id;
            this.infoId = infoId;
            this.modelId = modelId;
            this.attributeName = attributeName;
            this.userInfo = userInfo;
            this.version = version;
            this.date = date;
            this.comment = comment;
            this.value = value;
        }
    }
}
