/*
 * Serializable holder of a formatter class and a nested attribute dictionary; both start as null.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.DataDriven
{
    [Serializable]
    public class SchemaFormatter
    {
        public SchemaClass Formatter { get; set; }
        public Dictionary<string, Dictionary<string, string>> AttributeList { get; set; }
    }
}
