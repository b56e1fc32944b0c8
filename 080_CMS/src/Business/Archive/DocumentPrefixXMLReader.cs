/*
 * Parses a prefix XML file into a list of DocumentPrefixInfo objects with a forward-only
 * XmlTextReader. The last opened element name is kept in a small enum. A prefix element starts a
 * new entry, and text inside name or description elements fills that entry. An entry joins the
 * list when its description text is read. Malformed XML yields an empty list instead of an
 * exception.
 */
using System.Collections;
using System.Xml;

using CMS.Business.Exceptions;
using CMS.Business.Util;

namespace CMS.Business.Archive
{
    public class DocumentPrefixXMLReader
    {
        #region CTOR

        public DocumentPrefixXMLReader()
        {
        }

        #endregion CTOR

        private enum PrefixElement
        {
            NONE = 0,
            DOCUMENT,
            PREFIX,
            NAME,
            DESCRIPTION
        };

        public ArrayList GetPrefixList(string path)
        {
            // Remembers the last opened element so the next text node knows which field it fills;
            // end tags do not reset it.
            DocumentPrefixXMLReader.PrefixElement e = PrefixElement.NONE;

            try
            {
                XmlTextReader reader = new XmlTextReader(path);
                // DTD declarations are skipped, and with no resolver no external entities or
                // documents are loaded while reading.
                reader.DtdProcessing = DtdProcessing.Ignore;
                reader.XmlResolver = null;
                DocumentPrefixInfo info = null;
                ArrayList prefixList = new ArrayList();

                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Document:
                            break;

                        // Element names match case-sensitively; any unlisted element, including a
                        // document or root wrapper, sets NONE so its text is ignored.
                        case XmlNodeType.Element:

                            // Determine the type of element at the front
                            switch (reader.Name)
                            {
                                case "name":
                                    {
                                        e = PrefixElement.NAME;
                                        break;
                                    }
                                case "description":
                                    {
                                        e = PrefixElement.DESCRIPTION;
                                        break;
                                    }
                                case "prefix":
                                    {
                                        e = PrefixElement.PREFIX;
                                        // Each prefix element starts a fresh entry; later name and
                                        // description text goes to it until the next prefix
                                        // element.
                                        info = new DocumentPrefixInfo();
                                        break;
                                    }
                                
                                default:
                                    {
                                        e = PrefixElement.NONE;
                                        break;
                                    }
                            }

                            break;

                        case XmlNodeType.EndElement:
                            break;
                         
                        case XmlNodeType.Text:
                            switch (e)
                            {
                                case PrefixElement.NAME:
                                    {
                                        info.Name = reader.Value;
                                        break;
                                    }
                                case PrefixElement.DESCRIPTION:
                                    {
                                        // The entry is added on its description text, so a prefix
                                        // without description text is never listed. The list holds
                                        // the same object, so a name read after the description
                                        // still lands on the listed entry. Example:
                                        // <prefix><name>A</name><description>B</description></prefix>
                                        // yields one entry named A with description B.
                                        info.Description = reader.Value;
                                        prefixList.Add(info);
                                        break;
                                    }
                            }
                            break;
                    }
                }

                reader.Close();
                return prefixList;
            }
            catch (XmlException)
            {
                // Only XmlException becomes an empty list; other exceptions, such as a missing
                // file, reach the caller.
                return new ArrayList(0);
            }
        }
    }
}
