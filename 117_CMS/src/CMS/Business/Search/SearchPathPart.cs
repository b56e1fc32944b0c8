/*
 * Pairs a display name with the data-driven descriptor it stands for, forming one step of a
 * SearchPath; SearchPath.DisplayPath reads PartDisplayName.
 */
using System;
using CMS.Business.DataDriven;

namespace CMS.Business.Search
{
    [Serializable]
    public class SearchPathPart : ISearchPathPart
    {
        public SearchPathPart(string partName, IDDInfoDescriptor oid)
        {
            _partDisplayName = partName;
            _oid = oid;
        }

        string _partDisplayName = string.Empty;
        public string PartDisplayName
        {
            get
            {
                return _partDisplayName;
            }
            set
            {
                _partDisplayName = value;
            }
        }

        IDDInfoDescriptor _oid = null;
        public IDDInfoDescriptor Oid
        {
            get
            {
                return _oid;
            }
            set
            {
                _oid = value;
            }
        }

        #region Object Overrides

        /// <summary>
        /// Returns the display name alone, so two parts with the same name but different
        /// descriptors print alike.
        /// </summary>
        public override string ToString()
        {
            return _partDisplayName;
        }

        #endregion Object Overrides
    }
}
