/*
 * Describes a resettable group of contacts that also carries an alias, a replacement string and a
 * hashtable of replacements.
 */
using System.Collections;
using CMS.Business.Contact;

namespace CMS.Business.DataDriven.Case
	{
	public interface IContactCollection
		{
		void				Add(IContactInfo contactInfo);
		string				Alias { get; set; }
		void				Clear();
		int					Count { get; }
		string				Replacement { get; set; }
		Hashtable			Replacements { get; }
		ICollection			Values { get; set; }
		}
	}
