/*
 * Two serializable data holders for logging. OELog carries a log's name, database table and
 * category; all three are fixed at construction and read-only afterwards. OELogMessage carries one
 * entry's id, date, text and tag, and every field has a setter. Created through the parameterless
 * constructor, a message starts with id -1, date DateTime.MinValue and empty text and tag.
 */
using System;

namespace CMS.Logging.DB
{
    [Serializable]
    public class OELog : IOELog
    {
        public OELog(string name, string dbName, string category)
        {
            _name = name;
            _dbTable = dbName;
            _category = category;
        }

        public string Name { get { return _name; } }

        public string DBTable { get { return _dbTable; } }

        public string Category { get { return _category; } }

        #region Fields
        string _name = string.Empty;
        string _dbTable = string.Empty;
        string _category = string.Empty;
        #endregion
    }

    [Serializable]
    public class OELogMessage : IOELogMessage
    {
		public OELogMessage()
		{}

        public OELogMessage(string message, DateTime date, string tag)
        {
            _message = message;
            _date = date;
            _tag = tag;
        }

        public int ID { get { return _id; } set { _id = value; } }

        public DateTime Date { get { return _date; } set { _date = value; } }

        public string Message { get { return _message; } set { _message = value; } }

        public string Tag { get { return _tag; } set { _tag = value; } }

        #region Fields
        /// <summary>
        /// -1 stands until the setter assigns a real id.
        /// </summary>
        int _id = -1;
        DateTime _date = DateTime.MinValue;
        string _message = string.Empty;
        string _tag = string.Empty;
        #endregion
    }
}
