/*
 * Read-only view of one third party: its id, model, contact details and name.
 */
namespace CMS.Business.DataDriven.Case
	{
	public interface IDataDrivenThirdParty
		{
		int						ID { get; }
		IDataDrivenThirdPartyModel	Model { get; }
		string					Phone { get; }
		string					Reference { get; }
		string					ShortAddress { get; }
		/// <summary>
		/// These are the only settable members apart from Value.
		/// </summary>
		string					SqlName { get; set; }
		string					SqlSize { get; set; }
		string					ThirdPartyName { get; }
		object					Value { get; set; }
		}
	}
