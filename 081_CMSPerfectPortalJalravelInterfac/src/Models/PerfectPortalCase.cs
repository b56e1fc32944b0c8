/*
 * Object graph for one Perfect Portal case as exchanged in JSON: PerfectPortalCase holds ids,
 * type, status and notes, and nests a solicitor, a referrer, contacts, case details, fees and key
 * stages. Newtonsoft.Json binds each class through the snake_case names in its JsonProperty
 * attributes, so renaming a C# property is harmless but changing an attribute string breaks the
 * mapping. CaseDetails in turn nests the property address, a question list and the mortgage. None
 * of the classes holds logic, and nested objects and lists stay null when their keys are absent.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CMS.PerfectPortal.Jalravel.Interface.Models
{
    [Serializable]
    public class PerfectPortalCase
    {
        /// <summary>
        /// CaseID is the numeric id and Guid the GUID of the same case; PerfectPortalCases carries
        /// the same pair under the same keys.
        /// </summary>
        [JsonProperty("case_id")]
        public int CaseID { get; set; }

        [JsonProperty("guid")]
        public Guid Guid { get; set; }

        [JsonProperty("case_type")]
        public string CaseType { get; set; }

        [JsonProperty("case_type_guid")]
        public Guid CaseTypeGuid { get; set; }

        [JsonProperty("parent_case_type")]
        public string ParentCaseType { get; set; }

        /// <summary>
        /// Only ParentCaseTypeGuid is nullable among the case-type GUIDs, so a case with no parent
        /// type can hold null here, while a null in case_type_guid cannot be bound to a plain Guid.
        /// </summary>
        [JsonProperty("parent_case_type_guid")]
        public Guid? ParentCaseTypeGuid { get; set; }

        [JsonProperty("case_status")]
        public string CaseStatus { get; set; }

        [JsonProperty("instruction_notes")]
        public string InstructionNotes { get; set; }

        [JsonProperty("fee_scale_name")]
        public string FeeScaleName { get; set; }

        [JsonProperty("solicitor")]
        public Solicitor Solicitor { get; set; }

        [JsonProperty("referrer")]
        public Referrer Referrer { get; set; }

        [JsonProperty("case_contacts")]
        public List<CaseContact> CaseContacts { get; set; }

        [JsonProperty("case_details")]
        public CaseDetails CaseDetails { get; set; }

        [JsonProperty("case_fees")]
        public List<CaseFee> CaseFees { get; set; }

        [JsonProperty("key_stages")]
        public List<KeyStage> KeyStages { get; set; }
    }

    /// <summary>
    /// Solicitor and Referrer have identical fields and keys, with every GUID nullable so an
    /// unassigned user, branch or company comes through as null.
    /// </summary>
    [Serializable]
    public class Solicitor
    {
        [JsonProperty("user_guid")]
        public Guid? UserGuid { get; set; }

        [JsonProperty("forename")]
        public string Forename { get; set; }

        [JsonProperty("surname")]
        public string Surname { get; set; }

        [JsonProperty("branch_guid")]
        public Guid? BranchGuid { get; set; }

        [JsonProperty("branch_name")]
        public string BranchName { get; set; }

        [JsonProperty("company_guid")]
        public Guid? CompanyGuid { get; set; }

        [JsonProperty("company_name")]
        public string CompanyName { get; set; }
    }

    /// <summary>
    /// Same shape as Solicitor but a separate type, so a change to one is not reflected in the
    /// other.
    /// </summary>
    [Serializable]
    public class Referrer
    {
        [JsonProperty("user_guid")]
        public Guid? UserGuid { get; set; }

        [JsonProperty("forename")]
        public string Forename { get; set; }

        [JsonProperty("surname")]
        public string Surname { get; set; }

        [JsonProperty("branch_guid")]
        public Guid? BranchGuid { get; set; }

        [JsonProperty("branch_name")]
        public string BranchName { get; set; }

        [JsonProperty("company_guid")]
        public Guid? CompanyGuid { get; set; }

        [JsonProperty("company_name")]
        public string CompanyName { get; set; }
    }

    /// <summary>
    /// Address parts as separate strings under the same keys as Property; the two are distinct
    /// types and cannot be assigned one to the other.
    /// </summary>
    [Serializable]
    public class CorrespondenceAddress
    {
        [JsonProperty("sub_building")]
        public string SubBuilding { get; set; }

        [JsonProperty("building_name")]
        public string BuildingName { get; set; }

        [JsonProperty("building_number")]
        public string BuildingNumber { get; set; }

        [JsonProperty("thoroughfare")]
        public string Thoroughfare { get; set; }

        [JsonProperty("dependent_locality")]
        public string DependentLocality { get; set; }

        [JsonProperty("town")]
        public string Town { get; set; }

        [JsonProperty("county")]
        public string County { get; set; }

        [JsonProperty("postcode")]
        public string Postcode { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }
    }

    [Serializable]
    public class CaseContact
    {
        [JsonProperty("contact_guid")]
        public Guid ContactGuid { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("forename")]
        public string Forename { get; set; }

        [JsonProperty("surname")]
        public string Surname { get; set; }

        /// <summary>
        /// ContactTypeID is the numeric id and ContactType its name; PerfectPortalContactType pairs
        /// the same id with a name.
        /// </summary>
        [JsonProperty("contact_type_id")]
        public int ContactTypeID { get; set; }

        [JsonProperty("contact_type")]
        public string ContactType { get; set; }

        [JsonProperty("company_name")]
        public string CompanyName { get; set; }

        [JsonProperty("correspondence_address")]
        public CorrespondenceAddress CorrespondenceAddress { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        /// <summary>
        /// The date of birth arrives in two forms, Dob as text and DobTimestamp as a nullable
        /// number that stays null when its key is missing or null.
        /// </summary>
        [JsonProperty("dob")]
        public string Dob { get; set; }

        [JsonProperty("dob_timestamp")]
        public long? DobTimestamp { get; set; }

        /// <summary>
        /// ExistingClient is an int flag rather than a bool.
        /// </summary>
        [JsonProperty("existing_client")]
        public int ExistingClient { get; set; }
    }

    [Serializable]
    public class Property
    {
        [JsonProperty("sub_building")]
        public string SubBuilding { get; set; }

        [JsonProperty("building_name")]
        public string BuildingName { get; set; }

        [JsonProperty("building_number")]
        public string BuildingNumber { get; set; }

        [JsonProperty("thoroughfare")]
        public string Thoroughfare { get; set; }

        [JsonProperty("dependent_locality")]
        public string DependentLocality { get; set; }

        [JsonProperty("town")]
        public string Town { get; set; }

        [JsonProperty("county")]
        public string County { get; set; }

        [JsonProperty("postcode")]
        public string Postcode { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }
    }

    /// <summary>
    /// One question and answer in the case details, with an optional caveat and link; SubQuestions
    /// holds a list of the same type, so questions can nest.
    /// </summary>
    [Serializable]
    public class Question
    {
        [JsonProperty("question")]
        public string QuestionText { get; set; }

        [JsonProperty("answer")]
        public string Answer { get; set; }

        [JsonProperty("")]
        public List<Question> SubQuestions { get; set; }

        [JsonProperty("caveat")]
        public string Caveat { get; set; }

        [JsonProperty("caveat_link")]
        public string CaveatLink { get; set; }
    }

    /// <summary>
    /// Money amounts are nullable decimals, so a missing or null amount stays null rather than
    /// becoming zero, while the fee-authority fields are kept as strings.
    /// </summary>
    [Serializable]
    public class Mortgage
    {
        [JsonProperty("new_mortgage_lender_name")]
        public string NewMortgageLenderName { get; set; }

        [JsonProperty("new_mortgage_amount")]
        public decimal? NewMortgageAmount { get; set; }

        [JsonProperty("new_mortgage_deposit_amount")]
        public decimal? NewMortgageDepositAmount { get; set; }

        [JsonProperty("current_mortgage_lender_name")]
        public string CurrentMortgageLenderName { get; set; }

        [JsonProperty("current_mortgage_ac_no")]
        public string CurrentMortgageAcNo { get; set; }

        [JsonProperty("second_mortgage_info")]
        public string SecondMortgageInfo { get; set; }

        [JsonProperty("second_mortgage_ac_no")]
        public string SecondMortgageAcNo { get; set; }

        /// <summary>
        /// BuildingsInsuranceFlag is a non-nullable int, so a missing key leaves it at 0.
        /// </summary>
        [JsonProperty("buildings_insurance_flag")]
        public int BuildingsInsuranceFlag { get; set; }

        [JsonProperty("buildings_insurance_amount")]
        public decimal? BuildingsInsuranceAmount { get; set; }

        [JsonProperty("fee_authority_flag")]
        public string FeeAuthorityFlag { get; set; }

        [JsonProperty("fee_authority_amount")]
        public string FeeAuthorityAmount { get; set; }
    }

    /// <summary>
    /// PropertyPrice, Applicants and PropertyAddress are plain strings alongside the structured
    /// Property object; nothing here keeps the two address forms in step.
    /// </summary>
    [Serializable]
    public class CaseDetails
    {
        [JsonProperty("lead_source")]
        public string LeadSource { get; set; }

        [JsonProperty("property_price")]
        public string PropertyPrice { get; set; }

        [JsonProperty("applicants")]
        public string Applicants { get; set; }

        [JsonProperty("tenure")]
        public string Tenure { get; set; }

        [JsonProperty("property_address")]
        public string PropertyAddress { get; set; }

        [JsonProperty("property")]
        public Property Property { get; set; }

        [JsonProperty("questions")]
        public List<Question> Questions { get; set; }

        [JsonProperty("mortgage")]
        public Mortgage Mortgage { get; set; }
    }

    /// <summary>
    /// Amount and Vat are strings, so any arithmetic needs the caller to parse them and allow for
    /// format and null.
    /// </summary>
    [Serializable]
    public class CaseFee
    {
        [JsonProperty("case_fee_id")]
        public int CaseFeeID { get; set; }

        [JsonProperty("fee_category_id")]
        public int FeeCategoryID { get; set; }

        [JsonProperty("fee_category_name")]
        public string FeeCategoryName { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("amount")]
        public string Amount { get; set; }

        [JsonProperty("vat")]
        public string Vat { get; set; }
    }

    /// <summary>
    /// Names a key stage of the case by its static GUID; PerfectPortalCaseKeyStage is the separate
    /// type that carries completion state.
    /// </summary>
    [Serializable]
    public class KeyStage
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("key_stage_static_guid")]
        public Guid KeyStageStaticGuid { get; set; }
    }
}
