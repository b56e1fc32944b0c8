/*
 * An integer id paired with a settable string value.
 */
namespace CMS.Business.DataDriven.Case
	{
	public interface IIDString
		{
		int		ID { get; }
		string	Value { get; set; }
		
		}
	}
