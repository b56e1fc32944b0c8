/*
 * Serializable class-name string with an optional attribute dictionary, which stays null unless
 * set, as the builders do through initializers.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business.DataDriven
{
    [Serializable]
    public class SchemaClass
    {
        public SchemaClass(string className)
        {
            this.ClassName = className;
        }

        public string ClassName { get; set; }
        public Dictionary<string, string> Attributes { get; set; }
    }
}
