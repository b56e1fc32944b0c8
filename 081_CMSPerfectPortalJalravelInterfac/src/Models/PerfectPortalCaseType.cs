/*
 * JSON shape of a Perfect Portal case type and its child types, each with id, GUID, name, optional
 * form id and category id.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CMS.PerfectPortal.Jalravel.Interface.Models
{
    public class PerfectPortalCaseType
    {
        [JsonProperty("case_type_id")]
        public int CaseTypeID { get; set; }

        [JsonProperty("case_type_guid")]
        public Guid CaseTypeGuid { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// FormID is nullable, so a type without a form reads as null rather than 0.
        /// </summary>
        [JsonProperty("form_id")]
        public int? FormID { get; set; }

        [JsonProperty("case_type_category_id")]
        public int CaseTypeCategoryID { get; set; }

        /// <summary>
        /// ChildType repeats the parent's fields but has no ChildTypes list, so the hierarchy read
        /// here is only two levels deep.
        /// </summary>
        [JsonProperty("child_types")]
        public List<ChildType> ChildTypes { get; set; }
    }

    public class ChildType
    {
        [JsonProperty("case_type_id")]
        public int CaseTypeID { get; set; }

        [JsonProperty("case_type_guid")]
        public Guid CaseTypeGuid { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("form_id")]
        public int? FormID { get; set; }

        [JsonProperty("case_type_category_id")]
        public int CaseTypeCategoryID { get; set; }
    }
}
