/*
 * Converts access control lists to and from a compact string of role entries. Each entry is
 * "roleId=CRUD;", where the four digits flag CREATE, READ, UPDATE and DELETE in that order. Output
 * from ToACLString parses back with ToAccessControlList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CMS.Business.Security.Shared;

namespace CMS.Business.Security
{
    public static class AclPersistenceHelper
    {
        /// <summary>
        /// Parses leniently: null throws, an empty string gives an empty list, and malformed
        /// entries are skipped rather than failing. Example: "5=1100;x=1;7=0001" gives role 5 with
        /// CREATE and READ, and role 7 with DELETE; "x=1" is dropped because x is not an integer.
        /// </summary>
        public static AccessControlList ToAccessControlList(string aclString)
        {
            if (aclString == null)
                throw new ArgumentNullException("aclString");
            if (aclString == String.Empty)
                return new AccessControlList(new List<AccessControlEntry>());

            List<AccessControlEntry> aclEntries = new List<AccessControlEntry>();
            string[] aceParts = aclString.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (aceParts.Length == 0)
                return new AccessControlList(aclEntries);
            foreach (string aceString in aceParts)
            {
                // Text that does not split into exactly two non-empty parts around '=' is skipped,
                // such as "5=" or "5=1=1".
                string[] aceParts2 = aceString.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (aceParts2.Length != 2)
                    continue;
                string roleIdString = aceParts2[0];
                int roleId = -1;
                bool result = int.TryParse(roleIdString, out roleId);

                if (!result)
                    continue;
                IList<string> permList = new List<string>();
                string permString = aceParts2[1];
                // Only positions 0 to 3 count, and only the digit 1 grants a permission; other
                // characters and extra positions are ignored, so "1x1" grants CREATE and UPDATE.
                for (int i = 0; i < permString.Length; ++i)
                {
                    char permChar = permString[i];
                    int number = -1;
                    if (int.TryParse(permChar.ToString(), out number) && number == 1)
                    {
                        if (i == 0)
                            permList.Add("CREATE");
                        else if (i == 1)
                            permList.Add("READ");
                        else if (i == 2)
                            permList.Add("UPDATE");
                        else if (i == 3)
                            permList.Add("DELETE");
                    }
                }
                // The entry is added even when nothing was granted, so "5=0000" yields role 5 with
                // an empty permission list.
                aclEntries.Add(new AccessControlEntry(roleId, permList));
            }
            return new AccessControlList(aclEntries);
        }

        /// <summary>
        /// Null gives an empty string. Each entry always writes all four digits and ends with ';',
        /// so role 5 with only READ becomes "5=0100;".
        /// </summary>
        public static string ToACLString(AccessControlList accessControlList)
        {
            if (accessControlList == null)
                return string.Empty;

            StringBuilder aclBuilder = new StringBuilder();
            foreach (AccessControlEntry ace in accessControlList.Entries)
            {
                aclBuilder.Append(ace.UserRoleId);
                aclBuilder.Append("=");
                bool create = ace.HasPermission(new string[] { "CREATE" });
                bool read = ace.HasPermission(new string[] { "READ" });
                bool update = ace.HasPermission(new string[] { "UPDATE" });
                bool delete = ace.HasPermission(new string[] { "DELETE" });
                aclBuilder.Append(create ? "1" : "0");
                aclBuilder.Append(read ? "1" : "0");
                aclBuilder.Append(update ? "1" : "0");
                aclBuilder.Append(delete ? "1" : "0");
                aclBuilder.Append(";");
            }
            return aclBuilder.ToString();
        }
    }
}
