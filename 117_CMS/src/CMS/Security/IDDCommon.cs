using System;
using System.Collections.Generic;
using System.Text;

namespace CMS.Security
{
    [Serializable]
    public class IDDUri
	{
		/// <summary>
		/// The raw text has elements separated by ELEMENT_MARKET, and each element has the form
		/// modelId:id, e.g. "oe.case:12\\oe.doc:40".
		/// </summary>
		public string Uri { get => uri; set => uri = value; }
        /// <summary>
        /// Gets the id from the last element in the uri.
        /// </summary>
        public int Id
        {
            get
            {
                var elements = Elements;
                // Uses the last element only, so "oe.case:12\\oe.doc:40" gives 40. This throws if
                // uri is null.
                return GetIdFromElement(elements[elements.Count - 1]);
            }
        }

        /// <summary>
        /// Gets the model id from the last element in the uri.
        /// </summary>
        public string ModelId
        {
            get
            {
                var elements = Elements;
                return GetModelIdFromElement(elements[elements.Count - 1]);
            }
        }

		/// <summary>
		/// Splits the uri into diffent elements.
		/// </summary>
		public List<string> Elements
		{
			get
			{
				// Split returns at least one element, so Id and ModelId can always index Count -
				// 1. An empty uri gives one empty element.
				var split = uri.Split(ELEMENT_MARKET);
                return new List<string>(split);
			}
		}

        /// <summary>
        /// The ids contained within the uri.
        /// </summary>
        public List<int> Ids
        {
            get
            {
                var ids = new List<int>();

                foreach (var element in Elements)
                {
                    var id = GetIdFromElement(element);
                    // Elements without a numeric id part return -1 and are left out. An element
                    // whose id really is -1 is dropped as well.
                    if (id != -1)
                        ids.Add(id);
                }

                return ids;
            }
        }

        /// <summary>
        /// The model id's contained within the uri.
        /// </summary>
        public List<string> ModelIds
        {
            get
            {
                var modelIds = new List<string>();

                foreach (var element in Elements)
                {
                    var id = GetModelIdFromElement(element);
                    if (!string.IsNullOrEmpty(id))
                        modelIds.Add(id);
                }

                return modelIds;
            }
        }

        /// <summary>
        /// True if this uri has no content.
        /// </summary>
        public bool IsEmpty { get { return string.IsNullOrEmpty(uri); } }
        
        protected string uri = string.Empty;
        public static readonly char ID_MARKER = ':';
        public static readonly char ELEMENT_MARKET = '\\';
		
		public IDDUri(string uri)
		{
            this.uri = uri;
		}

        public IDDUri(Dictionary<string, int> elements)
        {
            var sb = new StringBuilder();

            // Key order follows the dictionary's enumeration order. A dictionary of {oe.case:12,
            // oe.doc:40} gives "oe.case:12\\oe.doc:40".
            foreach (var md in elements.Keys)
            {
                if (sb.Length > 0)
                    sb.Append(ELEMENT_MARKET);

                sb.Append(md);
                sb.Append(ID_MARKER);
                sb.Append(elements[md]);
            }

            uri = sb.ToString();
        }

        /// <summary>
        /// Gets the id from the individual element
        /// </summary>
        /// <param name="element">the block of the element to parse the data from.</param>
        /// <returns>the id or -1 if invalid.</returns>
        private int GetIdFromElement(string element)
        {
            try
            {
                var split = element.Split(ID_MARKER);
                // A missing id part throws IndexOutOfRange and non-numeric text throws
                // FormatException. Both are turned into -1.
                var id = Convert.ToInt32(split[1]);

                return id;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        private string GetModelIdFromElement(string element)
        {
            try
            {
                var split = element.Split(ID_MARKER);
                // Split always returns at least one entry, so an element with no ':' returns the
                // whole element as the model id.
                return split[0];
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }

	[Serializable]
	public class CasePermissions
	{
		public CasePermissions() { }

		#region public properties
		public List<int> Whitelisted
		{
			get
			{
				return whitelisted;
			}
			set
			{
				whitelisted = value;
			}
		}

		public List<int> Blacklisted
		{
			get
			{
				return blacklisted;
			}
			set
			{
				blacklisted = value;
			}
		}

		/// <summary>
		/// The list of users to remove.
		/// </summary>
		public List<int> Removelisted
		{
			get
			{
				return removelisted;
			}
			set
			{
				removelisted = value;
			}
		}

		/// <summary>
		/// True if -1 is listed in whitelist, signifying the use of all whitelisted.
		/// </summary>
		private bool AllWhitelisted
		{
			get
			{
				// A -1 entry in a list means everyone, not a real user id.
				return whitelisted != null && whitelisted.Contains(-1);
			}
		}

		/// <summary>
		/// Is there a non-zero length whitelist.
		/// </summary>
		private bool HasWhitelist
		{
			get
			{
				return whitelisted != null && whitelisted.Count > 0;
			}
		}

		/// <summary>
		/// True is -1 is listed in blacklist, signifying the use of all blacklisted
		/// </summary>
		private bool AllBlacklisted
		{
			get
			{
				return blacklisted != null && blacklisted.Contains(-1);
			}
		}
		#endregion
		#region public/private functions

		/// <summary>
		/// Ask if user is whitelisted
		/// </summary>
		/// <param name="userId">the user id</param>
		private bool IsWhitelisted(int userId)
		{
			return whitelisted != null && whitelisted.Contains(userId);
		}

		/// <summary>
		/// Ask if use is blacklisted.
		/// </summary>
		/// <param name="userId">the user i</param>
		private bool IsBlacklisted(int userId)
		{
			return blacklisted != null && blacklisted.Count > 0 && blacklisted.Contains(userId);
		}

		/// <summary>
		/// ask if a user has permission. 
		/// </summary>
		/// <param name="userId">the user id</param>
		public bool HasPermission(int userId) 
		{
            // The order of these checks decides the outcome. Blacklisting everyone denies all but
            // whitelisted users. An individual blacklist entry then beats any whitelist, including
            // the whitelist-all -1. A non-empty whitelist denies anyone missing from it. With no
            // lists at all, everyone is allowed.
            if (AllBlacklisted && !IsWhitelisted(userId))
            {
                return false;
            }
            else if (IsBlacklisted(userId))
            {
                return false;
            }
            else if (AllWhitelisted)
            {
                return true;
            }
            else if (HasWhitelist && !IsWhitelisted(userId))
            {
                return false;
            }

            return true;
		}

        /// <summary>
        /// Returns true if in white or black list.
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public bool OnBlackOrWhiteList(int userId)
        {
            // Matches only exact ids; a -1 "all" entry does not count as the user being listed.
            return (Blacklisted != null && Blacklisted.Contains(userId)) 
                || (Whitelisted != null && Whitelisted.Contains(userId));
        }
        #endregion

        #region private variables
        private List<int> whitelisted = null;
        private List<int> blacklisted = null;
        private List<int> removelisted = null;
        #endregion
    }
}
