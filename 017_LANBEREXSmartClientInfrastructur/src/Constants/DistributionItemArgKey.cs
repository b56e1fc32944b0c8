/*
 * Holds the string keys under which a distributable item's arguments are stored and looked up;
 * each key's value is its own fully qualified name, which keeps it apart from keys defined
 * elsewhere in the same argument collection. As constants, the values are compiled into every
 * caller, so changing one requires rebuilding the readers and writers together, or an item written
 * with the old key is not found.
 */
namespace LANBEREX.SmartClient.Infrastructure.Module.Constants
{
    /// <summary>
    /// The keys of a distributable item's arguments (DistributionArgs), each its own full name, as the
    /// distributors read them.
    /// </summary>
    public static class DistributionItemArgKey
    {
        /// <summary>
        /// Writer and reader must use the same constant; a typed literal with a typo finds nothing.
        /// </summary>
        public const string ClientID = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.ClientID";
        /// <summary>
        /// Inside this class, DateTime names this constant, not System.DateTime.
        /// </summary>
        public const string DateTime = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DateTime";
        public const string DistributableItemSummary = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemSummary";
        public const string DistributableItemType = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemType";
        public const string DistributableItemTypeName = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemTypeName";
        public const string DistributableTitle = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableTitle";
        public const string EmailAddress = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.EmailAddress";
        public const string EntityID = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.EntityID";
        public const string EvlaLinID = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.EvlaLinID";
        public const string Function = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.Function";
        public const string MatterID = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.MatterID";
        /// <summary>
        /// A separate key from MatterID; the two differ only in the final s.
        /// </summary>
        public const string MatterIDs = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.MatterIDs";
        public const string ShowNotification = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.ShowNotification";
        public const string UniqueId = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.UniqueId";
    }
}
