/*
 * Holds a named category that groups tag templates; TagDataTier reads these from
 * TAG_TEMPLATE_CATEGORY and looks them up by name.
 */
using CMS.Business.Diary;
using System;

namespace CMS.Tag
{
    [Serializable]
    public class TagTemplateCategory : ITagTemplateCategory
    {
        #region Member Variables

        /// <summary>
        /// Starts at -1. CreateTagTemplateCategory writes this value as the row id, so it must be
        /// assigned before inserting.
        /// </summary>
        int _id = -1;
        string _name = string.Empty;

        #endregion

        #region Constructor

        public TagTemplateCategory(string name)
        {
            _name = name;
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
