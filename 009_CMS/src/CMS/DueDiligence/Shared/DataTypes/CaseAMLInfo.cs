/*
 * Keeps the anti-money-laundering assessment of one case as a data-driven record, where each
 * property reads or writes an attribute found by role name. Most values live on this record, but
 * CRA, PEP and source-of-wealth data live on the client's first entity, and source-of-funds and
 * the MRA document link live on the case. The client, case and entity are fetched lazily through
 * session singletons and cached in private fields. The Set methods stamp justification, user and
 * current time, then clear the verifications that depend on them, and turn a "Complete" status
 * back to "Incomplete". Entity-backed setters persist the entity at once through
 * EntityUtil.Update. Case-backed setters only mark the attribute dirty, and Save writes the cached
 * case and then this record.
 */
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Util;
using System;
using System.Collections.Generic;

namespace CMS.DueDiligence.Shared.DataTypes
{
    [Serializable]
    public class CaseAMLInfo : ADataDrivenInfo, ICaseAMLInfo
    {
        /// <summary>
        /// Cached client id; null means it has not yet been looked up from the case descriptor, and
        /// the ClientId setter overrides it.
        /// </summary>
        private int? clientId;
        /// <summary>
        /// Client cache filled on the first read of Client with a valid ClientId; setting ClientId
        /// afterwards does not clear it.
        /// </summary>
        private IClientInfo client;
        /// <summary>
        /// Case loaded by CaseInfo and reused by Save, which writes this same object back.
        /// </summary>
        private ICaseInfo caseInfo;
        /// <summary>
        /// First entry of the client's "entities" collection; entity-backed setters pass this field
        /// by ref to EntityUtil.Update, which may replace the instance.
        /// </summary>
        private IDataDrivenInfo clientEntity;

        public CaseAMLInfo(IDataDrivenCaseAMLModel ddModel, bool setDefaults = true)
            : base(ddModel, setDefaults, false) { }
        /// <summary>
        /// The chained constructor runs the base first, so the caseid attribute exists before it is
        /// written here.
        /// </summary>
        public CaseAMLInfo(int caseId, IDataDrivenCaseAMLModel ddModel, bool setDefaults = true)
            : this(ddModel, setDefaults)
        {
            this.CaseId = caseId;
        }

        public override string ModelId { get { return "oe.caseamlinfo"; } }

