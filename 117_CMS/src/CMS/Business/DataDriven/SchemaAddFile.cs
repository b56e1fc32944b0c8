/*
 * Serializable pair of a model name and an XML string; the constructor stores both without
 * validating or parsing them.
 */
using System;
namespace CMS.Business.DataDriven
{
    [Serializable]
    public class SchemaAddFile
    {
        public SchemaAddFile(string modelName, string xmlString)
        {
            ModelName = modelName;
            this.XmlString = xmlString;
        }

        public string ModelName { get; set; }
        public string XmlString { get; set; }
    }
}
