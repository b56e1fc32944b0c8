/*
 * Holds string keys for arguments attached to a distributable item. They cover the title, date,
 * type, type name and summary, delivery options such as notification, printer settings and a local
 * folder, and identifiers for matters, clients, email, entities, functions and a unique id. The
 * keys share one long dotted prefix, so they cannot clash with shorter key names.
 */
using System;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Constants
{
	public class DistributionItemArgKey
	{
	    /// <summary>
	    /// These are const, so their values are compiled into every caller; changing a value means
	    /// rebuilding the code that uses it.
	    /// </summary>
	    public const string DistributableTitle = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableTitle";
	    /// <summary>
	    /// The key ends in DateTime, not DistributableDateTime; lookups match this value, not the
	    /// constant's name.
	    /// </summary>
	    public const string DistributableDateTime = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DateTime";
		public const string DistributableItemType = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemType";
		public const string DistributableItemTypeName = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemTypeName";
		public const string DistributableItemSummary = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemSummary";
        public const string EvlaLinID = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.EvlaLinID";

	    public const string ShowNotification = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.ShowNotification";
	    public const string PrinterSettings = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.PrinterSettings";
	    public const string LocalFolderPath = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.LocalFolderPath";

	    public const string MatterID = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.MatterID";
	    /// <summary>
	    /// MatterIDs and MatterID are separate keys, so a single id and a set of ids can both
	    /// appear in one argument set without collision.
	    /// </summary>
	    public const string MatterIDs = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.MatterIDs";
	    public const string ClientID = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.ClientID";
	    public const string EmailAddress = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.EmailAddress";
	    public const string EntityID = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.EntityID";
	    public const string Function = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.Function";
        public const string UniqueId = "LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.UniqueId";
    }
}
