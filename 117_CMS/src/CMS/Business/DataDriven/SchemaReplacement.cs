/*
 * Serializable tag value with an optional string attribute dictionary that stays null unless set,
 * as the date builder does.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.DataDriven
{
    [Serializable]
    public class SchemaReplacement
    {
        public SchemaReplacement(string tagValue)
        {
            this.TagValue = tagValue;
        }

        public string TagValue { get; set; }
        public Dictionary<string, string> Attributes { get; set; }
    }
}
