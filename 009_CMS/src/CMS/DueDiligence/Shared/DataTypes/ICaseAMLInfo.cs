/*
 * Declares the case AML contract: which assessment a record belongs to (CRA or MRA), the CDD level
 * choices with display text, and ICaseAMLInfo itself. ICaseAMLInfo groups each decision (completed
 * status, CDD, MRA and CRA levels, and their verification) as a value, justification, user and
 * date, along with PEP, source-of-wealth and source-of-funds details, linked documents and the
 * owning case and client. A smaller descriptor interface carries only case, status and level.
 */
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.DueDiligence.Shared.Constants;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace CMS.DueDiligence.Shared.DataTypes
{
    /// <summary>
    /// This will mark the different levels to record different info against
    /// </summary>
    [Serializable]
    public enum AssessmentType
    {
        /// <summary>
        /// Distinguishes the two risk assessments that carry their own level, justification and
        /// document.
        /// </summary>
        CRA,
        MRA
    }

    /// <summary>
    /// The cdd levels against a given case
    /// </summary>
    [Serializable]
    public enum AmlAssessmentLevels
    {
        /// <summary>
        /// Description carries the display text; the underlying values follow declaration order
        /// (NonCaptured 0 to Undefined 5), so inserting or reordering members renumbers the later
        /// ones.
        /// </summary>
        [Description("Non-captured")]
        NonCaptured,
        [Description("Standard")]
        Standard,
        [Description("Increased")]
        Increased,
        [Description("High")]
        High,
        [Description("No Default")]
        NoDefault,
        [Description("Undefined")]
        Undefined
    }

    /// <summary>
    /// Extends IDataDrivenInfo, so an implementer is itself a data-driven record usable wherever
    /// one is expected.
    /// </summary>
    public interface ICaseAMLInfo : IDataDrivenInfo
    {
        int CaseId { get; set; }
        string CompletedStatus { get; set; }
        string CompletedStatusJustification { get; set; }
        IUserInfo CompletedStatusJustifiedBy { get; set; }
        DateTime CompletedStatusJustifiedOn { get; set; }
        bool CompletedStatusVerified { get; set; }
        DateTime CompletedStatusVerifiedOn { get; set; }
        IUserInfo CompletedStatusVerifiedBy { get; set; }
        string CompletedStatusVerifiedJustification { get; set; }
        string MRALevel { get; set; }
        string MRALevelJustification { get; set; }
        IUserInfo MRALevelJustifiedBy { get; set; }
        DateTime MRALevelJustifiedOn { get; set; }
        string CDDLevel { get; set; }
        string CDDLevelJustification { get; set; }
        IUserInfo CDDLevelBy { get; set; }
        DateTime CDDLevelOn { get; set; }
        bool CDDLevelVerified { get; set; }
        DateTime CDDLevelVerifiedOn { get; set; }
        IUserInfo CDDLevelVerifiedBy { get; set; }
        string CDDLevelVerifiedJustification { get; set; }
        /// <summary>
        /// This List&lt;int&gt; shape matches IEntityAggregatedVoiInfo.UpdateExclusions, which
        /// marks an entry excluded when its EntityID is in such a list.
        /// </summary>
        List<int> EntitiesExcludedFromVOI { get; set; }
        OneToManyCollection PEPDetails { get; set; }
        int PEPDocId { get; }
        OneToManyCollection SourceOfWealthInfoDetails { get; set; }
        int SOWDocId { get; }
        string CRALevel { get; set; }
        string CRALevelJustification { get; set; }
        IUserInfo CRALevelJustifiedBy { get; set; }
        DateTime CRALevelJustifiedOn { get; set; }
        OneToManyCollection SourceOfFundsInfoDetails { get; set; }
        int SOFDocId { get; }
        /// <summary>
        /// Only the MRA and CRA document IDs are settable; the PEP, wealth and funds document IDs
        /// are read-only.
        /// </summary>
        int MRADocId { get; set; }
        int CRADocId { get; set; }
        ICaseInfo CaseInfo { get; }
        bool ClientIsOrg { get; }
        IClientInfo ClientInfo { get; }
        string PEPLevel { get; }
        string SourceOfWealthString { get; }
        string SourceOfFundsString { get; }
        int ClientId { get; set; }
        IDataDrivenInfo ClientEntity { get; }
        // new properties
        string CompletedStatusDetails { get; }
        string CRALevelDetails { get; }
        string MRALevelDetails { get; }
        string CDDLevelDetails { get; }
        string PEPLevelDetails { get; }
        string SourceOfWealthDetails { get; }
        string SourceOfFundsDetails { get; }
        string CompletedStatusVerifiedDetails { get; }
        string CDDLevelVerifiedDetails { get; }
        /// <summary>
        /// Besides the per-field setters, these take value, justification and user in one call and
        /// report the outcome as a bool.
        /// </summary>
        bool SetCompletedStatus(string status, string justification, IUserInfo user);
        bool SetCDDLevel(string level, string justification, IUserInfo user);
        bool SetCRARiskLevel(string level, string justification, IUserInfo user);
        bool SetMRARiskLevel(string level, string justification, IUserInfo user);
        bool SetCompletedVerified(bool value, string justification, IUserInfo user);
        bool SetCDDLevelVerified(bool value, string justification, IUserInfo user);
        void WipeCDDLevelVerification();
        void WipeStatusVerification();
        bool Save();
    }

    /// <summary>
    /// A lighter shape holding only case ID, status and level.
    /// </summary>
    public interface ICaseAMLInfoDescriptor : IDDInfoDescriptor
    {
        int CaseId { get; set; }
        string Status { get; set; }
        string Level { get; set; }
    }
}
