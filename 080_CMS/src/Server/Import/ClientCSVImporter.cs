/*
 * Creates or updates client records on the server from a CSV file, driven by a mapping XML file.
 * ImportOrUpdate first resolves the logged-on user and the data driven model whose role is
 * "client". It then walks each mapping element to learn which CSV header holds the external
 * reference, first name, surname and fallback names, and which header feeds which model attribute,
 * optionally through a field convertor built from a type name and arguments. Each CSV row is
 * matched to an existing client by reference or starts a new client instance. Its non-name
 * attributes are filled, a name is composed, and the client is created or updated. Row failures
 * are logged and skipped; setup failures are logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml.XPath;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using LumenWorks.Framework.IO.Csv;

namespace CMS.Server.Import
{
    /// <summary>
    /// Utility to import client attributes from a CSV file.  The CSV file will
    /// typically be created by some internal system or by the target client in another system.
    /// See CSVClientImporter.xml file for configurations.
    /// </summary>
    public class ClientCSVImporter : ACSVImporter
    {
        /// <summary>
        /// Converts the name to lower case and then to title case.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private string FixNameCapitalisation(string name)
        {
            // Lowering first lets ToTitleCase fix all-caps input, which it would otherwise leave
            // untouched as if it were an acronym: "JOHN SMITH" becomes "John Smith". The current
            // culture's casing rules apply.
            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(name.ToLower());
        }
        
        /// <summary>
        /// Method that takes a filename, default mapping by client code and attempt to convert the
        /// CSV file to client.
        /// </summary>
        /// <param name="filename">File to convert</param>
        /// <param name="mappingFile">Mapping file to use for the conversion</param>        
        public void ImportOrUpdate(string filename, string mappingFile)
        {
            try
            {
                // The logged-on user is resolved once and passed as the acting user to every
                // CreateClient and UpdateClient call below.
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                IUserMgmtSession userMgmtSess = SessionResolver.Resolve<IUserMgmtSession>("UserMgmtSession");
                IUserInfo userInfo = userMgmtSess.GetUserByID(context.UserId);

                // Timing starts before the mapping is parsed, so the summary logged at the end
                // covers setup as well as all rows.
                Stopwatch sw = Stopwatch.StartNew();

                // Without the client model no attribute can be mapped; throwing here lands in the
                // outer catch, which logs and rethrows.
                IDataDrivenModel clientModel = DDMdlCache.Instance.GetModelByRole("client");
                if (clientModel == null)
                {
                    throw new Exception(string.Format("No client data driven model found"));
                }

                // Only the CSV path is checked up front; a bad mapping path fails when
                // XPathDocument loads it.
                if (!File.Exists(filename))
                {
                    throw new Exception("File does not exist: " + filename);
                }

                IClientInfo template = ClientMgmtSession.Session.MakeClientInstance();
                Dictionary<string, AttributeModelConverter> attrMdlByField = new Dictionary<string, AttributeModelConverter>();
                Dictionary<string, EntityAttributeToModel> entityAttrToModelMap = new Dictionary<string, EntityAttributeToModel>();

                XPathDocument mapping = new XPathDocument(mappingFile);
                XPathNavigator root = mapping.CreateNavigator();
                // If no mapping sets these headers, they stay empty and the per-row lookups use an
                // empty header name.
                string extRefHeaderField = string.Empty;
                List<string> nameLastAltHeaderFields = new List<string>();
                string firstNameHeaderField = string.Empty;
                string surNameHeaderField = string.Empty;
                
                // Every mapping element anywhere in the document is read, and each one names a CSV
                // header.
                XPathNodeIterator mappingsIter = root.Select("//mapping");
                while (mappingsIter.MoveNext())
                {
                    string header = mappingsIter.Current.GetAttribute(MappingNames.Header, string.Empty);
                    string attribute = mappingsIter.Current.GetAttribute(MappingNames.Attribute, string.Empty);
                    // Any non-empty reference, firstname or surname attribute marks this header
                    // for that role; if several mappings carry the same flag, the last one in the
                    // document wins.
                    extRefHeaderField = string.IsNullOrEmpty(mappingsIter.Current.GetAttribute(MappingNames.Reference, string.Empty)) ? extRefHeaderField : header;

                    firstNameHeaderField = string.IsNullOrEmpty(mappingsIter.Current.GetAttribute(MappingNames.FirstName, string.Empty)) ? firstNameHeaderField : header;
                    surNameHeaderField = string.IsNullOrEmpty(mappingsIter.Current.GetAttribute(MappingNames.Surname, string.Empty)) ? surNameHeaderField : header;
                    // Headers flagged altname are kept in document order, and that order decides
                    // which fallback name is tried first.
                    string altname = mappingsIter.Current.GetAttribute(MappingNames.AltName, string.Empty);
                    if (!string.IsNullOrEmpty(altname))
                    {
                        nameLastAltHeaderFields.Add(header);
                    }               
                    ICSVImportFieldConvertor fieldConvertor = null;
                    string convertorType = mappingsIter.Current.GetAttribute(MappingNames.FieldConvertor, string.Empty);
                    if (!string.IsNullOrEmpty(convertorType))
                    {
                        fieldConvertor = CreateInstance<ICSVImportFieldConvertor>(convertorType);
                        string convertorArgs = mappingsIter.Current.GetAttribute(MappingNames.FieldConvertorArgs, string.Empty);
                        Dictionary<string, string> args = new Dictionary<string, string>();
                        // Args take the form "key=value;key=value", so "fmt=x;len=3" gives two
                        // entries. Empty segments are dropped. A segment without '=' or a repeated
                        // key throws, which ends the whole import through the outer catch.
                        string[] argPairs = convertorArgs.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string argPair in argPairs)
                        {
                            string[] keyValue = argPair.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                            args.Add(keyValue[0], keyValue[1]);
                        }
                        fieldConvertor.Args = args;
                    }
                    // The attribute name is compared case-sensitively against each client model
                    // attribute. A mapping that matches nothing adds no entry, so its header is
                    // never read. A header that matches twice makes Add throw.
                    foreach (IDataDrivenAttributeModel model in clientModel.AttributeModels)
                    {
                        if (string.Compare(model.Name, attribute) == 0)
                        {
                            attrMdlByField.Add(header, new AttributeModelConverter(model, fieldConvertor));
                            break;
                        }
                    }
                }

                int count = 0;

                // The first CSV line is taken as headers, '"' serves as both quote and escape, and
                // lines starting with '#' are comments. The delimiter and trimming come from the
                // inherited ACSVImporter members.
                using (CsvReader reader = new CsvReader(new StreamReader(filename), true, DefaultDelimiter, '"', '"', '#', TrimSpaces))
                {
                    int fieldCount = reader.FieldCount;
                    string[] headers = reader.GetFieldHeaders();

                    while (reader.ReadNextRecord())
                    {
                        // count is incremented before any work, so it is the 1-based data row
                        // number used in the logs. At the end it counts every row read, including
                        // failed or skipped ones.
                        count++;

                        try
                        {
                            // The external reference decides between create and update: a client
                            // already stored with it is loaded and changed in place, otherwise a
                            // new instance is made.
                            string extRef = reader[extRefHeaderField];
                            bool isCreate = true;
                            IClientInfo clientInfo = ClientMgmtSession.Session.GetClientInfoByReference(extRef);
                            if (clientInfo != null)
                            {
                                isCreate = false;
                            }
                            else
                            {
                                clientInfo = ClientMgmtSession.Session.MakeClientInstance();
                            }

                            foreach (var header in attrMdlByField.Keys)
                            {
                                IDataDrivenAttributeModel attributeModel = attrMdlByField[header].AttributeModel;
                                if (attributeModel == null)
                                {
                                    continue;//case: the mapping file may contain more fields than the attribute in model
                                }

                                string role = string.Empty;
                                if (attributeModel.Attributes.ContainsKey(KnownEntityAttributeProperties.ROLE))
                                {
                                    role = attributeModel.Attributes[KnownEntityAttributeProperties.ROLE];
                                }

                                // The role comparison ignores case. Name-role attributes are
                                // skipped here because the name fields are written separately
                                // below, from the first name, surname and altname headers, with
                                // capitalisation fixed.
                                if (string.Compare(role, ClientAttributeRoles.NAME, true) == 0
                                    || string.Compare(role, ClientAttributeRoles.FIRST_NAME, true) == 0
                                    || string.Compare(role, ClientAttributeRoles.SUR_NAME, true) == 0)
                                {
                                    continue;
                                }

                                // The raw value is trimmed and then converted for the attribute
                                // model by the inherited GetCSVValue, together with this header's
                                // field convertor, which may be null.
                                clientInfo[attributeModel.Name].Value = GetCSVValue(reader[header].Trim(), attributeModel, attrMdlByField[header].FieldConvertor);
                            }

                            // Both values are read from the flagged headers even when the model
                            // has no first name or surname role, because they also build the
                            // display name below.
                            string firstName = reader[firstNameHeaderField];
                            string surName = reader[surNameHeaderField];
                            // The model's AttributeRoles maps a role to an attribute name; if the
                            // model lacks the role, that write is skipped.
                            if (clientInfo.Model.AttributeRoles.ContainsKey(ClientAttributeRoles.FIRST_NAME))
                            {
                                clientInfo[clientInfo.Model.AttributeRoles[ClientAttributeRoles.FIRST_NAME]].Value = FixNameCapitalisation(firstName);
                            }
                            if (clientInfo.Model.AttributeRoles.ContainsKey(ClientAttributeRoles.SUR_NAME))
                            {
                                clientInfo[clientInfo.Model.AttributeRoles[ClientAttributeRoles.SUR_NAME]].Value = FixNameCapitalisation(surName);
                            }

                            // Fallback: when both parts are empty, the first altname column with a
                            // value becomes the name. If none has one, Name keeps whatever the
                            // client already held.
                            if (string.IsNullOrEmpty(firstName) && string.IsNullOrEmpty(surName))
                            {
                                foreach (string nameLastAltHeaderField in nameLastAltHeaderFields)
                                {
                                    string name = reader[nameLastAltHeaderField];
                                    if (!string.IsNullOrEmpty(name))
                                    {
                                        clientInfo.Name = FixNameCapitalisation(name);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // Otherwise the name is built as "first surname", with the space
                                // added only when there is a first name: "ANNE" and "LEE" give
                                // "Anne Lee", while an empty first name and "LEE" give "Lee".
                                StringBuilder sb = new StringBuilder();
                                sb.Append(firstName);
                                if (!string.IsNullOrEmpty(firstName))
                                {
                                    sb.Append(" ");
                                }
                                sb.Append(surName);
                                clientInfo.Name = FixNameCapitalisation(sb.ToString());
                            }

                            // A row whose client still has no name is only warned about, and
                            // nothing is saved for it.
                            if (string.IsNullOrEmpty(clientInfo.Name))
                            {
                                CMSLogger.Logger.Warn(string.Format("Cannot import or update for row {0} as client name is blank", count));
                                continue;
                            }

                            if (isCreate)
                            {
                                // clientInfo is passed by ref, so the reference and name logged
                                // afterwards come from whatever instance the session leaves in it.
                                // A false return is logged as an error and is not thrown.
                                if (ClientMgmtSession.Session.CreateClient(ref clientInfo, userInfo))
                                {
                                    CMSLogger.Logger.Info(string.Format("Created client with reference {0} and name {1} for row {2}", clientInfo.Reference, clientInfo.Name, count));
                                }
                                else
                                {
                                    CMSLogger.Logger.Error(string.Format("Failed to create client with reference {0} and name {1} for row {2}. See server logs for error.", clientInfo.Reference, clientInfo.Name, count));
                                }
                            }
                            else
                            {
                                // Updates follow the same pattern: clientInfo is passed by ref and
                                // a false return is logged, not thrown.
                                if (ClientMgmtSession.Session.UpdateClient(ref clientInfo, userInfo))
                                {
                                    CMSLogger.Logger.Info(string.Format("Updated client with reference {0} and name {1} for row {2}", clientInfo.Reference, clientInfo.Name, count));
                                }
                                else
                                {
                                    CMSLogger.Logger.Error(string.Format("Failed to update client with reference {0} and name {1} for row {2}. See server logs for error.", clientInfo.Reference, clientInfo.Name, count));
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // An exception in one row is logged with its row number, and the loop
                            // continues with the next record.
                            CMSLogger.Logger.Error("Failed to process client at row " + count.ToString(), e);
                        }
                    }
                }
                sw.Stop();
                CMSLogger.Logger.Info(string.Format("CSV Import/Update of {0} rows took {1}.", count, sw.Elapsed));
            }
            catch (Exception e)
            {
                // Setup errors, such as a missing model or file, a bad mapping, or a reader
                // failure, are logged here and then passed on to the caller.
                CMSLogger.Logger.Error(e);
                throw e;
            }
        }

        /// <summary>
        /// A helper class to map a CSV file to a DD attribute model. The field could
        /// also have a field convertor defined for updating raw values after they are
        /// read </summary>
        private class EntityAttributeToModel
        {
            public ICSVImportFieldConvertor FieldConvertor { get; private set; }
            public String AttributeModelName { get; set; }
            public String SubModelId { get; set; }
            public String ParentAttributeName { get; set; }

            public EntityAttributeToModel(string attrModelName, string subModelId, string entityParentAttribute, ICSVImportFieldConvertor fieldConvertor)
            {
                AttributeModelName = attrModelName;
                SubModelId = subModelId;
                ParentAttributeName = entityParentAttribute;
                FieldConvertor = fieldConvertor;
            }
        }

        /// <summary>
        /// A mapping names class
        /// </summary>
        private static class MappingNames
        {
            /// <summary>
            /// These are XML attribute names looked up on each mapping element; GetAttribute
            /// matches them exactly, case included.
            /// </summary>
            public const string CategoryInstance = "categoryInstance";
            public const string Header = "header";
            public const string Attribute = "attribute";
            public const string FieldConvertor = "fieldConvertor";
            public const string FieldConvertorArgs = "fieldConvertorArgs";
            public const string FirstName = "firstname";
            public const string Surname = "surname";
            public const string AltName = "altname";
            public const string Reference = "reference";
            public const string EntityChildModel = "childModel";
            public const string EntityParentAttribute = "parentAttribute";
        }
    }
}