        public override string ToString()
        {
            try
            {
                // Any failure, such as a missing "level" role or a null value, falls to the catch
                // and yields an empty string.
                return this[Model.AttributeRoles["level"]].Value.ToString();
            }
            catch
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// The hash follows ID, so it changes when Save creates the record and copies the new ID
        /// in.
        /// </summary>
        public override int GetHashCode() { return this.ID; }

        public int CaseId
        {
            // The unboxing cast throws if the attribute holds no value.
            get { return (int)this[Model.AttributeRoles["caseid"]].Value; }
            set { this[Model.AttributeRoles["caseid"]].Value = value; }
        }

        public string CompletedStatus
        {
            get { return this[Model.AttributeRoles["status"]].Value as string; }
            // Changing the status clears only the verified flag; the verifier, date and
            // justification stay as they were.
            set { this.CompletedStatusVerified = false; this[Model.AttributeRoles["status"]].Value = value; }
        }

        public string CompletedStatusJustification
        {
            get { return this[Model.AttributeRoles["completedjustification"]].Value as string; }
            set { this[Model.AttributeRoles["completedjustification"]].Value = value; }
        }

        public DateTime CompletedStatusJustifiedOn
        {
            get { return (DateTime)this[Model.AttributeRoles["completedon"]].Value; }
            set { this[Model.AttributeRoles["completedon"]].Value = value; }
        }

        public IUserInfo CompletedStatusJustifiedBy
        {
            get { return (IUserInfo)this[Model.AttributeRoles["completedby"]].Value; }
            set { this[Model.AttributeRoles["completedby"]].Value = value; }
        }

        public string MRALevel
        {
            get
            {
                // An empty or "Undefined" (any case) level is replaced by the case's default from
                // the due-diligence session and written back, so this getter can modify the
                // record.
                var result = this.GetAttributeForRole("mra.risklevel").Value as string;
                if (result == string.Empty || string.Compare(result, "Undefined", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    result = this.DueDiligenceMgmtSession.GetDefaultAssessmentLevelByCaseID(this.CaseId);
                    this[Model.AttributeRoles["mra.risklevel"]].Value = result;
                }
                return result;
            }
            // A new MRA level clears the completed-status verified flag before it is stored.
            set { this.CompletedStatusVerified = false; this.GetAttributeForRole("mra.risklevel").Value = value; }
        }

        public string MRALevelJustification
        {
            get { return this.GetAttributeForRole("mra.risklevel.justification").Value as string; }
            set { this.GetAttributeForRole("mra.risklevel.justification").Value = value; }
        }

        public IUserInfo MRALevelJustifiedBy
        {
            get { return (IUserInfo)this.GetAttributeForRole("mra.risklevel.justifiedby").Value; }
            set { this.GetAttributeForRole("mra.risklevel.justifiedby").Value = value; }
        }

        public DateTime MRALevelJustifiedOn
        {
            get { return (DateTime)this.GetAttributeForRole("mra.risklevel.justifiedon").Value; }
            set { this.GetAttributeForRole("mra.risklevel.justifiedon").Value = value; }
        }

        public string CDDLevel
        {
            get 
            {
                var cddLvl = this[Model.AttributeRoles["assessmentlevel"]].Value as string;
                // Null or empty reads as "Undefined"; the stored value is left unchanged.
                if (string.IsNullOrEmpty(cddLvl))
                {
                    cddLvl = "Undefined";
                }
                return cddLvl;
            }
            // A new CDD level clears the CDD verified flag.
            set { this.CDDLevelVerified = false; this[Model.AttributeRoles["assessmentlevel"]].Value = value; }
        }

        public IUserInfo CDDLevelBy
        {
            get { return (IUserInfo)this[Model.AttributeRoles["assessmentby"]].Value; }
            set { this[Model.AttributeRoles["assessmentby"]].Value = value; }
        }

        public DateTime CDDLevelOn
        {
            get { return (DateTime)this[Model.AttributeRoles["assessmenton"]].Value; }
            set { this[Model.AttributeRoles["assessmenton"]].Value = value; }
        }

        public string CDDLevelJustification
        {
            get { return this[Model.AttributeRoles["assessmentjustification"]].Value as string; }
            set { this[Model.AttributeRoles["assessmentjustification"]].Value = value; }
        }

        public bool CDDLevelVerified
        {
            // The cast to bool throws if the flag attribute is empty.
            get { return (bool)this.GetAttributeForRole("assmntlevelver").Value; }
            set { this.GetAttributeForRole("assmntlevelver").Value = value; }
        }

        public DateTime CDDLevelVerifiedOn
        {
            get { return (DateTime)this.GetAttributeForRole("assmntlevelveron").Value; }
            set { this.GetAttributeForRole("assmntlevelveron").Value = value; }
        }

        public IUserInfo CDDLevelVerifiedBy
        {
            get { return (IUserInfo)this.GetAttributeForRole("assmntlevelverby").Value; }
            set { this.GetAttributeForRole("assmntlevelverby").Value = value; }
        }

        public string CDDLevelVerifiedJustification
        {
            get { return (string)this.GetAttributeForRole("assmntlevelverjustification").Value; }
            set { this.GetAttributeForRole("assmntlevelverjustification").Value = value; }
        }

        public bool CompletedStatusVerified
        {
            get { return (bool)this.GetAttributeForRole("statusver").Value; }
            set { this.GetAttributeForRole("statusver").Value = value; }
        }

        public DateTime CompletedStatusVerifiedOn
        {
            get { return (DateTime)this.GetAttributeForRole("statusveron").Value; }
            set { this.GetAttributeForRole("statusveron").Value = value; }
        }

        public IUserInfo CompletedStatusVerifiedBy
        {
            get { return (IUserInfo)this.GetAttributeForRole("statusverby").Value; }
            set { this.GetAttributeForRole("statusverby").Value = value; }
        }

        public string CompletedStatusVerifiedJustification
        {
            get { return (string)this.GetAttributeForRole("statusverjustification").Value; }
            set { this.GetAttributeForRole("statusverjustification").Value = value; }
        }
        public IClientInfo ClientInfo
        {
            // Unlike Client, this fetches the client again on every read.
            get { return ClientMgmtSessionSingleton.Session.GetClientByID(this.ClientId); }
        }
        public string PEPLevel
        {
            get
            {
                var result = string.Empty;
                // Only the first PEP entry is used; a missing key or other failure, an empty value
                // or no entries all end as "Undefined".
                if (this.PEPDetails.Count > 0)
                {
                    try
                    {
                        result = this.PEPDetails[0].AttributePairs["pepCheck"].Value as string;
                    }
                    catch { result = string.Empty; }
                }
                if (!string.IsNullOrEmpty(result)) { return result; }
                return "Undefined";
            }
        }

        public string SourceOfWealthString
        {
            get
            {
                var result = string.Empty;
                // Reads the first wealth entry; an exception, an empty value or no entries all
                // yield "Undefined".
                if (this.SourceOfWealthInfoDetails.Count > 0)
                {
                    try
                    {
                        result = this.SourceOfWealthInfoDetails[0].GetAttributeForRole("SourceOfWealth").Value as string;
                    }
                    catch { result = "Undefined"; }
                }
                if (!string.IsNullOrEmpty(result)) { return result; }
                return "Undefined";
            }
        }
        public string SourceOfFundsString
        {
            get
            {
                var result = string.Empty;
                // Source of funds comes from the case's collection, not the entity's, but falls
                // back to "Undefined" in the same way.
                if (this.SourceOfFundsInfoDetails.Count > 0)
                {
                    try
                    {
                        result = this.SourceOfFundsInfoDetails[0].GetAttributeForRole("SourceOfFunds").Value as string;
                    }
                    catch { result = "Undefined"; }
                }
                if (!string.IsNullOrEmpty(result)) { return result; }
                return "Undefined";
            }
        }
        public string CompletedStatusDetails
        {
            get
            {
                // A user whose ID is INVALID_ID counts as unset, so nothing is shown.
                if (this.CompletedStatusJustifiedBy.ID == INVALID_ID) { return string.Empty; }
                return "Set by " + this.CompletedStatusJustifiedBy.FriendlyName;
            }
        }
        public string CompletedStatusVerifiedDetails
        {
            get
            {
                var result = string.Empty;
                // There are three outcomes: verified by a real user gives "Verified By …", not
                // verified gives "Unverified", and verified with no user gives an empty string.
                if (this.CompletedStatusVerified && this.CompletedStatusVerifiedBy.ID != INVALID_ID)
                {
                    result = "Verified By " + this.CompletedStatusVerifiedBy.FriendlyName;
                }
                else if (!this.CompletedStatusVerified)
                {
                    result = "Unverified";
                }
                return result;
            }
        }
        public string CRALevelDetails
        {
            get
            {
                if (this.CRALevelJustifiedBy.ID == INVALID_ID) { return string.Empty; }
                return "Updated By " + this.CRALevelJustifiedBy.FriendlyName;
            }
        }
        public string MRALevelDetails
        {
            get
            {
                if (this.MRALevelJustifiedBy.ID == INVALID_ID) { return string.Empty; }
                return "Updated By " + this.MRALevelJustifiedBy.FriendlyName;
            }
        }
        public string CDDLevelVerifiedDetails
        {
            get
            {
                string result;

                // Same rule as the completed-status text, except that verified with no user reads
                // "Set as default".
                if (CDDLevelVerified && this.CDDLevelVerifiedBy.ID != INVALID_ID)
                {
                    result = "Verified By " + this.CDDLevelVerifiedBy.FriendlyName;
                }
                else if (!this.CDDLevelVerified)
                { result = "Unverified"; }
                else { result = "Set as default"; }
                return result;
            }
        }
        public string CDDLevelDetails
        {
            get
            {
                if (this.CDDLevelBy.ID == INVALID_ID) { return string.Empty; }
                return "Set by " + this.CDDLevelBy.FriendlyName;
            }
        }

        public bool ClientIsOrg
        {
            get
            {
                // Follows the client's "entity" attribute to its "Type" and tests for an "Org"
                // prefix, ignoring case, so "Organisation" gives true; a null anywhere along the
                // chain gives false.
                return ((this.ClientInfo.AttributePairs["entity"]?.Value as IDataDrivenInfo)?.AttributePairs["Type"]?.Value as string)?.StartsWith("Org", StringComparison.OrdinalIgnoreCase) ?? false;
            }
        }

        public string PEPLevelDetails
        {
            get
            {
                var result = string.Empty;
                // Text over 60 characters is cut to 57 plus "...". For example, 75 characters
                // become 60. A null value throws inside the try and ends as an empty string.
                if (this.PEPDetails.Count > 0)
                {
                    try
                    {
                        result = this.PEPDetails[0].AttributePairs["pepDetails"].Value as string;
                        if (result.ToCharArray().Length > 60)
                        {
                            result = result.Remove(57) + "...";
                        }
                    }
                    catch { result = string.Empty; }
                }
                return result;
            }
        }

        public string SourceOfWealthDetails
        {
            get
            {
                var result = string.Empty;
                // The first wealth entry's "name" is shown as "Verified with <name>"; no entries,
                // no name or a failure give an empty string.
                if (this.SourceOfWealthInfoDetails.Count > 0)
                {
                    try
                    {
                        result = this.SourceOfWealthInfoDetails[0].GetAttributeForRole("name").Value as string;
                    }
                    catch { result = null; }
                }
                if (!string.IsNullOrEmpty(result)) { return "Verified with " + result; }
                return string.Empty;
            }
        }
        public string SourceOfFundsDetails
        {
            get
            {
                var result = string.Empty;
                // Same as the wealth text, but read from the case's source-of-funds collection.
                if (this.SourceOfFundsInfoDetails.Count > 0)
                {
                    try
                    {
                        result = this.SourceOfFundsInfoDetails[0].GetAttributeForRole("name").Value as string;
                    }
                    catch { result = null; }
                }
                if (!string.IsNullOrEmpty(result)) { return "Verified with " + result; }
                return string.Empty;
            }
        }
        public List<int> EntitiesExcludedFromVOI
        {
            get
            {
                // Parses a semicolon-separated id list, skipping pieces that are not integers, so
                // "12;abc;;7" gives [12, 7]. A new list is built on each read, so changes to it
                // are kept only if it is assigned back.
                var result = new List<int>();
                var attrs = this.GetAttributeForRole("voiexclusions").Value as string;
                if (!string.IsNullOrEmpty(attrs))
                {
                    foreach (var lId in attrs.Split(new char[] { ';' }))
                    {
                        var id = -1;
                        if (int.TryParse(lId, out id))
                        {
                            result.Add(id);
                        }
                    }
                }
                return result;
            }
            set
            {
                // Joins with ";", so [12, 7] is stored as "12;7" and an empty list as ""; a null
                // list makes string.Join throw.
                this.GetAttributeForRole("voiexclusions").Value = string.Join(";", value);
            }
        }

        public int ClientId
        {
            get
            {
                // The id is looked up from the case descriptor only when CaseId is not -1. While
                // the case is unset it stays uncached and -1 is returned.
                if (!this.clientId.HasValue && CaseId != -1)
                {
                    this.clientId = DDCaseMgmtSession.Session.GetCaseDescriptorById(CaseId).ClientId;
                }
                return this.clientId ?? -1;
            }
            set { this.clientId = value; }
        }
        public IClientInfo Client
        {
            get
            {
                // Stays null while ClientId is -1, and the lookup is retried on the next read.
                if (this.client == null && this.ClientId != -1)
                {
                    this.client = ClientMgmtSessionSingleton.Session.GetClientByID(this.ClientId);
                }
                return this.client;
            }
        }
        public ICaseInfo CaseInfo
        {
            get
            {
                // Loaded on first access whatever the CaseId is, then reused, including by Save.
                if (this.caseInfo == null)
                {
                    this.caseInfo = DDCaseMgmtSession.Session.GetCaseByCaseID(this.CaseId);
                }
                return this.caseInfo;
            }
        }
        public IDataDrivenInfo ClientEntity
        {
            get
            {
                // When the client has no entities the field stays null, and the lookup is retried
                // on the next read.
                if (this.clientEntity == null && this.Client != null)
                {
                    var clientEntities = this.Client.GetAttributeForRole("entities").Value as OneToManyCollection;
                    if (clientEntities.Count > 0)
                    {
                        this.clientEntity = clientEntities[0];
                    }
                }
                return this.clientEntity;
            }
        }
        public OneToManyCollection PEPDetails
        {
            get
            {
                // With no entity or no collection, a new empty collection is returned that is not
                // attached to anything, so adding to it is lost unless it is assigned through the
                // setter.
                var result = this.ClientEntity?.GetAttributeForRole("oe.ent.pepdetails")?.Value as OneToManyCollection ?? new OneToManyCollection(INVALID_ID);
                // The dependency chain ties the entries to their owning entity. It is left empty
                // when the client has no entity.
                if (string.IsNullOrEmpty(result.DependencyChain) && this.ClientEntity != null)
                {
                    // The chain is the entity ID as text; entity 42 gives "42".
                    result.DependencyChain = string.Format("{0}", this.ClientEntity.ID);
                }
                return result;
            }
            set
            {
                // Writes onto the entity and persists it at once; with no client entity this
                // throws.
                this.ClientEntity.GetAttributeForRole("oe.ent.pepdetails").Value = value;
                EntityUtil.Update(ref this.clientEntity);
            }
        }

        public int PEPDocId
        {
            get
            {
                // Takes the first entry's "documentlink", or -1 when there are no entries or the
                // link is null.
                return this.PEPDetails.Count > 0 ? (int)(this.PEPDetails[0].GetAttributeForRole("documentlink").Value ?? -1) : -1;
            }
        }
        public OneToManyCollection SourceOfWealthInfoDetails
        {
            get
            {
                // The same fallback and dependency chain as PEPDetails, for the entity's
                // source-of-wealth entries.
                var result = this.ClientEntity?.GetAttributeForRole("oe.ent.sourceofwealthinfo")?.Value as OneToManyCollection ?? new OneToManyCollection(INVALID_ID);
                if (string.IsNullOrEmpty(result.DependencyChain) && this.ClientEntity != null)
                {
                    result.DependencyChain = string.Format("{0}", this.ClientEntity.ID);
                }
                return result;

            }
            set
            {
                this.ClientEntity.GetAttributeForRole("oe.ent.sourceofwealthinfo").Value = value;
                EntityUtil.Update(ref this.clientEntity);
            }
        }
        public int SOWDocId
        {
            get
            {
                return this.SourceOfWealthInfoDetails.Count > 0 ? (int)(this.SourceOfWealthInfoDetails[0].GetAttributeForRole("documentlink").Value ?? -1) : -1;
            }
        }
        public string CRALevel
        {
            get
            {
                // The null-conditional chain gives null when there is no entity, and null reads as
                // "Undefined".
                var result = this.ClientEntity?.GetAttributeForRole("cra.risklevel").Value as string;
                if (string.IsNullOrEmpty(result)) { result = "Undefined"; }
                return result;
            }
            // Clears the completed-status verified flag, then stores the level on the entity and
            // persists the entity immediately.
            set { this.CompletedStatusVerified = false; this.ClientEntity.GetAttributeForRole("cra.risklevel").Value = value; EntityUtil.Update(ref this.clientEntity); }
        }
        public string CRALevelJustification
        {
            get { return this.ClientEntity?.GetAttributeForRole("cra.risklevel.justification").Value as string; }
            // Each CRA setter persists the entity on its own, so several of them in a row mean
            // several updates.
            set { this.ClientEntity.GetAttributeForRole("cra.risklevel.justification").Value = value; EntityUtil.Update(ref this.clientEntity); }
        }
        public IUserInfo CRALevelJustifiedBy
        {
            get { return (IUserInfo)this.ClientEntity?.GetAttributeForRole("cra.risklevel.justifiedby")?.Value; }
            set { this.ClientEntity.GetAttributeForRole("cra.risklevel.justifiedby").Value = value; EntityUtil.Update(ref this.clientEntity); }
        }
        public DateTime CRALevelJustifiedOn
        {
            get { return (DateTime)this.ClientEntity?.GetAttributeForRole("cra.risklevel.justifiedon").Value; }
            set { this.ClientEntity.GetAttributeForRole("cra.risklevel.justifiedon").Value = value; EntityUtil.Update(ref this.clientEntity); }
        }
        public OneToManyCollection SourceOfFundsInfoDetails
        {
            get
            {
                // Source-of-funds entries hang off the case, so the dependency chain falls back to
                // the case id; case 15 gives "15".
                var result = (this.CaseInfo as IDataDrivenInfo).GetAttributeForRole("sourceoffundsinfo")?.Value as OneToManyCollection ?? new OneToManyCollection(INVALID_ID);
                if (string.IsNullOrEmpty(result.DependencyChain))
                {
                    result.DependencyChain = string.Format("{0}", this.CaseId);
                }
                return result;

            }
            // Only marks the case attribute dirty; nothing is written until Save updates the
            // cached case.
            set
            {
                (this.CaseInfo as IDataDrivenInfo).GetAttributeForRole("sourceoffundsinfo").Value = value;
                (this.CaseInfo as IDataDrivenInfo).GetAttributeForRole("sourceoffundsinfo").IsDirty = true;
            }
        }

        public int SOFDocId
        {
            get
            {
                return this.SourceOfFundsInfoDetails.Count > 0 ? (int)(this.SourceOfFundsInfoDetails[0].GetAttributeForRole("documentlink").Value ?? -1) : -1;
            }
        }

        public int MRADocId
        {
            get 
            {
                try
                {
                    // The int cast throws on a null link, and that, like any other failure, is
                    // caught and returned as -1.
                    return (int)(this.CaseInfo as IDataDrivenInfo).GetAttributeForRole("oe.aml.mradoclink")?.Value;
                }
                catch
                {
                    return -1;
                }
            }
            // Marked dirty on the case and persisted by Save, not here.
            set
            {
                (this.CaseInfo as IDataDrivenInfo).GetAttributeForRole("oe.aml.mradoclink").Value = value;
                (this.CaseInfo as IDataDrivenInfo).GetAttributeForRole("oe.aml.mradoclink").IsDirty = true;
            }
        }
        public int CRADocId
        {
            get
            {
                try
                {
                    // With no entity or an empty link the access throws, and -1 is returned.
                    return (int)this.ClientEntity.GetAttributeForRole("cra.risklevel.cradoclink").Value;
                }
                catch
                {
                    return -1;
                }
            }
            set
            {
                // Persisted immediately through the entity, unlike the case-backed MRA link.
                this.ClientEntity.GetAttributeForRole("cra.risklevel.cradoclink").Value = value;
                EntityUtil.Update(ref this.clientEntity);
            }
        }
        public bool SetCompletedStatus(string status, string justification, IUserInfo user)
        {
            // Any exception returns false, and the writes made before it are not rolled back.
            try
            {
                this.CompletedStatus = status;
                this.CompletedStatusJustification = justification;
                this.CompletedStatusJustifiedBy = user;
                // Timestamps use local time from DateTime.Now.
                this.CompletedStatusJustifiedOn = DateTime.Now;
                WipeStatusVerification();
                return true;
            }
            catch { return false; }
        }
        public bool SetCDDLevel(string level, string justification, IUserInfo user)
        {
            try
            {
                // After storing the level, this clears the status verification, turns a "Complete"
                // status back to "Incomplete" credited to the user, and clears the CDD
                // verification. Nothing is persisted until Save.
                this.CDDLevelJustification = justification;
                this.CDDLevelBy = user;
                this.CDDLevelOn = DateTime.Now;
                this.CDDLevel = level;
                WipeStatusVerification();
                WipeStatus(user);
                WipeCDDLevelVerification();
                return true;
            }
            catch { return false; }
        }
        public bool SetCRARiskLevel(string level, string justification, IUserInfo user)
        {
            try
            {
                // These three setters, and the level setter, each persist the client entity
                // immediately.
                this.CRALevelJustification = justification;
                this.CRALevelJustifiedBy = user;
                this.CRALevelJustifiedOn = DateTime.Now;
                // A blank or whitespace level keeps the current level, but the justification is
                // still recorded and the status is still reset. For example, ("", "reviewed", u)
                // changes only the justification, user and date.
                if (!string.IsNullOrWhiteSpace(level))
                {
                    this.CRALevel = level;
                }
                WipeStatusVerification();
                WipeStatus(user);
                return true;
            }
            catch { return false; }
        }
        public bool SetMRARiskLevel(string level, string justification, IUserInfo user)
        {
            try
            {
                this.MRALevelJustification = justification;
                this.MRALevelJustifiedBy = user;
                this.MRALevelJustifiedOn = DateTime.Now;
                // The MRA fields live on this record, so these changes persist only when Save
                // runs.
                if (!string.IsNullOrWhiteSpace(level))
                {
                    this.MRALevel = level;
                }
                WipeStatusVerification();
                WipeStatus(user);
                return true;
            }
            catch { return false; }
        }

        public bool SetCompletedVerified(bool value, string justification, IUserInfo user)
        {
            try
            {
                // False clears the whole verification and ignores the justification and user; true
                // stamps the flag, justification, user and time.
                if (!value)
                {
                    WipeStatusVerification();
                }
                else
                {
                    this.CompletedStatusVerified = value;
                    this.CompletedStatusVerifiedJustification = justification;
                    this.CompletedStatusVerifiedBy = user;
                    this.CompletedStatusVerifiedOn = DateTime.Now;
                }
                return true;
            }
            catch { return false; }
        }
        public bool SetCDDLevelVerified(bool value, string justification, IUserInfo user)
        {
            try
            {
                // Follows the same pattern as SetCompletedVerified, for the CDD-level
                // verification.
                if (!value)
                {
                    WipeCDDLevelVerification();
                }
                else
                {
                    this.CDDLevelVerified = value;
                    this.CDDLevelVerifiedJustification = justification;
                    this.CDDLevelVerifiedBy = user;
                    this.CDDLevelVerifiedOn = DateTime.Now;
                }
                return true;
            }
            catch { return false; }
        }
        public void WipeStatusVerification()
        {
            // Acts only while the flag is set; it resets the verifier to UserInfo.EmptyUser and
            // the date to DateTimeUtil.MIN_VALUE.
            if (this.CompletedStatusVerified)
            {
                this.CompletedStatusVerified = false;
                this.CompletedStatusVerifiedJustification = string.Empty;
                this.CompletedStatusVerifiedBy = UserInfo.EmptyUser;
                this.CompletedStatusVerifiedOn = DateTimeUtil.MIN_VALUE;
            }
        }
        public void WipeStatus(IUserInfo user)
        {
            // Only a status equal to "Complete", ignoring case, is reset. "complete" becomes
            // "Incomplete", while "Incomplete" or anything else is left as is. The user who caused
            // the reset is recorded in the verified-by and verified-on fields.
            if (string.Compare(this.CompletedStatus, "Complete", StringComparison.OrdinalIgnoreCase) == 0)
            {
                this.CompletedStatus = "Incomplete";
                this.CompletedStatusJustification = "Verification invalidated by " + user.FriendlyName;
                this.CompletedStatusVerifiedBy = user;
                this.CompletedStatusVerifiedOn = DateTime.Now;
            }
        }
        public void WipeCDDLevelVerification()
        {
            if (this.CDDLevelVerified)
            {
                this.CDDLevelVerified = false;
                this.CDDLevelVerifiedJustification = string.Empty;
                this.CDDLevelVerifiedBy = UserInfo.EmptyUser;
                this.CDDLevelVerifiedOn = DateTimeUtil.MIN_VALUE;
            }
        }
        public bool Save()
        {
            try
            {
                var me = this as IDataDrivenInfo;
                // Saves the case only when a case id is set.
                if (this.CaseId > -1)
                {
                    var ci = this.caseInfo as IDataDrivenInfo;
                    EntityUtil.Update(ref ci);
                }
                // An existing record is updated; otherwise it is created and the new ID is copied
                // back onto this instance.
                if (this.ID != -1)
                {
                    return EntityUtil.Update(ref me);
                }
                var result = EntityUtil.Create(ref me);
                if (result)
                {
                    this.ID = me.ID;
                }
                return result;
            }
            catch (Exception e)
            {
                // Unlike the Set methods, which return false, Save logs the exception and rethrows
                // it.
                CMSLogger.Logger.Error(e);
                throw;
            }
        }
        protected IDueDiligenceMgmtSession DueDiligenceMgmtSession
        {
            // Resolved on every access by type and name; only the MRALevel fallback uses it.
            get { return SessionResolver.Resolve(typeof(IDueDiligenceMgmtSession), "DueDiligenceMgmtSession") as IDueDiligenceMgmtSession; }
        }
    }
}
