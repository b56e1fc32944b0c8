/*
 * Creates or updates users from a CSV file, driven by a mapping XML file. ImportOrUpdate collects
 * role names from every mappings element and header-to-attribute pairs from every mapping element,
 * and notes which header holds the user name. For each CSV row it looks up the user by a dotted
 * form of that name or starts a new one, and sets the name and friendly name when they are mapped.
 * It then adds each configured role the user lacks, creating missing roles on the fly, and saves
 * the user. Row failures are logged and skipped; setup failures are logged and rethrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml.XPath;
using CMS.Business.User;
using CMS.Business.Util;
using LumenWorks.Framework.IO.Csv;
using CMS.Business;
using CMS.Business.Security.Shared;

namespace CMS.Server.Import
{

    /// <summary>
    /// This class is used to import or update users from a CSV file.
    /// </summary>
    public class UserCSVImporter : ACSVImporter
    {
        /// <summary>
        /// Method that takes a filename and a mapping file and attempts to convert the
        /// CSV file to users.
        /// </summary>
        /// <param name="csvFile">File to convert</param>
        /// <param name="mappingFile">Mapping file to use for the conversion</param>        
        public void ImportOrUpdate(string csvFile, string mappingFile)
        {
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                IUserMgmtSession userMgmt = SessionResolver.Resolve<IUserMgmtSession>("UserMgmtSession");
                IUserInfo userInfo = userMgmt.GetUserByID(context.UserId);

                // The stopwatch is never stopped; Elapsed is read while it is running, so the
                // logged time covers parsing and every row.
                Stopwatch sw = Stopwatch.StartNew();

                if (!System.IO.File.Exists(csvFile))
                {
                    throw new Exception(string.Format("CSV File does not exist: {0}", csvFile));
                }

                if (!System.IO.File.Exists(mappingFile))
                {
                    throw new Exception(string.Format("Mapping File does not exist: {0}", mappingFile));
                }

                List<string> roles = new List<string>();
                Dictionary<string, List<string>> attributesByField = new Dictionary<string, List<string>>();

                XPathDocument mapping = new XPathDocument(mappingFile);
                XPathNavigator root = mapping.CreateNavigator();

                // Roles come from the "roles" attribute of every mappings element, split on ';',
                // so "Staff;Reader" gives two roles. They are added to each imported user.
                XPathNodeIterator roleIter = root.Select("//mappings");
                while (roleIter.MoveNext())
                {
                    foreach (string role in roleIter.Current.GetAttribute("roles", string.Empty).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        roles.Add(role);
                    }
                }

                string nameHeaderField = string.Empty;
                XPathNodeIterator mappingIter = root.Select("//mapping");
                while (mappingIter.MoveNext())
                {
                    string header = mappingIter.Current.GetAttribute(MappingNames.Header, string.Empty);
                    string attribute = mappingIter.Current.GetAttribute(MappingNames.Attribute, string.Empty);
                    // The comparison ignores case, so an attribute of "name" also marks the name
                    // header; if several mappings target Name, the last one wins.
                    if (string.Compare(attribute, EvolveUserFields.Name, true) == 0)
                    {
                        nameHeaderField = header;
                    }
                    // One header may map to several attributes; for example, a single column can
                    // feed both Name and FriendlyName.
                    if (attributesByField.ContainsKey(header))
                    {
                        attributesByField[header].Add(attribute);
                    }
                    else
                    {
                        attributesByField.Add(header, new List<string> { attribute });
                    }
                }

                // All existing roles are loaded once. Roles created during the run are appended to
                // this list, so later rows find them instead of creating them again.
                ArrayList allUserRoles = IteratorUtil.GetAllAndRelease(userMgmt.GetAllUserRoles());
                int count = 0;
                using (CsvReader csv = new CsvReader(new StreamReader(csvFile), true, DefaultDelimiter, '"', '"', '#', TrimSpaces))
                {
                    string[] headers = csv.GetFieldHeaders();
                    while (csv.ReadNextRecord())
                    {
                        // The row number is 1-based and excludes the header line; the final count
                        // includes failed rows.
                        count++;
                        try
                        {
                            // The login name is the column value with spaces turned into dots, so
                            // "Jane Doe" becomes "Jane.Doe", and the raw value is kept as the
                            // friendly name. Trim runs after Replace, so edge spaces that reach it
                            // have already become dots.
                            string name = csv[nameHeaderField];
                            string friendlyName = name;
                            name = name.Replace(" ", ".").Trim();
                            bool isCreate = false;
                            IUserInfo user = userMgmt.GetUserByName(name);
                            // Either a null result or the EmptyUser sentinel means the user does
                            // not exist, so a new UserInfo is started.
                            if (user == null || user.ID == UserInfo.EmptyUser.ID)
                            {
                                isCreate = true;
                                user = new UserInfo();
                            }
                            // Only the Name and FriendlyName attributes have an effect, and both
                            // take their value from the name column rather than from the mapping's
                            // own header; other mapped attributes are ignored.
                            foreach (string header in attributesByField.Keys)
                            {
                                List<string> attributes = attributesByField[header];
                                foreach (string attr in attributes)
                                {
                                    if (string.Compare(attr, EvolveUserFields.Name, true) == 0)
                                    {
                                        user.Name = name;
                                    }
                                    if (string.Compare(attr, EvolveUserFields.FriendlyName, true) == 0)
                                    {
                                        user.FriendlyName = friendlyName;
                                    }
                                }
                            }
                            foreach (string role in roles)
                            {
                                // Role names are matched case-sensitively against the known roles.
                                // An unknown role is created with id -1 and passed by ref, so the
                                // session can hand back the stored role before it is added to the
                                // user.
                                if (!user.HasRole(role))
                                {
                                    IUserRoleInfo urInfo = null;
                                    foreach (IUserRoleInfo ur in allUserRoles)
                                    {
                                        if (string.Compare(ur.Name, role) == 0)
                                        {
                                            urInfo = ur;
                                            break;
                                        }
                                    }
                                    if (urInfo == null)
                                    {
                                        urInfo = new UserRoleInfo(-1, role, string.Empty, 0);
                                        userMgmt.CreateUserRole(ref urInfo);
                                        allUserRoles.Add(urInfo);
                                    }
                                    user.UserRoles.Add(urInfo);
                                }
                            }
                            // No success flag is checked here, unlike in the client import, so
                            // only an exception marks a row as failed.
                            if (isCreate)
                            {
                                userMgmt.CreateUser(ref user);
                                CMSLogger.Logger.Info(string.Format("Created user with name {0} and friendly name {1} for row {2}", name, friendlyName, count));
                            }
                            else
                            {
                                userMgmt.UpdateUser(user);
                                CMSLogger.Logger.Info(string.Format("Updated user with name {0} and friendly name {1} for row {2}", name, friendlyName, count));
                            }
                        }
                        catch (Exception e)
                        {
                            // A failed row is logged without its row number, and the loop moves on
                            // to the next record.
                            CMSLogger.Logger.Error(e);
                        }
                    }
                }
                CMSLogger.Logger.Info(string.Format("User CSV Import/Update of {0} rows took {1}.", count, sw.Elapsed));
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw e;
            }
        }

        /// <summary>
        /// This class is used to define all the valid field names that can be used
        /// to customise the user import/export functionality.
        /// </summary>
        private static class EvolveUserFields
        {
            /// <summary>
            /// Mapping attribute values are compared against these names ignoring case.
            /// </summary>
            public const string Name = "Name";
            public const string FriendlyName = "FriendlyName";
        }

        /// <summary>
        /// A mapping names class
        /// </summary>
        private static class MappingNames
        {
            /// <summary>
            /// These are XML attribute names read from each mapping element to pair a CSV header
            /// with a user field.
            /// </summary>
            public const string Header = "header";
            public const string Attribute = "attribute";
        }
    }
}
