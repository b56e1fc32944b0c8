/*
 * Describes a data-driven case: it holds its client, its category, instance and reference, its
 * case date, and a set of third parties. Third-party models are registered with AddThirdPartyType,
 * and individual third parties are added with AddThirdParty. The same data can then be read
 * grouped by name, or as key, value or pair collections.
 */
using System;
using System.Collections;
using CMS.Business.Util;

namespace CMS.Business.DataDriven.Case
	{
	public interface IDataDrivenCaseInfo : IDataDrivenInfo
		{
		int				ClientId { get; }
		IDataDrivenInfo	Client { get; set; }
		string			Category { get; set; }
		string			Instance { get; set; }
		string			Reference { get; set; }
		DateTime		CaseDate { get; set; }

		void							AddThirdParty(IDataDrivenThirdParty thirdParty);
		void							AddThirdPartyType(IDataDrivenThirdPartyModel thirdPartyModel);
		/// <summary>
		/// Builds a third party from a string id, but does not add it to the case.
		/// </summary>
		IDataDrivenThirdParty			MakeThirdParty(string id);
		IDataDrivenThirdPartyCollection	ThirdParties(string name);
		ArrayList						ThirdPartyKeys { get; }
		Hashtable						ThirdPartyPairs { get; }
		ArrayList						ThirdPartyValues { get; }
		}
	}
