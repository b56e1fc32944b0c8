/*
 * Every property is a plain read/write pair over a private field with no checks, so callers fill
 * the result after the parameterless constructor. Description and Abstract start empty, and
 * IndexedFields starts as an empty dictionary. InfoDes and Path start null, and Rank and Total
 * start at 0. Because the class is marked Serializable, binary serialization includes every field,
 * so any object set on InfoDes or Path must itself be serializable.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.Search
{
    /// <summary>
    /// A single search hit with its description, abstract, indexed field values and rank.
    /// AllowedAccess defaults to true.
    /// </summary>
    [Serializable]
    public class SearchResult : ISearchResult
    {
        private string _description = string.Empty;
        public string Description 
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        private string _abstract = string.Empty;
        public string Abstract 
        {
            get
            {
                return _abstract;
            }
            set
            {
                _abstract = value;
            }
        }

        /// <summary>
        /// InfoDes stays null until a caller sets it, so code that reads it must check for null.
        /// </summary>
        private
            CMS.Business.DataDriven.IDDInfoDescriptor _infoDes = null;

        public CMS.Business.DataDriven.IDDInfoDescriptor InfoDes
        {
            get
            {
                return _infoDes;
            }
            set
            {
                _infoDes = value;
            }
        }

        /// <summary>
        /// Total is held on each result and is not worked out from it.
        /// </summary>
        private int _total = 0;
        public int Total 
        {
            get
            {
                return _total;
            }
            set
            {
                _total = value;
            }
        }

        private
            ISearchPath _path = null;
        public ISearchPath Path 
        {
            get
            {
                return _path;
            }
            set
            {
                _path = value;
            }
        }

        /// <summary>
        /// The setter replaces the whole dictionary and accepts null, so the empty default lasts
        /// only until it is replaced.
        /// </summary>
        private Dictionary<string, string> _indexedFields = new Dictionary<string, string>();
        public Dictionary<string, string> IndexedFields 
        {
            get
            {
                return _indexedFields;
            }
            set
            {
                _indexedFields = value;
            }
        }

        /// <summary>
        /// Rank starts at 0, and nothing in this class scales it or limits its range.
        /// </summary>
        private float rank = 0.0F;
        public float Rank
        {
            get
            {
                return rank;
            }
            set
            {
                rank = value;
            }
        }

        /// <summary>
        /// Results count as accessible by default. A caller must set this to false to mark a hit as
        /// not accessible.
        /// </summary>
        private bool allowedAccess = true;
        public bool AllowedAccess
        {
            get { return allowedAccess; }
            set { allowedAccess = value; }
        }

        public SearchResult()
        {
        }
    }
}
