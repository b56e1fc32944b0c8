/*
 * Help topic paths; the sole entry names the main accounting documentation page.
 */
namespace IxmeVex.Jalravel.Interface.Constants
{
    public class HelpTopicNames
    {
        
        public const string MainAccountingHelp = "Documentation/000001_Accounting";
    }
}
