/*
 * Groups contact records in lists keyed by the ID of each contact's category. Add writes the
 * collection's current Replacement and Alias into each contact as it is stored, so both should be
 * set before contacts are added. The three-argument constructor does this in that order. Values
 * and Count flatten all the lists. Replacements hands each list out under a key built from its
 * first contact's prefix, a space and the category name.
 */
using System;
using System.Collections;
using System.Text;
using CMS.Business.Util;
using CMS.Business.Contact;
using CMS.Business.DataDriven.Case;

namespace CMS.Business.DataDriven
{
	/// <remarks>
	/// Holds a collection of ContactInfo objects
	/// </remarks>
	[System.Serializable]
	public class ContactCollection : IContactCollection
	{
		#region IContactCollection Replacement
		string replacement = string.Empty;
		public string Replacement
		{
			set { this.replacement = value; }
			get { return this.replacement; }
		}
		#endregion
		#region IContactCollection Alias
		string alias = string.Empty;
		public string Alias
		{
			set { this.alias = value; }
			get { return this.alias; }
		}
		#endregion
		#region IContactCollection Values
		Hashtable contacts = new Hashtable();
		/// <summary>
		/// The getter builds a new flat list on every read, grouped by category in hashtable order.
		/// The setter adds the given contacts to the existing contents and does not replace them.
		/// </summary>
		public ICollection Values
		{
			get 
			{
                ArrayList values = new ArrayList();
                foreach (ArrayList array in this.contacts.Values)
                {
                    values.AddRange(array);
                }
				return values;
			}
			set
			{
                    foreach (IContactInfo contactInfo in value)
                    {
                        this.Add(contactInfo);
                    }
			}
		}
		#endregion
		#region IContactCollection Count
		/// <summary>
		/// Builds the full flattened list just to count it, so it costs as much as reading Values.
		/// </summary>
		public int Count
		{
			get { return Values.Count; }
		}
		#endregion
		#region Ctor
		public ContactCollection() 
		{
			return;
		}
		public ContactCollection(string replacement, string alias, ICollection values) 
		{
			this.Replacement = replacement;
			this.Alias       = alias;
            this.Values      = values;
		}
		#endregion

		/// <summary>
		/// A null contact, or one without a category, is logged as a warning and dropped. There is
		/// no duplicate check, so adding the same contact twice stores it twice.
		/// </summary>
		public void Add(CMS.Business.Contact.IContactInfo contactInfo)
		{
            if (contactInfo == null)
            {
                CMSLogger.Logger.Warn("Cannot add to ContactCollection as contact is null");
                return;
            }
			
			if (contactInfo.Category == null)
			{
                CMSLogger.Logger.Warn("Cannot add to ContactCollection as category is null");
                return;
			}

            ArrayList array = this.contacts[contactInfo.Category.ID] as ArrayList;
            if (array == null)
            {
                this.contacts[contactInfo.Category.ID] = array = new ArrayList();   
            }
            // Overwrites the contact's own EntityPrefix and ReplacementAlias with this
            // collection's values at the time of adding.
            contactInfo.EntityPrefix = this.replacement;
            contactInfo.ReplacementAlias = this.alias;    //record the alias of the replacement that got us to this contact
                                                          //(this will later help us specifically traverse links from the relevant node)
            array.Add(contactInfo);
		}

		/// <summary>
		/// Removes the contacts but keeps Replacement and Alias.
		/// </summary>
		public void Clear()
		{
			this.contacts.Clear();
		}

		/// <summary>
		/// Keys are built from the first contact in each list. For example, prefix Main and
		/// category Billing give "Main Billing", and an empty prefix gives " Billing" with a
		/// leading space. Categories whose keys match overwrite each other, and the later one in
		/// enumeration order remains. The stored lists themselves are returned, not copies.
		/// </summary>
		public Hashtable Replacements
		{
            get
            {
                Hashtable replacements = new Hashtable();
                foreach (ArrayList contacts in this.contacts.Values)
                {
                    if (contacts == null || contacts.Count == 0)
                    {
                        continue;
                    }

                    // all the contact info objects in a list share the same category
                    IContactCategoryInfo contactCategoryInfo = (contacts[0] as IContactInfo).Category;

                    // implement the prefix option
                    StringBuilder replacementBuffer = new StringBuilder();

                    // first add the custom prefix
                    replacementBuffer.Append((contacts[0] as IContactInfo).EntityPrefix);

                    replacementBuffer.Append(" ");

                    replacementBuffer.Append((contacts[0] as IContactInfo).Category.Name);
                                        
                    replacements[replacementBuffer.ToString()] = contacts;
                }

				return replacements;
			}
		}

	}
}
