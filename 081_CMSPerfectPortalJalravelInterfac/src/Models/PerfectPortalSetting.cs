using CMS.Business.User;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CMS.PerfectPortal.Jalravel.Interface.Models
{
    /// <summary>
    /// Represents a PerfectPortalSetting configured in PerfectPortal.
    /// The PerfectPortalSetting class is used to map casetypes between PerfectPortal and IxmeVex.
    /// It also contains the Users which have been matched between PerfectPortal and IxmeVex.
    /// </summary>
    /// <remarks>
    /// This class is more generic than the other perfect portal classes; other perfect portal classes are classes that
    /// are direct mapping of the models defined in the JSON output. This class is not a direct mapping and is used to help send and receive data to CIP.
    /// </remarks>
    [Serializable]
    public class PerfectPortalSetting
    {
        /// <summary>
        /// Pass in the case type Id or userInfo ID.
        /// </summary>
        public int SettingId { get; set; }

        /// <summary>
        /// Pass in the case type Guid or user Guid.
        /// CIP will organise correctly which key is used.
        /// </summary>
        public Guid SettingGuid { get; set; }

        /// <summary>
        /// The name of the case type or user defined in PerfectPortal.
        /// </summary>
        public string PerfectPortalName { get; set; }


        /// <summary>
        /// The case type category or the PerfectPortal event (search, status update).
        /// </summary>
        public string CategoryInstance { get; set; }

        /// <summary>
        /// The case type category or PerfectPortal event (status update)
        /// this is the category non-formatted version.
        /// This is returned from CIP in PP events to load up bits like 
        /// category filters and drop down lists (case status and subtype status).
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// The casetype Tag value or email.
        /// CIP will set one or the other depending on the call or event.
        /// </summary>
        public string Setting { get; set; }

        /// <summary>
        /// On a categoryInstance, indicates if the setting is the default setting out of a list.
        /// </summary>
        public bool Default { get; set; }


        /// <summary>
        /// The case type category id used when setting case type mappings.
        /// </summary>
        public int CaseTypeCategoryId { get; set; }

        /// <summary>
        /// The case type id used when setting case type mappings.
        /// </summary>
        public int CaseTypeId { get; set; }


        /// <summary>
        /// Used as a JSON property name in CIP calls.
        /// </summary>
        public string CategoryInstancePerfectPortalName { get; set; }


        /// <summary>
        /// Takes a list of perfect portal case types and turns them into a list of PerfectPortalSettings.
        /// </summary>
        /// <param name="perfectPortalCaseTypes"></param>
        /// <returns></returns>
        public static List<PerfectPortalSetting> CreateCaseTypesList(List<PerfectPortalCaseType> perfectPortalCaseTypes)
        {
            // Parents and their children go into one flat list, so callers cannot tell them apart
            // except by the combined name.
            var caseTypes = new List<PerfectPortalSetting>();

            // A null list throws here; an empty list gives an empty result.
            foreach (PerfectPortalCaseType perfectPortalCaseType in perfectPortalCaseTypes)
            {
                caseTypes.Add(new PerfectPortalSetting()
                {
                    SettingId = perfectPortalCaseType.CaseTypeID,
                    SettingGuid = perfectPortalCaseType.CaseTypeGuid,
                    PerfectPortalName = perfectPortalCaseType.Name
                });

                // Case types without children leave ChildTypes null, so the check keeps those
                // parents from failing while still adding the parent itself.
                if (perfectPortalCaseType.ChildTypes != null)
                {
                    foreach (var childType in perfectPortalCaseType.ChildTypes)
                    {
                        // A child entry takes its own ID and GUID but is named after its parent,
                        // so a parent "Sale" with child "Freehold" shows as "Sale - Freehold".
                        caseTypes.Add(new PerfectPortalSetting()
                        {
                            SettingId = childType.CaseTypeID,
                            SettingGuid = childType.CaseTypeGuid,
                            PerfectPortalName = perfectPortalCaseType.Name + " - " + childType.Name
                        });
                    }
                }
            }

            return caseTypes;
        }


        /// <summary>
        /// Takes a list of perfectPortal users and turns them into a list of PerfectPortalSettings.
        /// </summary>
        /// <param name="perfectPortalUsers"></param>
        /// <returns></returns>
        public static List<PerfectPortalSetting> CreateUsersList(List<PerfectPortalUser> perfectPortalUsers)
        {
            // One entry is made per portal user, in input order, with no filtering of duplicates
            // or missing emails.
            var users = new List<PerfectPortalSetting>();

            foreach (PerfectPortalUser perfectPortalCaseType in perfectPortalUsers)
            {
                // The email goes into Category rather than Setting, and SettingId is left at zero
                // because portal users carry only a GUID.
                users.Add(new PerfectPortalSetting()
                {
                    SettingGuid = perfectPortalCaseType.UserGuid,
                    PerfectPortalName = perfectPortalCaseType.Name,
                    Category = perfectPortalCaseType.Email
                });
            }

            return users;
        }

        /// <summary>
        /// Takes two lists and matches them up in a new list of PerfectPortalSettings for the new matched users.
        /// </summary>
        /// <param name="peUsers">IxmeVex users</param>
        /// <param name="ppUsers">PerfectPortal users</param>
        /// <returns>A list of new matched PerfectPortalSettings</returns>
        public static List<PerfectPortalSetting> CreateNewMatchedUsers(List<UserInfo> peUsers, List<PerfectPortalUser> ppUsers)
        {
            var newPerfectPortalUsers = new List<PerfectPortalSetting>();
            // ToDictionary throws if two portal users share an email or if any portal email is
            // null, so the whole match fails rather than picking one. Keys use the default string
            // comparer, so matching is case-sensitive.
            Dictionary<string, PerfectPortalUser> usersDictionary = ppUsers.ToDictionary(g => g.Email, g => g);

            PerfectPortalUser ppUser;
            // The result follows the order of the local users, and a local user with no matching
            // portal email is left out.
            foreach (UserInfo userInfo in peUsers)
            {
                // The null check is needed because TryGetValue throws on a null key.
                if (userInfo.Email != null && usersDictionary.TryGetValue(userInfo.Email, out ppUser))
                {
                    // Here Category holds the local friendly name and Setting holds the local user
                    // ID as text, unlike CreateUsersList where Category holds the email.
                    newPerfectPortalUsers.Add(new PerfectPortalSetting()
                    {
                        PerfectPortalName = ppUser.Name,
                        SettingGuid = ppUser.UserGuid,
                        Category = userInfo.FriendlyName,
                        Setting = userInfo.ID.ToString()
                    });
                }
            }

            return newPerfectPortalUsers;
        }
    }
}
