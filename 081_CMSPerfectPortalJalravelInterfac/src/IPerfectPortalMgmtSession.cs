using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.User;
using CMS.PerfectPortal.Jalravel.Interface.Models;
using System;
using System.Collections.Generic;

namespace CMS.PerfectPortal.Jalravel.Interface
{
    /// <summary>
    /// Session contract between the practice management system and the portal: case type and user
    /// mapping, case import, and updates of case progress and completion back on the portal.
    /// </summary>
    public interface IPerfectPortalMgmtSession
    {
        /// <summary>
        /// Adds a document to the container as an attachment.
        /// </summary>
        /// <param name="documentInfo"></param>
        /// <param name="userInfo"></param>
        /// <param name="comment"></param>
        /// <returns></returns>
        Tuple<bool, string> AddAttachment(IDocumentInfo documentInfo, IUserInfo userInfo, string comment);


        /// <summary>
        /// Call the plugin's corresponding endpoint on CIP and return the result.
        /// We use this as a dummy call which has the smallest payload size to process on CIP, to just check
        /// the user is connected to the right company and the endpoint is contactable.
        /// </summary>
        /// <returns></returns>
        PerfectPortalConnection CheckConnection();

        /// <summary>
        /// A "dictionary" of contacts to check for such that we can set IxmeVex case types to automatically determine PP casetypes.
        /// </summary>
        /// <returns></returns>
        Dictionary<Guid, bool> ContactMappingsForSetupCaseTypes();


        /// <summary>
        /// Creates matters in PP (change case type).
        /// </summary>
        /// <param name="cases">PP case details</param>
        /// <returns></returns>
        MatterDetails CreateMatters(List<PerfectPortalCase> cases);


        /// <summary>
        /// Returns the list of case type mappings, which are inside the case type tag. If one caseType doesn't exist in the tag, we will add a default one for each caseType option in the FundType Category table.
        /// </summary>
        /// <returns>Case type settings defined in PP.</returns>
        /// <param name="removeDuplicates">Only return unique case types</param>
        List<PerfectPortalSetting> GetCaseTypeMappings(bool removeDuplicates);


        /// <summary>
        /// This is the main method to grab cases from the PerfectPortal.
        /// </summary>
        /// <param name="sinceDate">The date from which we want to call PerfectPortal enterprise to grab updated cases.</param>
        /// <returns>Object which represents the ball of JSON returned.</returns>
        List<PerfectPortalCase> GetCases(DateTime sinceDate);


        /// <summary>
        /// Returns a list of casetypes (including users:{contacts} as we need to barely tidy up after for the user mapping).
        /// </summary>
        /// <returns></returns>
        List<PerfectPortalSetting> GetCaseTypes();


        /// <summary>
        /// Gets case type contacts for each case type (in the case type caseInstance).
        /// </summary>
        /// <returns>List of Maps casetypes to case attributes to contacts</returns>
        List<PerfectPortalContactType> GetCaseTypeContacts(Guid caseTypeCategoryId);


        /// <summary>
        /// Return the unique identifying URL to CIP (as an embedded chatroom object) for the case chatroom.
        /// </summary>
        /// <param name="matterId">The matter; it must be a PP matter.</param>
        /// <returns>A string which is the URL to the item. Has no domain as we disallow iFrames.</returns>
        string GetChatRoom(int matterId);


        /// <summary>
        /// Get the list of contact mappings between PE and PP for the specified case type GUID.
        /// </summary>
        /// <param name="perfectPortalCaseTypeGuid">The PP case type GUID; generated in CT settings page that maps contacts to users.</param>
        /// <returns>Returns a list representation of the contacts storage (they are stored XML).</returns>
        List<PerfectPortalContactMapping> GetContactMappings(Guid perfectPortalCaseTypeGuid);


        /// <summary>
        /// Returns the days since the last call via the EA
        /// - Take this date and pass it to CIP for cases modified since.
        /// </summary>
        int GetDaysSince();


        /// <summary>
        /// Gets a list of matters that have successfully been imported from PP.
        /// Successful = have a document index so user knows where to find it.
        /// </summary>
        /// <param name="afterDate">Get all imported matters from the specified date.</param>
        /// <returns></returns>
        List<MatterDetail> GetImportedMatters(DateTime afterDate);


        /// <summary>
        /// Returns a PerfectPortalSetting of users
        /// </summary>
        /// <returns></returns>
        List<PerfectPortalSetting> GetUsers();


        /// <summary>
        /// Called by PerfectPortal settings page to show the setting values in the setting module.
        /// </summary>
        /// <returns></returns>
        List<PerfectPortalSetting> GetUserMappings();


        /// <summary>
        /// Determines if a matter was from PP.
        /// </summary>
        /// <param name="matterId"></param>
        /// <returns></returns>
        bool IsPerfectPortalCase(int matterId);


        /// <summary>
        /// Determines if an agency has been configured for a PerfectPortal integration.
        /// </summary>
        /// <returns>True if configured; False if not configured</returns>
        bool IsPerfectPortalIntegrated();


        /// <summary>
        /// Matches new users via the user caller.
        /// </summary>
        /// <returns></returns>
        List<PerfectPortalSetting> MatchNewUsers();


        /// <summary>
        /// Saves case types in the relevant category table (fund type OR signed contracts (usually fund types)).
        /// Also adds a tag for mapping tables so if case types are removed later, we can come up with a management GUI.
        /// </summary>
        /// <param name="caseTypes"></param>
        void SaveCaseTypes(List<PerfectPortalSetting> caseTypes);


        /// <summary>
        /// Saves the contact mappings between PP contacts associated to a PP case type, and PE members in a member role.
        /// </summary>
        /// <param name="contactMappings"></param>
        void SaveContactMappings(List<PerfectPortalContactMapping> contactMappings);


        /// <summary>
        /// Saves the user mappings locally and calls users which already exist in PP to have names updated whilst we're at it.
        /// </summary>
        /// <param name="users"></param>
        void SaveUsers(List<PerfectPortalSetting> users);


        /// <summary>
        /// Sets the PerfectPortal state to closed.
        /// </summary>
        /// <param name="ddInfo"></param>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        bool UpdateCaseToCompleted(IDataDrivenInfo ddInfo, IUserInfo userInfo);

        /// <summary>
        /// Updates client keystages in Perfect Portal side
        /// </summary>
        /// <param name="ddInfo"></param>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        bool UpdateKeyStages(IDataDrivenInfo ddInfo, IUserInfo userInfo);


        /// <summary>
        /// Returns tidy list of validation ddInfos (as far as is possible to).
        /// </summary>
        /// <returns></returns>
        Dictionary<string, string> ValidatePEModels();
    }
}
