using System.Collections;

namespace CMS.Business.DataDriven.Case
	{
	/// <summary>
	/// Collection of third parties grouped under a name, with their contacts and replacement
	/// values.
	/// </summary>
	public interface IDataDrivenThirdPartyCollection : ICollection
		{
		void						Add(IDataDrivenThirdParty thirdParty);
		IContactCollection			Contacts { get; set; }
		/// <summary>
		/// The new members hide the matching ICollection members, so a call through this interface
		/// reaches these declarations.
		/// </summary>
		new void					CopyTo(System.Array array, int index);
		new int						Count { get; }
		new IEnumerator				GetEnumerator();
		new bool					IsSynchronized { get; }
		string						Name { get; }
		Hashtable					Replacements { get; }
		new object					SyncRoot { get; }
		ArrayList					ThirdParties { get; set; }
		}
	}
