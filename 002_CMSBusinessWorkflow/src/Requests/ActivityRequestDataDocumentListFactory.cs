/*
 * Singleton converter between DocumentListActivityRequestData and a '§'-separated list of document
 * ids; when reading, it turns each id back into a descriptor through the master document session.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CMS.Business.Doc;
using CMS.Business.DataDriven;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class ActivityRequestDataDocumentListFactory : IActivityRequestDataFactory
    {
        private static ActivityRequestDataDocumentListFactory instance = new ActivityRequestDataDocumentListFactory();
        public static ActivityRequestDataDocumentListFactory Instance
        {
            get { return instance; }
        }

        private const char itemseparator = '§';

        private ActivityRequestDataDocumentListFactory()
        {
        }

        /// <summary>
        /// A null or empty string returns an empty StringListActivityRequestData, not a document
        /// list.
        /// </summary>
        public object Deserialize(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return new StringListActivityRequestData();
            }
            else
            {
                string[] parts = data.Split(itemseparator);
                List<IDocumentInfoDescriptor> r = new List<IDocumentInfoDescriptor>();

                // Each part is parsed and looked up on its own. A part that is not an integer,
                // whose lookup throws, or whose descriptor is null is dropped silently, so the
                // result may hold fewer entries than the string.
                foreach (string i in parts)
                {
                    try
                    {
                        int id = Convert.ToInt32(i);
                        IDocumentInfoDescriptor descriptor = DocumentMgmtSessionSingleton.MasterSession.GetDocumentDescriptor(id);
                        if (descriptor != null) 
                        { 
                            r.Add(descriptor); 
                        }

                    }
                    catch (Exception)
                    {
                    }
                }

                return new DocumentListActivityRequestData(r);
            }
        }

        /// <summary>
        /// Only DocumentListActivityRequestData is written; null or any other type gives an empty
        /// string. Descriptors with IDs 12 and 40 give "12§40", with the separator before every
        /// item but the first.
        /// </summary>
        public string Serialize(object data)
        {
            if (data == null)
            {
                return string.Empty;
            }
            else
            {
                DocumentListActivityRequestData d = data as DocumentListActivityRequestData;
                if (d == null)
                {
                    return string.Empty;
                }
                else
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (IDocumentInfoDescriptor i in d.List)
                    {
                        if (sb.Length > 0)
                        {
                            sb.Append(itemseparator);
                        }
                        sb.Append(i.ID);
                    }
                    return sb.ToString();
                }
            }
        }
    }
}
