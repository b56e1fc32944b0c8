/*
 * Lists seven display modes, valued 0 to 6 in declared order.
 */
namespace CMS.Ui.Client
{
	public enum DisplayType
	{
		All,
		ClientsOnly,
		Search,
		Filtered,
		Clients,
		Cases,
		Documents
	}
}
