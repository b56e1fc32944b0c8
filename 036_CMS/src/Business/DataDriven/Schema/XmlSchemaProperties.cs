/*
 * Holds a schema entry's name, role and flags as public mutable fields, defaulting strings to
 * empty and flags to false.
 */
using System.Collections.Generic;
using CMS.Business.DataDriven.Schema;

namespace CMS.Business.DataDriven.Schema
{
    public class XmlSchemaProperties
    {
        public string name = string.Empty;
        public string role = string.Empty;
        public bool ispartial = false;
        public bool isextends = false;
        /// <summary>
        /// Starts as an empty list, not null; nothing here keeps isextends in step with its
        /// contents.
        /// </summary>
        public List<string> extends = new List<string>();
        public bool isabstract = false;
    }
}
