/*
 * Defines search data shapes: Entity carries a model id, a numeric id and free-form attribute
 * values; SearchableEntityInfo describes an entity type by model id, display name and search type,
 * and holds SearchableAttributeInfo fields added through Add; SearchableEntitiesCollection gathers
 * these descriptors and hands them out ordered by display name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CMS.Business.Search
{
    

    [Serializable]
    public class Entity
    {
        /// <summary>
        /// Leaves decorators null, since only the other two constructors create that list.
        /// </summary>
        public Entity()
        {
            this.Attributes = new Dictionary<string, object>();
        }

        /// <summary>
        /// Id stays 0 here, because only the two-argument constructor below assigns it.
        /// </summary>
        public Entity(string mId)
        {
            this.Attributes = new Dictionary<string, object>();
            this.modelId = mId;
            decorators = new List<string>();
        }

        public Entity(string mId, int id)
        {
            this.Attributes = new Dictionary<string, object>();
            this.modelId = mId;
            Id = id;
            decorators = new List<string>();
        }

        /// <summary>
        /// Starts as an empty string, so the parameterless constructor gives an empty model id
        /// rather than null.
        /// </summary>
        public string modelId = "";
        public Dictionary<string, object> Attributes;
        public int Id;
        public List<string> decorators;

        /// <summary>
        /// Writes the four public fields into the SerializationInfo under their own field names, so
        /// any reader has to use those same keys.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {

            info.AddValue("modelId", modelId);
            info.AddValue("Attributes", Attributes);
            info.AddValue("Id", Id);
            info.AddValue("decorators", decorators);
        }
    }


    /// <summary>
    /// Names one searchable attribute: a display label, the name used in searches and an optional
    /// value.
    /// </summary>
    public class SearchableAttributeInfo
    {
        private string _displayName = string.Empty;
        public string DisplayName 
        {
            get
            {
                return _displayName;
            }
            set
            {
                _displayName = value;
            }
        }
        private string _searchName = string.Empty;
        public string SearchName 
        {
            get
            {
                return _searchName;
            }
            set
            {
                _searchName = value;
            }
        }
        /// <summary>
        /// Has no setter, so it stays empty unless the three-argument constructor supplies it.
        /// </summary>
        private string _value = string.Empty;
        public string Value 
        {
            get
            {
                return _value;
            }
        }


        public SearchableAttributeInfo(string displayName, string searchName)
        {
            _displayName = displayName;
            _searchName = searchName;
        }

        public SearchableAttributeInfo(string displayName, string searchName, string value)
            : this(displayName, searchName)
        {
            _value = value;
        }
    }

    public class SearchableEntityInfo
    {
        private List<SearchableAttributeInfo> _fields = null;
        public List<SearchableAttributeInfo> Fields 
        {
            get
            {
                return _fields;
            }
        }

        private string _modelId = string.Empty;
        public string ModelId 
        {
            get
            {
                return _modelId;
            }
        }
        private string _displayName = string.Empty;
        public string DisplayName 
        {
            get
            {
                return _displayName;
            }
            set
            {
                _displayName = value;
            }
        }

        private string _searchType = string.Empty;
        public string SearchType 
        {
            get
            {
                return _searchType;
            }
        }

        /// <summary>
        /// Null unless the four-argument constructor is used, whereas Fields always starts as an
        /// empty list because both constructors run the three-argument one.
        /// </summary>
        public List<SearchableAttributeInfo> AdditionalSearchFields { get; private set; }

        public SearchableEntityInfo(string modelId, string displayName, string searchType)
        {
            _modelId = modelId;
            _displayName = displayName;
            _searchType = searchType;
            _fields = new List<SearchableAttributeInfo>();
        }

        public SearchableEntityInfo(string modelId, string displayName, string searchType, List<SearchableAttributeInfo> additionalSearchFields) 
            : this(modelId, displayName, searchType)
        {
            AdditionalSearchFields = additionalSearchFields;
        }

        /// <summary>
        /// Appends a field whose Value is empty, because it uses the two-argument
        /// SearchableAttributeInfo constructor.
        /// </summary>
        public void Add(string displayName, string searchName)
        {
            _fields.Add(new SearchableAttributeInfo(displayName, searchName));
        }
    }

    public class SearchableEntitiesCollection : System.Collections.Generic.IEnumerable<SearchableEntityInfo>
    {
        private System.Collections.Generic.List<SearchableEntityInfo> _entities = null;
        public SearchableEntitiesCollection()
        {
            _entities = new System.Collections.Generic.List<SearchableEntityInfo>();
        }

        public void AddEntity(SearchableEntityInfo se)
        {
            _entities.Add(se);
        }

        #region IEnumerable<SearchableEntity> Members

        /// <summary>
        /// Sorts the stored list in place by display name each time enumeration begins, since the
        /// iterator body runs on the first MoveNext; calling AddEntity while enumerating makes the
        /// List enumerator throw on the next step.
        /// </summary>
        public System.Collections.Generic.IEnumerator<SearchableEntityInfo> GetEnumerator()
        {
            _entities.Sort(new SearchableEntityComparer());

            foreach (SearchableEntityInfo sEntity in _entities)
            {
                yield return sEntity;
            }
        }
        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Routes the non-generic enumerator to the generic one, so it sorts as well.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Simple comparer class to sort searchable items by display name.
        /// </summary>
        private class SearchableEntityComparer : System.Collections.Generic.IComparer<SearchableEntityInfo>
        {
            #region IComparer<SearchableEntity> Members

            /// <summary>
            /// Uses the culture-sensitive string CompareTo, so "Alpha" against "Beta" gives a
            /// negative result and Alpha comes first; if either entry or its display name is null
            /// it returns 0, treating that pair as equal.
            /// </summary>
            public int Compare(SearchableEntityInfo x, SearchableEntityInfo y)
            {
                if (x != null && x.DisplayName != null && y != null && y.DisplayName != null)
                    return x.DisplayName.CompareTo(y.DisplayName);
                return 0;
            }

            #endregion
        }
    }
}
