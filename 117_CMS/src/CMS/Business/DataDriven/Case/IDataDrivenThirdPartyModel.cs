/*
 * Describes one kind of third party by its name, alias, description and position.
 */
namespace CMS.Business.DataDriven.Case
	{
	public interface IDataDrivenThirdPartyModel
		{
		string				Alias { get; set; }
		string				Description { get; set; }
		int					Index { get; set; }
		string				Name { get; set; }
		string				Replacement { get; set; }
		/// <summary>
		/// The SQL class is given as an id paired with a string, not as a plain string.
		/// </summary>
		IIDString			SqlClass { get; set; }
		string				UiControl { get; set; }

		AttributeProperties	Attributes { get; set; }
		string				Relation { get; set; }
		}
	}
