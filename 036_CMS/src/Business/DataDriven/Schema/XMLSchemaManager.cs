/*
 * Keeps one shared registry of data-driven models read from *.schema.xml files under a schema
 * directory, and edits those files in place. Load resets the tables and first rewrites legacy
 * *.model.xml definitions into schema files. LoadSchemas then reads plain schemas, then schemas
 * that extend others in parent-first order, then partial schemas, and builds the relationship,
 * category and moniker tables. It then runs post-load hooks, applies *.overlay.xml overlays and
 * validates each model. An overlay replaces a model with an edited deep copy, and the copy taken
 * before the first overlay is kept so the model can be restored. The internal update methods check
 * definitions against DDMdlCache and then patch the XML for given models; they write files and do
 * not change schemaDefinitions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using CMS.Business.DataDriven.Case;
using CMS.Business.DataDriven.Persistence;
using CMS.Business.Doc;
using CMS.Business.Exceptions;
using CMS.Business.Security;
using CMS.Business.Util;
using CMS.Cache;
using CMS.Config;
using CMS.Data.Archive;
using log4net;

namespace CMS.Business.DataDriven.Schema
{
    /// <summary>
    /// schema is an xml file which markup specifies the details of a datadriven entity.
    /// </summary>
    public class XMLSchemaManager
    {
        #region Class Members

        /// <summary>
        /// Search pattern for schema files. GetSpecificSchema and LoadSchemas use it with
        /// SearchOption.AllDirectories, so schemas in any subfolder of the root are found.
        /// </summary>
        public const string DATA_DRIVEN_SCHEMAS = "*.schema.xml";
        /// <summary>
        /// Search pattern for overlay files, which LoadOverlays applies recursively under the same
        /// root once all schemas are loaded.
        /// </summary>
        public const string DATA_DRIVEN_SCHEMA_OVERLAY = "*.overlay.xml";
        public const string SCHEMA_FILE_KEY = "cms.dd.schema.file";
        public const string SCHEMA_PATH_KEY = "cms.dd.schema.root";

        /// <summary>
        /// Created during type initialisation, so the private constructor and its
        /// ExecutionSpace.ServerSide check run then, and every caller of Instance shares the same
        /// dictionaries.
        /// </summary>
        private static XMLSchemaManager instance = new XMLSchemaManager();

        /// <summary>
        /// Models from files whose properties mark them abstract. It is recreated at the start of
        /// every LoadSchemas and filled by LoadSchemaFile, and LoadSchemas uses it to skip
        /// validation of abstract models that have no table name.
        /// </summary>
        private List<IDataDrivenModel> abstractmodels;

        #endregion

        #region Constructor and Factory

        /// <summary>
        /// Returns the one shared manager. Nothing is loaded until Load is called with a schema
        /// path.
        /// </summary>
        public static XMLSchemaManager Instance
        {
            get
            {
                return instance;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns the live dictionary, keyed by model name ignoring case. Load replaces the
        /// dictionary object, so a reference held across a forced reload still points at the old
        /// models.
        /// </summary>
        public Dictionary<string, IDataDrivenModel> SchemaDefinitions
        {
            get
            {
                return this.schemaDefinitions;
            }
        }

        /// <summary>
        /// returns dictionary of schema file locations (filename + path) by model id
        /// </summary>
        public Dictionary<string, string> SchemaLocations
        {
            // Keyed by model ID ignoring case. LoadSchemas and LoadSchemaFile add entries, but
            // Load does not clear the dictionary, so entries from an earlier load stay until a
            // model with the same ID overwrites them.
            get
            {
                return schemaLocations;
            }
        }

        /// <summary>
        /// Returns a new list copied from the category keys, so the caller can change it without
        /// touching the table built by AddCategoryInstances.
        /// </summary>
        public ArrayList Categories
        {
            get
            {
                return new ArrayList(categoryInstances.Keys);
            }
        }

        /// <summary>
        /// Flattens the instance lists of all categories into one new list. An instance listed
        /// under two categories, or by two models of the same category, appears more than once.
        /// </summary>
        public ArrayList Instances
        {
            get
            {
                ArrayList al = new ArrayList();

                // Iterates the categories and collects the instances listed for each one.
                foreach (string category in categoryInstances.Keys)
                {
                    ArrayList tmp = categoryInstances[category] as ArrayList;
                    // Skips entries that are not ArrayList values, because the as-cast yields null
                    // for them.
                    if (tmp == null) continue;
                    al.AddRange(tmp);
                }

                return al;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the live list for the category, so changes made by the caller alter the table.
        /// Hashtable returns null for an unknown category, and the cast then gives null; a null
        /// category throws from Hashtable.
        /// </summary>
        public ArrayList CategoryInstances(string category)
        {
            return categoryInstances[category] as ArrayList;
        }

        #endregion

        #region Internal/Private Methods/Functions Exten

        /// <summary>
        /// Writes each definition into its model's schema file when the cached model does not
        /// already have that name or role. Definitions whose model has no schema file are skipped.
        /// The result holds one model name per definition written, so a model edited twice appears
        /// twice.
        /// </summary>
        internal List<string> AddSchemaUpdateDefinitionsToModels(string schemaPath, List<SchemaUpdateDefinition> attributes)
        {
            List<string> returnModels = new List<string>();

            foreach (var attribute in attributes)
            {
                var model = GetSpecificSchema(schemaPath, attribute.ModelName);
                if (model != null)
                {
                    // CheckModelContainsAttribute answers from DDMdlCache and returns true for a
                    // model that is not cached, so definitions for uncached models are not written
                    // here.
                    if (!CheckModelContainsAttribute(attribute))
                    {
                        // The SQL column name is made unique against the cached model before
                        // writing; for example, an existing client_ref makes the new one
                        // client_ref_1.
                        attribute.SqlName = EnsureSqlNameUnique(attribute);
                        AddDefinitionToSchema(model, attribute);
                        // The model name is recorded even when AddDefinitionToSchema finds the
                        // name or role already in the XML and returns without saving.
                        returnModels.Add(attribute.ModelName);
                    }
                }
            }
            return returnModels;
        }

        /// <summary>
        /// Reconciles the XML of definitions that the cached model already has, and returns the
        /// model name for each definition whose file was changed and saved.
        /// </summary>
        internal List<string> VerifySchemaUpdateDefinitionsInModels(string schemaPath, List<SchemaUpdateDefinition> attributes)
        {
            List<string> returnedModelNames = new List<string>();

            foreach (var attribute in attributes)
            {
                var model = GetSpecificSchema(schemaPath, attribute.ModelName);
                if (model != null)
                {
                    // Definitions not yet on the cached model are skipped here; this pass only
                    // updates existing XML.
                    if (CheckModelContainsAttribute(attribute))
                    {
                        if (VerifyDefinitionMissingInSchema(model, attribute))
                            returnedModelNames.Add(attribute.ModelName);
                    }
                }
            }
            return returnedModelNames;
        }

        /// <summary>
        /// Reads the schema file and finds the first attribute element with child elements whose
        /// name value equals FieldName or FieldRole, ignoring case. It then brings that element's
        /// replacement, uicontrol, formatter, role and description in line with the definition. All
        /// edits go to one in-memory document, which is saved once at the end. Returns true when
        /// something changed and was saved. Any exception is logged and the current value of the
        /// flag is returned.
        /// </summary>
        private bool VerifyDefinitionMissingInSchema(FileInfo schemaFile, SchemaUpdateDefinition attribute)
        {
            var changeMade = false;

            try
            {

                // The whole file is parsed with XDocument, so invalid XML throws here and is
                // handled by the catch block below.
                var schemaXMLText = File.ReadAllText(schemaFile.FullName);
                var xdoc = XDocument.Parse(schemaXMLText);

                if (xdoc != null)
                {
                    // Find the model we're searching for.
                    var currentModel =
                        xdoc.Root.Descendants("attribute").Where(
                            x =>
                                x.HasElements &&
                                (string.Compare(
                                    x.Element("name").Attribute("value").Value,
                                    attribute.FieldName, true) == 0 ||
                                 string.Compare(
                                     x.Element("name").Attribute("value").Value,
                                     attribute.FieldRole, true) == 0)).FirstOrDefault();

                    // When no attribute element matches, there is nothing to reconcile: the file
                    // is left untouched and false is returned.
                    if (currentModel == null)
                    {
                        CMSLogger.Logger.Error(attribute.FieldName + " is missing");
                        return changeMade;
                    }

                    // Replacements
                    if (attribute.Replacements != null && attribute.Replacements.Count > 0)
                    {
                        // Only the first replacement element of the attribute is considered.
                        var replacements = currentModel.Elements("replacement").FirstOrDefault();

                        // When there is no replacement element, one is built from all the
                        // definition's tags and placed directly after name.
                        if (replacements == null)
                        {
                            var newReplacements = CreateReplacementXElement(attribute.Replacements);
                            currentModel.Element("name").AddAfterSelf(newReplacements);
                            changeMade = true;

                            CMSLogger.Logger.Debug("Updated tag " + attribute.FieldRole + " on " + schemaFile.FullName);
                        }
                        else
                        {
                            // Tag form: each tag child holds one value. Definition tags whose
                            // TagValue is not among the existing tag texts are appended, compared
                            // case-sensitively; existing tags keep their own attributes.
                            if (replacements.HasElements)
                            {
                                var currentTags = new List<string>();
                                currentTags.AddRange(replacements.Elements().Select(x => x.Value));

                                foreach (var missingTag in attribute.Replacements.Where(r => !currentTags.Contains(r.TagValue)))
                                {
                                    replacements.Add(NewTagXElement(missingTag));
                                    changeMade = true;
                                    CMSLogger.Logger.Debug("Updated tag " + attribute.FieldRole + " on " + schemaFile.FullName);
                                }
                            }
                            else
                            {
                                // Value form: a childless replacement element whose value
                                // attribute holds a single tag is turned into tag form. For
                                // example, value="Client" with definition tags Client and Matter
                                // becomes
                                // <replacement><tag>Matter</tag><tag>Client</tag></replacement>,
                                // with the kept tag last and the old element removed.
                                var keepTag = replacements.Attribute("value").Value;
                                var newReplacements =
                                    CreateReplacementXElement(
                                        attribute.Replacements.Where(r => string.Compare(r.TagValue, keepTag, true) != 0).ToList());

                                // If every definition tag equals the kept value ignoring case, no
                                // new tag would be added, so the element stays in value form.
                                if (newReplacements.HasElements)
                                {
                                    // The kept value becomes a plain tag with no attributes.
                                    var newValueArray = new XElement("tag");
                                    newValueArray.SetValue(keepTag);
                                    newReplacements.Add(newValueArray);

                                    replacements.AddAfterSelf(newReplacements);
                                    replacements.Remove();
                                    changeMade = true;

                                    CMSLogger.Logger.Debug("Updated tag " + attribute.FieldRole + " on " + schemaFile.FullName);
                                }
                            }
                        }
                    }

                    // UIClass

                    if (attribute.UiClass != null)
                    {
                        var uiControl = currentModel.Elements("uicontrol").FirstOrDefault();

                        // The uicontrol is added when missing, and replaced only when its value
                        // attribute names a different class. The comparison ignores case.
                        var shouldMakeChange = uiControl == null || uiControl.Attributes().Any(
                            a => string.Compare(a.Name.ToString(), "value", StringComparison.OrdinalIgnoreCase) == 0 && string.Compare(a.Value.ToString(), attribute.UiClass.ClassName, StringComparison.OrdinalIgnoreCase) != 0);



                        // A uicontrol that exists but has no value attribute makes Any return
                        // false, so it is not replaced and goes to the attribute merge below
                        // instead.
                        if (shouldMakeChange)
                        {
                            // The new element carries the class name as value plus every
                            // definition attribute. It takes the old element's position, or is
                            // appended at the end of the attribute when there was no uicontrol.
                            var newUiControl = new XElement("uicontrol");

                            newUiControl.Add(
                                new XAttribute("value", attribute.UiClass.ClassName ?? ""));


                            if (attribute.UiClass.Attributes != null && attribute.UiClass.Attributes.Count() > 0)
                            {
                                foreach (var uiNode in attribute.UiClass.Attributes)
                                {
                                    newUiControl.Add(new XAttribute(uiNode.Key, uiNode.Value));
                                }
                            }

                            if (uiControl == null)
                            {
                                currentModel.Add(newUiControl);
                            }
                            else
                            {
                                uiControl.AddAfterSelf(newUiControl);
                                uiControl.Remove();
                            }
                            changeMade = true;

                            CMSLogger.Logger.Debug("Updated Ui Control for " + attribute.FieldRole + " on " + schemaFile.FullName);
                        }
                        else
                        {
                            // The existing control is kept when every definition attribute is
                            // already present with an equal value, comparing names and values
                            // ignoring case. Otherwise each attribute whose name the definition
                            // lists is removed and all definition attributes are added again. For
                            // example, readonly="false" against a definition readonly="true" ends
                            // as readonly="true", and unrelated attributes stay.
                            if (attribute.UiClass.Attributes != null && !attribute.UiClass.Attributes.All(a => uiControl.Attributes().Any(ra => string.Compare(ra.Name.ToString(), a.Key, StringComparison.OrdinalIgnoreCase) == 0 && string.Compare(ra.Value.ToString(), a.Value, StringComparison.OrdinalIgnoreCase) == 0)))
                            {
                                uiControl.Attributes().Where(ra => attribute.UiClass.Attributes.Any(uia => string.Compare(ra.Name.ToString(), uia.Key, StringComparison.OrdinalIgnoreCase) == 0)).Remove();

                                foreach (var uiAtt in attribute.UiClass.Attributes)
                                {
                                    uiControl.Add(new XAttribute(uiAtt.Key, uiAtt.Value));
                                }

                                changeMade = true;

                                CMSLogger.Logger.Debug("Updated Ui Control for " + attribute.FieldRole + " on " + schemaFile.FullName);
                            }
                        }
                    }

                    // Formatter

                    if (attribute.Formatter != null)
                    {
                        // Check if it exists already

                        var currentFormatter = currentModel.Elements("formatter").FirstOrDefault();

                        // Built once from the definition's formatter class, its attributes and its
                        // attribute list, and used by both branches below.
                        var formatter = CreateFormatterXElement(attribute.Formatter);

                        // A missing formatter is inserted directly after the name element.
                        if (currentFormatter == null)
                        {
                            // Just add it if it doesnt exist...

                            currentModel.Element("name").AddAfterSelf(formatter);
                            changeMade = true;

                            CMSLogger.Logger.Debug("Updated formatter " + attribute.FieldRole + " on " + schemaFile.FullName);
                        }
                        else if (currentFormatter.Element("textformatter") != null && currentFormatter.Element("textformatter").Element("formula") != null && string.Compare(currentFormatter.Element("textformatter").Element("formula").Value, attribute.Formatter.Formatter.Attributes["formula"], true) != 0)
                        {
                            // Update it if the XML isnt the same...

                            currentFormatter.AddAfterSelf(formatter);
                            // This branch runs only when the existing textformatter has a formula
                            // child whose text differs, ignoring case, from the definition's
                            // formula attribute. A formatter without a formula child is left
                            // alone. The new element takes the old one's place.
                            currentFormatter.Remove();
                            changeMade = true;

                            CMSLogger.Logger.Debug("Updated formatter " + attribute.FieldRole + " on " + schemaFile.FullName);
                        }
                    }

                    // FieldRole

                    if (attribute.FieldRole != null)
                    {
                        // The role attribute holds roles separated by ';'. The existing roles are
                        // lower-cased and split; a missing role is appended in the definition's
                        // casing and the whole list rewritten. For example, role="Client;Ref" plus
                        // FieldRole "Matter" becomes "client;ref;Matter".
                        if (currentModel.HasAttributes)
                        {
                            if (currentModel.Attribute("role") != null)
                            {
                                var currentFieldRole = currentModel.Attribute("role")
                                    .Value.ToLower()
                                    .Split(';')
                                    .ToList();

                                if (!currentFieldRole.Contains(attribute.FieldRole.ToLower()))
                                {
                                    currentFieldRole.Add(attribute.FieldRole);
                                    currentModel.Attribute("role").SetValue(string.Join(";", currentFieldRole));
                                    changeMade = true;
                                    CMSLogger.Logger.Debug("Updated role " + attribute.FieldRole + " on " + schemaFile.FullName);
                                }
                            }
                            else
                            {
                                // An attribute element without a role attribute gets one that
                                // holds just FieldRole.
                                currentModel.Add(new XAttribute("role", attribute.FieldRole));
                                changeMade = true;
                                CMSLogger.Logger.Debug("Updated role " + attribute.FieldRole + " on " + schemaFile.FullName);
                            }
                        }
                        else
                        {
                            // An element with no XML attributes at all takes the same path as one
                            // without a role.
                            currentModel.Add(new XAttribute("role", attribute.FieldRole));
                            changeMade = true;
                            CMSLogger.Logger.Debug("Updated role " + attribute.FieldRole + " on " + schemaFile.FullName);
                        }
                    }

                    // Description
                    if (!string.IsNullOrEmpty(attribute.Description))
                    {
                        // Only the first description element is checked. It counts as current when
                        // one of its value attributes equals the definition text exactly, case
                        // included.
                        var currentDescription = currentModel.Elements("description").FirstOrDefault();

                        if (currentDescription?.Attributes("value") != null && currentDescription.Attributes("value").Any(a => a.Value == attribute.Description))
                        {
                            // last description is ok, do nothing.
                            CMSLogger.Logger.Debug("Verified description " + attribute.Description + " on " + schemaFile.FullName);
                        }
                        else
                        {
                            //update
                            var newDescription = CreateDescriptionXElement(attribute.Description);
                            // A new description goes directly after name; an outdated one is
                            // replaced in place, so the order of sibling elements is kept.
                            if (currentDescription == null)
                            {
                                currentModel.Element("name").AddAfterSelf(newDescription);
                                changeMade = true;
                            }
                            else
                            {
                                currentDescription.AddAfterSelf(newDescription);
                                currentDescription.Remove();
                                changeMade = true;
                            }

                            CMSLogger.Logger.Debug("Updated description " + attribute.Description + " on " + schemaFile.FullName);
                        }
                    }

                    // The file is written only when a step above changed the document; otherwise
                    // it is not touched.
                    if (changeMade)
                    {
                        xdoc.Save(schemaFile.FullName);
                        CMSLogger.Logger.Debug("Updated " + schemaFile.FullName);
                    }

                }

                return changeMade;
            }
            catch (Exception e)
            {
                // Errors are logged with the file and the definition, and the method returns
                // whatever the change flag held; the file is written only by the Save above.
                CMSLogger.Logger.Error($"Error in verifying schema {schemaFile} : {attribute}. Exception Message {e}");
                return changeMade;
            }
        }

        /// <summary>
        /// For each model in the dictionary, adds the listed hook classes to its schema file and
        /// returns the models whose file was written. AddHooksToSchema edits the lists in the
        /// dictionary in place.
        /// </summary>
        internal IEnumerable<string> AddHooksToModels(string schemaPath, Dictionary<string, List<string>> hooksToAdd)
        {

            var returnedModelNames = new List<string>();
            foreach (var modelName in hooksToAdd.Keys)
            {
                // A model without a schema file gives a null file here. AddHooksToSchema then
                // returns false, at worst after catching and logging the resulting error.
                var model = GetSpecificSchema(schemaPath, modelName);
                if (AddHooksToSchema(model, hooksToAdd[modelName], modelName))
                {
                    returnedModelNames.Add(modelName);
                }
            }

            return returnedModelNames;
        }

        /// <summary>
        /// Removes the XML of definitions that the cached model reports as present, and returns the
        /// model name for each definition whose file changed. An uncached model counts as present,
        /// so its file is still searched.
        /// </summary>
        internal IEnumerable<string> RemoveSchemaUpdateDefinitionsFromModels(string schemaPath, List<SchemaUpdateDefinition> removeAttributes)
        {
            var returnModels = new List<string>();

            foreach (var attribute in removeAttributes)
            {
                var model = GetSpecificSchema(schemaPath, attribute.ModelName);
                if (model != null)
                {
                    if (CheckModelContainsAttribute(attribute))
                    {
                        if (RemoveDefinitionFromSchema(model, attribute))
                            returnModels.Add(attribute.ModelName);
                    }
                }
            }

            return returnModels;
        }

        /// <summary>
        /// Deletes the first attribute element with child elements whose name value equals
        /// FieldName or FieldRole ignoring case, saves the file and returns true. References to the
        /// attribute in attribute-group lists are not touched. Errors are logged and give false.
        /// </summary>
        private bool RemoveDefinitionFromSchema(FileInfo schemaFile, SchemaUpdateDefinition attribute)
        {

            try
            {
                var schemaXMLText = File.ReadAllText(schemaFile.FullName);
                var xdoc = XDocument.Parse(schemaXMLText);

                if (xdoc != null)
                {
                    // Find the model we're searching for.
                    var currentModel =
                        xdoc.Root.Descendants("attribute").Where(
                            x =>
                                x.HasElements &&
                                (string.Compare(
                                    x.Element("name").Attribute("value").Value,
                                    attribute.FieldName, true) == 0 ||
                                 string.Compare(
                                     x.Element("name").Attribute("value").Value,
                                     attribute.FieldRole, true) == 0)).FirstOrDefault();

                    if (currentModel == null)
                    {
                        // A missing element is not treated as an error: it is logged at debug
                        // level and false is returned.
                        CMSLogger.Logger.Debug($"{attribute.FieldName} is not present on {attribute.ModelName}. No need to remove.");
                        return false;
                    }

                    currentModel.Remove();
                    xdoc.Save(schemaFile.FullName);
                    CMSLogger.Logger.Debug($"Updated {schemaFile.FullName} - removed {attribute.FieldName}");
                    return true;
                }

                return false;

            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error($"Error in verifying schema {schemaFile} : {attribute}. Exception Message {e}");
                return false;
            }


        }

        /// <summary>
        /// Builds &lt;tag&gt;value&lt;/tag&gt; and writes each entry of the tag's attribute
        /// dictionary as an XML attribute; for example, TagValue Client with {display: yes} gives
        /// &lt;tag display="yes"&gt;Client&lt;/tag&gt;.
        /// </summary>
        private XElement NewTagXElement(SchemaReplacement tag)
        {
            var newTagXml = new XElement("tag");

            newTagXml.SetValue(tag.TagValue);

            if (tag.Attributes != null && tag.Attributes.Count > 0)
            {
                foreach (var xattr in tag.Attributes)
                {
                    newTagXml.Add(new XAttribute(xattr.Key, xattr.Value));
                }
            }

            return newTagXml;
        }


        /// <summary>
        /// Wraps one tag element per entry, in list order, inside a replacement element. Null or
        /// empty input yields an empty &lt;replacement/&gt;.
        /// </summary>
        private XElement CreateReplacementXElement(List<SchemaReplacement> tags)
        {
            var replacements = new XElement("replacement");

            if (tags == null || tags.Count == 0) return replacements;

            foreach (var tag in tags)
            {
                var tagElement = NewTagXElement(tag);
                replacements.Add(tagElement);
            }

            return replacements;
        }


        /// <summary>
        /// Builds an attribute element from the definition, appends it to each ddmodel in the file
        /// whose name or role equals ModelName ignoring case, lists it in the chosen attribute
        /// group, and saves the file. Nothing is written if any attribute in the file already has a
        /// role equal to FieldRole, or any name element has a value equal to the new name, both
        /// compared ignoring case across all models in the file. Parse and IO errors are not caught
        /// here.
        /// </summary>
        private void AddDefinitionToSchema(FileInfo schemaFile, SchemaUpdateDefinition schemaUpdateDef)
        {
            var schemaXMLText = File.ReadAllText(schemaFile.FullName);
            var xdoc = XDocument.Parse(schemaXMLText);

            if (xdoc != null)
            {
                //Check that name or role no already present
                string xmlName = schemaUpdateDef.FieldName == null ? schemaUpdateDef.FieldRole : schemaUpdateDef.FieldName;

                // The role test compares the whole role attribute text, so role="a;b" does not
                // block a new role a. The name test uses FieldName, or FieldRole when FieldName is
                // null.
                if (xdoc.Descendants("attribute").Any(a => a.HasAttributes && a.Attributes("role").Any(at => string.Compare(at.Value, schemaUpdateDef.FieldRole, StringComparison.OrdinalIgnoreCase) == 0)) // Role check
                    || xdoc.Descendants("name").Any(n => n.HasAttributes && n.Attributes("value").Any(v => string.Compare(v.Value, xmlName, StringComparison.OrdinalIgnoreCase) == 0))) // Name check
                {
                    return; // Do nothing, exists already.
                }

                // Stays empty unless an attribute group is requested and resolved below; an empty
                // name skips step 3.
                var attributeGroupName = string.Empty;
                // The role is stored lower-cased with spaces removed, so "Client Ref" becomes
                // clientref, the same form CheckModelContainsAttribute compares against.
                var newAttribute = new XElement("attribute", new XAttribute("role", schemaUpdateDef.FieldRole.ToLower().Replace(" ", "")));

                //Add attributes
                if (schemaUpdateDef.FieldAttributes != null && schemaUpdateDef.FieldAttributes.Count() > 0)
                {
                    // Extra XML attributes are written onto the element after role. Their keys
                    // must differ from role and from each other, because XElement rejects a
                    // duplicate attribute name.
                    foreach (var attr in schemaUpdateDef.FieldAttributes)
                    {
                        newAttribute.Add(new XAttribute(attr.Key, attr.Value));
                    }
                }

                //Name
                newAttribute.Add(new XElement("name", new XAttribute("value", xmlName)));

                //Formatter
                if (schemaUpdateDef.Formatter != null)
                {
                    // Children are added in a fixed order: name, formatter, description,
                    // attributegroup, replacement, uicontrol, sqlclass, sqlname, sqlsize. Each one
                    // except name is added only when the definition supplies it.
                    var formatter = CreateFormatterXElement(schemaUpdateDef.Formatter);
                    newAttribute.Add(formatter);
                }

                //Description
                if (schemaUpdateDef.Description != null)
                {
                    var description = CreateDescriptionXElement(schemaUpdateDef.Description);
                    newAttribute.Add(description);
                }

                //AttributeGroup
                if (schemaUpdateDef.AddToAttributeGroup != null)
                {
                    // The marker __FIRSTGROUP picks the first attributegroup, in document order,
                    // that sits directly under a ddmodel, and uses its name value. If there is no
                    // such group or it has no name, the element is written with value="" and step
                    // 3 is skipped.
                    if (schemaUpdateDef.AddToAttributeGroup == "__FIRSTGROUP")
                    {
                        // use the name of the first attribute group of the model
                        if (xdoc.Root.Descendants("attributegroup")
                                 .FirstOrDefault(e => e.Parent.Name == "ddmodel") != null)
                        {
                            attributeGroupName = xdoc.Root.Descendants("attributegroup")
                                 .FirstOrDefault(e => e.Parent.Name == "ddmodel").Descendants("name")?.Attributes("value")
                                 .FirstOrDefault()?.Value;
                        }
                    }
                    else
                    {
                        attributeGroupName = schemaUpdateDef.AddToAttributeGroup;
                    }

                    // This child records the group on the attribute itself; step 3 below updates
                    // the group's own list.
                    newAttribute.Add(new XElement("attributegroup", new XAttribute("value", attributeGroupName ?? string.Empty)));
                }

                //Replacements
                if (schemaUpdateDef.Replacements != null && schemaUpdateDef.Replacements.Count > 0)
                {
                    var replacements = CreateReplacementXElement(schemaUpdateDef.Replacements);
                    newAttribute.Add(replacements);
                }

                //UiClass
                if (schemaUpdateDef.UiClass != null)
                {
                    // The control class goes in value (empty when ClassName is null), followed by
                    // each configured attribute.
                    var uiElement = new XElement("uicontrol", new XAttribute("value", schemaUpdateDef.UiClass.ClassName ?? ""));

                    if (schemaUpdateDef.UiClass.Attributes != null && schemaUpdateDef.UiClass.Attributes.Count() > 0)
                    {
                        foreach (var uiAttr in schemaUpdateDef.UiClass.Attributes)
                        {
                            uiElement.Add(new XAttribute(uiAttr.Key, uiAttr.Value));
                        }
                    }

                    newAttribute.Add(uiElement);
                }

                //SqlClass
                if (schemaUpdateDef.SqlClass != null)
                {
                    // Same shape as uicontrol: the class name in value plus the configured
                    // attributes.
                    var sqlElement = new XElement("sqlclass", new XAttribute("value", schemaUpdateDef.SqlClass.ClassName ?? ""));

                    if (schemaUpdateDef.SqlClass.Attributes != null && schemaUpdateDef.SqlClass.Attributes.Count() > 0)
                    {
                        foreach (var sqlAttr in schemaUpdateDef.SqlClass.Attributes)
                        {
                            sqlElement.Add(new XAttribute(sqlAttr.Key, sqlAttr.Value));
                        }
                    }

                    newAttribute.Add(sqlElement);
                }

                //SqlName
                if (schemaUpdateDef.SqlName != null)
                {
                    // SqlName holds the name returned by EnsureSqlNameUnique, which the caller
                    // sets before this method runs.
                    newAttribute.Add(new XElement("sqlname", new XAttribute("value", schemaUpdateDef.SqlName ?? "")));
                }

                //Sql Size
                if (schemaUpdateDef.SqlSize != null)
                {
                    newAttribute.Add(new XElement("sqlsize", new XAttribute("value", schemaUpdateDef.SqlSize ?? "")));
                }

                //Find models
                foreach (var modelElement in xdoc.Root.Descendants("ddmodel"))
                {
                    // Models are matched on their name or role attribute ignoring case, the same
                    // test GetSpecificSchema used to pick this file.
                    var nameNode = modelElement.Attributes("name").FirstOrDefault();
                    var roleNode = modelElement.Attributes("role").FirstOrDefault();

                    // 1. Map this structure
                    var modelMatched = (nameNode != null && string.Compare(nameNode.Value, schemaUpdateDef.ModelName, StringComparison.OrdinalIgnoreCase) == 0) ||
                        (roleNode != null && string.Compare(roleNode.Value, schemaUpdateDef.ModelName, StringComparison.OrdinalIgnoreCase) == 0);
                    if (modelMatched)
                    {
                        // 2. Add the node after the last attribute, or after the last attribute group if there are no attributes
                        if (modelElement.Descendants("attribute").LastOrDefault(e => e.Parent.Name == "ddmodel") == null)
                        {
                            // A model with no direct attribute children gets the new attribute
                            // after its last direct attributegroup; otherwise it goes after the
                            // last direct attribute, so new attributes follow existing ones.
                            modelElement.Descendants("attributegroup").LastOrDefault(e => e.Parent.Name == "ddmodel").AddAfterSelf(newAttribute);
                        }
                        else
                        {
                            modelElement.Descendants("attribute").LastOrDefault(e => e.Parent.Name == "ddmodel").AddAfterSelf(newAttribute);
                        }
                    }

                    // 3. Update or add attribute group
                    if (modelMatched && !string.IsNullOrEmpty(attributeGroupName))
                    {
                        // Only groups that are direct children of the ddmodel are considered, in
                        // document order.
                        var existingRows = modelElement.Descendants("attributegroup").Where(e => e.Parent.Name == "ddmodel");
                        if (existingRows != null)
                        {
                            var found = false;
                            foreach (var existingRow in existingRows)
                            {
                                // The group name comes from the first child element named name
                                // (tag name compared ignoring case) and its value attribute; a
                                // missing element or attribute reads as empty.
                                var rowName = existingRow.Elements().FirstOrDefault(n => string.Compare(n.Name.ToString(), "name", StringComparison.OrdinalIgnoreCase) == 0)?.Attribute("value")?.Value ?? string.Empty;

                                if (string.Compare(rowName, attributeGroupName, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    // The first group whose name matches ignoring case gets an
                                    // <attribute value="..."/> reference that holds the new
                                    // attribute's name.
                                    existingRow.Add(new XElement("attribute", new XAttribute("value", xmlName)));
                                    found = true;
                                    break;
                                }
                            }

                            // When no group matches, a new group holding only the new attribute is
                            // placed after the last direct group, or as the first child of the
                            // model when it has no groups.
                            if (!found)
                            {
                                // New attribute group for this schema
                                var newGroup = new XElement("attributegroup", new XElement("name", new XAttribute("value", attributeGroupName)));
                                newGroup.Add(new XElement("attribute", new XAttribute("value", xmlName)));
                                var lastGroup = existingRows.LastOrDefault();
                                if (lastGroup != null)
                                {
                                    lastGroup.AddAfterSelf(newGroup);
                                }
                                else
                                {
                                    modelElement.AddFirst(newGroup);
                                }
                            }
                        }
                    }
                }

                // The file is saved once the document is built, even if no ddmodel matched
                // ModelName.
                xdoc.Save(schemaFile.FullName);
                CMSLogger.Logger.Debug("Updated " + schemaFile.FullName);
            }

        }

        /// <summary>
        /// Returns null when the definition has no SQL name, and the name unchanged when the model
        /// is not in DDMdlCache. Otherwise it returns the first free variant found by the recursive
        /// overload.
        /// </summary>
        private string EnsureSqlNameUnique(SchemaUpdateDefinition schemaUpdateDef)
        {
            if (string.IsNullOrEmpty(schemaUpdateDef.SqlName))
            {
                return null;
            }

            // Uniqueness is checked against the cached model's attributes, not against the XML
            // file.
            var model = DDMdlCache.Instance.GetModel(schemaUpdateDef.ModelName);

            if (model == null)
            {
                return schemaUpdateDef.SqlName;
            }

            return EnsureSqlNameUnique(model, schemaUpdateDef.SqlName, 0);
        }

        /// <summary>
        /// Tries sqlName, then sqlName_1, sqlName_2 and so on, comparing ignoring case against each
        /// attribute's SqlName. With status and Status_1 taken, counts 0 and 1 collide and status_2
        /// is returned. The suffix is always added to the original name, not to the previous
        /// attempt.
        /// </summary>
        private string EnsureSqlNameUnique(IDataDrivenModel model, string sqlName, int count)
        {
            string returnName = count > 0 ? $"{sqlName}_{count}" : sqlName;

            if (model.AttributeModels.Any(am => string.Compare(am.SqlName, returnName, true) == 0))
            {
                return EnsureSqlNameUnique(model, sqlName, ++count);
            }
            else
            {
                return returnName;
            }
        }

        /// <summary>
        /// Wraps the text as &lt;description value="..."/&gt;; XAttribute escapes special
        /// characters when the document is saved.
        /// </summary>
        private XElement CreateDescriptionXElement(string descriptionText)
        {
            var description = new XElement("description");

            description.Add(new XAttribute("value", descriptionText));

            return description;
        }

        /// <summary>
        /// Builds &lt;formatter&gt;&lt;textformatter class="..." ...&gt;&lt;attributelist&gt;...
        /// from the definition. The formatter's attributes become XML attributes of textformatter.
        /// Each attribute-list entry becomes an &lt;attribute&gt; element whose text is the entry
        /// key and whose XML attributes are the entry's pairs. The attributelist element is written
        /// even when it is empty.
        /// </summary>
        private XElement CreateFormatterXElement(SchemaFormatter formatter)
        {
            var newFormatter = new XElement("formatter");
            var textFormatter = new XElement("textformatter");
            var attributeList = new XElement("attributelist");

            textFormatter.Add(new XAttribute("class", formatter.Formatter.ClassName));

            if (formatter.Formatter.Attributes != null && formatter.Formatter.Attributes.Count() > 0)
            {
                foreach (var x in formatter.Formatter.Attributes)
                {
                    textFormatter.Add(new XAttribute(x.Key, x.Value));
                }
            }

            foreach (var x in formatter.AttributeList)
            {
                var xattr = new XElement("attribute");

                foreach (var y in x.Value)
                {
                    xattr.Add(new XAttribute(y.Key, y.Value));
                }

                xattr.SetValue(x.Key);

                attributeList.Add(xattr);
            }

            textFormatter.Add(attributeList);
            newFormatter.Add(textFormatter);

            return newFormatter;
        }

        /// <summary>
        /// Removes from the given list each class already hooked on the cached model, compared
        /// ignoring case, then appends one &lt;hook class="..."/&gt; per remaining class and saves.
        /// Returns false when the model is not cached, nothing is left to add, or an error is
        /// caught. The caller's list is shortened as a side effect.
        /// </summary>
        private bool AddHooksToSchema(FileInfo schemaFile, List<string> list, string modelName)
        {
            var ddm = DDMdlCache.Instance.GetModel(modelName);

            if (ddm == null) return false;

            foreach (var modelHook in ddm.HookClasses)
            {
                var currentHook = modelHook as ClassInitialiser;

                if (currentHook != null)
                {
                    // Removes one matching entry per existing hook. When none matches,
                    // FirstOrDefault gives null and List.Remove(null) returns false without
                    // changing the list.
                    list.Remove(list.FirstOrDefault(s => string.Compare(s, currentHook.ClassName, StringComparison.OrdinalIgnoreCase) == 0));
                }
            }

            if (list.Count == 0) return false;

            try
            {
                var schemaText = File.ReadAllText(schemaFile.FullName);
                var xdoc = XDocument.Parse(schemaText);

                if (xdoc != null)
                {
                    var hooksToAdd = list.Select(s => new XElement("hook", new XAttribute("class", s))).ToList();


                    // The first hooks element anywhere in the file receives the new hooks; if
                    // there is none, a hooks element is created at the end of the first ddmodel.
                    var hooks = xdoc.Root.Descendants("hooks").FirstOrDefault();

                    if (hooks != null)
                    {
                        hooks.Add(hooksToAdd);
                    }
                    else
                    {
                        xdoc.Root.Descendants("ddmodel").FirstOrDefault().Add(new XElement("hooks", hooksToAdd));
                    }

                    xdoc.Save(schemaFile.FullName);
                    return true;
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error($"Error adding hooks to {modelName}: {e}");
                return false;
            }

            return false;
        }

        /// <summary>
        /// Reports whether the DDMdlCache model already has the definition's attribute, matched by
        /// name (FieldName, else FieldRole) or by its role setting (FieldRole lower-cased without
        /// spaces), both ignoring case. Returns true when the model is not cached or both name and
        /// role are empty. The add path then skips the definition, while verify and remove go on to
        /// the file.
        /// </summary>
        private bool CheckModelContainsAttribute(SchemaUpdateDefinition schemaUpdateDef)
        {
            var ddm = DDMdlCache.Instance.GetModel(schemaUpdateDef.ModelName);

            if (ddm == null) return true;

            var nameToCheck = schemaUpdateDef.FieldName ?? schemaUpdateDef.FieldRole;
            // For example, FieldRole "Client Ref" gives clientref, the form AddDefinitionToSchema
            // writes.
            var roleToCheck = schemaUpdateDef.FieldRole?.ToLower().Replace(" ", "") ?? string.Empty;

            if (string.IsNullOrEmpty(roleToCheck) && string.IsNullOrEmpty(nameToCheck))
            {
                return true;
            }

            return ddm.AttributeModels.Any(am => string.Compare(am.Name, nameToCheck, true) == 0)
                       || ddm.AttributeModels.Any(am => am.Attributes.ContainsKey("role") && string.Compare(am.Attributes["role"], roleToCheck, true) == 0);
        }
        #endregion


        #region private members

        /// <summary>
        /// Maps model name to model, ignoring case. Load replaces the dictionary, and an applied
        /// overlay swaps an entry for the overlaid copy.
        /// </summary>
        private Dictionary<string, IDataDrivenModel> schemaDefinitions = new Dictionary<string, IDataDrivenModel>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Holds the copy of each model taken before its first applied overlay, keyed by model
        /// name; UnloadOverlay and GetModelWithoutOverlay read it. Load does not clear it.
        /// </summary>
        private Dictionary<string, IDataDrivenModel> nonOverlayedSchemaDefinitions = new Dictionary<string, IDataDrivenModel>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Maps model ID to schema file path, ignoring case; filled as models are registered.
        /// </summary>
        private Dictionary<string, string> schemaLocations = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Maps category to an ArrayList of instance names for case models, built by
        /// AddCategoryInstances. Hashtable compares keys with default string equality, which is
        /// case-sensitive.
        /// </summary>
        private Hashtable categoryInstances = new Hashtable();
        /// <summary>
        /// Maps a moniker built from category and instance to its case model; filled by
        /// PopulateMonikerList.
        /// </summary>
        private Dictionary<string, CMS.Business.DataDriven.Case.IDataDrivenCaseModel> monikorSchemaTable = new Dictionary<string, CMS.Business.DataDriven.Case.IDataDrivenCaseModel>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<IDataDrivenModel, XmlSchemaProperties> properties = new Dictionary<IDataDrivenModel, XmlSchemaProperties>();
        /// <summary>
        /// Set by the first Load so that later calls return early unless forced.
        /// </summary>
        private bool initialised = false;
        /// <summary>
        /// Backs the overlay history methods. It is assigned only when the constructor runs server
        /// side and stays null otherwise.
        /// </summary>
        private XMLOverlayDatabaseManager innerOverlayHistoryDataSession = null;
        /// <summary>
        /// Maps model name to the schema file found by GetSpecificSchema. It uses the default
        /// case-sensitive comparer and Load does not reset it, so asking for a name in another
        /// casing triggers a fresh scan.
        /// </summary>
        private Dictionary<string, FileInfo> foundSchemas = new Dictionary<string, FileInfo>();
        /// <summary>
        /// Maps model name to migration keys, ignoring case. GetMigrationKeys returns a new empty
        /// list for names not present.
        /// </summary>
        private Dictionary<string, List<MigrationKeyDetail>> migrationKeyDictionary = new Dictionary<string, List<MigrationKeyDetail>>(StringComparer.OrdinalIgnoreCase);

        #endregion private members


        #region constructors

        /// <summary>
        /// Private, so Instance is the only way to reach the manager. The overlay history session
        /// is bound here, during type initialisation, based on the execution space at that moment.
        /// </summary>
        private XMLSchemaManager()
        {
            if (ExecutionSpace.ServerSide)
            {
                innerOverlayHistoryDataSession = XMLOverlayDatabaseManager.Instance;
            }
        }

        /// <summary>
        /// Loads all schemas under path; later calls return at once unless forced is true.
        /// schemaDefinitions and the category, moniker and properties tables are replaced, while
        /// schemaLocations, the pre-overlay copies and the found-schema cache carry over. Legacy
        /// models are converted first so the files this produces are read by the same load.
        /// Exceptions from loading, validation or post-load hooks propagate, with initialised
        /// already set.
        /// </summary>
        public void Load(string path, bool forced = false)
        {
            if (!forced && initialised)
            {
                return;
            }

            schemaDefinitions = new Dictionary<string, IDataDrivenModel>(StringComparer.OrdinalIgnoreCase);
            categoryInstances = new Hashtable();
            monikorSchemaTable = new Dictionary<string, IDataDrivenCaseModel>(StringComparer.OrdinalIgnoreCase);
            properties = new Dictionary<IDataDrivenModel, XmlSchemaProperties>();
            initialised = true;
            // When cms.debug.schema is true in configuration, the load waits for a line on the
            // console so a debugger can be attached first.
            if (CMSConfigurationSettings.GetConfigBoolean("cms.debug.schema", false))
            {
                Console.WriteLine("Hit Continue when you're ready to debug the schema");
                Console.ReadLine();
            }
            ConvertDepreciatedModels(path);
            LoadSchemas(path);
            // Installed after loading completes; the loader reads schemaDefinitions afresh on each
            // Get call.
            ModelLoaderFactory.Instance.Loader = new ServerSideModelLoader();
        }

        /// <summary>
        /// Finds the schema file that defines the given model, caching the result.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="modelName"></param>
        /// <returns></returns>
        private FileInfo GetSpecificSchema(string path, string modelName)
        {

            // The cache is checked before any disk access, so a hit returns the earlier file even
            // if it has since changed.
            if (foundSchemas.ContainsKey(modelName))
            {
                return foundSchemas[modelName];
            }

            // The root is fetched or created through FileSystemLayer; a null result is logged and
            // treated as no schema.
            var directory = FileSystemLayer.GetOrCreateDirectory(path);

            if (directory == null)
            {
                CMSLogger.Logger.Error("Failed to find dd schema directory.");
                return null;
            }

            // Empty files are dropped before parsing. The rest are searched in the order GetFiles
            // returns them, and the first ddmodel whose name or role equals modelName ignoring
            // case wins. A file that fails to parse throws out of this method.
            var schemaFiles = directory.GetFiles(DATA_DRIVEN_SCHEMAS, SearchOption.AllDirectories)
                .ToList()
                .Where(f => f.Length > 0)
                .ToArray();

            for (int i = 0; i < schemaFiles.Length; i++)
            {
                // Files are read and parsed one after another until a match is found, so a miss
                // parses every non-empty schema file.
                var schemaText = File.ReadAllText(schemaFiles[i].FullName);
                var xdoc = XDocument.Parse(schemaText);

                foreach (var ddModelXElement in xdoc.Root.Descendants("ddmodel"))
                {
                    //attribute checks
                    var nameNode = ddModelXElement.Attributes("name").FirstOrDefault();
                    var roleNode = ddModelXElement.Attributes("role").FirstOrDefault();

                    if ((nameNode != null && string.Compare(nameNode.Value, modelName, StringComparison.OrdinalIgnoreCase) == 0) ||
                        (roleNode != null && string.Compare(roleNode.Value, modelName, StringComparison.OrdinalIgnoreCase) == 0))
                    {
                        // Only hits are cached, so a model that was not found is searched again on
                        // the next call.
                        foundSchemas.Add(modelName, schemaFiles[i]);
                        return schemaFiles[i];
                    }
                }
            }

            return null;
        }

        #endregion constructors


        #region Overlay feedback database methods

        /// <summary>
        /// Stores overlay history through the database session, which is assigned only on the
        /// server side.
        /// </summary>
        public bool SaveNewOverlayHistory(OverlayHistory history)
        {
            return innerOverlayHistoryDataSession.SaveHistoryForOverlay(history);
        }

        /// <summary>
        /// Passes the query to the same session and returns its result unchanged.
        /// </summary>
        public List<OverlayHistory> GetHistoryForModel(OverlayHistoryQuery query)
        {
            return innerOverlayHistoryDataSession.GetHistoryForModel(query);
        }

        #endregion


        #region private methods

        /// <summary>
        /// ConvertDepreciatedModels will convert the old datadriven schema xml
        /// (the one with the <models> element), to the new schema xml format
        /// so new DD models are written in the new XML format, and coexist with
        /// the existing xml format schemas...
        /// </summary>
        public void ConvertDepreciatedModels(string path)
        {
            //Scan all the .model.xml files in the DD models folder.
            foreach (string depreciatedModelFile in Directory.GetFiles(path, "*.model.xml", SearchOption.AllDirectories))
            {
                // A legacy file can hold several model elements under models. Each is written to
                // its own schema file, numbered by cnt across the whole file. Parse errors are not
                // caught and end Load.
                var xdoc = XDocument.Parse(File.ReadAllText(depreciatedModelFile));
                var cnt = 0;

                foreach (XElement modelsElement in xdoc.Root.Elements("models"))
                {
                    foreach (XElement originalElement in modelsElement.Elements("model"))
                    {
                        // Set new schema file name
                        //DocumentName.model.xml  becomes  DocumentName0.schema.xml

                        var schemaFilename = string.Format("{0}\\{1}{2}.schema.xml",
                            Path.GetDirectoryName(depreciatedModelFile),
                            Path.GetFileName(depreciatedModelFile).Replace(".model.xml", string.Empty),
                            cnt == 0 ? string.Empty : cnt.ToString());
                        // The counter advances even when the target already exists. So
                        // Letter.model.xml with three models maps to Letter.schema.xml,
                        // Letter1.schema.xml and Letter2.schema.xml, in model order, in the same
                        // directory, joined with a backslash.
                        cnt++;

                        // Check if this newly generated schema exists.
                        // If it does, then dont make a new one; just skip doing this one.
                        if (!File.Exists(schemaFilename))
                        {
                            // Existing targets are never overwritten. Conversion runs on every
                            // Load but only writes files that are missing, so deleting a generated
                            // file makes the next load produce it again.
                            var fileText = new StringBuilder();

                            // Defaults for the ddmodel header. Each is replaced below by the
                            // matching legacy attribute when present, escaped for XML.
                            var atypeid = string.Empty;
                            var aname = string.Empty;
                            // Default descriptor class. The Document and Document Shortcut types
                            // swap it below, and an explicit descriptor attribute overrides both.
                            var adescriptor = "CMS.Business.DataDriven.DataDrivenEntityDescriptor,CMSDataDrivenServerLibrary";
                            var asearchable = bool.FalseString;
                            var areportable = bool.FalseString;
                            var aobsolete = bool.FalseString;
                            var aabstract = bool.FalseString;
                            var atablename = string.Empty;

                            // DOCUMENT ATTRIBUTE GROUPS DEFAULTS (if not specified in the depreciated model .xml file then we --
                            // need to add the document array to the data driven model.

                            // SHORT CUT ATTRIBUTES GROUP DEFAULTS

                            bool docMustBeSet = false;
                            // These flags decide which set of standard document attributes is
                            // appended after the model's own attributes, and which group they are
                            // placed in.
                            bool shortCutMustbeSet = false;
                            var docAttributeGroupName = string.Empty;

                            var nodeAttribute = originalElement.Attribute("id");
                            if (nodeAttribute != null && nodeAttribute.Value != null)
                            {
                                // The legacy id becomes both the id and the role of the new
                                // ddmodel element.
                                atypeid = ProtectedXmlText(nodeAttribute.Value);

                                // The depreciated Document and Document Shortcut models get their own descriptors
                                // and the standard document attributes added.
                                if (string.Compare(atypeid, KnownDataDrivenEntities.DOCUMENT, true) == 0)
                                {
                                    adescriptor =
                                        "CMS.Business.DataDriven.DataDrivenDocumentDescriptor,CMSDataDrivenServerLibrary";

                                    docMustBeSet = true;
                                }
                                else if (
                                    string.Compare(atypeid, KnownDataDrivenEntities.DOCUMENT_SHORTCUT, true) ==
                                    0)
                                {
                                    adescriptor =
                                        "CMS.Business.DataDriven.DataDrivenDocumentShortcutDescriptor,CMSDataDrivenServerLibrary";

                                    shortCutMustbeSet = true;
                                }
                            }

                            nodeAttribute = originalElement.Attribute("name");
                            if (nodeAttribute != null && nodeAttribute.Value != null)
                            {
                                aname = ProtectedXmlText(nodeAttribute.Value);
                            }

                            nodeAttribute = originalElement.Attribute("descriptor");
                            if (nodeAttribute != null && nodeAttribute.Value != null)
                            {
                                adescriptor = ProtectedXmlText(nodeAttribute.Value);
                            }

                            nodeAttribute = originalElement.Attribute("searchable");
                            if (nodeAttribute != null && nodeAttribute.Value != null)
                            {
                                asearchable = ProtectedXmlText(nodeAttribute.Value);
                            }

                            nodeAttribute = originalElement.Attribute("reportable");
                            if (nodeAttribute != null && nodeAttribute.Value != null)
                            {
                                areportable = ProtectedXmlText(nodeAttribute.Value);
                            }

                            nodeAttribute = originalElement.Attribute("obsolete");
                            if (nodeAttribute != null && nodeAttribute.Value != null)
                            {
                                aobsolete = ProtectedXmlText(nodeAttribute.Value);
                            }

                            nodeAttribute = originalElement.Attribute("abstract");
                            if (nodeAttribute != null && nodeAttribute.Value != null)
                            {
                                aabstract = ProtectedXmlText(nodeAttribute.Value);
                            }

                            nodeAttribute = originalElement.Attribute("extends");

                            // True only when extends is present, non-blank and equal to oe.id
                            // ignoring case; such models also get the standard ID, Created and
                            // Modified attributes.
                            var extendsOE =
                                !(nodeAttribute == null
                                  || string.IsNullOrWhiteSpace(nodeAttribute.Value)
                                  || string.Compare(nodeAttribute.Value, "oe.id", true) != 0);

                            // The table name comes from the model's sql/tablename element; without
                            // it no sqlname is written for the model.
                            var elementToProcess = originalElement.Element("sql");

                            if (elementToProcess != null)
                            {
                                elementToProcess = elementToProcess.Element("tablename");

                                if (elementToProcess != null)
                                {
                                    atablename = ProtectedXmlText(elementToProcess.Value);
                                }
                            }

                            // FINISHED EXTRACTING MAIN DATADRIVEN MODEL PARAMETERS



                            // GENERATE HEADER OF DESCRIPTOR FROM DERIVED VARS BASED ON TYPEID--

                            fileText.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                            fileText.AppendLine("<ddmodels>");
                            fileText.Append("    <ddmodel");
                            // Header attributes in this dictionary are written only when
                            // non-blank, so a missing name leaves out the name attribute. Values
                            // were escaped when extracted because the XML is assembled as text.
                            var descriptors = new Dictionary<string, string>()
                            {
                                {"id", atypeid},
                                {"name", aname},
                                {"role", atypeid},
                                {"descriptor", adescriptor },
                                {"searchable", asearchable},
                                {"abstract" , aabstract},
                                {"reportable", areportable}
                            };

                            foreach (string descriptorName in descriptors.Keys)
                            {
                                if (!string.IsNullOrWhiteSpace(descriptors[descriptorName]))
                                {
                                    fileText.AppendFormat(" {0}=\"{1}\"", descriptorName, descriptors[descriptorName]);
                                }
                            }

                            fileText.Append(">");
                            fileText.AppendLine();

                            if (!string.IsNullOrWhiteSpace(atablename))
                            {
                                fileText.AppendLine(string.Format("        <sqlname value=\"{0}\"/>", atablename));
                            }

                            // ATTRIBUTE DEFINITIONS
                            var attributesText = new StringBuilder();
                            // Collects every id, role and name seen in the legacy attributes,
                            // splitting ids and roles on ';'. The standard document attributes are
                            // later added only for keys not collected here, and Contains compares
                            // case-sensitively.
                            var addedAttributeKeys = new List<string>();
                            // Maps each attribute's id, or else its role, or else its name, to its
                            // name, ignoring case, so attribute-group references by id can be
                            // rewritten to names further down.
                            var idKeyDictionary = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

                            foreach (XElement attributeParent in originalElement.Elements("attributes"))
                            {
                                // Set when this attributes block has an attribute named id. It is
                                // reset for each block, so each block gets its own check for the
                                // generated ID attribute.
                                bool atidattr = false;
                                foreach (XElement originalAttributeElement in attributeParent.Elements("attribute"))
                                {
                                    string arole = string.Empty;
                                    string aname2 = string.Empty;
                                    string aidkey = string.Empty;

                                    attributesText.AppendLine();
                                    attributesText.Append("        <attribute");

                                    // Legacy attributes are copied in document order, except type.
                                    // The id and role values are also captured, so an id affects
                                    // the role key only when it appears before role on the
                                    // element.
                                    foreach (var attribute in originalAttributeElement.Attributes())
                                    {
                                        if (string.Compare(attribute.Name.LocalName, "type", true) == 0) // Ignore type in the original attribute
                                        {
                                            continue;
                                        }

                                        var attributeValue = ProtectedXmlText(attribute.Value);

                                        if (string.Compare(attribute.Name.LocalName, "id", true) == 0)
                                        {
                                            // An id may hold several keys separated by ';', and
                                            // each one is recorded.
                                            arole = ProtectedXmlText(attribute.Value);

                                            // handle multiples
                                            addedAttributeKeys.AddRange(arole.Split(';'));
                                        }

                                        if (string.Compare(attribute.Name.LocalName, "role", true) == 0)
                                        {
                                            //header role attribute is used to find doc when opened in dd from path...

                                            aidkey = string.IsNullOrWhiteSpace(arole) ? ProtectedXmlText(attribute.Value) : arole;

                                            // For shortcut models, a role containing .docshortcut.
                                            // is lower-cased and mapped to the document form, and
                                            // that rewritten value is also what gets written:
                                            // OE.DocShortcut.Name becomes oe.doc.name.
                                            if (shortCutMustbeSet && aidkey.IndexOf(".docshortcut.", StringComparison.CurrentCultureIgnoreCase) != -1)
                                            {
                                                attributeValue = aidkey = aidkey.ToLower().Replace(".docshortcut.", ".doc.");
                                            }

                                            addedAttributeKeys.AddRange(aidkey.Split(';'));
                                        }

                                        attributesText.AppendFormat(" {0}=\"{1}\"", attribute.Name.LocalName, attributeValue);
                                    }

                                    // Elements are assembled by hand, and each value goes through
                                    // ProtectedXmlText because XDocument returns legacy values
                                    // unescaped.
                                    attributesText.Append(">\r\n");

                                    var elem = originalAttributeElement.Element("name");

                                    // The name element supplies the new name child; a name of id,
                                    // in any case, marks this block as already having its own ID
                                    // attribute.
                                    if (elem != null && elem.Value != null)
                                    {
                                        if (string.Compare(elem.Value, "id", true) == 0)
                                        {
                                            atidattr = true;
                                        }

                                        aname2 = ProtectedXmlText(elem.Value);

                                        // handle multiples
                                        addedAttributeKeys.Add(aname2);

                                        attributesText.AppendFormat("            <name value=\"{0}\"/>\r\n", aname2);

                                        // The dictionary key falls back from id to role to name.
                                        // For example, an attribute with only role="oe.doc.title"
                                        // and name Title maps oe.doc.title to Title.
                                        if (string.IsNullOrWhiteSpace(arole))
                                        {
                                            arole = aidkey;
                                        }

                                        if (string.IsNullOrWhiteSpace(arole))
                                        {
                                            arole = aname2;
                                        }

                                        // A later attribute with the same key overwrites the
                                        // earlier mapping.
                                        idKeyDictionary[arole] = aname2;
                                    }

                                    elem = originalAttributeElement.Element("description");
                                    if (elem != null && elem.Value != null)
                                    {
                                        attributesText.AppendFormat("            <description value=\"{0}\"/>\r\n",
                                            ProtectedXmlText(elem.Value));
                                    }

                                    // The legacy default element is written under the new element
                                    // name defaultvalue.
                                    elem = originalAttributeElement.Element("default");
                                    if (elem != null && elem.Value != null)
                                    {
                                        attributesText.AppendFormat("            <defaultvalue value=\"{0}\"/>\r\n",
                                            ProtectedXmlText(elem.Value));
                                    }

                                    elem = originalAttributeElement.Element("replacement");

                                    // Tag children are joined with ';' and blank tags skipped, so
                                    // <tag>A</tag><tag> </tag><tag>B</tag> gives value="A;B". With
                                    // no usable tags the element's own text is used, and nothing
                                    // is written when that is blank too.
                                    if (elem != null && elem.Value != null)
                                    {
                                        var tags = new StringBuilder();

                                        foreach (XElement tagElement in elem.Elements("tag"))
                                        {
                                            string tag = ProtectedXmlText(tagElement.Value);

                                            if (string.IsNullOrWhiteSpace(tag))
                                            {
                                                continue;
                                            }

                                            if (tags.Length > 0)
                                            {
                                                tags.Append(";");
                                            }

                                            tags.Append(tag);
                                        }

                                        if (tags.Length > 0)
                                        {
                                            attributesText.AppendFormat("            <replacement value=\"{0}\"/>\r\n",
                                                tags.ToString());
                                        }
                                        else if (!string.IsNullOrWhiteSpace(elem.Value))
                                        {
                                            attributesText.AppendFormat("            <replacement value=\"{0}\"/>\r\n", ProtectedXmlText(elem.Value));
                                        }
                                    }

                                    //OE mandatory value can be located in 2 different places in old schema
                                    elem = originalAttributeElement.Element("mandatory");

                                    // Mandatory comes from a non-blank mandatory child element, or
                                    // else from the mandatory attribute of ruleclass; the child
                                    // wins when both exist.
                                    if (elem != null && !string.IsNullOrWhiteSpace(elem.Value))
                                    {
                                        attributesText.AppendFormat("            <mandatory value=\"{0}\"/>\r\n",
                                            ProtectedXmlText(elem.Value));
                                    }
                                    else
                                    {
                                        elem = originalAttributeElement.Element("ruleclass");

                                        if (elem != null && elem.Value != null)
                                        {
                                            var xattr = elem.Attribute("mandatory");

                                            if (xattr != null && !string.IsNullOrWhiteSpace(xattr.Value))
                                            {
                                                attributesText.AppendFormat("            <mandatory value=\"{0}\"/>\r\n",
                                                    ProtectedXmlText(xattr.Value));
                                            }
                                        }
                                    }

                                    elem = originalAttributeElement.Element("uicontrol");
                                    if (elem != null && elem.Value != null)
                                    {
                                        // The uicontrol element is copied attribute by attribute
                                        // into a self-closing element, so any content it had is
                                        // dropped.
                                        attributesText.Append("            <uicontrol");

                                        foreach (XAttribute xa in elem.Attributes())
                                        {
                                            attributesText.AppendFormat(" {0}=\"{1}\"", xa.Name.LocalName,
                                                             ProtectedXmlText(xa.Value));
                                        }

                                        attributesText.AppendFormat("/>\r\n");
                                    }

                                    elem = originalAttributeElement.Element("sql");
                                    if (elem != null && elem.Value != null)
                                    {
                                        // The legacy sql element is split three ways: column
                                        // becomes sqlname, size becomes sqlsize, and class plus
                                        // any remaining attributes form sqlclass.
                                        var s = new StringBuilder();

                                        foreach (XAttribute xa in elem.Attributes())
                                        {
                                            if (string.Compare(xa.Name.LocalName, "column", true) == 0)
                                            {
                                                attributesText.AppendFormat("            <sqlname value=\"{0}\"/>\r\n",
                                                    ProtectedXmlText(xa.Value));
                                            }
                                            else if (string.Compare(xa.Name.LocalName, "size", true) == 0)
                                            {
                                                attributesText.AppendFormat("            <sqlsize value=\"{0}\"/>\r\n",
                                                    ProtectedXmlText(xa.Value));
                                            }
                                            else if (string.Compare(xa.Name.LocalName, "class", true) == 0)
                                            {
                                                // The class value is escaped, then the old library
                                                // and namespace names in it are replaced with the
                                                // current ones.
                                                s.AppendFormat(" value=\"{0}\"",
                                                    ProtectedXmlText(xa.Value)
                                                        .Replace("CMSDDObjectServerLibrary", "CMSDataDrivenServerLibrary")
                                                        .Replace("CMS.DD.Persistence.Factory",
                                                            "CMS.Business.DataDriven.Persistence"));
                                            }
                                            else
                                            {
                                                s.AppendFormat(" {0}=\"{1}\"", xa.Name.LocalName, ProtectedXmlText(xa.Value));
                                            }
                                        }

                                        // sqlclass is written only when class or another attribute
                                        // was found, so an sql element with only column and size
                                        // yields none.
                                        if (s.Length > 0)
                                        {
                                            attributesText.AppendFormat("            <sqlclass{0}/>\r\n",
                                                s.ToString());
                                        }
                                    }


                                    // INPUT FORMATTER
                                    elem = originalAttributeElement.Element("formatter");

                                    if (elem != null)
                                    {
                                        attributesText.Append("            <formatter>\r\n");

                                        // <textformatter
                                        var txtformat = elem.Element("textformatter");

                                        // Textformatter attributes are copied with the renames in
                                        // @default applied to every value, so a class under the
                                        // old namespace or library names the current one.
                                        if (txtformat != null)
                                        {
                                            attributesText.Append("                <textformatter");
                                            foreach (XAttribute x in txtformat.Attributes())
                                            {
                                                var @default =
                                                    new Dictionary<string, string>
                                                        {
                                                            {
                                                                "AttributeDateTimeFormatter",
                                                                "AttributeDateCalculationFormatter"
                                                            },
                                                            {
                                                                "CMSSchemaSharedLibrary", "CMSDataDrivenServerLibrary"
                                                            },
                                                            {
                                                                "CMS.DD.Schema.Model.Impl",
                                                                "CMS.Business.DataDriven"
                                                            }
                                                        };

                                                var value = ProtectedXmlText(x.Value);

                                                foreach (var keyValue in @default.Keys)
                                                {
                                                    value = value.Replace(keyValue, @default[keyValue]);
                                                }

                                                attributesText.AppendFormat(" {0}=\"{1}\"", x.Name.LocalName,
                                                    value);
                                            }

                                            attributesText.Append(">\r\n");
                                        }

                                        //<attributelist><attribute ref="oe.doc.name" /><attribute ref="AttributeDate"/></attributelist>
                                        var attributeListAttrElement = elem.Element("attributelist");

                                        // References in attributelist move from a ref attribute to
                                        // the element text; entries without a non-blank ref are
                                        // dropped.
                                        if (attributeListAttrElement != null
                                            && attributeListAttrElement.Elements("attribute") != null)
                                        {
                                            attributesText.AppendFormat("                    <attributelist>\r\n",
                                                string.Empty);
                                            foreach (
                                                XElement originalAttributeListAttrElement in
                                                    attributeListAttrElement
                                                        .Elements(
                                                            "attribute"))
                                            {
                                                var attrSearchAttribute = originalAttributeListAttrElement.Attribute("ref");
                                                if (attrSearchAttribute != null && !string.IsNullOrWhiteSpace(attrSearchAttribute.Value))
                                                {
                                                    attributesText.AppendFormat("                        <attribute>{0}</attribute>\r\n", ProtectedXmlText(attrSearchAttribute.Value));
                                                }
                                            }

                                            attributesText.Append("                    </attributelist>\r\n");
                                        }

                                        // </textformatter>
                                        if (txtformat != null)
                                        {
                                            attributesText.Append("                </textformatter>\r\n");
                                        }

                                        attributesText.Append("            </formatter>\r\n");
                                    }

                                    attributesText.Append("        </attribute>\r\n");
                                }

                                // A standard ID attribute is added when the block had no attribute
                                // named id, and always for models that extend oe.id. This check
                                // runs once per attributes block.
                                if (!atidattr || extendsOE)
                                {
                                    // ID attribute definition
                                    attributesText.AppendLine();
                                    // The generated ID is searchable and mandatory, and uses the
                                    // primary-key SQL type on column id.
                                    attributesText.AppendLine("        <attribute role=\"ID\" searchable=\"True\" replacement=\"False\">");
                                    attributesText.AppendLine("            <name value=\"ID\" />");
                                    attributesText.AppendLine("            <mandatory value=\"True\" />");
                                    attributesText.AppendLine("            <sqlclass value=\"CMS.Business.DataDriven.Persistence.PrimaryKeySqlTypeFactory,CMSDataDrivenServerLibrary\" />");
                                    attributesText.AppendLine("            <sqlname value=\"id\" />");
                                    attributesText.AppendLine("        </attribute>");

                                }

                                // Models that extend oe.id also get Created and Modified date
                                // attributes.
                                if (extendsOE)
                                {
                                    attributesText.AppendLine();
                                    attributesText.AppendLine("        <attribute role=\"oe.created\">");
                                    attributesText.AppendLine("            <name value=\"Created\" />");
                                    attributesText.AppendLine("            <sqlclass value=\"CMS.Business.DataDriven.Persistence.DateTimeSqlTypeFactory,CMSDataDrivenServerLibrary\" />");
                                    attributesText.AppendLine("            <sqlname value=\"created\" />");
                                    attributesText.AppendLine("            <sqlsize value=\"18\" />");
                                    attributesText.AppendLine("        </attribute>");
                                    attributesText.AppendLine();
                                    attributesText.AppendLine("        <attribute role=\"oe.modified\">");
                                    attributesText.AppendLine("            <name value=\"Modified\" />");
                                    attributesText.AppendLine("            <sqlclass value=\"CMS.Business.DataDriven.Persistence.DateTimeSqlTypeFactory,CMSDataDrivenServerLibrary\" />");
                                    attributesText.AppendLine("            <sqlsize value=\"18\" />");
                                    attributesText.AppendLine("        </attribute>");
                                }
                            }

                            // The group for the standard document attributes is the name of the
                            // first legacy attribute group, or Information when there is no group
                            // or it has no name.
                            if (docMustBeSet || shortCutMustbeSet)
                            {
                                docAttributeGroupName = "Information"; // Default value
                                var atgElements = originalElement.Element("attributegroups")?.Element("attributegroup");

                                if (atgElements != null)
                                {
                                    var groupNameElement = atgElements.Element("name");

                                    if (groupNameElement != null && groupNameElement.Value != null)
                                    {
                                        docAttributeGroupName = ProtectedXmlText(groupNameElement.Value);
                                    }
                                }
                            }

                            // Standard attributes are appended after the model's own, skipping any
                            // whose key is already in addedAttributeKeys.
                            if (docMustBeSet)
                            {
                                attributesText.AppendLine(DepreciatedModelConvertDocumentAttributes(addedAttributeKeys, docAttributeGroupName));
                            }
                            else if (shortCutMustbeSet)
                            {
                                attributesText.AppendLine(DepreciatedModelConvertDocumentShortcutAttributes(addedAttributeKeys, docAttributeGroupName));
                            }

                            //ATTRIBUTE GROUPS 
                            var agText = new StringBuilder();
                            // Attribute groups are rebuilt with a name (Information when missing),
                            // an optional description and one reference per legacy ref. A ref that
                            // is a known id is translated through idKeyDictionary; other refs are
                            // copied unchanged.
                            foreach (XElement originalAttributeGroups in originalElement.Elements("attributegroups"))
                            {
                                foreach (XElement originalAttributeGroup in
                                    originalAttributeGroups.Elements("attributegroup"))
                                {
                                    agText.AppendLine("        <attributegroup>");

                                    var groupElement = originalAttributeGroup.Element("name");
                                    var agn = "Information";

                                    if (groupElement != null && groupElement.Value != null)
                                    {
                                        agn = ProtectedXmlText(groupElement.Value);
                                    }

                                    agText.AppendLine(string.Format("            <name value=\"{0}\"/>", agn));

                                    groupElement = originalAttributeGroup.Element("description");
                                    if (groupElement != null && groupElement.Value != null)
                                    {
                                        agText.AppendLine(string.Format("            <description value=\"{0}\"/>", ProtectedXmlText(groupElement.Value)));
                                    }

                                    groupElement = originalAttributeGroup.Element("attributelist");
                                    if (groupElement != null && groupElement.Elements("attribute") != null)
                                    {
                                        foreach (XElement originalAttributeRef in groupElement.Elements("attribute"))
                                        {
                                            var attName = ProtectedXmlText(originalAttributeRef.Attribute("ref").Value);

                                            if (idKeyDictionary.ContainsKey(attName))
                                            {
                                                attName = idKeyDictionary[attName];
                                            }

                                            agText.AppendLine(string.Format("            <attribute value=\"{0}\"/>", attName));
                                        }
                                    }

                                    agText.AppendLine("        </attributegroup>");
                                }
                            }

                            // The output order is header and table name, attribute groups,
                            // attributes including the standard ones, then hooks, followed by the
                            // closing ddmodel and ddmodels tags.
                            fileText.AppendLine();
                            fileText.Append(agText.ToString());
                            fileText.AppendLine();
                            fileText.Append(attributesText.ToString());

                            //<hooks>

                            foreach (XElement x in originalElement.Elements("hooks"))
                            {
                                fileText.AppendLine();
                                fileText.AppendLine("        <hooks>");

                                // Hook elements are written as their serialized XML, which
                                // XElement already escapes, so ProtectedXmlText is not applied.
                                foreach (XElement h in x.Elements("hook"))
                                {
                                    fileText.AppendLine(string.Format("            {0}", h.ToString()));
                                }

                                fileText.AppendLine("        </hooks>");
                            }

                            //</hooks>

                            fileText.AppendLine("    </ddmodel>");
                            fileText.AppendLine("</ddmodels>");

                            //  Save 
                            File.WriteAllText(schemaFilename, fileText.ToString());
                        }
                    }
                }

            }
        }


        /// <summary>
        /// used by ConvertDepreciatedModels(string path) to protect xml text from nasty characters...
        /// </summary>
        private string ProtectedXmlText(string text)
        {
            //ensure all '&' are '&amp;' etc

            var protectedXmlTextTable = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            // XDocument returns values unescaped, so the four characters that break hand-built
            // attribute text are replaced with entities; for example, a<b becomes a&lt;b. Tabs
            // become four spaces.
            protectedXmlTextTable["&"] = "&amp;";
            protectedXmlTextTable["\""] = "&quot;";
            protectedXmlTextTable["<"] = "&lt;";
            protectedXmlTextTable[">"] = "&gt;";

            foreach (string key in protectedXmlTextTable.Keys)
            {
                text = text.Replace(key, protectedXmlTextTable[key]);
            }

            return text.Replace("\t", "    "); // replace tabs with 4 spaces..
        }


        /// <summary>
        /// Builds schemaDefinitions from every schema file under path, then derives the lookup
        /// tables and applies overlays. Empty files are ignored. Partial and extends files are held
        /// back so that base models exist before they are extended or merged into. Duplicate model
        /// names are logged and the later model is dropped. Validation and post-load hook failures
        /// throw, leaving the tables partly filled.
        /// </summary>
        private void LoadSchemas(string path)
        {
            // The root is created when missing; a null result is logged and the load ends with no
            // definitions.
            DirectoryInfo ddschemaroot = FileSystemLayer.GetOrCreateDirectory(path);

            if (ddschemaroot == null)
            {
                CMSLogger.Logger.Error("Failed to find dd schema directory.");
                return;
            }

            // All schema files in the tree are listed once up front, so files added while loading
            // are not seen.
            List<FileInfo> fileCollection = new List<FileInfo>(ddschemaroot.GetFiles(DATA_DRIVEN_SCHEMAS, SearchOption.AllDirectories));
            List<FileInfo> partialFiles = new List<FileInfo>();
            List<FileInfo> ddSchemasWithExtends = new List<FileInfo>();

            // Map schema name to file, and parent name to the names of schemas that extend it,
            // both ignoring case in the current culture; they feed the ordering of extends
            // schemas.
            Dictionary<string, FileInfo> nameFileMapping = new Dictionary<string, FileInfo>(StringComparer.CurrentCultureIgnoreCase);
            Dictionary<string, List<string>> extendsNameMapping = new Dictionary<string, List<string>>(StringComparer.CurrentCultureIgnoreCase);

            abstractmodels = new List<IDataDrivenModel>();

            //load all non partial 
            foreach (FileInfo schemaFile in fileCollection)
            {
                string text = File.ReadAllText(schemaFile.FullName);
                // A file with only whitespace is skipped before its properties are read.
                if (string.IsNullOrWhiteSpace(text))
                {
                    CMSLogger.Logger.DebugFormat("Ignoring empty schema [{0}]", schemaFile.FullName);
                    continue;
                }

                bool ignore = false;

                // Properties are read from every non-empty file, partial ones included, so all of
                // them take part in name mapping; a later file with the same name replaces the
                // earlier mapping.
                XmlSchemaProperties properties = XMLSchemaReader.Instance.GetProperties(schemaFile);
                nameFileMapping[properties.name] = schemaFile;
                if (properties.ispartial)
                {
                    partialFiles.Add(schemaFile);
                    ignore = true;
                }
                // A file can be both partial and extends, in which case it lands in both lists.
                if (properties.isextends)
                {
                    ddSchemasWithExtends.Add(schemaFile);
                    foreach (string parent in properties.extends)
                    {
                        if (!extendsNameMapping.ContainsKey(parent))
                        {
                            extendsNameMapping[parent] = new List<string>();
                        }
                        extendsNameMapping[parent].Add(properties.name);
                    }
                    ignore = true;
                }

                if (ignore) { continue; }

                // Any fatal exceptions loading datadriven are written to the log and rethrown
                try
                {
                    // A load failure is logged with the file and rethrown, which stops Load; files
                    // already read stay registered.
                    LoadSchemaFile(schemaFile, properties.isabstract);
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Failed to load schema - " + schemaFile, e);
                    throw;
                }
            }

            //order extends schema; e.g if schema 2 extends schema 1 ensure schema 2 is loaded after schema 1
            List<string> ddNames = new List<string>(nameFileMapping.Keys);
            // Names are sorted so that a schema another one extends comes before it, as defined by
            // ExtendsComparer; the loop below then loads only the names that belong to extends
            // files.
            ddNames.Sort(new ExtendsComparer(extendsNameMapping));

            foreach (string ddName in ddNames)
            {
                if (!ddSchemasWithExtends.Contains(nameFileMapping[ddName])) continue;
                FileInfo schemaFile = nameFileMapping[ddName];

                CMSLogger.Logger.DebugFormat("Loading extends schema {0}", schemaFile.FullName);
                // Extends schemas are read directly rather than through LoadSchemaFile, so they
                // are not added to the abstract list.
                ArrayList schemaDefs = XMLSchemaReader.Instance.ReadSchema(schemaFile);

                foreach (DataDrivenModel schemaDef in schemaDefs)
                {
                    // For a duplicate name, the first model registered is kept, whether it came
                    // from a plain or an extends schema.
                    if (schemaDefinitions.ContainsKey(schemaDef.ModelName))
                    {
                        CMSLogger.Logger.Error("System already contains a data driven model with name '" + schemaDef.ModelName + "'. Please rename it before it can be loaded.");
                    }
                    else
                    {
                        schemaDefinitions[schemaDef.ModelName] = schemaDef;
                        // Locations are keyed by model ID, while definitions are keyed by model
                        // name.
                        schemaLocations[schemaDef.ID] = schemaFile.FullName;
                    }
                }
                CMSLogger.Logger.Info("Loaded datadriven schema - " + schemaFile);
            }

            foreach (FileInfo schemaFile in partialFiles)
            {
                CMSLogger.Logger.DebugFormat("Loading partial schema {0}", schemaFile.FullName);
                // XMLSchemaReader merges partial schemas into models already in schemaDefinitions,
                // so they run after both plain and extends schemas.
                XMLSchemaReader.Instance.ReadPartialSchema(schemaFile, schemaDefinitions);
            }

            // OK, they're all read and cached.

            //Match up the relationship between schemas
            MatchSchemaRelationships();

            //caches category instances.
            AddCategoryInstances();

            //monikor/case table
            PopulateMonikerList();

            //hooks
            PostLoadHook();

            //Populate the definitions each model has for an attribute group
            foreach (IDataDrivenModel ddmodel in schemaDefinitions.Values)
            {
                // Group override lists are applied after relationships and hooks and before
                // overlays, so overlays start from the final group layout.
                MatchModelAttributesToGroups(ddmodel);
            }

            // Load Overlays
            LoadOverlays(path);

            bool changedSchema = false;
            //validate schema
            foreach (IDataDrivenModel ddModel in schemaDefinitions.Values)
            {
                // Validation is skipped only for abstract models without a table name; an abstract
                // model with a SqlName is checked like any other.
                if (!abstractmodels.Contains(ddModel) || !string.IsNullOrEmpty(ddModel.SqlName))
                {
                    //abstract models dont have tables in db, so dont bother checking them in.
                    if (!ddModel.ModelFacade.ValidateModel(ddModel))
                    {
                        throw new CMSException(string.Format("Data driven model '{0}' is not valid. Please ensure that necessary roles have been defined on attributes.", ddModel.ModelName));
                    }

                    // On the server side, the database manager checks each model against its
                    // table; any reported change leads to a purge of stored text replacements at
                    // the end.
                    if (ExecutionSpace.ServerSide && XMLSchemaDatabaseManager.Instance.ValidateSchema(ddModel as DataDrivenModel))
                    {
                        changedSchema = true;
                    }
                }

                //Post schema load addins
                if (ddModel is IDataDrivenCaseModel)
                {
                    // Each case model gets the four category and instance attributes that
                    // AddMatterAttributes adds when they are missing, after overlays have been
                    // applied.
                    AddMatterAttributes(ddModel as IDataDrivenCaseModel);
                }
            }

            // Groups models by table name, ignoring case, to warn when two or more models map to
            // one table; models without a table are skipped.
            var mapping = new Dictionary<string, List<IDataDrivenModel>>(StringComparer.OrdinalIgnoreCase);

            // log warning when the table shared across models is being duplicated...
            foreach (IDataDrivenModel ddm in schemaDefinitions.Values)
            {
                if (string.IsNullOrWhiteSpace(ddm.SqlName))
                {
                    continue;
                }

                if (!mapping.ContainsKey(ddm.SqlName))
                {
                    mapping[ddm.SqlName] = new List<IDataDrivenModel>();
                }

                mapping[ddm.SqlName].Add(ddm);
            }

            foreach (string n in mapping.Keys)
            {
                // The warning lists the IDs of all models on the shared table, joined with ';'.
                if (mapping[n].Count > 1)
                {
                    var tmp = new StringBuilder();

                    foreach (IDataDrivenModel ddm in mapping[n])
                    {
                        if (tmp.Length > 0)
                        {
                            tmp.Append(";");
                        }

                        tmp.Append(ddm.ID);
                    }

                    CMSLogger.Logger.Warn(string.Format("Sql table {0} is being shared by models {1}", n, tmp));
                }
            }

            // The replacement store is purged only on the server side and only when some model's
            // table changed.
            if (ExecutionSpace.ServerSide && changedSchema)
            {
                TextReplacementPersistence.Instance.Purge();
            }
        }

        /// <summary>
        /// Reads every model in one schema file and registers those with new names, logging
        /// duplicates; models from abstract files are also added to the abstract list. Returns the
        /// file's first model as read, whether or not it was registered.
        /// </summary>
        public IDataDrivenModel LoadSchemaFile(FileInfo schemaFile, bool isAbstract)
        {
            CMSLogger.Logger.DebugFormat("Loading schema {0}", schemaFile.FullName);
            ArrayList schemaDefs = XMLSchemaReader.Instance.ReadSchema(schemaFile);

            foreach (DataDrivenModel schemaDef in schemaDefs)
            {
                if (schemaDefinitions.ContainsKey(schemaDef.ModelName))
                {
                    CMSLogger.Logger.Error("System already contains a data driven model with name '" + schemaDef.ModelName + "'. Please rename it before it can be loaded.");
                }
                else
                {
                    schemaDefinitions[schemaDef.ModelName] = schemaDef;
                    schemaLocations[schemaDef.ID] = schemaFile.FullName;

                    if (isAbstract)
                    {
                        this.abstractmodels.Add(schemaDef);
                    }
                }
            }

            CMSLogger.Logger.Info("Loaded datadriven schema - " + schemaFile);

            return schemaDefs[0] as DataDrivenModel;
        }

        /**
         * Add the special matter attributes to the Matter DD model 
         */
        public void AddMatterAttributes(IDataDrivenCaseModel model)
        {
            // Both the Matter and Case spellings are added: the two category names default to the
            // model's category and the two instance names to its instance.
            var matterAttributes = new Dictionary<string, string> {
                { "Matter Category", model.Category },
                { "Case Category", model.Category },
                { "Matter Instance", model.Instance },
                { "Case Instance", model.Instance }
            };

            foreach (string name in matterAttributes.Keys)
            {
                // An existing attribute with this name, as found by EntityUtil.GetAttribute, is
                // left alone.
                IDataDrivenAttributeModel attributeModel = EntityUtil.GetAttribute(name, model, false);

                if (attributeModel != null) continue;
                attributeModel = new DataDrivenAttributeModel();
                attributeModel.Name = name;
                // Role and replacement tag are the name without spaces, so Matter Category gives
                // MatterCategory. The SQL class is StringSqlTypeFactory, named with its module's
                // file name without extension.
                attributeModel.Attributes.Add("role", name.Replace(" ", string.Empty));
                attributeModel.DefaultValue = matterAttributes[name];
                attributeModel.SqlClass = new SqlClass(String.Format("{0}, {1}", typeof(StringSqlTypeFactory).ToString(),
                    Path.GetFileNameWithoutExtension(typeof(StringSqlTypeFactory).Module.ToString())));

                ReplacementTag replace = new ReplacementTag();
                replace.Tag = name.Replace(" ", string.Empty);
                attributeModel.Replacements[replace.Tag] = replace;
                (model as DataDrivenModel).AddAttributeModel(attributeModel, false);
            }
            // Cleared after adding so that lookups through EntityUtil see the new attributes.
            EntityUtil.ClearAttributeLookup(model);
        }

        /// <summary>
        /// For each group, moves the attributes named in its override list into that group. Each
        /// one is removed from the group it was in, tagged with this group (plus a row suffix when
        /// given) and inserted near the front in list order.
        /// </summary>
        private void MatchModelAttributesToGroups(IDataDrivenModel model)
        {
            foreach (DataDrivenAttributeGroup group in model.Groups)
            {
                int insertPosition = 0;

                foreach (var originalAttributeName in group.OverrideAttributes.Keys)
                {
                    var attribute = GetAttributeModel(originalAttributeName, model);

                    // Override names that match no attribute by name or role are skipped.
                    if (attribute == null) continue;

                    // Remove attribute from the previous attributegroup

                    if (!string.IsNullOrEmpty(attribute.AttributeGroup))
                    {
                        // AttributeGroup values look like group or group.row; the group name is
                        // the part before the first dot.
                        var previousGroupName = attribute.AttributeGroup.Split('.')[0];
                        var previousGroup = model.GroupPairs[previousGroupName];

                        if (previousGroup != null)
                        {
                            IDataDrivenAttributeModel attToRemove = null;

                            foreach (var x in previousGroup.DDAttributes)
                            {
                                if (string.Compare(x.Name, attribute.Name, true) == 0)
                                {
                                    attToRemove = x;
                                    break;
                                }
                            }

                            // The entry is removed from the old group only when its own group
                            // prefix still names that group. If the old group is this same group,
                            // the attribute is taken out and reinserted below.
                            if (attToRemove != null && string.Compare(attToRemove.AttributeGroup.Split('.')[0], previousGroup.Name, true) == 0)
                            {
                                previousGroup.DDAttributes.Remove(attToRemove);
                            }
                        }
                    }

                    // Add the attribute to the group's list
                    attribute.AttributeGroup = string.IsNullOrEmpty(group.OverrideAttributes[originalAttributeName]) ? group.Name : string.Format("{0}.{1}", group.Name, group.OverrideAttributes[originalAttributeName]);

                    if (!group.DDAttributes.Contains(attribute))
                    {
                        // The insert position starts at zero and grows per attribute, so overrides
                        // keep their listed order at the front. With [A,B,C] and overrides X then
                        // Y, 0+1<3 inserts X at 0, then 2<4 inserts Y at 1, giving [X,Y,A,B,C].
                        // Once the position reaches the end, attributes are appended.
                        if (insertPosition + 1 >= group.DDAttributes.Count)
                        {
                            group.DDAttributes.Add(attribute);
                            insertPosition++;
                        }
                        else
                        {
                            group.DDAttributes.Insert(insertPosition++, attribute);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first attribute whose name, or any of its ';'-separated roles, equals
        /// attributeName ignoring case, checking the name before the roles of each attribute; null
        /// when none matches.
        /// </summary>
        private IDataDrivenAttributeModel GetAttributeModel(string attributeName, IDataDrivenModel model)
        {
            foreach (IDataDrivenAttributeModel ddatt in model.AttributeModels)
            {
                if (string.Compare(attributeName, ddatt.Name, true) == 0)
                {
                    return ddatt;
                }

                // Roles come from the attribute's ROLE setting, empty when absent, split on ';'.
                string[] attributeRoles = ddatt.Attributes.GetString(OneToManyConstants.ROLE, string.Empty).Split(';');

                foreach (string role in attributeRoles)
                {
                    if (string.Compare(role, attributeName, true) == 0)
                    {
                        return ddatt;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Applies each overlay file under path to the loaded models, in the order GetFiles returns
        /// them, and resets CacheManager when at least one file was found.
        /// </summary>
        public void LoadOverlays(string path)
        {
            var loaded = false;

            foreach (string file in Directory.GetFiles(path, DATA_DRIVEN_SCHEMA_OVERLAY, SearchOption.AllDirectories))
            {
                loaded = true;
                LoadOverlay(file, true);
            }

            if (loaded)
            {
                CacheManager.Instance.Reset();
            }
        }

        /// <summary>
        /// Restores the copy taken before the model's first applied overlay, writing it into
        /// schemaDefinitions and into the caller's variable. Returns false and changes nothing when
        /// no overlay was applied. The copy stays stored, so later restores return the same object.
        /// </summary>
        public bool UnloadOverlay(ref IDataDrivenModel model)
        {
            if (nonOverlayedSchemaDefinitions.ContainsKey(model.ModelName))
            {
                //reset to original
                model = schemaDefinitions[model.ModelName] = nonOverlayedSchemaDefinitions[model.ModelName];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the stored pre-overlay object itself, not a new copy, or null when the model has
        /// no applied overlay.
        /// </summary>
        public IDataDrivenModel GetModelWithoutOverlay(string modelName)
        {
            if (nonOverlayedSchemaDefinitions.ContainsKey(modelName))
            {
                return nonOverlayedSchemaDefinitions[modelName];
            }
            return null;
        }

        /// <summary>
        /// Returns the live list for a known model, so callers share it.
        /// </summary>
        public List<MigrationKeyDetail> GetMigrationKeys(string modelName)
        {
            if (migrationKeyDictionary.ContainsKey(modelName))
            {
                return migrationKeyDictionary[modelName];
            }
            else
            {
                return new List<MigrationKeyDetail>();
            }
        }

        /// <summary>
        /// Parses overlay XML from UTF-16 bytes and applies it to a copy of the model without
        /// storing anything, so schemaDefinitions and the pre-overlay copies are unchanged.
        /// </summary>
        public IDataDrivenModel GetOverlayedModelWithoutPublishing(string overlay)
        {
            return LoadOverlay(XMLSchemaReader.Instance.ReadOverlayProperties(new MemoryStream(Encoding.Unicode.GetBytes(overlay))), false);
        }

        /// <summary>
        /// Parses a saved attribute list from UTF-16 encoded text through XMLSchemaReader.
        /// </summary>
        public List<IDataDrivenAttributeModel> GetAttributesModelsFromSavedList(string listString)
        {
            return XMLSchemaReader.Instance.GetAttributesModelsFromSavedList(new MemoryStream(Encoding.Unicode.GetBytes(listString)));
        }

        /*Global Attribute replacement - overlay will have replacements*/
        /*Attribute group replacement - overlay will have replacement*/
        //Validity of overlay schema need to be confirmed
        private XMLSchemaReader.Overlay ValidateOverlay(XMLSchemaReader.Overlay overlay, IDataDrivenModel model)
        {
            // Drops layout entries that name an attribute neither defined in the overlay (ignoring
            // case) nor found on the model; groups are kept even when emptied. Because pruning
            // never removes groups, null is returned only for an overlay that had no attributes
            // and no groups to begin with.
            List<string> overlayAttributes = new List<string>();
            foreach (IDataDrivenAttributeModel x in overlay.attributes)
            {
                overlayAttributes.Add(x.Name);
            }
            foreach (var x in overlay.attributeGroups.Keys)
            {
                var removeList = new List<XMLSchemaReader.OverlayLayout>();
                foreach (var attribute in overlay.attributeGroups[x].Layout)
                {
                    if (!overlayAttributes.Contains(attribute.AttributeName, StringComparer.OrdinalIgnoreCase) && EntityUtil.GetAttribute(attribute.AttributeName, model, false) == null)
                    {
                        removeList.Add(attribute);
                    }
                }

                foreach (var attribute in removeList)
                {
                    overlay.attributeGroups[x].Layout.Remove(attribute);
                }
            }

            return (overlay.attributes.Count == 0 && overlay.attributeGroups.Count == 0) ? null : overlay;
        }

        //The overlay will look like 
        //DocumentInfo.overlay.xml
        //<attributegroup>
        //<name>information</name>
        //<layout>
        //<attribute>att name1</attribute>
        //</layout>
        //</attributegroup>
        //<attribute>
        //</attribute>

        public IDataDrivenModel LoadOverlay(string filename, bool apply)
        {
            // An overlay without a modelId is logged and skipped, returning null.
            XMLSchemaReader.Overlay overlay = XMLSchemaReader.Instance.ReadOverlayProperties(filename);
            if (string.IsNullOrWhiteSpace(overlay.modelId))
            {
                CMSLogger.Logger.Error(string.Format("No modelId found for '{0}'", filename));
                return null;
            }
            return LoadOverlay(overlay, apply);
        }

        /// <summary>
        /// Applies an overlay to a deep copy of the model whose ID matches the overlay's, ignoring
        /// case, and returns that copy. With apply true, a pre-overlay copy is saved once and the
        /// overlaid copy replaces the live definition. Layout entries are placed by anchor and
        /// sibling into rows whose AttributeGroup has the form group.rowId:width. Errors are logged
        /// and give null, and the live definition is left in place.
        /// </summary>
        public IDataDrivenModel LoadOverlay(XMLSchemaReader.Overlay overlay, bool apply)
        {
            CMSLogger.Logger.Info("Loading overlay for " + overlay.modelId);

            try
            {
                // The model is found by its ID, not by its name.
                DataDrivenModel ddm = schemaDefinitions.Values.Where(ddmodel => string.Compare(ddmodel.ID, overlay.modelId, true) == 0).FirstOrDefault() as DataDrivenModel;

                if (ddm == null)
                {
                    CMSLogger.Logger.Error(string.Format("No model found for '{0}'", overlay.modelId));
                    return null;
                }

                //copy to unoverlayed dictionary
                if (apply && !nonOverlayedSchemaDefinitions.ContainsKey(ddm.ModelName)) nonOverlayedSchemaDefinitions[ddm.ModelName] = EntityUtil.DeepCopy<IDataDrivenModel>(schemaDefinitions[ddm.ModelName]);

                // The overlay is pruned here. If nothing is left, the untouched live model is
                // returned; with apply true, its pre-overlay copy has already been stored.
                overlay = ValidateOverlay(overlay, ddm);

                if (overlay == null)
                {
                    CMSLogger.Logger.Warn(string.Format("Overlay appears to be out of sync with the overlayed model {0}", ddm.ModelName));
                    return ddm;
                }

                // All edits below work on this copy, so the live model stays unchanged until the
                // swap at the end.
                ddm = EntityUtil.DeepCopy<DataDrivenModel>(ddm);

                // These checks only log warnings and block nothing. An overlay attribute that
                // shares its SqlName with a non-user-defined attribute of the same name is
                // reported, and again for each model attribute that uses that SqlName.
                foreach (IDataDrivenAttributeModel attributeModel in overlay.attributes)
                {
                    IDataDrivenAttributeModel original = EntityUtil.GetAttribute(attributeModel.Name, ddm, false);

                    // A user defined attribute gets overwritten by the overlayed version; report conflicts for the others
                    if (original != null && !original.UserDefined)
                    {
                        //If the value added to the dictionary is the same as the one in the dictionary ignore conflicts and attributes will be overwritten
                        if (!string.IsNullOrWhiteSpace(attributeModel.SqlName) && string.Compare(attributeModel.SqlName, original.SqlName, true) == 0)
                        {
                            CMSLogger.Logger.Warn(string.Format("Overlay attribute '{0}.{1}' conflicts with existing attribute '{2}.{3}'", attributeModel.Name, attributeModel.SqlName, original.Name, original.SqlName));
                        }

                        foreach (var model in ddm.AttributeModels)
                        {
                            if (!string.IsNullOrWhiteSpace(attributeModel.SqlName) && string.Compare(attributeModel.SqlName, model.SqlName, true) == 0)
                            {
                                CMSLogger.Logger.Warn(string.Format("Overlay attribute '{0}.{1}' conflicts with existing attribute '{2}.{3}'", attributeModel.Name, attributeModel.SqlName, model.Name, model.SqlName));
                            }
                        }
                    }
                }

                EntityUtil.ClearAttributeLookup(ddm);

                // User-defined attributes the overlay no longer defines are removed from the
                // model, from its attribute table entry for this model ID, and from each group
                // that lists them.
                var removeUserDefinedAttribute = ddm.AttributeModels.Where(a => a.UserDefined).ToArray();

                for (int x = 0; x < removeUserDefinedAttribute.Length; x++)
                {
                    var userAtt = removeUserDefinedAttribute[x];
                    // User defined attributes that are no longer in the overlay are removed
                    if (!overlay.attributes.Any(o => string.Compare(o.Name, userAtt.Name, true) == 0))
                    {
                        ddm.RemoveAttributeModel(userAtt);
                        if (ddm.ModelAttributeTable[overlay.modelId].Contains(userAtt.Name))
                        {
                            ddm.ModelAttributeTable[overlay.modelId].Remove(userAtt.Name);
                        }
                        foreach (DataDrivenAttributeGroup group in ddm.Groups.Where(g => g.DDAttributes.Any(dda => string.Compare(dda.Name, userAtt.Name, true) == 0)))
                        {
                            group.DDAttributes.Remove(group.DDAttributes.FirstOrDefault(dda => string.Compare(dda.Name, userAtt.Name, true) == 0));
                        }
                    }
                }

                // Overlay attributes are then added to the model or replace existing ones, and are
                // listed in the model's attribute table under the overlay's model ID.
                foreach (IDataDrivenAttributeModel attributeModel in overlay.attributes)
                {
                    ddm.AddAttributeModel(attributeModel, true);
                    if (!ddm.ModelAttributeTable[overlay.modelId].Contains(attributeModel.Name))
                    {
                        ddm.ModelAttributeTable[overlay.modelId].Add(attributeModel.Name);
                    }
                }

                // Maps group name to group, ignoring case; groups created below are added too so
                // that later lookups find them.
                Dictionary<string, DataDrivenAttributeGroup> groups = new Dictionary<string, DataDrivenAttributeGroup>(StringComparer.OrdinalIgnoreCase);

                foreach (DataDrivenAttributeGroup group in ddm.Groups)
                {
                    groups[group.Name] = group;
                }

                //remove all the attributes we're overlaying as they're going to be added again.
                Dictionary<IDataDrivenAttributeGroup, List<IDataDrivenAttributeModel>> editedAttributeModels = new Dictionary<IDataDrivenAttributeGroup, List<IDataDrivenAttributeModel>>();

                // Groups named in the overlay with at least one layout entry are created when
                // missing, except the __HIDDEN__ pseudo-group. A new group takes the overlay's
                // order, or the current group count when the order is -1.
                foreach (string attributeGroup in overlay.attributeGroups.Where(ag => ag.Value.Layout.Count > 0).Select(kvp => kvp.Key))
                {
                    if (!groups.ContainsKey(attributeGroup) && string.Compare(attributeGroup, "__HIDDEN__", true) != 0)
                    {
                        DataDrivenAttributeGroup tmp = new DataDrivenAttributeGroup();
                        tmp.Name = attributeGroup;
                        tmp.DisplayName = overlay.attributeGroups[attributeGroup].DisplayName;
                        tmp.Index = overlay.attributeGroups[attributeGroup].Order > -1 ? overlay.attributeGroups[attributeGroup].Order : groups.Count;
                        ddm.AddAttributeGroup(tmp);
                        groups[tmp.Name] = tmp;
                    }

                    // Every current placement of each laid-out attribute, in any group, is
                    // collected first and removed afterwards. This keeps the lists unchanged while
                    // they are iterated, and places each attribute only where the overlay puts it.
                    foreach (XMLSchemaReader.OverlayLayout layout in overlay.attributeGroups[attributeGroup].Layout)
                    {
                        foreach (IDataDrivenAttributeGroup group in ddm.Groups)
                        {
                            foreach (IDataDrivenAttributeModel range in group.DDAttributes)
                            {
                                if (EntityUtil.IsAttribute(layout.AttributeName, range, false))
                                {
                                    //remove it
                                    if (!editedAttributeModels.ContainsKey(group))
                                    {
                                        editedAttributeModels[group] = new List<IDataDrivenAttributeModel>();
                                    }

                                    editedAttributeModels[group].Add(range);
                                }
                            }
                        }
                    }
                }

                foreach (IDataDrivenAttributeGroup group in editedAttributeModels.Keys)
                {
                    foreach (IDataDrivenAttributeModel range in editedAttributeModels[group])
                    {
                        // Removed attributes lose their row marker and get a new one when they are
                        // inserted.
                        range.AttributeGroup = string.Empty;
                        group.DDAttributes.Remove(range);
                    }
                }

                // find the orders with values - then insert in the attribute group positions with seeking from left to right
                List<int> orders = new List<int>(overlay.attributeGroups.Select(kvp => kvp.Value.Order).Where(v => v > -1));

                // Orders are applied from smallest to largest. For each order, groups not
                // positioned by the overlay whose index is at or after it shift up by one, and the
                // overlay's group with that order takes it. With A at 0, B at 1 and an overlay
                // placing C at 0, A moves to 1, B to 2 and C sits at 0.
                orders.Sort();

                foreach (int order in orders)
                {
                    foreach (DataDrivenAttributeGroup t in groups.Values)
                    {
                        if (t.Index >= order && (!overlay.attributeGroups.ContainsKey(t.Name) || overlay.attributeGroups[t.Name].Order == -1))
                        {
                            t.Index++;
                        }
                        else if (overlay.attributeGroups.ContainsKey(t.Name) && overlay.attributeGroups[t.Name].Order == order)
                        {
                            t.Index = order;
                        }

                        // An overlay display name replaces the group's; a group that the overlay
                        // lists without one gets its own name as display name.
                        if (overlay.attributeGroups.ContainsKey(t.Name) && !string.IsNullOrEmpty(overlay.attributeGroups[t.Name].DisplayName))
                        {
                            t.DisplayName = overlay.attributeGroups[t.Name].DisplayName;
                        }
                        else if (!string.IsNullOrEmpty(t.DisplayName) && overlay.attributeGroups.ContainsKey(t.Name) && string.IsNullOrEmpty(overlay.attributeGroups[t.Name].DisplayName))
                        {
                            // legacy overlays have no display name set
                            t.DisplayName = t.Name;
                        
                        }
                    }
                }

                foreach (var attributeGroupKey in overlay.attributeGroups.Where(ag => ag.Value.Layout.Count > 0).Select(kvp => kvp.Key))
                {
                    foreach (XMLSchemaReader.OverlayLayout layout in overlay.attributeGroups[attributeGroupKey].Layout)
                    {
                        // Attributes laid out under __HIDDEN__ are not placed in any list. They
                        // are marked with that group key and as overlayed, but only when some
                        // group still lists an attribute with exactly that name.
                        if (string.Compare(attributeGroupKey, "__HIDDEN__", true) == 0)
                        {
                            IDataDrivenAttributeModel hiddenModel = EntityUtil.GetAttribute(layout.AttributeName, ddm, false);
                            if (hiddenModel != null && ddm.Groups.Any(g => g.DDAttributes.Any(m => m.Name == layout.AttributeName)))
                            {
                                hiddenModel.AttributeGroup = attributeGroupKey;
                                hiddenModel.Overlayed = true;
                            }
                            continue;
                        }

                        // By default the attribute goes at the end of the group; with no anchor it
                        // goes to the top.
                        int insertIndex = groups[attributeGroupKey].DDAttributes.Count;
                        string attributeGroup = string.Empty;

                        if (!layout.HasAnchor)
                        {
                            insertIndex = 0;
                        }
                        else
                        {
                            // With an anchor, the attribute goes after TopSibling. If that sibling
                            // is in a row (its group text contains a dot), the index also skips
                            // each following attribute that shares its row id, the part before
                            // ':'. For example, [X Info.r:50, Y Info.r:50, Z] with TopSibling X
                            // counts X and Y, stops at Z, and inserts at 2.
                            for (int y = 0; y < groups[attributeGroupKey].DDAttributes.Count; y++)
                            {
                                if (string.Compare(groups[attributeGroupKey].DDAttributes[y].Name, layout.TopSibling, true) == 0)
                                {
                                    insertIndex = y;

                                    if (groups[attributeGroupKey].DDAttributes[y].AttributeGroup.IndexOf(".") != -1)
                                    {
                                        for (int z = y; z < groups[attributeGroupKey].DDAttributes.Count; z++)
                                        {
                                            if (string.Compare(groups[attributeGroupKey].DDAttributes[y].AttributeGroup.Split(':')[0], groups[attributeGroupKey].DDAttributes[z].AttributeGroup.Split(':')[0], true) == 0)
                                            {
                                                insertIndex++;
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        insertIndex++;
                                    }

                                    // Finding the anchor also sets the row prefix to the group
                                    // key; without an anchor the prefix stays empty.
                                    attributeGroup = attributeGroupKey;
                                    break;
                                }
                            }
                        }

                        // With a left or right sibling, the attribute joins that sibling's row.
                        // Where decides which side can be found. The sibling's index becomes the
                        // insert position, plus one when it is the left sibling (that name is
                        // compared case-sensitively).
                        if (layout.HasSibling)
                        {
                            //Replacing a known attribute
                            string groupWithSibling = string.Empty;
                            bool lookLeft = false, lookRight = false;
                            Where(ref lookLeft, ref lookRight, layout, insertIndex, groups, attributeGroupKey, overlay.attributeGroups[attributeGroupKey].Layout);

                            if (lookRight || lookLeft)
                            {
                                for (int z = 0; z < groups[attributeGroupKey].DDAttributes.Count; z++)
                                {
                                    if (string.Compare(groups[attributeGroupKey].DDAttributes[z].Name, layout.RightSibling, true) == 0 ||
                                        string.Compare(groups[attributeGroupKey].DDAttributes[z].Name, layout.LeftSibling, true) == 0)
                                    {
                                        //Check if and row to work with
                                        groupWithSibling = groups[attributeGroupKey].DDAttributes[z].AttributeGroup;

                                        // A sibling not yet in any row gets a fresh GUID as its
                                        // group value, which starts a new row.
                                        if (groupWithSibling.IndexOf(":") == -1 && groupWithSibling.IndexOf(".") == -1)
                                        {
                                            //not part of any attrgroup
                                            groups[attributeGroupKey].DDAttributes[z].AttributeGroup = groupWithSibling = Guid.NewGuid().ToString();
                                        }

                                        //record insert position if searching for left sibling
                                        insertIndex = lookLeft && string.Compare(groups[attributeGroupKey].DDAttributes[z].Name, layout.LeftSibling) == 0 ? z + 1 : z;
                                        break;
                                    }
                                }
                            }

                            // When no sibling row is found, the attribute starts a row of its own:
                            // a bare GUID, or group.GUID:width when the layout gives a width from
                            // 1 to 99.
                            if (string.IsNullOrWhiteSpace(groupWithSibling))
                            {
                                //Create new set so new id and width if width is less than 100
                                attributeGroup = Guid.NewGuid().ToString();

                                if (layout.WidthPercentage > 0 && layout.WidthPercentage <= 99)
                                {
                                    attributeGroup = attributeGroupKey + "." + attributeGroup + ":" + layout.WidthPercentage.ToString();
                                }
                            }
                            else
                            {
                                //Create new set as an existing row or create new one
                                string rowId = groupWithSibling.Split(':')[0];
                                // All attributes already in the sibling's row, matched exactly on
                                // the part before ':', are rewritten to the new row value below.
                                List<IDataDrivenAttributeModel> sibList = groups[attributeGroupKey].DDAttributes.Where(sa => string.Compare(sa.AttributeGroup.Split(':')[0], rowId) == 0).ToList();

                                // Sometimes the rowId is a mish mash of Everything. Let's simplify it to be just the GUID
                                if (rowId.StartsWith($"{attributeGroupKey}."))
                                {
                                    // Removes the leading group key and dot so the rebuilt value
                                    // does not repeat it: Info.r1 becomes r1, and then Info.r1
                                    // again.
                                    rowId = rowId.Substring(attributeGroupKey.Length + 1, rowId.Length - (attributeGroupKey.Length + 1));
                                }

                                //width
                                int newWidth = layout.WidthPercentage == 0 ? (Convert.ToInt32(100 / (sibList.Count + 1))) : layout.WidthPercentage;
                                attributeGroup = $"{attributeGroupKey}.{rowId}";
                                attributeGroup = newWidth < 100 ? $"{attributeGroup}:{newWidth}" : attributeGroup;

                                // Existing members move to the row value. When both they and the
                                // new value carry widths, they keep their own width; otherwise
                                // they take the new value whole.
                                foreach (IDataDrivenAttributeModel sameRowAttributes in sibList)
                                {
                                    var sameRowAttributeGroupIDWidth = sameRowAttributes.AttributeGroup.Split(':');
                                    var thisRowAttributeGroupIDWidth = attributeGroup.Split(':');
                                    if (thisRowAttributeGroupIDWidth.Length > 1 && sameRowAttributeGroupIDWidth.Length > 1)
                                    {
                                        sameRowAttributes.AttributeGroup = thisRowAttributeGroupIDWidth[0] + ":" + sameRowAttributeGroupIDWidth[1];
                                    }
                                    else
                                    {
                                        sameRowAttributes.AttributeGroup = attributeGroup;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // When no sibling is given, a new row opens under the anchor's group
                            // prefix (empty when no anchor was found), with a width suffix only
                            // for widths 1 to 99.
                            if (layout.WidthPercentage > 0 && layout.WidthPercentage < 100)
                            {
                                attributeGroup = attributeGroup + "." + Guid.NewGuid().ToString() + ":" + layout.WidthPercentage.ToString();
                            }
                            else
                            {
                                attributeGroup = attributeGroup + "." + Guid.NewGuid().ToString();
                            }
                        }

                        // The overlay's own definition of the attribute is preferred, matched on
                        // the exact name; otherwise the model's attribute is used.
                        IDataDrivenAttributeModel model = overlay.attributes.Any(a => string.Compare(a.Name, layout.AttributeName) == 0) ? overlay.attributes.Where(a => string.Compare(a.Name, layout.AttributeName) == 0).FirstOrDefault() : EntityUtil.GetAttribute(layout.AttributeName, ddm, false);

                        // Layout values are applied only to attributes defined by the model;
                        // user-defined ones come fully formed from the overlay.
                        if (!model.UserDefined)
                        {
                            // Apply non-user defined changes from overlay

                            model.Overlayed = true;
                            model.Description = layout.AttributeDescription;

                            foreach (var overlayedAttribute in layout.HeaderValues)
                            {
                                model.Attributes[overlayedAttribute.Key] = overlayedAttribute.Value.ToString();
                            }

                            // Mandatory and default value are taken from the layout without any
                            // check against the current values.
                            model.Mandatory = layout.Mandatory;
                            model.DefaultValue = layout.DefaultValue;

                            if (model.UiControl != null)
                            {
                                foreach (var overlayedUiControl in layout.UiControlValues)
                                {
                                    model.UiControl.Attributes[overlayedUiControl.Key] = overlayedUiControl.Value.ToString();
                                }
                            }

                            if (model.Replacements == null && !string.IsNullOrWhiteSpace(layout.LegacyReplacements))
                            {
                                model.Replacements = new AttributeReplacements();
                            }

                            // Legacy replacements are ';'-separated tags. Blank, True and False
                            // entries are skipped, and tags already on the attribute are kept as
                            // they are.
                            foreach (string legacyTag in layout.LegacyReplacements.Split(';'))
                            {
                                if (string.IsNullOrWhiteSpace(legacyTag) || string.Compare(bool.TrueString, legacyTag, true) == 0 || string.Compare(bool.FalseString, legacyTag, true) == 0)
                                {
                                    continue;
                                }

                                ReplacementTag tag = new ReplacementTag();
                                tag.Tag = legacyTag.Trim();
                                tag.UserDefined = true; // This ensures that it doesn't get saved when the model gets sent from the overlay designer

                                if (!model.Replacements.ContainsKey(tag.Tag))
                                {
                                    model.Replacements.Add(tag.Tag, tag);
                                }
                            }

                            // Structured replacement tags from the layout follow, again added only
                            // when the tag is not present yet.
                            foreach (ReplacementTag replacementTag in layout.Replacements)
                            {
                                if (!model.Replacements.ContainsKey(replacementTag.Tag))
                                {
                                    model.Replacements.Add(replacementTag.Tag, replacementTag);
                                }
                            }
                        }
                        // Row, publish state and overlay flag are set on every laid-out attribute,
                        // user-defined or not. The index is clamped to the list end before
                        // inserting.
                        model.AttributeGroup = attributeGroup;
                        model.IsPublished = !layout.IsDraft;
                        model.Overlayed |= layout.IsOverlayed;
                        insertIndex = insertIndex > groups[attributeGroupKey].DDAttributes.Count ? groups[attributeGroupKey].DDAttributes.Count : insertIndex;
                        groups[attributeGroupKey].DDAttributes.Insert(insertIndex, model);
                    }
                }

                // Clean up any attriutegroups that may have only been used as place holders
                foreach (var cleanupSpareAttributeGroup in ddm.GroupPairs.Keys)
                {
                    // Groups left with no attributes after the overlay, such as groups whose
                    // members were all moved, are dropped from the model.
                    if (ddm.GroupPairs[cleanupSpareAttributeGroup].DDAttributes.Count == 0)
                    {
                        ddm.GroupPairs.Remove(cleanupSpareAttributeGroup);
                    }
                }

                //Replace the schema definitions dictionary entry with the new object.
                if (apply)
                {
                    // The overlaid copy replaces the live model only when apply is true; otherwise
                    // it is only returned.
                    schemaDefinitions[ddm.ModelName] = ddm;
                }

                return ddm;
            }
            catch (Exception ioe)
            {
                CMSLogger.Logger.Error(string.Format("Failed on:{0}", overlay.modelId), ioe);
                return null;
            }
        }

        /// <summary>
        /// Decides which sibling of a layout entry exists in the group. lookLeft is set when
        /// LeftSibling is anywhere in the group; otherwise lookRight is set when RightSibling
        /// appears at or after insertPosition. When neither is found, it walks the layouts that
        /// share this TopSibling, recurses on the entry just after this one, and copies that
        /// entry's siblings onto this layout. Returns the layout whose sibling was found, or null.
        /// </summary>
        private XMLSchemaReader.OverlayLayout Where(ref bool lookLeft, ref bool lookRight, XMLSchemaReader.OverlayLayout layout, int insertPosition, Dictionary<string, DataDrivenAttributeGroup> groups, string attributeGroup, List<XMLSchemaReader.OverlayLayout> layouts)
        {
            if (!groups.ContainsKey(attributeGroup))
            {
                return null;
            }

            if (!string.IsNullOrWhiteSpace(layout.LeftSibling))
            {
                for (int x = 0; x < groups[attributeGroup].DDAttributes.Count; x++)
                {
                    if (string.Compare(groups[attributeGroup].DDAttributes[x].Name, layout.LeftSibling, true) == 0)
                    {
                        lookLeft = true;
                        break;
                    }
                }
            }
            if (!lookLeft)
            {
                if (!string.IsNullOrWhiteSpace(layout.RightSibling))
                {
                    for (int x = insertPosition; x < groups[attributeGroup].DDAttributes.Count; x++)
                    {
                        if (string.Compare(groups[attributeGroup].DDAttributes[x].Name, layout.RightSibling, true) == 0)
                        {
                            lookRight = true;
                            break;
                        }
                    }
                }
            }
            if (!lookLeft && !lookRight)
            {
                bool startLook = false;

                foreach (XMLSchemaReader.OverlayLayout sib in layouts)
                {
                    // The scan stops at the first layout with a different TopSibling, so only a
                    // leading run of entries with the same anchor is considered.
                    if (string.Compare(sib.TopSibling, layout.TopSibling, true) != 0)
                    {
                        break;
                    }
                    if (startLook)
                    {
                        XMLSchemaReader.OverlayLayout tmp = Where(ref lookLeft, ref lookRight, sib, insertPosition, groups, attributeGroup, layouts);

                        if (tmp != null && lookLeft || lookRight)
                        {
                            layout.LeftSibling = string.Compare(sib.LeftSibling, layout.AttributeName, true) == 0 ? layout.LeftSibling : tmp.LeftSibling;
                            layout.RightSibling = string.Compare(sib.RightSibling, layout.AttributeName, true) == 0 ? layout.RightSibling : tmp.RightSibling;
                        }

                        return tmp;
                    }

                    // Entries are compared by reference, so the recursion starts from the entry
                    // just after this layout.
                    if (object.ReferenceEquals(sib, layout))
                    {
                        startLook = true;
                    }
                }
            }

            return lookLeft || lookRight ? layout : null;
        }

        /// <summary>
        /// Links every model to its parent and child models.
        /// </summary>
        private void MatchSchemaRelationships()
        {
            // Links parents and children by model name once all schemas, partial ones included,
            // are in the dictionary.
            foreach (var ddmName in this.schemaDefinitions.Keys)
            {
                var definition = this.schemaDefinitions[ddmName] as DataDrivenModel;

                AddParentRelationship(definition);

                AddChildRelationship(definition);
            }
        }

        /// <summary>
        /// Sets the parent model of the given model from its parent name.
        /// </summary>
        /// <param name="ddModel"></param>
        private void AddParentRelationship(DataDrivenModel ddModel)
        {
            // Models without a parent name are skipped.
            if (ddModel.ParentName == null || ddModel.ParentName.Length == 0)
                return;

            // An unknown parent is logged and ParentName is cleared, so the model has no parent.
            if (!schemaDefinitions.ContainsKey(ddModel.ParentName))
            {
                CMSLogger.Logger.Warn("Cannot find parent model name '" + ddModel.ParentName + "' for datadriven model '" + ddModel.ModelName + "'");
                ddModel.ParentName = string.Empty;
                return;
            }

            var parentDataDrivenModel = schemaDefinitions[ddModel.ParentName] as DataDrivenModel;

            // A model whose ParentModel is already set keeps it; ParentName is cleared and a
            // warning is logged.
            if (ddModel.ParentModel != null)
            {
                CMSLogger.Logger.Warn("Unable to find parent Datadriven model '" + ddModel.ParentName + "' for model '" + ddModel.ModelName + "'");
                ddModel.ParentName = string.Empty;
                return;
            }

            // A case model is refused a case parent only when both category and instance differ; a
            // match on either one is enough to link them.
            if (ddModel is DataDrivenCaseModel && parentDataDrivenModel is DataDrivenCaseModel && (((ddModel as DataDrivenCaseModel).Category != (parentDataDrivenModel as DataDrivenCaseModel).Category) && ((ddModel as DataDrivenCaseModel).Instance != (parentDataDrivenModel as DataDrivenCaseModel).Instance)))
            {
                //category and instance dont match the parent
                CMSLogger.Logger.Warn("Category and Instance for parent model name '" + ddModel.ParentName + "' do not match datadriven model '" + ddModel.ModelName + "'");
                ddModel.ParentName = string.Empty;
                return;
            }

            ddModel.ParentModel = schemaDefinitions[ddModel.ParentName] as DataDrivenModel;
            CMSLogger.Logger.Info("Datadriven model '" + ddModel.ModelName + "' has a parent model '" + ddModel.ParentName + "'");
        }

        /// <summary>
        /// Sets the child models of the given model from its child names.
        /// </summary>
        /// <param name="dataDrivenModel"></param>
        private void AddChildRelationship(DataDrivenModel dataDrivenModel)
        {
            // Builds the ChildModels array from ChildNames, skipping empty names, unknown names,
            // entries that are not DataDrivenModel, and case children whose category and instance
            // both differ. The array is replaced even when every name is skipped.
            if (dataDrivenModel.ChildNames == null || dataDrivenModel.ChildNames.Length == 0)
                return;

            var childModels = new ArrayList();

            foreach (string childName in dataDrivenModel.ChildNames)
            {
                if (childName == null || childName.Length == 0)
                {
                    continue;
                }

                if (!schemaDefinitions.ContainsKey(childName))
                {
                    CMSLogger.Logger.Warn("Cannot find child model name '" + childName +
                                        "' for datadriven model '" + dataDrivenModel.ModelName + "'");
                    continue;
                }

                var childDataDrivenModel = schemaDefinitions[childName] as DataDrivenModel;

                if (childDataDrivenModel == null)
                {
                    CMSLogger.Logger.Warn("Unable to find child Datadriven model '" + childName + "' for model '" + dataDrivenModel.ModelName + "'");
                    continue;
                }

                if (dataDrivenModel is DataDrivenCaseModel && childDataDrivenModel is DataDrivenCaseModel && (((dataDrivenModel as DataDrivenCaseModel).Category != (childDataDrivenModel as DataDrivenCaseModel).Category) && ((dataDrivenModel as DataDrivenCaseModel).Instance != (childDataDrivenModel as DataDrivenCaseModel).Instance)))
                {
                    //category and instance dont match the child
                    CMSLogger.Logger.Warn("Category and Instance for child model name '" + childName + "' do not match datadriven model '" + dataDrivenModel.ModelName + "'");
                    continue;
                }

                childModels.Add(childDataDrivenModel);

                CMSLogger.Logger.Info("Datadriven model '" + dataDrivenModel.ModelName + "' has a child model '" + childName + "'");
            }

            dataDrivenModel.ChildModels = (IDataDrivenModel[])childModels.ToArray(typeof(IDataDrivenModel));
        }

        /// <summary>
        /// Maps each case category to the list of its instances.
        /// </summary>
        private void AddCategoryInstances()
        {

            // Each case model adds its instance to its category's list, so two models with the
            // same category and instance list it twice. Only Load creates a fresh table.
            foreach (DataDrivenModel ddModel in schemaDefinitions.Values)
            {
                if (!(ddModel is DataDrivenCaseModel)) continue;

                DataDrivenCaseModel model = ddModel as DataDrivenCaseModel;

                ArrayList ddModels = null;
                if (categoryInstances.Contains(model.Category))
                {
                    ddModels = categoryInstances[model.Category] as ArrayList;
                }
                else
                {
                    ddModels = new ArrayList();
                    categoryInstances[model.Category] = ddModels;
                }

                ddModels.Add(model.Instance);
            }

        }

        /// <summary>
        /// Returns a new list of the current models. Changing the list does not affect
        /// schemaDefinitions, but the models in it are the live objects.
        /// </summary>
        public List<IDataDrivenModel> GetDDModels()
        {
            List<IDataDrivenModel> models = new List<IDataDrivenModel>();

            foreach (IDataDrivenModel value in schemaDefinitions.Values)
            {
                models.Add(value);
            }

            return models;
        }
        private void PopulateMonikerList()
        {

            foreach (string key in schemaDefinitions.Keys)
            {

                DataDrivenCaseModel model = this.schemaDefinitions[key] as DataDrivenCaseModel;

                if (model == null) continue;

                // Keyed by DataDrivenCaseModel.CreateMoniker; a later model with the same category
                // and instance replaces the earlier entry.
                monikorSchemaTable[DataDrivenCaseModel.CreateMoniker(model.Category, model.Instance)] = model;

            }

        }


        /// <summary>
        /// Runs each model facade's post-load hook; the first false result throws and ends the
        /// load.
        /// </summary>
        private void PostLoadHook()
        {
            foreach (var ddmName in this.schemaDefinitions.Keys)
            {
                var definition = this.schemaDefinitions[ddmName] as DataDrivenModel;

                if (definition == null) continue;
                if (!definition.ModelFacade.PostLoadHook(definition))
                {
                    throw new CMSException("Post Load Hook failed for model-" + definition.ModelName);
                }
            }

        }

        /// <summary>
        /// Returns XML text for the standard document attributes whose role is not in attributes
        /// (compared case-sensitively), each with its SQL class and column. The ACL and deleted
        /// attributes are skipped if either their oe.doc role or their plain role is present. Some
        /// entries reference attributeGroup and others have no group.
        /// </summary>
        private static string DepreciatedModelConvertDocumentAttributes(List<string> attributes, string attributeGroup)
        {
            var xml = new StringBuilder();

            if (!attributes.Contains("oe.doc.extension"))
            {
                xml.Append("        <attribute role=\"oe.doc.extension\">");
                xml.Append("            <name value=\"Extension\" />");
                xml.Append("            <formatter>");
                xml.Append("                <textformatter formula=\"\" class=\"CMS.Business.DataDriven.DocumentExtensionFormatter,CMSDataDrivenServerLibrary\">");
                xml.Append("                    <attributelist>");
                xml.Append("                        <attribute defaultvalue=\"\">oe.doc.name</attribute>");
                xml.Append("                    </attributelist>");
                xml.Append("                </textformatter>");
                xml.Append("            </formatter>");
                xml.AppendFormat("            <attributegroup value=\"{0}\" />", attributeGroup);
                xml.Append("            <mandatory value=\"true\" />");
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.StringTypeRenderer\" readonly=\"true\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.status"))
            {
                xml.Append("        <attribute role=\"oe.doc.status\" replacement=\"false\" searchable=\"false\">");
                xml.Append("            <name value=\"Status\" />");
                xml.AppendFormat("            <attributegroup value=\"{0}\" />", attributeGroup);
                xml.Append("            <replacement value=\"Status\" />");
                xml.Append("            <mandatory value=\"false\" />");
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.ComboTypeRenderer\" elements=\";Draft;Printed;Final\" label.title=\"Status\" readonly=\"false\"/>");
                xml.Append("            <sqlclass value=\"CMS.Business.DataDriven.Persistence.EnumSqlTypeFactory,CMSDataDrivenServerLibrary\" elements=\";Draft;Printed;Final\" />");
                xml.Append("            <sqlname value=\"status\" />");
                xml.AppendLine("            </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.folderid"))
            {
                xml.Append("        <attribute role=\"oe.doc.folderid\">");
                xml.Append("            <name value=\"Folder ID\" />");
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.StringTypeRenderer\" readonly=\"true\" />");
                xml.Append("            <sqlclass value=\"CMS.Business.DataDriven.Persistence.IntSqlTypeFactory, CMSDataDrivenServerLibrary\" />");
                xml.Append("            <sqlname value=\"folder_id_fk\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.size"))
            {
                xml.Append("        <attribute role=\"oe.doc.size\">");
                xml.Append("            <name value=\"Size\" />");
                xml.AppendFormat("            <attributegroup value=\"{0}\" />", attributeGroup);
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.StringTypeRenderer\" readonly=\"true\" />");
                xml.Append("            <sqlclass value=\"CMS.Business.DataDriven.Persistence.LongSqlTypeFactory, CMSDataDrivenServerLibrary\" />");
                xml.Append("            <sqlname value=\"size\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.ver"))
            {
                xml.Append("        <attribute role=\"oe.doc.ver\">");
                xml.Append("            <name value=\"Version\" />");
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.IntTypeRenderer\" readonly=\"true\" />");
                xml.Append("            <sqlclass value=\"CMS.Business.DataDriven.Persistence.IntSqlTypeFactory, CMSDataDrivenServerLibrary\" />");
                xml.Append("            <sqlname value=\"version\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.versiontag"))
            {
                xml.Append("        <attribute role=\"oe.doc.versiontag\">");
                xml.Append("            <name value=\"Version Tag\" />");
                xml.AppendFormat("            <attributegroup value=\"{0}\" />", attributeGroup);
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.StringTypeRenderer\" readonly=\"true\" />");
                xml.Append("            <sqlclass value=\"CMS.Business.DataDriven.Persistence.StringSqlTypeFactory, CMSDataDrivenServerLibrary\" />");
                xml.Append("            <sqlname value=\"version_tag\" />");
                xml.Append("            <sqlsize value=\"30\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.mastersite"))
            {
                xml.Append("        <attribute role=\"oe.doc.mastersite\">");
                xml.Append("            <name value=\"Master Site\" />");
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.StringTypeRenderer\" readonly=\"true\" />");
                xml.Append("            <sqlclass value=\"CMS.Business.DataDriven.Persistence.IntSqlTypeFactory, CMSDataDrivenServerLibrary\" />");
                xml.Append("            <sqlname value=\"master_site\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.ownersite"))
            {
                xml.Append("        <attribute role=\"oe.doc.ownersite\">");
                xml.Append("            <name value=\"Owner Site\" />");
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.StringTypeRenderer\" readonly=\"true\" />");
                xml.Append("            <sqlclass value=\"CMS.Business.DataDriven.Persistence.IntSqlTypeFactory, CMSDataDrivenServerLibrary\" />");
                xml.Append("            <sqlname value=\"owner_site\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.owner"))
            {
                xml.Append("        <attribute role=\"oe.doc.owner\">");
                xml.Append("            <name value=\"Owner\" />");
                xml.AppendFormat("            <attributegroup value=\"{0}\" />", attributeGroup);
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.StringTypeRenderer\" readonly=\"true\" />");
                xml.Append("            <sqlclass value=\"CMS.Business.DataDriven.Persistence.IntSqlTypeFactory, CMSDataDrivenServerLibrary\" />");
                xml.Append("            <sqlname value=\"owner_id_fk\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.ownermachine"))
            {
                xml.Append("        <attribute role=\"oe.doc.ownermachine\">");
                xml.Append("            <name value=\"Owner Location\" />");
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.StringTypeRenderer\" readonly=\"true\" />");
                xml.Append("            <sqlclass value=\"CMS.Business.DataDriven.Persistence.StringSqlTypeFactory, CMSDataDrivenServerLibrary\" />");
                xml.Append("            <sqlname value=\"owner_machine\" />");
                xml.Append("            <sqlsize value=\"50\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.createdby"))
            {
                xml.Append("        <attribute role=\"oe.doc.createdby\">");
                xml.Append("            <name value=\"Created By\" />");
                xml.AppendFormat("            <attributegroup value=\"{0}\" />", attributeGroup);
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.UserTypeRenderer\" readonly=\"true\" />");
                xml.Append("            <sqlclass value=\"CMS.Business.DataDriven.Persistence.IntSqlTypeFactory, CMSDataDrivenServerLibrary\" />");
                xml.Append("            <sqlname value=\"created_by_id_fk\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.modifiedby"))
            {
                xml.Append("        <attribute role=\"oe.doc.modifiedby\">");
                xml.Append("            <name value=\"Last Modified By\" />");
                xml.AppendFormat("            <attributegroup value=\"{0}\" />", attributeGroup);
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.UserTypeRenderer\" readonly=\"true\" />");
                xml.Append("            <sqlclass value=\"CMS.Business.DataDriven.Persistence.IntSqlTypeFactory, CMSDataDrivenServerLibrary\" />");
                xml.Append("            <sqlname value=\"last_modified_by_id_fk\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.acl") && !attributes.Contains("acl"))
            {
                // The role holds both oe.doc.acl and acl, separated by ';', matching the two keys
                // the check above accepts.
                xml.Append("        <attribute role=\"oe.doc.acl;acl\">");
                xml.Append("            <name value=\"Security\" />");
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.StringTypeRenderer\" readonly=\"true\" />");
                xml.Append("            <sqlclass value=\"CMS.Business.DataDriven.Persistence.AclSqlTypeFactory, CMSDataDrivenServerLibrary\" />");
                xml.Append("            <sqlname value=\"acl\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.deleted") && !attributes.Contains("deleted"))
            {
                // As with ACL, the role carries both the oe.doc and the plain form.
                xml.Append("        <attribute role=\"oe.doc.deleted;deleted\">");
                xml.Append("            <name value=\"deleted\" />");
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.StringTypeRenderer\" readonly=\"true\" />");
                xml.Append("            <sqlclass value=\"CMS.Business.DataDriven.Persistence.BoolSqlTypeFactory, CMSDataDrivenServerLibrary\" />");
                xml.Append("            <sqlname value=\"deleted\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.distsyncid"))
            {
                xml.Append("        <attribute role=\"oe.doc.distsyncid\">");
                xml.Append("            <name value=\"DistSyncID\" />");
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.IntTypeRenderer\" readonly=\"true\"/>");
                xml.Append("            <sqlclass value=\"CMS.Business.DataDriven.Persistence.IntSqlTypeFactory, CMSDataDrivenServerLibrary\" />");
                xml.Append("            <sqlname value=\"distsyncid\" />");
                xml.AppendLine("        </attribute>");
            }

            return xml.ToString();
        }

        /// <summary>
        /// Shortcut counterpart of the document attributes, with the same skip rule. None of these
        /// entries has an sqlclass or sqlname, and the set adds reference, date, author and email
        /// fields.
        /// </summary>
        private static string DepreciatedModelConvertDocumentShortcutAttributes(List<string> attributes, string attributeGroup)
        {
            var xml = new StringBuilder();

            if (!attributes.Contains("oe.doc.extension"))
            {
                xml.Append("        <attribute role=\"oe.doc.extension\">");
                xml.Append("        <name value=\"Extension\" />");
                xml.Append("            <formatter>");
                xml.Append("                <textformatter formula=\"\" class=\"CMS.Business.DataDriven.DocumentExtensionFormatter,CMSDataDrivenServerLibrary\">");
                xml.Append("                    <attributelist>");
                xml.Append("                        <attribute defaultvalue=\"\">oe.doc.name</attribute>");
                xml.Append("                    </attributelist>");
                xml.Append("                </textformatter>");
                xml.Append("            </formatter>");
                xml.AppendFormat("            <attributegroup value=\"{0}\" />", attributeGroup);
                xml.Append("            <mandatory value=\"true\" />");
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.StringTypeRenderer\" readonly=\"true\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.reference"))
            {
                xml.Append("        <attribute role=\"oe.doc.reference\">");
                xml.Append("            <name value=\"Reference\" />");
                xml.AppendFormat("            <attributegroup value=\"{0}\" />", attributeGroup);
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.StringTypeRenderer\" label.title=\"Reference\" readonly=\"true\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.created"))
            {
                xml.Append("        <attribute role=\"oe.doc.created\">");
                xml.Append("            <name value=\"Created\" />");
                xml.AppendFormat("            <attributegroup value=\"{0}\" />", attributeGroup);
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.DateTypeRenderer\" dateformat=\"d MMMM yyyy\" label.title=\"Created\" readonly=\"true\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.modified"))
            {
                xml.Append("        <attribute role=\"oe.doc.modified\">");
                xml.Append("            <name value=\"Modified\" />");
                xml.AppendFormat("            <attributegroup value=\"{0}\" />", attributeGroup);
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.DateTypeRenderer\" dateformat=\"d MMMM yyyy\" label.title=\"Modified\" readonly=\"true\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.author"))
            {
                xml.Append("        <attribute role=\"oe.doc.author\">");
                xml.Append("            <name value=\"Author\" />");
                xml.AppendFormat("            <attributegroup value=\"{0}\" />", attributeGroup);
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.UserComboTypeRenderer\" label.title=\"Author\" readonly=\"true\" />");
                xml.AppendLine("       </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.status"))
            {
                xml.Append("        <attribute role=\"oe.doc.status\">");
                xml.Append("            <name value=\"Status\" />");
                xml.AppendFormat("            <attributegroup value=\"{0}\" />", attributeGroup);
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.ComboTypeRenderer\" elements=\";Draft;Printed;Final\" label.title=\"Status\" readonly=\"true\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.date"))
            {
                xml.Append("        <attribute role=\"oe.doc.date\">");
                xml.Append("            <name value=\"Document Date\" />");
                xml.AppendFormat("            <attributegroup value=\"{0}\" />", attributeGroup);
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.DateTypeRenderer\" dateformat=\"dd/MM/yyyy\" timeformat=\"HH:mm\" label.title=\"Document Date\" readonly=\"true\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.emailto"))
            {
                xml.Append("        <attribute role=\"oe.doc.emailto\">");
                xml.Append("            <name value=\"To\" />");
                xml.AppendFormat("            <attributegroup value=\"{0}\" />", attributeGroup);
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.StringTypeRenderer\" label.title=\"To\" readonly=\"true\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.emailfrom"))
            {
                xml.Append("        <attribute role=\"oe.doc.emailfrom\">");
                xml.Append("            <name value=\"From\" />");
                xml.AppendFormat("            <attributegroup value=\"{0}\" />", attributeGroup);
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.StringTypeRenderer\" label.title=\"From\" readonly=\"true\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.emailSubject"))
            {
                xml.Append("        <attribute role=\"oe.doc.emailSubject\">");
                xml.Append("            <name value=\"Email Subject\" />");
                xml.AppendFormat("            <attributegroup value=\"{0}\" />", attributeGroup);
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.StringTypeRenderer\" label.title=\"Email Subject\" readonly=\"true\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.emailDate"))
            {
                xml.Append("        <attribute role=\"oe.doc.emailDate\">");
                xml.Append("            <name value=\"Email Date\" />");
                xml.AppendFormat("            <attributegroup value=\"{0}\" />", attributeGroup);
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.DateTypeRenderer\" dateformat=\"dd/MM/yyyy\" timeformat=\"HH:mm\" label.title=\"Email Date\" readonly=\"true\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.size"))
            {
                xml.Append("        <attribute role=\"oe.doc.size\">");
                xml.Append("            <name value=\"Size\" />");
                xml.AppendFormat("            <attributegroup value=\"{0}\" />", attributeGroup);
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.StringTypeRenderer\" readonly=\"true\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.versiontag"))
            {
                xml.Append("        <attribute role=\"oe.doc.versiontag\">");
                xml.Append("            <name value=\"Version Tag\" />");
                xml.AppendFormat("            <attributegroup value=\"{0}\" />", attributeGroup);
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.StringTypeRenderer\" readonly=\"true\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.mastersite"))
            {
                xml.Append("        <attribute role=\"oe.doc.mastersite\">");
                xml.Append("            <name value=\"Master Site\" />");
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.StringTypeRenderer\" readonly=\"true\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.ownersite"))
            {
                xml.Append("        <attribute role=\"oe.doc.ownersite\">");
                xml.Append("            <name value=\"Owner Site\" />");
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.StringTypeRenderer\" readonly=\"true\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.owner"))
            {
                xml.Append("        <attribute role=\"oe.doc.owner\">");
                xml.Append("            <name value=\"Owner\" />");
                xml.AppendFormat("            <attributegroup value=\"{0}\" />", attributeGroup);
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.StringTypeRenderer\" readonly=\"true\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.ownermachine"))
            {
                xml.Append("        <attribute role=\"oe.doc.ownermachine\">");
                xml.Append("            <name value=\"Owner Location\" />");
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.StringTypeRenderer\" readonly=\"true\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.createdby"))
            {
                xml.Append("        <attribute role=\"oe.doc.createdby\">");
                xml.Append("            <name value=\"Created By\" />");
                xml.AppendFormat("            <attributegroup value=\"{0}\" />", attributeGroup);
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.UserTypeRenderer\" readonly=\"true\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.modifiedby"))
            {
                xml.Append("        <attribute role=\"oe.doc.modifiedby\">");
                xml.Append("            <name value=\"Last Modified By\" />");
                xml.AppendFormat("            <attributegroup value=\"{0}\" />", attributeGroup);
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.UserTypeRenderer\" readonly=\"true\" />");
                xml.AppendLine("        </attribute>");
                xml.AppendLine();
            }

            if (!attributes.Contains("oe.doc.acl") && !attributes.Contains("acl"))
            {
                xml.Append("        <attribute role=\"oe.doc.acl;acl\">");
                xml.Append("            <name value=\"Security\" />");
                xml.Append("            <uicontrol value=\"CMS.Ui.DataDriven.Render.StringTypeRenderer\" readonly=\"true\" />");
                xml.Append("            </attribute>");
            }

            return xml.ToString();
        }

        /// <summary>
        /// ServerSideModelLoader
        /// </summary>
        public class ServerSideModelLoader : IModelLoader
        {
            /// <summary>
            /// Returns a new list built from the current definitions on each call, so overlays
            /// applied since the last call are included.
            /// </summary>
            public List<IDataDrivenModel> Get()
            {
                return new List<IDataDrivenModel>(XMLSchemaManager.Instance.schemaDefinitions.Values);
            }

            /// <summary>
            /// Does nothing; the model passed in is not stored or used.
            /// </summary>
            public void Update(IDataDrivenModel model)
            {
            }

        }

        /// <summary>
        /// Orders schema names for LoadSchemas using the map from parent to children. A name that
        /// some schema extends sorts before one that no schema extends, and two names that nothing
        /// extends compare equal. Between two parents, a sorts before b when b extends a and a does
        /// not extend b.
        /// </summary>
        public class ExtendsComparer : IComparer<String>
        {
            /// <summary>
            /// Maps parent name to the names of the schemas that extend it, as built in
            /// LoadSchemas; the comparer keeps the same dictionary object rather than a copy.
            /// </summary>
            private Dictionary<string, List<string>> extends = null;

            public ExtendsComparer(Dictionary<string, List<string>> extends)
            {
                this.extends = extends;
            }

            /// <summary>
            /// For example, with B extending A and nothing extending B, Compare(A, B) returns -1
            /// and Compare(B, A) returns 1, so A's schema loads first.
            /// </summary>
            public int Compare(String a, String b)
            {
                if (!extends.ContainsKey(a) && !extends.ContainsKey(b))
                {
                    return 0;
                }
                else if (extends.ContainsKey(a) && !extends.ContainsKey(b))
                {
                    return -1;
                }
                else if (!extends.ContainsKey(a) && extends.ContainsKey(b))
                {
                    return 1;
                }
                else
                {
                    if (!extends[a].Contains(b))
                    {
                        return 1;
                    }
                    else if (!extends[b].Contains(a))
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
        }

        #endregion private methods
    }
}
