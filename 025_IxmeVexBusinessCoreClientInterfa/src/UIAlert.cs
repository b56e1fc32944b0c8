/*
 * Holds one alert's group label, message text and warning flag; IsWarning defaults to false.
 */
namespace IxmeVex.BusinessCore.Client.Interface
{
	public class UIAlert
	{
		public string GroupDescription { get; set; }

		public string Message { get; set; }

		public bool IsWarning { get; set; }
	}
}
