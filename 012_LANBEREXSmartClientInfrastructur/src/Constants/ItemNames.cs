namespace LANBEREX.SmartClient.Infrastructure.Interface.Constants
{
	public class ItemNames
	{
        public const string SynchronizationContext = "item://LANBEREX.SmartClient.Infrastructure/SynchronizationContext";
        /// <summary>
        /// Registry key of the main shell form.
        /// </summary>
        public const string ShellForm = "item://EvlaLin/ShellForm";
    }
}
