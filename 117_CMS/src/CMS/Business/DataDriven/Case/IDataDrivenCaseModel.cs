/*
 * Case model that says whether due diligence applies and which third-party models it uses.
 */
using System.Collections;

namespace CMS.Business.DataDriven.Case
{
	public interface IDataDrivenCaseModel : IDataDrivenModel
	{
		bool				AttractsDueDiligence { get; }
		ICollection			ThirdPartyModels { get; }
		}
	}
