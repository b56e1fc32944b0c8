/*
 * Holds a tag template: a name plus the id of the category it belongs to.
 * TagDataTier.GetTagTemplates fills these from TAG_TEMPLATE rows, and CreateTagTemplate inserts
 * their id, category id and name.
 */
using CMS.Business.Diary;
using System;

namespace CMS.Tag
{
    [Serializable]
    public class TagTemplate : ITagTemplate
    {
        #region Member Variables

        /// <summary>
        /// Stays -1 until set. CreateTagTemplate inserts whatever value is here as the row id, so
        /// callers assign it before inserting.
        /// </summary>
        int _id = -1;
        int _categoryId = -1;
        string _name = string.Empty;

        #endregion

        #region Constructor

        public TagTemplate(string name, int categoryId)
        {
            _name = name;
            _categoryId = categoryId;
        }

        #endregion

        #region Public API

        public int ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public int CategoryID
        {
            get
            {
                return _categoryId;
            }
            set
            {
                _categoryId = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public override string ToString()
        {
            return Name;
        }
        #endregion
    }
}
