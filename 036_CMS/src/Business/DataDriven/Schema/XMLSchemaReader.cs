/*
 * Turns XML model-definition files into DataDrivenModel objects and related structures using a
 * forward-only XmlTextReader: ReadSchema builds new models, ReadPartialSchema patches models
 * already held in a caller's dictionary, GetProperties peeks at the root and first model element,
 * and ReadOverlayProperties and GetAttributesModelsFromSavedList read overlay and saved-attribute
 * documents. Each top-level loop switches on the current node's name and hands nested elements to
 * private Read helpers. Those helpers advance the shared reader up to their own end element, so
 * the caller's loop resumes after it. Most scalar settings come from a "value" attribute rather
 * than from element text. A model's "extends" attribute pulls parents from
 * XMLSchemaManager.Instance.SchemaDefinitions through MergeModels, so parent models must be
 * registered there before a child file is read.
 */
using CMS.Business.Exceptions;
using CMS.Business.DataDriven.Case;
using CMS.Business.DataDriven.Descriptor;
using CMS.Business.Doc;
using CMS.Business.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace CMS.Business.DataDriven.Schema
{
    /// <summary>
    /// Reached only through Instance. It keeps no fields besides that reference, so every counter,
    /// model and reader used while parsing is local to a single call.
    /// </summary>
    public class XMLSchemaReader
    {

        /// <summary>
        /// Built by the static field initialiser. The private constructor below means no other
        /// instance can be created.
        /// </summary>
        private static XMLSchemaReader instance = new XMLSchemaReader();

        /// <summary>
        /// Gets the instance.
        /// </summary>
        public static XMLSchemaReader Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// private constructor
        /// </summary>
        private XMLSchemaReader()
        {
        }

        /// <summary>
        /// Gets the properties of a given XML document
        /// </summary>
        /// <param name="schemaFileInfo">file of the XML schema</param>
        public XmlSchemaProperties GetProperties(FileInfo schemaFileInfo)
        {
            // The argument check sits outside the try block, so a null FileInfo or empty path
            // raises ArgumentException to the caller instead of being logged and swallowed.
            if (schemaFileInfo == null || schemaFileInfo.FullName == null || schemaFileInfo.FullName.Length == 0)
            {
                throw new ArgumentException("schemaFilename in XMLSchemaReader::ReadSchema must not be null or empty");
            }

            // Created before the try so the catch block can still return whatever was filled in
            // before a failure.
            XmlSchemaProperties schemaProperties = new XmlSchemaProperties();
            string filename = schemaFileInfo.FullName;

            XmlReader reader = null;

            try
            {
                // Whitespace handling is set to None so indentation produces no nodes; the fixed
                // number of Read calls below depends on this to land on elements.
                reader = new XmlTextReader(filename);
                ((XmlTextReader)reader).WhitespaceHandling = WhitespaceHandling.None;

                // The first Read lands on the first node. If that node is not "ddmodels", for
                // example an XML declaration whose node name is "xml", one more Read moves to the
                // root element. A root named "partial.ddmodels" also triggers that extra Read.
                bool canread = reader.Read();
                if (canread && string.Compare(reader.Name, "ddmodels", true) != 0)
                {
                    canread = reader.Read();
                }

                if (canread)
                {
                    // Marks the file as partial only when the node reached is named
                    // "partial.ddmodels", compared case-insensitively; any other root leaves
                    // ispartial false.
                    schemaProperties.ispartial = string.Compare(reader.Name, "partial.ddmodels", true) == 0;
                }

                // One more Read moves to the first child of the root, expected to be the model
                // element. If that node is not an element, GetAttribute returns null and every
                // flag below stays false.
                if (reader.Read()) // tiptoe past ddmodel and look for attributes of ddmodel
                {
                    string parentName = reader.GetAttribute("extends");
                    schemaProperties.isextends = !string.IsNullOrWhiteSpace(parentName);
                    if (schemaProperties.isextends)
                    {
                        // The extends list is split on ';', each entry is trimmed, and blank
                        // entries and names already present are skipped. For example "a; b;;a"
                        // yields "a" and "b".
                        foreach (var parent in parentName.Split(';'))
                        {
                            if (!string.IsNullOrWhiteSpace(parent) && !schemaProperties.extends.Contains(parent.Trim()))
                            {
                                schemaProperties.extends.Add(parent.Trim());
                            }
                        }
                    }

                    var name = reader.GetAttribute("name");
                    var role = reader.GetAttribute("role");
                    // Missing or whitespace-only name and role attributes are stored as empty
                    // strings, so these properties are never null after a successful read.
                    schemaProperties.name = !string.IsNullOrWhiteSpace(name) ? name : string.Empty;
                    schemaProperties.role = !string.IsNullOrWhiteSpace(role) ? role : string.Empty;

                    // Any non-empty "abstract" attribute value sets isabstract; the value itself
                    // is not parsed, so "false" also counts.
                    schemaProperties.isabstract = !string.IsNullOrEmpty(reader.GetAttribute("abstract"));
                }

                reader.Close();

                return schemaProperties;
            }
            catch (Exception e)
            {
                // Any failure is logged and the partly filled properties are returned, so callers
                // get defaults rather than an exception for unreadable files.
                CMSLogger.Logger.Error(e);
                return schemaProperties;
            }
        }

        /// <summary>
        /// Reads schema from a file.
        /// </summary>
        /// <param name="schemaFileInfo">file of the XML schema</param>
        public void ReadPartialSchema(FileInfo schemaFileInfo, Dictionary<string, IDataDrivenModel> schemaDefinitions)
        {
            // Checked before any reading, outside the try, so bad arguments surface as
            // ArgumentException.
            if (schemaFileInfo == null || schemaFileInfo.FullName == null || schemaFileInfo.FullName.Length == 0)
            {
                throw new ArgumentException("schemaFilename in XMLSchemaReader::ReadSchema must not be null or empty");
            }

            string filename = schemaFileInfo.FullName;

            // Open reader
            XmlReader reader = null;

            try
            {
                // If the file cannot be opened, the error is logged and the method returns without
                // touching schemaDefinitions.
                reader = new XmlTextReader(filename);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to open XmlReader with schema file- " + filename, ex);

                return;
            }

            // Separate running counters give new attributes, third-party entries and groups their
            // Index values. The group counter is later raised past indices the target model
            // already has.
            int tmpCounter = 0;
            int tmpTPCounter = 0;
            int tmpGroupCounter = 0;

            try
            {
                ((XmlTextReader)reader).WhitespaceHandling = WhitespaceHandling.None;

                // Stays null until a "partial.ddmodel" start element is seen. Every other case
                // writes into this model, so those elements must come after it.
                DataDrivenModel ddmodel = null;
                // The switch looks only at the node name, so start and end tags with the same name
                // both reach a case. Cases that must act once check NodeType themselves.
                while (!reader.EOF && reader.Read())
                {
                    switch (reader.Name)
                    {
                        case "partial.ddmodels":
                            break;
                        case "partial.ddmodel":
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                // The partial model's "name" attribute selects which existing
                                // model to patch. Without it, a warning is logged and the whole
                                // file is ignored.
                                if (!reader.MoveToAttribute("name"))
                                {
                                    CMSLogger.Logger.WarnFormat("Partial File {0} does not define the source model name", filename);
                                    return;
                                }

                                string model_name = reader.Value;

                                // Partial files only modify models already present in the
                                // dictionary. An unknown name logs a warning and stops reading,
                                // leaving the dictionary unchanged by this file.
                                if (!schemaDefinitions.ContainsKey(model_name))
                                {
                                    CMSLogger.Logger.WarnFormat("Partial Model {0} does not have a matching source model", model_name);
                                    return;
                                }

                                // The object held in the dictionary is modified in place, so every
                                // holder of that model reference sees the patched values.
                                ddmodel = schemaDefinitions[model_name] as DataDrivenModel;

                                // Moves the group counter past the highest existing group index.
                                // With existing indices 0, 1 and 4, the counter becomes 5, so
                                // groups added by this file get 5, 6 and so on.
                                foreach (var group in ddmodel.Groups)
                                {
                                    if (group.Index >= tmpGroupCounter)
                                        tmpGroupCounter = group.Index + 1;
                                }
                            }
                            break;
                        case "category":
                            // These scalar settings replace the model's current values with the
                            // element's trimmed "value" attribute.
                            ddmodel.Category = ReadStringValue(reader);
                            break;
                        case "instance":
                            ddmodel.Instance = ReadStringValue(reader);
                            break;
                        case "booklettitle":
                            ddmodel.BookletTitle = ReadStringValue(reader);
                            break;
                        case "description":
                            ddmodel.Description = ReadStringValue(reader);
                            break;
                        case "sqlname":
                            ddmodel.SqlName = ReadStringValue(reader);
                            break;
                        case "alias":
                            ddmodel.Alias = ReadStringValue(reader);
                            break;
                        case "profile":
                            string profile = ReadStringValue(reader);
                            // A profile value such as "a;b" replaces the whole Profile array with
                            // its ';'-separated parts. A missing value attribute leaves the
                            // existing profile unchanged.
                            if (profile != null)
                            {
                                ddmodel.Profile = profile.Split(';');
                            }
                            break;
                        case "attributegroup":
                            // ReadAttributeGroup consumes the group's children up to its end tag
                            // before the index is assigned.
                            DataDrivenAttributeGroup attributeGroup = ReadAttributeGroup(reader);
                            attributeGroup.Index = tmpGroupCounter++;
                            ddmodel.AddAttributeGroup(attributeGroup);
                            break;
                        case "attribute":
                            // Attributes from a partial file are always appended as new models,
                            // numbered from zero in file order. This method does not search for an
                            // existing attribute with the same name.
                            DataDrivenAttributeModel ddattribute = ReadAttributeModel(reader, ddmodel);

                            ddattribute.Index = tmpCounter++;
                            ddmodel.AddAttributeModel(ddattribute, false);
                            break;
                        case "thirdparty":
                            // Third-party entries are accepted only by case models; for other
                            // model types ReadThirdParty is not called and the loop carries on
                            // with the following nodes.
                            if (!(ddmodel is DataDrivenCaseModel))
                            {
                                break;
                            }
                            DataDrivenThirdPartyModel dttmode = ReadThirdParty(reader);
                            dttmode.Index = tmpTPCounter++;
                            (ddmodel as DataDrivenCaseModel).AddThirdPartyModel(dttmode);
                            break;
                        case "compositereplacement":
                            // The composite replacement receives the model's current attribute
                            // list, which at this point includes only attributes read or inherited
                            // so far.
                            DataDrivenCompositeReplacement compositeReplacement = ReadCompositeReplacement(reader, ddmodel.AttributeModels);
                            ddmodel.AddCompositeReplacement(compositeReplacement);
                            break;
                        case "hooks":
                            // New hook classes are appended to the model's list; class names
                            // already present are skipped inside ReadHookClasses.
                            ReadHookClasses(reader, ddmodel.HookClasses);
                            break;
                        default:
                            break;
                    }
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                // On a parse error, changes already applied to the dictionary's model stay in
                // place. Any exception thrown while logging or closing is swallowed so the method
                // still returns normally.
                try
                {
                    CMSLogger.Logger.Error("Failed to read XML schema for file - " + filename, ex);
                    reader.Close();
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Reads schema from a file.
        /// </summary>
        /// <param name="schemaFileInfo">file of the XML schema</param>
        public ArrayList ReadSchema(FileInfo schemaFileInfo)
        {
            // Argument validation happens outside the try, so it throws instead of returning null.
            if (schemaFileInfo == null || schemaFileInfo.FullName == null || schemaFileInfo.FullName.Length == 0)
            {
                throw new ArgumentException("schemaFilename in XMLSchemaReader::ReadSchema must not be null or empty");
            }

            string filename = schemaFileInfo.FullName;

            // Open reader
            XmlReader reader = null;

            try
            {
                // A file that cannot be opened is logged and yields null, which is different from
                // the empty list returned for a file with no models.
                reader = new XmlTextReader(filename);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to open XmlReader with schema file- " + filename, ex);

                return null;
            }

            // These counters are not reset between models, so in a file with several models the
            // later models continue numbering from where the earlier ones stopped. Inherited
            // groups can push the group counter higher.
            int tmpCounter = 0;
            int tmpTPCounter = 0;
            int tmpGroupCounter = 0;

            try
            {
                ((XmlTextReader)reader).WhitespaceHandling = WhitespaceHandling.None;

                DataDrivenModel ddmodel = null;
                // Collects each finished model in file order. A model is added only when its end
                // tag is reached.
                ArrayList ddmodels = new ArrayList();

                while (!reader.EOF && reader.Read())
                {
                    switch (reader.Name)
                    {
                        case "ddmodels":
                            break;
                        case "ddmodel":

                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                // ReadDDModelAttributes creates the model from the element's
                                // attributes and merges any "extends" parents. The loop after it
                                // moves the group counter past inherited group indices.
                                ddmodel = ReadDDModelAttributes(reader);
                                foreach (var group in ddmodel.Groups)
                                {
                                    if (group.Index >= tmpGroupCounter)
                                        tmpGroupCounter = group.Index + 1;
                                }
                            }
                            else if (reader.NodeType == XmlNodeType.EndElement)
                            {
                                // update the role mapping with no restriction for non mapped attributes
                                if (!string.IsNullOrEmpty(ddmodel.SqlName))
                                {
                                    // When the model has a SQL name, every attribute not yet
                                    // listed under any role key is added to a list keyed by the
                                    // model's own ID. For example, with table
                                    // {"admin":["Amount"]}, attributes Amount and Notes, and ID
                                    // "case", the result adds "case":["Notes"]. Names are compared
                                    // case-insensitively.
                                    if (!ddmodel.ModelAttributeTable.ContainsKey(ddmodel.ID)) ddmodel.ModelAttributeTable[ddmodel.ID] = new List<string>();

                                    foreach (var attmodel in ddmodel.AttributeModels)
                                    {
                                        bool found = false;
                                        foreach (var key in ddmodel.ModelAttributeTable.Keys)
                                        {
                                            foreach (var att in ddmodel.ModelAttributeTable[key])
                                            {
                                                if (string.Compare(att, attmodel.Name, true) == 0)
                                                {
                                                    found = true;
                                                    break;
                                                }
                                            }

                                            if (found) break;
                                        }

                                        if (!found)
                                        {
                                            if (!ddmodel.ModelAttributeTable.ContainsKey(ddmodel.ID))
                                                ddmodel.ModelAttributeTable.Add(ddmodel.ID, new List<string>());
                                            ddmodel.ModelAttributeTable[ddmodel.ID].Add(attmodel.Name);
                                        }
                                    }
                                }
                                // Models reach the result only through an EndElement node, so a
                                // self-closing "ddmodel" element produces no entry.
                                ddmodels.Add(ddmodel);
                            }
                            break;
                        case "category":
                            // Each of these reads the trimmed "value" attribute of the element
                            // into the current model. A missing attribute stores null.
                            ddmodel.Category = ReadStringValue(reader);
                            break;
                        case "instance":
                            ddmodel.Instance = ReadStringValue(reader);
                            break;
                        case "booklettitle":
                            ddmodel.BookletTitle = ReadStringValue(reader);
                            break;
                        case "description":
                            ddmodel.Description = ReadStringValue(reader);
                            break;
                        case "sqlname":
                            ddmodel.SqlName = ReadStringValue(reader);
                            break;
                        case "alias":
                            ddmodel.Alias = ReadStringValue(reader);
                            break;
                        case "profile":
                            // A profile value is split on ';' into the Profile array, replacing
                            // any profile inherited from a parent.
                            string profile = ReadStringValue(reader);
                            if (profile != null)
                            {
                                ddmodel.Profile = profile.Split(';');
                            }
                            break;
                        case "attributegroup":
                            DataDrivenAttributeGroup attributeGroup = ReadAttributeGroup(reader);
                            // Group indices continue from the counter, which already sits past any
                            // inherited group indices.
                            attributeGroup.Index = tmpGroupCounter++;
                            ddmodel.AddAttributeGroup(attributeGroup);
                            break;
                        case "attribute":
                            DataDrivenAttributeModel ddattribute = ReadAttributeModel(reader, ddmodel);
                            // An attribute with the same name as one already on the model,
                            // typically inherited through "extends", overwrites that entry field
                            // by field. The entry keeps its existing Index and position, and its
                            // Identifier is rebuilt with this model's name, for example
                            // "Case:Amount".
                            var tmp = ddmodel.GetAttributeModel(ddattribute.Name);
                            if (tmp != null)
                            {
                                tmp.AttributeFormatter = ddattribute.AttributeFormatter;
                                tmp.AttributeGroup = ddattribute.AttributeGroup;
                                tmp.Attributes = ddattribute.Attributes;
                                tmp.DefaultValue = ddattribute.DefaultValue;
                                tmp.Description = ddattribute.Description;
                                tmp.Mandatory = ddattribute.Mandatory;
                                tmp.Name = ddattribute.Name;
                                tmp.Replacements = ddattribute.Replacements;
                                tmp.RuleClass = ddattribute.RuleClass;
                                tmp.SqlClass = ddattribute.SqlClass;
                                tmp.SqlName = ddattribute.SqlName;
                                tmp.SqlSize = ddattribute.SqlSize;
                                tmp.UiControl = ddattribute.UiControl;

                                tmp.Identifier = ddmodel.ModelName + ":" + ddattribute.Name;
                            }
                            else
                            {
                                // Attributes new to the model are numbered with the running
                                // counter and appended.
                                ddattribute.Index = tmpCounter++;
                                ddmodel.AddAttributeModel(ddattribute, false);
                            }

                            break;
                        case "thirdparty":
                            if (!(ddmodel is DataDrivenCaseModel))
                            {
                                break;
                            }
                            // Only case models take third-party entries. Each entry gets the next
                            // third-party index.
                            DataDrivenThirdPartyModel dttmode = ReadThirdParty(reader);
                            dttmode.Index = tmpTPCounter++;
                            (ddmodel as DataDrivenCaseModel).AddThirdPartyModel(dttmode);
                            break;
                        case "compositereplacement":
                            // Built against the attributes known at this point, so composite
                            // replacements should follow the attributes they refer to.
                            DataDrivenCompositeReplacement compositeReplacement = ReadCompositeReplacement(reader, ddmodel.AttributeModels);
                            ddmodel.AddCompositeReplacement(compositeReplacement);
                            break;
                        case "hooks":
                            ReadHookClasses(reader, ddmodel.HookClasses);
                            break;
                        default:
                            break;
                    }
                }
                reader.Close();

                // Every model closed by an end tag is returned; parents used for "extends" are not
                // included unless defined in this same file.
                return ddmodels;
            }
            catch (Exception ex)
            {
                try
                {
                    CMSLogger.Logger.Error("Failed to read XML schema for file - " + filename, ex);
                    reader.Close();
                }
                catch (Exception)
                {
                }

                // A failure part-way through discards all models read so far and returns null.
                return null;
            }
        }

        /// <summary>
        /// When FileSystemLayer reports the file missing, an empty Overlay is returned instead of
        /// an error; otherwise the file is opened as a stream and parsed by the overload below.
        /// </summary>
        public Overlay ReadOverlayProperties(string fileName)
        => !FileSystemLayer.FileExists(fileName) ? new Overlay() : ReadOverlayProperties(new FileStream(fileName, FileMode.Open));

        public Overlay ReadOverlayProperties(System.IO.Stream filename)
        {
            // Returned even after a failure, so callers always get an Overlay holding whatever was
            // read before the error.
            Overlay xmlSchemaProperties = new Overlay();

            XmlTextReader reader = null;
            // A throwaway model with an empty name is passed to ReadAttributeModel. Role
            // registrations land on it rather than on a real model, and identifiers come out as
            // ":" followed by the attribute name, for example ":Amount".
            DataDrivenModel modelWithNoData = new DataDrivenModel(string.Empty);

            // Only these XML attribute names are copied into a layout's HeaderValues or
            // UiControlValues dictionaries, keyed by the attribute name. Other attributes are
            // either read into named fields or ignored.
            string[] headerKeys = new[] { "createoreditrole", "audit", "searchable", "summarydisplay", "mobile.api.level", "migrationkey", "editrole" };
            string[] uiKeys = new[] {
                "label.title", "backcolor", "forecolor", "visibility", "height", "userRole", "timeformat", "datasource", "dropdownstyle"
                , "label.bold", "layout", "displayNewButton", "readonly", "checked", "elements"
            };

            try
            {
                reader = new XmlTextReader(filename);
                // A null resolver stops the reader from fetching external DTDs or entities
                // referenced by the document.
                reader.XmlResolver = null;
                reader.WhitespaceHandling = WhitespaceHandling.None;

                while (reader.Read())
                {
                    // The "overlay" element's "modelid" attribute names the model this overlay
                    // applies to; comparison of element names here is case-insensitive.
                    if (string.Compare(reader.Name, "overlay", true) == 0 && reader.NodeType == XmlNodeType.Element)
                    {
                        xmlSchemaProperties.modelId = reader.GetAttribute("modelid");
                    }
                    else if (string.Compare(reader.Name, "attributegroup", true) == 0 && reader.NodeType == XmlNodeType.Element)
                    {
                        // Groups are keyed by their "value" attribute, and repeated groups with
                        // the same value merge into one entry. A missing value makes the
                        // dictionary lookup throw, which ends parsing through the catch below.
                        var attGroupName = reader.GetAttribute("value");

                        if (!xmlSchemaProperties.attributeGroups.ContainsKey(attGroupName))
                        {
                            xmlSchemaProperties.attributeGroups[attGroupName] = new OverlayAttributeGroup(attGroupName);
                        }

                        // An index that is missing or not an integer leaves Order unchanged, which
                        // is -1 for a newly created group.
                        var index = reader.GetAttribute("index");
                        
                        if (!string.IsNullOrWhiteSpace(index))
                        {
                            var attGroupIndex = 0;
                            
                            if (int.TryParse(index, out attGroupIndex))
                            {
                                xmlSchemaProperties.attributeGroups[attGroupName].Order = attGroupIndex;
                            }
                        }

                        var displayName = reader.GetAttribute("displayname");

                        if (!string.IsNullOrWhiteSpace(displayName))
                        {
                            xmlSchemaProperties.attributeGroups[attGroupName].DisplayName = displayName;
                        }

                        // Remembers the most recent attribute element in this group so that the
                        // following "tag" elements attach to that attribute's layout.
                        string attName = string.Empty;

                        // read to layouts of an attribute
                        if (!reader.IsEmptyElement)
                        {
                            // The inner loop consumes everything up to this group's end tag.
                            // Attribute elements inside groups are therefore never seen by the
                            // outer "attribute" branch below.
                            while (!reader.EOF && reader.Read())
                            {
                                if (string.Compare(reader.Name, "attributegroup", true) == 0 && reader.NodeType == XmlNodeType.EndElement) break;

                                if (string.Compare(reader.Name, "attribute", true) == 0 && reader.IsStartElement())
                                {
                                    attName = reader.GetAttribute("value");

                                    // Missing string attributes become empty strings, except
                                    // DefaultValue, which stays null when absent. Mandatory is
                                    // true only for "True" in any letter case. Draft and overlayed
                                    // flags are set by any non-empty value.
                                    var attOverLayout = new OverlayLayout
                                    {
                                        AttributeName = reader.GetAttribute("value") ?? string.Empty
                                        , AttributeDescription = reader.GetAttribute("description") ?? string.Empty
                                        , LeftSibling = reader.GetAttribute("leftsibling") ?? string.Empty
                                        , RightSibling = reader.GetAttribute("rightsibling") ?? string.Empty
                                        , TopSibling = reader.GetAttribute("topsibling") ?? string.Empty
                                        , Mandatory = string.Compare(reader.GetAttribute("mandatory"), true.ToString(), true) == 0
                                        , LegacyReplacements = reader.GetAttribute("replacement") ?? string.Empty
                                        , Replacements = new List<IReplacementTag>()
                                        , DefaultValue = reader.GetAttribute("defaultvalue")
                                        , IsDraft = !string.IsNullOrEmpty(reader.GetAttribute("draft"))
                                        , IsOverlayed = !string.IsNullOrEmpty(reader.GetAttribute("overlayed"))
                                        , WidthPercentage = this.GetPercentageFromPostition(reader.GetAttribute("position"))
                                    };

                                    // Values are copied as raw strings. Each key appears once in
                                    // its array, so Add cannot meet a duplicate key within one
                                    // layout.
                                    foreach (string key in headerKeys)
                                    {
                                        if (reader.GetAttribute(key) != null) attOverLayout.HeaderValues.Add(key, reader.GetAttribute(key));
                                    }
                                    foreach (string key in uiKeys)
                                    {
                                        if (reader.GetAttribute(key) != null) attOverLayout.UiControlValues.Add(key, reader.GetAttribute(key));
                                    }

                                    xmlSchemaProperties.attributeGroups[attGroupName].Layout.Add(attOverLayout);
                                }

                                // ReplacementTag
                                if (string.Compare(reader.Name, "tag", true) == 0 && reader.NodeType == XmlNodeType.Element
                                && xmlSchemaProperties.attributeGroups[attGroupName].Layout.FirstOrDefault(o => o.AttributeName == attName) != null)
                                {
                                    // The tag's class and "format" attributes are captured before
                                    // the reader moves, since moving to the text node loses access
                                    // to the element's attributes. A missing format is stored as
                                    // an empty string.
                                    var newTag = new ReplacementTag
                                    {
                                        ClassName = reader.GetAttribute("class"),
                                        Attributes = new Hashtable { { "format", reader.GetAttribute("format") ?? string.Empty } },
                                        UserDefined = true
                                    };

                                    // Steps onto the text child, so for <tag
                                    // class="X">Amount</tag> the Tag becomes "Amount".
                                    reader.Read();

                                    newTag.Tag = reader.Value;
                                    newTag.UserDefined = true;

                                    // If several layouts share the attribute name, the tag goes to
                                    // the first of them.
                                    xmlSchemaProperties.attributeGroups[attGroupName].Layout.FirstOrDefault(o => o.AttributeName == attName).Replacements.Add(newTag);
                                }
                            }
                        }

                    }
                    else if (string.Compare(reader.Name, "attribute", true) == 0 && reader.NodeType == XmlNodeType.Element)
                    {
                        // Attribute elements outside any group are parsed as full attribute
                        // models. They and all of their replacement tags are flagged as
                        // user-defined.
                        var attr = this.ReadAttributeModel(reader, modelWithNoData);
                        if (attr != null)
                        {
                            attr.UserDefined = true;

                            if (attr.Replacements.Count > 0)
                            {
                                foreach (var key in attr.Replacements.Keys)
                                {
                                    attr.Replacements[key].UserDefined = true;
                                }
                            }


                            xmlSchemaProperties.attributes.Add(attr);
                        }
                    }
                }

                reader.Close();

                return xmlSchemaProperties;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return xmlSchemaProperties;
            }
        }

        public List<IDataDrivenAttributeModel> GetAttributesModelsFromSavedList(Stream listStream)
        {
            List<IDataDrivenAttributeModel> retVal = new List<IDataDrivenAttributeModel>();
            // Open reader
            XmlReader reader = null;
            try
            {
                // Reads from the caller's stream; external resources are not resolved and
                // whitespace nodes are dropped.
                reader = new XmlTextReader(listStream);
                ((XmlTextReader)reader).XmlResolver = null;
                ((XmlTextReader)reader).WhitespaceHandling = WhitespaceHandling.None;
                while (reader.Read())
                {
                    // Reading stops at the "copyFields" end tag, so any content after that element
                    // is ignored.
                    if (string.Compare(reader.Name, "copyFields", true) == 0 && reader.NodeType == XmlNodeType.EndElement) break;

                    if (string.Compare(reader.Name, "attribute", true) == 0 && reader.NodeType == XmlNodeType.Element)
                    {
                        // The position is read first because ReadAttributeModel moves the reader
                        // onto the element's attributes and then past the element.
                        var pos = reader.GetAttribute("position");
                        DataDrivenAttributeModel ddattribute = ReadAttributeModel(reader, new DataDrivenModel(string.Empty));
                        if (ddattribute != null)
                        {
                            ddattribute.UserDefined = true;
                            // The saved position string is kept in AttributeGroup for each
                            // returned attribute.
                            ddattribute.AttributeGroup = pos;
                            retVal.Add(ddattribute);
                        }
                    }
                }
                reader.Close();

                return retVal;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                // On error the attributes gathered so far are returned after the failure is
                // logged.
                return retVal;
            }
        }

        /// <summary>
        /// Takes the last ':'-separated part as a width percentage. For example, "1:50" gives 50
        /// and "a:b:75" gives 75. Null or empty input, input without a colon such as "50", or a
        /// non-numeric last part such as "1:x" gives 0.
        /// </summary>
        private int GetPercentageFromPostition(string position)
        {
            if (string.IsNullOrEmpty(position)) 
            { 
                return 0; 
            }

            var positions = position.Split(':');
            
            if (positions.Length < 2)
            {
                return 0;
            }

            var widthPercentage = 0;

            if (int.TryParse(positions.Last(), out widthPercentage))
            {
                return widthPercentage;
            }
            return 0;
        }

        /// <summary>
        /// Reads all XML attributes into an AttributeProperties collection.
        /// </summary>
        /// <param name="reader">XML reader</param>
        /// <param name="attributes">AttributeProperties</param>
        private void ReadAttributes(XmlReader reader, AttributeProperties attributes)
        {

            // Copies every XML attribute of the current element and leaves the reader positioned
            // on the last attribute. An exception while adding one attribute is logged and the
            // remaining attributes are still copied.
            for (int index = 0; index < reader.AttributeCount; index++)
            {
                try
                {
                    reader.MoveToAttribute(index);
                    attributes.Add(reader.Name, reader.Value);
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Failed to add xml model attribute", e);
                }
            }
        }

        private DataDrivenModel ReadDDModelAttributes(XmlReader reader)
        {
            DataDrivenModel ddmodel = null;

            IDataDrivenModelFacade mfacade = null;
            // If there is no "descriptor" attribute, the reader stays on the element, whose Value
            // is empty. CorrectClassName then returns an empty string and the default case
            // descriptor is used.
            reader.MoveToAttribute("descriptor");
            string descriptorType = CorrectClassName(reader.Value);
            if (string.IsNullOrEmpty(descriptorType))
            {
                mfacade = new DataDrivenCaseDescriptor();
            }
            else
            {
                // The descriptor names a type loaded by name. Passing true makes a missing type
                // throw, which aborts the whole ReadSchema call through its catch.
                Type factoryType = Type.GetType(descriptorType, true);
                mfacade = (IDataDrivenModelFacade)Activator.CreateInstance(factoryType);

                if (mfacade == null)
                {
                    CMSLogger.Logger.Error("Failed to construct dd model facade");
                    throw new CMS.Business.Exceptions.CMSException("Failed to construct dd model facade");
                }
            }

            // The facade creates the model with an empty name; the name and other settings are
            // filled from the element's attributes below.
            ddmodel = mfacade.MakeModel(string.Empty) as DataDrivenModel;
            if (ddmodel == null)
            {
                throw new CMS.Business.Exceptions.CMSException("Failed to create model from dd model facade");
            }


            for (int index = 0; index < reader.AttributeCount; index++)
            {
                reader.MoveToAttribute(index);
                // Every attribute is also kept raw in ddmodel.Attributes, including the ones
                // interpreted by the switch.
                ddmodel.Attributes.Add(reader.Name, reader.Value);

                switch (reader.Name)
                {
                    case "name":
                        ddmodel.ModelName = reader.Value;
                        break;
                    case "child":
                        var childString = reader.Value;
                        if (!string.IsNullOrEmpty(childString))
                        {
                            ddmodel.ChildNames = childString.Split(';');
                        }
                        break;
                    case "parent":
                        ddmodel.ParentName = reader.Value;
                        break;
                    case "extends":
                        // Parents are merged at the point the "extends" attribute is met, before
                        // any child elements are read. Each ';'-separated name is used exactly as
                        // split. A parent that is not yet in SchemaDefinitions is logged and
                        // skipped.
                        var parentNames = reader.Value.Split(';');
                        foreach (var parentName in parentNames)
                        {
                            // inherit the attributes
                            DataDrivenModel parentModel = XMLSchemaManager.Instance.SchemaDefinitions.ContainsKey(parentName) ? XMLSchemaManager.Instance.SchemaDefinitions[parentName] as DataDrivenModel : null;

                            if (parentModel == null)
                            {
                                CMSLogger.Logger.ErrorFormat("{0} extends model {1} which does not exist", ddmodel.ModelName, parentName);
                            }
                            else MergeModels(parentModel, ddmodel);
                        }

                        break;
                    case "obsolete":
                        // Only the text "True" in any letter case sets the flag; any other value
                        // clears it.
                        ddmodel.Obsolete = (string.Compare(reader.Value, true.ToString(), true) == 0) ? true : false;
                        break;
                    case "descriptor":
                        // Already extracted
                        break;
                    case "id":
                        // Client models always end up with the ID "oe.client"; a different value
                        // in the file is replaced and a warning logged.
                        if (ddmodel is DataDrivenClientModel && string.Compare("oe.client", reader.Value, true) != 0)
                        {
                            CMSLogger.Logger.Warn("The Client model does not have the hardcoded oe.client id");
                            ddmodel.ID = "oe.client";
                        }
                        else
                        {
                            ddmodel.ID = reader.Value;
                        }
                        break;
                    case "attracts.due.diligence":
                        ddmodel.AttractsDueDiligence = (string.Compare(reader.Value, true.ToString(), true) == 0) ? true : false;
                        break;
                    default:
                        CMSLogger.Logger.Debug("Adding attribute to dd model - " + reader.Name + "=" + reader.Value);
                        break;
                }
            }

            // A model without a name aborts the read. A model without an ID gets its name with
            // spaces removed, so "Client Case" becomes "ClientCase".
            if (string.IsNullOrEmpty(ddmodel.ModelName))
            {
                throw new System.Exception("Model name tag cannot be null or empty");
            }

            if (string.IsNullOrEmpty(ddmodel.ID))
            {
                ddmodel.ID = ddmodel.ModelName.Replace(" ", string.Empty);
            }


            return ddmodel;
        }

        /// <summary>
        /// Copies inherited content from sourceModel into destinationModel. Existing child values
        /// win for profile, groups with the same name, attribute roles and hook class names. Role
        /// lists in ModelAttributeTable are taken from the parent.
        /// </summary>
        public void MergeModels(DataDrivenModel sourceModel, DataDrivenModel destinationModel)
        {
            // The parent's profile is used only when the child has none or an empty one.
            if (sourceModel.Profile != null && (destinationModel.Profile == null || destinationModel.Profile.Length == 0))
            {
                destinationModel.Profile = sourceModel.Profile;
            }

            // inherit the attributes
            foreach (string key in sourceModel.ModelAttributeTable.Keys)
            {
                // The child ALWAYS inherits the parents rules
                destinationModel.ModelAttributeTable[key] = new List<string>();
                // Each parent role key replaces the child's list under that key with a copy of the
                // parent's list, so child entries under the same key are lost.
                destinationModel.ModelAttributeTable[key].AddRange(sourceModel.ModelAttributeTable[key]);
            }

            bool hasNewGroup = false;
            // Groups are matched by name. Missing groups are deep-copied so the parent's group
            // objects are not shared with the child.
            foreach (IDataDrivenAttributeGroup group in sourceModel.Groups)
            {
                if (!destinationModel.GroupPairs.ContainsKey(group.Name))
                {
                    destinationModel.AddAttributeGroup(EntityUtil.DeepCopy<IDataDrivenAttributeGroup>(group));
                    hasNewGroup = true;
                }
            }

            // After any group is added, all of the child's groups are renumbered 0, 1, 2 and so on
            // in their current order, replacing any earlier indices.
            if (hasNewGroup)
            {
                int groupIndex = 0;
                foreach (IDataDrivenAttributeGroup group in destinationModel.Groups)
                {
                    group.Index = groupIndex++;
                }
            }

            foreach (IDataDrivenAttributeModel ddattribute in sourceModel.AttributeModels)
            {
                bool found = false;
                // A parent attribute whose name matches a child attribute, ignoring case, is not
                // copied. Its name is removed from every role list in the child's table, with a
                // warning. Called during ReadDDModelAttributes the child has no attributes yet, so
                // this path is reached when two parents share an attribute name.
                foreach (IDataDrivenAttributeModel destinationAttr in destinationModel.AttributeModels)
                {
                    if (string.Compare(ddattribute.Name, destinationAttr.Name, true) == 0)
                    {
                        found = true;

                        foreach (var key in destinationModel.ModelAttributeTable.Keys)
                        {
                            if (destinationModel.ModelAttributeTable[key].Contains(ddattribute.Name))
                            {
                                destinationModel.ModelAttributeTable[key].Remove(ddattribute.Name);

                                CMSLogger.Logger.WarnFormat("Model {0} hides inherited member {1} from {2}", destinationModel.ID, ddattribute.Name, sourceModel.ID);
                            }
                        }
                        break;
                    }
                }

                if (!found)
                {
                    // Attributes new to the child are deep-copied so edits on the child do not
                    // change the parent.
                    destinationModel.AddAttributeModel(EntityUtil.DeepCopy<IDataDrivenAttributeModel>(ddattribute), false);
                }
            }

            foreach (DataDrivenCompositeReplacement compositeReplacement in sourceModel.CompositeReplacements)
            {
                // Every composite replacement from the parent is deep-copied and appended;
                // duplicates are not checked.
                destinationModel.AddCompositeReplacement(EntityUtil.DeepCopy<DataDrivenCompositeReplacement>(compositeReplacement));
            }

            foreach (string sourceAttributeRole in sourceModel.AttributeRoles.Keys)
            {
                // Role entries are inherited only for keys the child does not already define.
                if (!destinationModel.AttributeRoles.ContainsKey(sourceAttributeRole))
                {
                    destinationModel.AttributeRoles.Add(sourceAttributeRole, sourceModel.AttributeRoles[sourceAttributeRole]);
                }
            }

            var destinationHookClassNames = new List<string>();
            foreach (var hookClass in destinationModel.HookClasses)
            {
                destinationHookClassNames.Add(((AbstractClassInitialiser)hookClass).ClassName);
            }

            foreach (ClassInitialiser sourceClass in sourceModel.HookClasses)
            {
                // Parent hook classes are added only when no child hook has the same class name,
                // ignoring case.
                if (destinationHookClassNames.Contains(sourceClass.ClassName, StringComparer.OrdinalIgnoreCase)) continue;
                destinationModel.HookClasses.Add(EntityUtil.DeepCopy<ClassInitialiser>(sourceClass));
            }
        }

        /// <summary>
        /// Expects the reader on the "hooks" start element and reads until the matching end tag.
        /// New hooks are appended to the list passed in.
        /// </summary>
        private void ReadHookClasses(XmlReader reader, ArrayList hookClasses)
        {
            // Names already in the list are collected first so hooks inherited or read earlier are
            // not added twice.
            var hookClassNames = new List<string>();
            foreach (var hookClass in hookClasses)
            {
                hookClassNames.Add(((AbstractClassInitialiser)hookClass).ClassName);
            }

            while (!reader.EOF && reader.Read())
            {
                switch (reader.Name)
                {
                    case "hooks":
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            return;
                        }
                        break;
                    case "hook":
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            ClassInitialiser hookClass = new ClassInitialiser();
                            // Each hook defaults to NewInstance true. The class name comes from
                            // the element's "class" attribute, and all of its attributes are
                            // copied onto the initialiser.
                            hookClass.NewInstance = true; // default override for hookClass
                            this.PopulateClassInitialiserWithClassAttribute(reader, hookClass);

                            // A hook without a class name, or one whose name is already known
                            // ignoring case, is skipped; continue moves straight to the next node.
                            if (string.IsNullOrWhiteSpace(hookClass.ClassName)) continue;

                            if (hookClassNames.Contains(hookClass.ClassName, StringComparer.OrdinalIgnoreCase)) continue;
                            
                            hookClasses.Add(hookClass);
                            hookClassNames.Add(hookClass.ClassName);
                        }
                        break;
                    default:
                        CMSLogger.Logger.Warn("Unknown attribute group XML element found : " + reader.Name);
                        break;
                }
            }
        }

        private void AssociateAttributesWithGroups(IDataDrivenAttributeModel attribute, string attributeGroup, IDataDrivenModel ddmodel)
        {
            // Only the part before the first '.' names the group, so "Details.2" is looked up as
            // "Details". The group must already be on the model when the attribute's group element
            // is read.
            var parts = attributeGroup.Split('.');
            IDataDrivenAttributeGroup ddgroup = ddmodel.GroupPairs[parts[0]];
            if (ddgroup != null)
            {
                // The attribute is added to the group's own list as well as keeping the group name
                // on the attribute.
                ddgroup.DDAttributes.Add(attribute);
            }
        }

        private string ReadNodeString(XmlReader reader)
        {
            return ReadNodeString("value", reader);
        }

        /// <summary>
        /// Returns the node's "value" attribute as a string and advances the reader by one node
        /// through ReadNodeValue.
        /// </summary>
        private string ReadNodeString(string name, XmlReader reader)
        {
            return (string)ReadNodeValue(name, reader);
        }

        private bool ReadNodeBool(XmlReader reader)
        {
            return ReadNodeBool("value", reader);
        }

        private bool ReadNodeBool(string name, XmlReader reader)
        {
            // Null or empty text gives false. Otherwise Convert.ToBoolean accepts "true" or
            // "false" in any case, and any other text is turned into false by the catch.
            string str = ReadNodeString(name, reader);
            if (str == null || str == string.Empty)
            {
                return false;
            }
            else
            {
                try
                {
                    return Convert.ToBoolean(str);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        private object ReadNodeValue(string name, XmlReader reader)
        {
            object tmp;

            // Reads the "value" attribute of the current node and then moves the reader one node
            // forward.
            tmp = reader["value"];
            reader.Read();
            return tmp;
        }

        private string ReadStringValue(XmlReader reader)
        {
            // Returns the trimmed "value" attribute, or null when it is absent. The reader is not
            // moved.
            return reader["value"]?.Trim();
        }

        private DataDrivenAttributeGroup ReadAttributeGroup(XmlReader reader)
        {
            DataDrivenAttributeGroup attributeGroup = new DataDrivenAttributeGroup();
            // The group's "class" attribute and all of its other attributes are read before the
            // loop moves off the start element.
            PopulateClassInitialiserWithClassAttribute(reader, attributeGroup);

            // Reads children until the "attributegroup" end tag, returning as soon as it is found.
            while (!reader.EOF && reader.Read())
            {
                switch (reader.Name)
                {
                    case "attributegroup":
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            return attributeGroup;
                        }
                        break;
                    case "name":
                        attributeGroup.Name = ReadStringValue(reader);
                        break;
                    case "description":
                        attributeGroup.Description = ReadStringValue(reader);
                        break;
                    case "displayname":
                        attributeGroup.DisplayName = ReadStringValue(reader);
                        break;
                    case "attribute":
                        // The position is captured alongside the member's name; a missing position
                        // is stored as an empty string.
                        var position = reader["position"];
                        var att = ReadStringValue(reader);

                        if (string.IsNullOrEmpty(att))
                        {
                            break;
                        }
                        // Member names must be unique within a group. A repeated name is logged
                        // and only the first position is kept; an empty name is skipped.
                        if (!attributeGroup.OverrideAttributes.ContainsKey(att))
                        {
                            attributeGroup.OverrideAttributes.Add(att, position == null ? string.Empty : position);
                        }
                        else
                        {
                            CMSLogger.Logger.Warn("Attribute group " + attributeGroup.Name + " contains multiple attibutes named " + att + ". Only the first has been added.");
                        }
                        break;
                    default:
                        CMSLogger.Logger.Warn("Unknown attribute group XML element found : " + reader.Name);
                        break;
                }
            }

            return attributeGroup;
        }

        private DataDrivenAttributeModel ReadAttributeModel(XmlReader reader, DataDrivenModel ddmodel)
        {
            DataDrivenAttributeModel ddattributeModel = new DataDrivenAttributeModel();
            string[] roles = new string[0];

            // Attributes and roles are read only when the reader sits on a start element. The
            // "role" attribute is split on ';', so "a;b" registers the attribute under both roles.
            if (reader.NodeType == XmlNodeType.Element)
            {
                ReadAttributes(reader, ddattributeModel.Attributes);

                string role = ddattributeModel.Attributes["role"];
                if (!string.IsNullOrEmpty(role))
                {
                    roles = role.Split(';');
                }
            }

            while (!reader.EOF && reader.Read())
            {
                // Comment nodes are skipped so they do not hit the unknown-element warning.
                if (reader.NodeType == XmlNodeType.Comment)
                {
                    continue;
                }

                switch (reader.Name)
                {
                    case "attribute":
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            // On the closing tag, an attribute with a legacy "replacement" XML
                            // attribute, no replacement children and a SQL class carrying a
                            // "model" attribute gets a single placeholder replacement keyed by the
                            // empty string.
                            string replacement = ddattributeModel.Attributes.GetString("replacement", string.Empty);
                            if (!string.IsNullOrWhiteSpace(replacement) && 
                                (ddattributeModel.Replacements == null || ddattributeModel.Replacements.Count == 0) && 
                                ddattributeModel.SqlClass != null && 
                                ddattributeModel.SqlClass.Attributes.ContainsKey("model"))                                
                            {
                                ddattributeModel.Replacements = new AttributeReplacements();
                                ddattributeModel.Replacements.Add(string.Empty, new ReplacementTag());
                            }

                            return ddattributeModel;
                        }
                        break;
                    case "name":
                        ddattributeModel.Name = ReadStringValue(reader);
                        // The identifier is the model name and attribute name joined by ':', for
                        // example "Case:Amount". Roles are registered at this point, so a role
                        // attribute takes effect only once a name element is read.
                        ddattributeModel.Identifier = ddmodel.ModelName + ":" + ddattributeModel.Name;
                        for (var i = 0; i < roles.Length; i++)
                        {
                            try
                            {
                                ddmodel.AddAttributeRole(roles[i], ddattributeModel.Name);
                            }
                            catch (CMS.Business.Exceptions.CMSException e)
                            {
                                // A role that cannot be added is logged and the remaining roles
                                // are still tried.
                                CMSLogger.Logger.Error(string.Format("Cannot add role {0} to {1}: {2}", roles[i], ddattributeModel.Name, e));
                            }
                        }
                        break;
                    case "defaultvalue":
                        ddattributeModel.DefaultValue = ReadStringValue(reader);
                        break;
                    case "description":
                        ddattributeModel.Description = ReadStringValue(reader);
                        break;
                    case "replacement":
                        ddattributeModel.Replacements = ReadAttributeReplacements(reader);
                        break;
                    case "mandatory":
                        try
                        {
                            // Only "True" in any letter case makes the attribute mandatory.
                            ddattributeModel.Mandatory = (string.Compare(ReadStringValue(reader), true.ToString(), true) == 0) ? true : false;
                        }
                        catch (Exception)
                        {
                            ddattributeModel.Mandatory = false;
                        }
                        break;
                    case "uicontrol":
                        // UI control, SQL class and rule class elements are all read the same way.
                        // The class name comes from "value", overridden by "class", and every XML
                        // attribute is kept on the object.
                        var uIControl = new UIControl();
                        PopulateClassInitialiser(reader, uIControl);
                        ddattributeModel.UiControl = uIControl;
                        break;
                    case "sqlclass":
                        SqlClass sqlClass = new SqlClass();
                        PopulateClassInitialiser(reader, sqlClass);
                        ddattributeModel.SqlClass = sqlClass;
                        break;
                    case "sqlname":
                        ddattributeModel.SqlName = ReadStringValue(reader);
                        break;
                    case "sqlsize":
                        ddattributeModel.SqlSize = ReadStringValue(reader);
                        break;
                    case "attributegroup":
                        ddattributeModel.AttributeGroup = ReadStringValue(reader);
                        // The group element also links the attribute into that group's member list
                        // on the model.
                        AssociateAttributesWithGroups(ddattributeModel, ddattributeModel.AttributeGroup, ddmodel);
                        break;
                    case "ruleclass":
                        RuleClass ruleClass = new RuleClass();
                        PopulateClassInitialiser(reader, ruleClass);
                        ddattributeModel.RuleClass = ruleClass;
                        break;
                    case "formatter":
                        // The formatter reader consumes the whole "formatter" element, including
                        // its nested text formatter and attribute list.
                        ddattributeModel.AttributeFormatter = PopulateAttributeFormatter(reader);
                        break;
                    default:
                        CMSLogger.Logger.Warn("Unknown attribute XML element found : " + reader.Name);
                        break;
                }
            }

            return ddattributeModel;
        }

        private AttributeReplacements ReadAttributeReplacements(XmlReader reader)
        {
            AttributeReplacements replacements = new AttributeReplacements();

            ReplacementTag replacement = null;
            // A self-closing replacement element lists tags in its "value" attribute. For example,
            // value="A;B" yields tags "A" and "B", each keyed by its own text.
            string tags = ReadStringValue(reader);
            if (reader.IsEmptyElement)
            {
                string[] names = tags.Split(';');
                foreach (string name in names)
                {
                    replacement = new ReplacementTag();
                    replacement.Tag = name;
                    replacements[name] = replacement;
                }
                return replacements;
            }

            // Otherwise reads nested "tag" elements until the replacement's end tag.
            while (!reader.EOF && reader.Read())
            {
                switch (reader.Name)
                {
                    case "replacement":
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            return replacements;
                        }
                        break;
                    case "tag":
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            // At a tag's start, its class and attributes are captured and the
                            // reader steps to the text node, whose text becomes the Tag.
                            replacement = new ReplacementTag();
                            PopulateClassInitialiserWithClassAttribute(reader, replacement);
                            reader.Read();
                            replacement.Tag = reader.Value;
                        }
                        else if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            // The finished tag is stored at its end tag, keyed by its text; a
                            // later tag with the same text replaces an earlier one.
                            replacements[replacement.Tag] = replacement;
                        }
                        break;
                    default:
                        CMSLogger.Logger.Warn("Unknown attribute XML element found : " + reader.Name);
                        break;
                }
            }
            return replacements;
        }

        private void PopulateClassInitialiser(XmlReader reader, AbstractClassInitialiser initialiser)
        {
            // The class name starts as the "value" attribute and is replaced by a "class"
            // attribute when one exists. For example, value="A" class="B" gives "B". Every XML
            // attribute is also copied onto the initialiser.
            initialiser.ClassName = ReadStringValue(reader);
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                initialiser.AddAttribute(reader.Name, reader.Value);
            }

            if (initialiser.Attributes.ContainsKey("class"))
            {
                initialiser.ClassName = initialiser.Attributes["class"].ToString();
            }
        }

        private void PopulateClassInitialiserWithClassAttribute(XmlReader reader, AbstractClassInitialiser initialiser)
        {
            // The class name comes only from the "class" attribute and is null when it is absent.
            // Every XML attribute is still copied.
            initialiser.ClassName = reader["class"];
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                initialiser.AddAttribute(reader.Name, reader.Value);
            }
        }

        private AttributeProperties GetAttributes(XmlReader reader)
        {
            AttributeProperties attributes = new AttributeProperties();

            // Leaves the reader on the last attribute, so the caller's next Read moves into the
            // element's content.
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                attributes.Add(reader.Name, reader.Value);
            }

            return attributes;
        }

        private IAttributeFormatter PopulateAttributeFormatter(XmlReader reader)
        {
            IAttributeFormatter attributeFormatter = null;

            // Reads the nested formatter elements until the "formatter" end tag and returns
            // whatever formatter was built, or null if none was declared.
            while (!reader.EOF && reader.Read())
            {
                switch (reader.Name)
                {
                    case "formatter":
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            return attributeFormatter;
                        }
                        break;
                    case "textformatter":
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            continue;
                        }

                        // The class name goes through CorrectClassName before loading. A type that
                        // cannot be found throws and aborts the surrounding schema read.
                        string classname = CorrectClassName(reader["class"]);
                        Type factoryType = Type.GetType(classname, true);
                        attributeFormatter = (IAttributeTextFormatter)Activator.CreateInstance(factoryType);

                        if (attributeFormatter == null)
                        {
                            CMSLogger.Logger.Error("Failed to construct IAttributeTextFormatter");
                            throw new CMS.Business.Exceptions.CMSException("Failed to construct IAttributeTextFormatter");
                        }

                        // Copies the text formatter element's attributes onto the new formatter;
                        // its "class" attribute becomes its ClassName.
                        PopulateClassInitialiser(reader, attributeFormatter as AbstractClassInitialiser);
                        break;
                    case "attributelist":
                        (attributeFormatter as IAttributeTextFormatter).AddAttributes(ReadAttributeList(reader));
                        break;
                    default:
                        CMSLogger.Logger.Warn("Unknown Attribute Formatter element found : " + reader.Name);
                        break;
                }
            }

            return attributeFormatter;
        }

        /// <summary>
        /// Reads "attribute" children until the "attributelist" end tag. Each child's XML
        /// attributes and its text become one Attribute entry, in document order.
        /// </summary>
        private ArrayList ReadAttributeList(XmlReader reader)
        {
            ArrayList attributes = new ArrayList();

            while (!reader.EOF && reader.Read())
            {
                switch (reader.Name)
                {
                    case "attributelist":
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            return attributes;
                        }
                        break;
                    case "attribute":
                        // The attributes are captured, then one Read moves to the text node. For
                        // <attribute x="1">Amount</attribute> the entry holds "Amount", and the
                        // second Read moves past the end tag.
                        AttributeProperties prop = GetAttributes(reader);
                        reader.Read();
                        attributes.Add(new Attribute(reader.Value, prop));
                        reader.Read();
                        break;
                    default:
                        CMSLogger.Logger.Warn("Unknown attribute list XML element found : " + reader.Name);
                        break;
                }
            }

            return attributes;
        }

        private DataDrivenThirdPartyModel ReadThirdParty(XmlReader reader)
        {
            DataDrivenThirdPartyModel thirdParty = new DataDrivenThirdPartyModel();
            string[] roles = new string[0];

            if (reader.NodeType == XmlNodeType.Element)
            {
                // The element's XML attributes are kept on the third-party model before the reader
                // moves into its children.
                ReadAttributes(reader, thirdParty.Attributes);

                string role = thirdParty.Attributes["role"];
                if (!string.IsNullOrEmpty(role))
                {
                    roles = role.Split(';');
                }
            }

            // Reads children until the "thirdparty" end tag. Each known child sets one property
            // from its trimmed "value" attribute.
            while (!reader.EOF && reader.Read())
            {
                switch (reader.Name)
                {
                    case "thirdparty":
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            return thirdParty;
                        }
                        break;
                    case "name":
                        thirdParty.Name = ReadStringValue(reader);
                        break;
                    case "description":
                        thirdParty.Description = ReadStringValue(reader);
                        break;
                    case "replacement":
                        thirdParty.Replacement = ReadStringValue(reader);
                        break;
                    case "alias":
                        thirdParty.Alias = ReadStringValue(reader);
                        break;
                    case "uicontrol":
                        thirdParty.UiControl = ReadStringValue(reader);
                        break;
                    case "sqlclass":
                        // The SQL class element fills only the Value of the existing SqlClass
                        // object rather than building a new class initialiser.
                        thirdParty.SqlClass.Value = ReadStringValue(reader);
                        break;
                    case "relation":
                        thirdParty.Relation = ReadStringValue(reader);
                        break;
                    default:
                        CMSLogger.Logger.Warn("Unknown thirdparty XML element found : " + reader.Name);
                        break;
                }
            }

            return thirdParty;
        }

        private string CorrectClassName(string classname)
        {
            if (string.IsNullOrEmpty(classname))
            {
                return string.Empty;
            }

            // A class name ending in "CMSOneToManySharedLibrary", compared ignoring case, has that
            // 25-character suffix replaced by "CMSDataDrivenServerLibrary". For example, "X,
            // CMSOneToManySharedLibrary" becomes "X, CMSDataDrivenServerLibrary". Null or empty
            // input returns an empty string, and other names are unchanged.
            return classname.EndsWith("CMSOneToManySharedLibrary", StringComparison.CurrentCultureIgnoreCase) ? $"{classname.Substring(0, classname.Length - 25)}CMSDataDrivenServerLibrary" : classname;
        }

        private DataDrivenCompositeReplacement ReadCompositeReplacement(XmlReader reader, List<IDataDrivenAttributeModel> attributes)
        {
            string replacement = null;
            string jointext = null;
            var attributeNames = new ArrayList();
            bool endElementFound = false;
            bool appendnewline = false;

            // The loop ends at the "compositereplacement" end tag through the flag. Member
            // attribute names are kept in document order.
            while (!endElementFound && !reader.EOF && reader.Read())
            {
                switch (reader.Name)
                {
                    case "compositereplacement":
                        if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            endElementFound = true;
                        }
                        break;
                    case "replacement":
                        replacement = ReadStringValue(reader);
                        break;
                    case "attribute":
                        attributeNames.Add(ReadStringValue(reader));
                        break;
                    case "jointext":
                        string append = reader["appendnewline"];
                        if (!string.IsNullOrEmpty(append))
                        {
                            // An "appendnewline" attribute that bool.Parse rejects leaves the flag
                            // false instead of failing the read.
                            try { appendnewline = bool.Parse(append); }
                            catch (Exception) { }
                        }

                        jointext = ReadStringValue(reader);
                        break;
                    default:
                        CMSLogger.Logger.Warn("Unknown Composite Replacement XML element found : " + reader.Name);
                        break;
                }

            }

            return new DataDrivenCompositeReplacement(replacement, jointext, attributeNames, appendnewline);
        }

        /// <summary>
        /// Result of reading an overlay document. The model ID defaults to an empty string and both
        /// collections start empty, never null.
        /// </summary>
        public class Overlay
        {
            public string modelId = string.Empty;
            public List<IDataDrivenAttributeModel> attributes = new List<IDataDrivenAttributeModel>();
            /// <summary>
            /// Keyed by each group's "value" attribute in the overlay.
            /// </summary>
            public Dictionary<string, OverlayAttributeGroup> attributeGroups = new Dictionary<string, OverlayAttributeGroup>();
        }

        public class OverlayAttributeGroup
        {
            public string Name { get; set; }

            public string DisplayName { get; set; }

            public int Order { get; set; }

            public List<OverlayLayout> Layout { get; set; }

            public OverlayAttributeGroup(string name)
            {
                this.Name = name;
                this.DisplayName = string.Empty;
                // Order -1 means the overlay gave no usable index for this group.
                this.Order = -1;
                this.Layout = new List<OverlayLayout>();
            }
        }

        public class OverlayLayout
        {
            /// <summary>
            /// Left or right siblings count as a horizontal neighbour; only the top sibling counts
            /// as an anchor.
            /// </summary>
            public bool HasSibling => !string.IsNullOrWhiteSpace(this.LeftSibling) || !string.IsNullOrWhiteSpace(this.RightSibling);

            public bool HasAnchor => !string.IsNullOrWhiteSpace(this.TopSibling);

            /// <summary>
            /// Prefers the left sibling and falls back to the right one. For example, with Left ""
            /// and Right "B" the result is "B".
            /// </summary>
            public string Sibling => !string.IsNullOrWhiteSpace(this.LeftSibling) ? this.LeftSibling : this.RightSibling;

            public Dictionary<string, object> HeaderValues = new Dictionary<string, object>();
            public Dictionary<string, object> UiControlValues = new Dictionary<string, object>();
            public Dictionary<string, object> SqlClassValues = new Dictionary<string, object>();
            public string AttributeName = string.Empty;
            public string AttributeDescription = string.Empty;
            public string LeftSibling = string.Empty;
            public string RightSibling = string.Empty;
            public string TopSibling = string.Empty;
            public bool Mandatory = false;
            public string DefaultValue = string.Empty;
            public string LegacyReplacements = string.Empty;
            public bool IsDraft = false;
            public bool IsOverlayed = false;
            /// <summary>
            /// Set from the last ':'-separated part of the "position" attribute; 0 when that part
            /// is missing or not a number.
            /// </summary>
            public int WidthPercentage = 0;
            public List<IReplacementTag> Replacements = new List<IReplacementTag>();

            public override string ToString()
            {
                return this.AttributeName;
            }
        }
    }
}
