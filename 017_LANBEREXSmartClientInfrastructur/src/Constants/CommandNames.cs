/*
 * Extends the inherited command name constants with names for the role and security entity views
 * and for help.
 */
using System;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;

namespace LANBEREX.SmartClient.Infrastructure.Module.Constants
{
    public class CommandNames : LANBEREX.SmartClient.Infrastructure.Interface.Constants.CommandNames
    {

        /// <summary>
        /// Both view command values follow the pattern "Infrastructure." followed by the view name.
        /// </summary>
        public const String ManageRolesView = "Infrastructure.ManageRolesView";
        public const String ManageSecurityEntitiesView = "Infrastructure.ManageSecurityEntitiesView";

        public const String OnHelp = "Infrastructure.OnHelp";
        

        public CommandNames() : base()
        {
        }

    }
}
