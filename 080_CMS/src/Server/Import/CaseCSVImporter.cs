/*
 * Imports cases from a delimited file, creating a case when its reference is not found and
 * updating it otherwise. An XML mapping file is read first into a collection of mappings keyed by
 * category and instance. Each mapping pairs CSV headers with attribute models and optional field
 * convertors, and names the reference, client reference and closed columns. For each record, a
 * mapper applied to one column picks the mapping; the case's attributes are filled through
 * GetCSVValue, the client is found or created, and the case is then created or updated, being
 * closed afterwards when the closed flag is set. A failing record is logged and skipped, while
 * failures outside the record loop are logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Schema;
using System.Xml.XPath;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.User;
using CMS.Business.Util;
using LumenWorks.Framework.IO.Csv;

namespace CMS.Server.Import
{
    /// <summary>
    /// Imports Cases from CSV. The reference in the csv file uniquely identifies the case.
    /// If a case with this reference already exists, the case will be updated.
    /// If a case with this reference doesn't exist, the case will be created.
    /// </summary>
    public class CaseCSVImporter : ACSVImporter
    {
        /// <summary>
        /// This class holds a mapping from a CSV file to the attributes
        /// that are mapped to it by case type.
        /// e.g. CSVobligor => AttributeModelConverter
        /// CSVClientRef => AttributeModelConverter
        /// CSVAccount1 => AttributeModelConverter
        /// etc.
        /// </summary>
        private class CSVToAttributeMapping
        {
            /// <summary>
            /// What's the client reference header
            /// </summary>
            public string ClientRefColumn { get; private set; }

            /// <summary>
            /// what's the header of csv reference column
            /// </summary>
            public string CaseRefColumn { get; private set; }

            /// <summary>
            /// Header of the column whose value sets the closed flag. It is empty when no mapping
            /// element carries the closed attribute, and then no row is marked closed.
            /// </summary>
            public string ClosedColumn { get; private set; }

            /// <summary>
            /// The reference of the case type that this mapping was made for
            /// </summary>
            public string Category { get; private set; }

            /// <summary>
            /// The reference of the documentTypeModel that this mapping was made for
            /// </summary>
            public string Instance { get; private set; }

            /// <summary>
            /// Csv header = > Attribute Model and corresponding field converter (if any)
            /// </summary>
            public Dictionary<string, AttributeModelConverter> HeadersToAttributes { get; set; }

            public CSVToAttributeMapping(string category,
                                         string instance,
                                         Dictionary<string, AttributeModelConverter> headersToAttributes,
                                         string clientRefColumn,
                                         string caseRefColumn,
                                         string closedColumn)
            {
                Category = category;
                Instance = instance;
                HeadersToAttributes = headersToAttributes;
                ClientRefColumn = clientRefColumn;
                CaseRefColumn = caseRefColumn;
                ClosedColumn = closedColumn;
            }
        }

        /// <summary>
        /// A class to wrap a set of CSVToAttributeMapping, looked up by category and instance.
        /// </summary>
        private class CSVToAttributeMappingCollection
        {
            /// <summary>
            /// The convertor that maps a case type to a category and instance
            /// </summary>
            public ICSVCategoryInstanceMapper CategoryInstanceMapper { get; set; }

            /// <summary>
            /// a list of CSVToAttributeMappings
            /// </summary>
            public List<CSVToAttributeMapping> Mappings { get; private set; }

            /// <summary>
            /// The Column name that contains category/instance field (if there is one)
            /// </summary>
            public string CategoryInstanceColumn { get; set; }

            /// <summary>
            /// The list is created on the first add, so Mappings stays null until then. Mappings
            /// are kept in the order the file lists them.
            /// </summary>
            public void AddMapping(string category, string instance, Dictionary<string, AttributeModelConverter> headerToAttrs, string clientRefColumn, string caseRefColumn, string closedColumn)
            {
                if (Mappings == null)
                {
                    Mappings = new List<CSVToAttributeMapping>();
                }

                Mappings.Add(new CSVToAttributeMapping(category, instance, headerToAttrs, clientRefColumn, caseRefColumn, closedColumn));
            }

            /// <summary>
            /// Returns the first mapping whose category and instance both match, ignoring case, or
            /// null if none does. When the file repeats a pair, the earlier mapping wins.
            /// </summary>
            public CSVToAttributeMapping GetMapping(string category, string instance)
            {
                foreach (CSVToAttributeMapping mapping in Mappings)
                {
                    if (string.Compare(mapping.Category, category, true) == 0
                        && string.Compare(mapping.Instance, instance, true) == 0)
                    {
                        return mapping;
                    }
                }
                return null;
            }
        }
        
        /// <summary>
        /// Attribute names looked for in the mapping XML. The first three belong to the casetypes
        /// element, category and instance belong to each mappings element, and the rest belong to
        /// each mapping element inside it.
        /// </summary>
        private static class MappingNames
        {
            public const string CategoryInstanceColumn = "categoryInstance";
            public const string CaseTypeConvertor = "caseTypeConvertor";
            public const string CaseTypeConvertorArgs = "caseTypeConvertorArgs";
            public const string Category = "category";
            public const string Instance = "instance";
            public const string Header = "header";
            public const string Attribute = "attribute";
            public const string FieldConvertor = "fieldConvertor";
            public const string FieldConvertorArgs = "fieldConvertorArgs";
            /// <summary>
            /// What column contains the Case references
            /// </summary>
            public const string Reference = "reference";
            /// <summary>
            /// What column contains the Client references that you probably want to import at the same time
            /// </summary>
            public const string ClientReference = "clientReference";
            /// <summary>
            /// What column contains the Open/Closed status
            /// </summary>
            public const string Closed = "closed";
        }

        /// <summary>
        /// Reads the casetypes elements for the category/instance column and its mapper, then reads
        /// each mappings element into one CSVToAttributeMapping built from its mapping children.
        /// Because every casetypes element overwrites the column and the mapper, only the last one
        /// in the document takes effect.
        /// </summary>
        private CSVToAttributeMappingCollection ReadMappingFile(string mappingFile, DDMdlCache ddMdlCache)
        {
            CSVToAttributeMappingCollection toReturn = new CSVToAttributeMappingCollection();
            XPathDocument doc = new XPathDocument(mappingFile);
            
            XPathNavigator nav = doc.CreateNavigator();

            XPathNodeIterator it = nav.Select("//casetypes");
            while (it.MoveNext())
            {
                string ciColumn = it.Current.GetAttribute(MappingNames.CategoryInstanceColumn, string.Empty);
                toReturn.CategoryInstanceColumn = ciColumn;

                //get the mapper
                string convertorClassName = it.Current.GetAttribute(MappingNames.CaseTypeConvertor, string.Empty);
                string convertorArgs = it.Current.GetAttribute(MappingNames.CaseTypeConvertorArgs, string.Empty);

                // CreateInstance resolves the name with Type.GetType, so the convertor class name
                // must be resolvable that way.
                var convertor = CreateInstance<ICSVCategoryInstanceMapper>(convertorClassName);
                Dictionary<string, string> ctArgs = new Dictionary<string, string>();
                // Arguments are written as key=value pairs separated by semicolons, so "a=1;b=2"
                // gives {a:1, b:2}. A repeated key makes Dictionary.Add throw, which ends the
                // read.
                string[] bits = convertorArgs.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string bit in bits)
                {
                    string[] kvp = bit.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                    ctArgs.Add(kvp[0], kvp[1]);
                }
                convertor.Args = ctArgs;
                toReturn.CategoryInstanceMapper = convertor;
            }

            it = nav.Select("//mappings");
            while (it.MoveNext())
            {
                string category = it.Current.GetAttribute(MappingNames.Category, string.Empty);
                string instance = it.Current.GetAttribute(MappingNames.Instance, string.Empty);

                //get documenttypemodel
                IDataDrivenModel ddMdl = null;
                // The model list is fetched again for every mappings element and searched for the
                // first model whose category and instance match, ignoring case.
                var models = ddMdlCache.GetModels(true);

                foreach (IDataDrivenModel model in models.Values)
                {
                    if (string.Compare(model.Category, category, true) == 0
                        && string.Compare(model.Instance, instance, true) == 0)
                    {
                        ddMdl = model;
                        break;
                    }
                }

                // An unknown category/instance pair aborts the whole mapping read, so no record of
                // the file is imported.
                if (ddMdl == null)
                {
                    throw new Exception(
                                        string.Format(
                                    "No model found for Category {0} and instance {1}. Please review the Case Mapping file",
                                    category, instance));
                }
                Dictionary<string, AttributeModelConverter> headersToAttrs
                    = new Dictionary<string, AttributeModelConverter>();

                // These three hold headers, not values, and stay empty unless some mapping element
                // is marked for them.
                string docRefColumn = string.Empty;
                string clientRefColumn = string.Empty;
                string closedColumn = string.Empty;

                XPathNodeIterator mappingIt = it.Current.Select("./mapping");
                while (mappingIt.MoveNext())
                {
                    string csvHeader = mappingIt.Current.GetAttribute(MappingNames.Header, string.Empty);
                    string attribute = mappingIt.Current.GetAttribute(MappingNames.Attribute, string.Empty);

                    // A mapping element with a non-empty reference, clientReference or closed
                    // attribute makes its own header that column, and a later marked element
                    // overrides an earlier one. Example: header="Ref" reference="true" makes
                    // CaseRefColumn "Ref".
                    docRefColumn = string.IsNullOrEmpty(mappingIt.Current.GetAttribute(MappingNames.Reference, string.Empty)) ? docRefColumn : csvHeader;
                    clientRefColumn = string.IsNullOrEmpty(mappingIt.Current.GetAttribute(MappingNames.ClientReference, string.Empty)) ? clientRefColumn : csvHeader;
                    closedColumn = string.IsNullOrEmpty(mappingIt.Current.GetAttribute(MappingNames.Closed, string.Empty)) ? closedColumn : csvHeader;

                    ICSVImportFieldConvertor fieldConvertor = null;
                    // A field convertor, when named, takes over the conversion of this header from
                    // the attribute model's type; see GetCSVValue.
                    string fieldConvertorClassName = mappingIt.Current.GetAttribute(MappingNames.FieldConvertor, string.Empty);
                    if (!string.IsNullOrEmpty(fieldConvertorClassName))
                    {
                        fieldConvertor = CreateInstance<ICSVImportFieldConvertor>(fieldConvertorClassName);
                        string fieldConvertorArgs = mappingIt.Current.GetAttribute(MappingNames.FieldConvertorArgs, string.Empty);
                        Dictionary<string, string> fieldConvertorParms = new Dictionary<string, string>();
                        string[] args = fieldConvertorArgs.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string arg in args)
                        {
                            string[] kvp = arg.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                            fieldConvertorParms.Add(kvp[0], kvp[1]);
                        }
                        fieldConvertor.Args = fieldConvertorParms;
                    }
                   
                    // A header is added only when its attribute name matches a model attribute,
                    // ignoring case. An unmatched header is not imported, but it can still act as
                    // the reference, client or closed column. A repeated header makes Add throw.
                    foreach (IDataDrivenAttributeModel mdl in ddMdl.AttributeModels)
                    {
                        if (string.Compare(mdl.Name, attribute, true) == 0)
                        {
                            headersToAttrs.Add(csvHeader, 
                                new AttributeModelConverter(mdl, fieldConvertor));
                            break;
                        }
                    }
                }
                toReturn.AddMapping(category, instance, headersToAttrs, clientRefColumn, docRefColumn, closedColumn);
            }
            return toReturn;
        }
        
        /// <summary>
        /// Returns true for Y, Yes or True in any case; anything else, including empty or null,
        /// gives false. Example: "yes" gives true, and therefore closed is false; "N" gives false,
        /// and therefore closed is true.
        /// </summary>
        private bool IsLive(string closedValue)
        {
            return string.Compare(closedValue, "Y", true) == 0
                         || string.Compare(closedValue, "Yes", true) == 0
                         || string.Compare(closedValue, "True", true) == 0; 
        }

        /// <summary>
        /// The file and the mapping file are checked first. Mappings are read before the CSV is
        /// opened, so a bad mapping file stops the import before any row is touched.
        /// </summary>
        public void ImportOrUpdate(string filename, string mappingFile)
        {
            try
            {
                // The logged-on user is loaded once and passed to every client and case create or
                // update.
                var logonCtx = CMS.Business.Security.Shared.UserLogonContextHelper.LogonContext;
                IUserMgmtSession userSession =
                    SessionResolver.Resolve<IUserMgmtSession>("UserMgmtSession");
                var userInfo = userSession.GetUserByID(logonCtx.UserId);

                Stopwatch sw = Stopwatch.StartNew();

                if (!File.Exists(filename))
                {
                    throw new Exception(string.Format("CSV import File does not exist: {0}", filename));
                }

                if (!File.Exists(mappingFile))
                {
                    throw new Exception(string.Format("Case mappingFile does not exist: {0}", mappingFile));
                }

                
                CSVToAttributeMappingCollection mappings = ReadMappingFile(mappingFile, DDMdlCache.Instance);

                int linesProcessed = 0;
                // The first line is read as headers. Fields use the configured delimiter and trim
                // setting, with '"' as both quote and escape, and lines starting with '#' treated
                // as comments.
                using (CsvReader csv = new CsvReader(
                    new StreamReader(filename), true, DefaultDelimiter, '"', '"', '#', TrimSpaces))
                {
                    int fieldCount = csv.FieldCount;
                    string[] headers = csv.GetFieldHeaders();

                    while (csv.ReadNextRecord())
                    {
                        // Counts every record read, including ones skipped later, and serves as
                        // the row number in log messages.
                        linesProcessed++;
                        string caseRef = string.Empty;
                        try
                        {
                            // The category and instance both come from this one column, as split
                            // by the configured mapper.
                            string ciValue = csv[mappings.CategoryInstanceColumn];

                            string category = mappings.CategoryInstanceMapper.GetCategory(ciValue);
                            string instance = mappings.CategoryInstanceMapper.GetInstance(ciValue);

                            CSVToAttributeMapping mapping = mappings.GetMapping(category, instance);
                            // A row whose category/instance pair has no mapping is logged and
                            // skipped; the import goes on.
                            if (mapping == null)
                            {
                                CMSLogger.Logger.Error(
                                    string.Format(
                                        "No attribute mapping found for category {0} and instance {1}",
                                        category, instance));
                                continue;
                            }
                            string clientRefColumn = mapping.ClientRefColumn;
                            string caseRefColumn = mapping.CaseRefColumn;

                            caseRef = csv[caseRefColumn];
                            // Rows without a case reference are skipped, since the reference is
                            // what decides between create and update.
                            if (string.IsNullOrEmpty(caseRef))
                            {
                                CMSLogger.Logger.Warn(string.Format("Row {0} has a blank reference", linesProcessed));
                                continue;
                            }
                            string closedValue = mapping.ClosedColumn;
                            bool closed = false;
                            // Without a closed column every row leaves closed false, so an import
                            // never closes a case unless that column is mapped.
                            if (!string.IsNullOrEmpty(closedValue))
                            {
                                //XOR status and csv closed value
                                closed = !IsLive(csv[closedValue]);
                            }

                            bool newCase = true;
                            IDataDrivenCaseInfo ddCaseInfo = null;
                            // The reference lookup only decides create or update. An existing case
                            // is then reloaded by ID to get its data-driven form, whose attributes
                            // can be set.
                            var caseInst = DDCaseMgmtSession.Session.GetCaseByReference(caseRef);
                            if (caseInst == null)
                            {
                                // A new case starts as a fresh instance of the mapped model, so
                                // its attributes come only from this row and from what
                                // MakeInstance sets.
                                ddCaseInfo = DDMdlCache.Instance.GetModelByCategoryAndInstance(category, instance).MakeInstance(true) as IDataDrivenCaseInfo;
                            }
                            else
                            {
                                newCase = false;
                                ddCaseInfo = DDCaseMgmtSession.Session.GetCaseByCaseID(caseInst.ID) as IDataDrivenCaseInfo;
                            }

                            //create attribute values
                            foreach (string header in mapping.HeadersToAttributes.Keys)
                            {
                                // The attribute is always written when a model exists, so an empty
                                // CSV cell replaces an existing value with whatever GetCSVValue
                                // makes of an empty string.
                                IDataDrivenAttributeModel model = mapping.HeadersToAttributes[header].AttributeModel;
                                //NOTE - attribute model could be null if we want to import something that we don't set on the attribute
                                //ignore 
                                if (model == null)
                                {
                                    continue;
                                }

                                    // The converted value is assigned by attribute name on the
                                    // case instance.
                                    ddCaseInfo[model.Name].Value = GetCSVValue(csv[header], model, mapping.HeadersToAttributes[header].FieldConvertor);
                            }

                            // The client reference is trimmed. A client that is not found is
                            // created using the reference as its name as well.
                            // With no client column mapped, an existing case keeps its client.
                            string clientRef = string.IsNullOrEmpty(clientRefColumn) ? null : csv[clientRefColumn].Trim();
                            // -1 marks "no client yet". Only an existing case with no client
                            // column keeps its current client. A new case with no client column
                            // stays at -1 and is skipped below.
                            int clientId = clientRef == null && !newCase ? ((ICaseInfo)ddCaseInfo).ClientId : -1;

                            // With a client column, the client is looked up by the trimmed
                            // reference. A missing client is created, and an existing one supplies
                            // its ID. Example: " ACME " is looked up and, if needed, created as
                            // "ACME".
                            var client = clientRef == null ? null : ClientMgmtSession.Session.GetClientByReference(clientRef);
                            if (client == null && clientRef != null)
                            {
                                IClientInfo newClient = ClientMgmtSession.Session.MakeClientInstance();
                                newClient.Reference = clientRef;
                                newClient.Name = clientRef;
                                ClientMgmtSession.Session.CreateClient(ref newClient, userInfo);
                                CMSLogger.Logger.Info(
                                    string.Format("Created client with name {0} for case with reference {1} at row {2}", 
                                        newClient.Name, ddCaseInfo.Reference, linesProcessed));
                                clientId = newClient.ID;
                            }
                            else if (client != null)
                            {
                                clientId = client.ID;
                            }

                            // Reached only for a new case when the mapping has no client column,
                            // because every other path sets a real client ID.
                            if (clientId == -1)
                            {
                                CMSLogger.Logger.Warn(string.Format("Could not create case for reference {0} at row {1} as the client could not be found or created", caseRef, linesProcessed));
                                continue;
                            }

                            if (newCase)
                            {
                                ICaseInfo caseInfo = ddCaseInfo as ICaseInfo;
                                caseInfo.ClientId = clientId;
                                // A new case gets its closed state directly before the single
                                // Create call.
                                caseInfo.Closed = closed;
                                bool success = DDCaseMgmtSession.Session.Create(ref caseInfo, userInfo);
                                if (!success)
                                {
                                    CMSLogger.Logger.Warn("Failed to create case refereence-" + caseRef);
                                }
                                else
                                {
                                    CMSLogger.Logger.Info(string.Format("Created case with reference {0} and name {1} for row {2}", caseInfo.Reference, caseInfo.Name, linesProcessed));
                                }
                            }
                            else
                            {
                                ICaseInfo caseInfo = (ICaseInfo)ddCaseInfo;
                                // An update rewrites the client even when it has not changed. The
                                // closed flag is not set before Update, so an update never reopens
                                // a case.
                                caseInfo.ClientId = clientId;
                                bool success = DDCaseMgmtSession.Session.Update(ref caseInfo, userInfo);
                                if (!success)
                                {
                                    CMSLogger.Logger.Warn("Failed to update case refereence-" + caseRef);
                                }
                                else
                                {
                                    // Closing runs only after a successful update, through
                                    // CloseCase as a separate step, so a failed update leaves the
                                    // case open.
                                    if(closed)
                                    {
                                        caseInfo.Closed = true;
                                        IDataDrivenCaseInfo closedCaseInfo = caseInfo as IDataDrivenCaseInfo;

                                        DDCaseMgmtSession.Session.CloseCase(caseInfo as IDataDrivenCaseInfo,
                                                                          out closedCaseInfo, userInfo);
                                    }
                                    CMSLogger.Logger.Info(
                                        string.Format("Updated case with reference {0} and name {1} for row {2}",
                                                      caseInfo.Reference, caseInfo.Name, linesProcessed));
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The record is logged with the reader's own index and any reference
                            // already read, and the loop carries on with the next record.
                            CMSLogger.Logger.Error(string.Format("Failure on record index {0} for reference '{1}'.", 
                                                                                            csv.CurrentRecordIndex, caseRef), ex);
                        }
                    }
                }

                sw.Stop();
                // The count and elapsed time cover all records read, including skipped and failed
                // ones.
                CMSLogger.Logger.Info(string.Format("CSV Import/Update of {0} rows took {1}.", linesProcessed, sw.Elapsed));
            }
            catch (Exception ex)
            {
                // Errors outside the record loop, such as missing files, a bad mapping or a CSV
                // that cannot be opened, are logged and then rethrown to the caller.
                CMSLogger.Logger.Error(ex);
                throw ex;
            }
        }
    } 
}
