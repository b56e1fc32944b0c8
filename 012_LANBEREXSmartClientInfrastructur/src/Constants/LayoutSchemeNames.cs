/*
 * Names of the single-panel and multitask-panel layout schemes.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.Constants
{
	public class LayoutSchemeNames
	{
		public const string SinglePanelLayout = "SinglePanelLayout";
		public const string MultitaskPanelLayout = "MultitaskPanelLayout";
	}
}
