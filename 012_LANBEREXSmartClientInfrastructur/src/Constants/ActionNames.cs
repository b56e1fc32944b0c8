/*
 * Gathers the string identifiers for infrastructure actions as public constants, so callers use a
 * field instead of repeating the literal. Every value except OpenOptionsView carries the
 * "O:Infrastructure." prefix.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.Constants
{
    public class ActionNames
    {
            /// <summary>
            /// Its value is the bare name, unlike the prefixed entries that follow.
            /// </summary>
            public const string OpenOptionsView = "OpenOptionsView";
            public const string ManageRoles = "O:Infrastructure.ManageRoles";
            public const string ManageSecurityEntities = "O:Infrastructure.ManageSecurityEntities";
            public const string CreateUser = "O:Infrastructure.CreateUser";
            public const string CreateGroup = "O:Infrastructure.CreateGroup";
            public const string ManageACL = "O:Infrastructure.ManageACL";
            public const string SelectSecurityEntity = "O:Infrastructure.SelectSecurityEntity";
            public const string EditSecurityEntity = "O:Infrastructure.EditSecurityEntity";
            public const string SelectAttribute = "O:Infrastructure.SelectAttribute";
            public const string Logout = "O:Infrastructure.Logout";
            public const string SelectDocument = "O:Infrastructure.SelectDocument";
            public const string MarkDocumentHasAttachment = "O:Infrastructure.MarkDocumentHasAttachment";
    }
}
