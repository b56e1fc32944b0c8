using System;

namespace CMS.Business.Search
{
    /// <summary>
    /// Holds the data about a given search option.  Determines whether this data should 
    /// include results for user readable items, archived items, shortcuts etc.
    /// </summary>
    [Serializable]
    public class SearchType
    {
        public SearchType(string searchType)
        {
            this.Type = searchType;
        }

        public SearchType(string searchType, string configKey)
            : this(searchType)
        {
            this.ConfigurationKey = configKey;
        }

        public SearchType(string searchType, string configKey, bool archived)
            : this(searchType, configKey)
        {
            this.archived = archived;
        }

        public string Type { get; private set; }

        /// <summary>
        /// The configuration key that relates to the configuration entry that describes the
        /// TemplateObjectDescriptor.  Eg. "taldaren.SampleReceipt.ObjectDescriptor".
        /// </summary>
        public string ConfigurationKey { get; set; }

        private bool archived = false;
        public bool Archived
        {
            get { return archived; }
            set { archived = value; }
        }

        private bool includeShortcuts = false;
        public bool IncludeShortcuts
        {
            get { return includeShortcuts; }
            set { includeShortcuts = value; }
        }

        /// <summary>
        /// Type and ConfigurationKey are compared without regard to case, and IncludeShortcuts is
        /// ignored. GetHashCode is not overridden, so hash-based collections do not use this
        /// equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            SearchType sType = obj as SearchType;
            if (sType == null)
                return false;
            return string.Compare(ConfigurationKey, sType.ConfigurationKey, true) == 0 
                && string.Compare(Type, sType.Type, true) == 0
                && Archived == sType.Archived;
        }
    }
}
