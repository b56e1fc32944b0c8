/*
 * Holds one tag: a name/value pair of strings with a free-form type, linked to a tag template by
 * id and given its own id once stored. TagDataTier builds these from TAG rows, passing an empty
 * type, and writes their name, value and template id back.
 */
#region Using Directives

using System;
                              
#endregion

namespace CMS.Tag
{
    [Serializable]
    public class Tag : CMS.Business.Diary.ITag
    {
        #region Member Variables

        /// <summary>
        /// Stays -1 unless the id constructor or the setter supplies one; TagDataTier.ModifyTags
        /// refuses tags still at -1, while AddTags ignores this value and gives each inserted row a
        /// fresh id.
        /// </summary>
        int _id = -1;
        int _templateId = -1;
        string _type = null;
        string _name = null;
        string _value = null;
        bool _dirty = false;

        #endregion

        #region Constructor

        public Tag(string type, string name, string value, int templateId)
        {
            _type = type;
            _name = name;
            _value = value;
            _templateId = templateId;
        }

        /// <summary>
        /// Used when the row already exists: it chains to the other constructor first, then sets
        /// the id.
        /// </summary>
        public Tag(int id, string type, string name, string value, int templateId)
            : this(type, name, value, templateId)
        {
            _id = id;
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

        public int TemplateID
        {
            get
            {
                return _templateId;
            }
            set
            {
                _templateId = value;
            }
        }

        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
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

        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        public bool Dirty
        {
            get
            {
                return _dirty;
            }
            set
            {
                _dirty = value;
            }
        }

        /// <summary>
        /// Returns Name, so a list of tags displays by name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
        #endregion

    }
}
