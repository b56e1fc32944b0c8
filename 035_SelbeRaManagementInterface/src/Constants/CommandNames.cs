/*
 * Defines the key strings for two management commands, inherited alongside the infrastructure's
 * extension site name constants.
 */
using System;
namespace SelbeRa.Management.Interface.Constants
{
    public class CommandNames : LANBEREX.SmartClient.Infrastructure.Interface.Constants.UIExtensionSiteNames
    {
        public const String ViewCurrentUsers = "Management.ViewCurrentUsers";
        public const String OpenOperationsMonitor = "Management.OpenOperationsMonitor";
    }
}
