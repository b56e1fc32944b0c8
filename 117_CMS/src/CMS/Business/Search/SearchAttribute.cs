/*
 * Holds a searchable attribute's name and type string; the type defaults to "String" when the
 * constructor's second argument is omitted, and both stay settable afterwards.
 */
using System;

namespace CMS.Business.Search
{
    [Serializable]
    public class SearchAttribute
    {
        private string name = string.Empty;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string type = string.Empty;
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        public SearchAttribute(string name, string type = "String")
        {
            this.name = name;
            this.type = type;
        }
    }
}
