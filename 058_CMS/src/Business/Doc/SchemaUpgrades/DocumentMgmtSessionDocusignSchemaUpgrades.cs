/*
 * Declares a schema update that adds two read-only string attributes, a sender and a status, to
 * the document entity and places both in the first attribute group. It supplies no files,
 * verifications or hooks, and each of those properties returns a fresh empty collection. The
 * schema-update framework reads these properties. It finds the update's resources through the
 * assembly recorded in the constructor, and it applies the update only while the configuration
 * flag read by IsSupported is on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using CMS.Business.DataDriven;
using CMS.Business.DataDriven.SchemaUpdate;
using CMS.Config;
namespace CMS.Business.Doc.SchemaUpgrades
{
    /// <summary>
    /// Schema upgrades for the session
    /// </summary>
    public class DocumentMgmtSessionDocusignSchemaUpgrades :
        ASchemaUpdate, ISchemaUpdate
    {
        /// <summary>
        /// Gets the name of the data driven source
        /// </summary>
        public string Source { get { return "DocuSignRequiredFields"; } }

        /// <summary>
        /// Gets a module assembly where update file is located (primary is Module. Additional modules can override Version, Updates, and source-directory
        /// </summary>
        public Assembly ModuleAssembly { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public DocumentMgmtSessionDocusignSchemaUpgrades()
        {
            // GetExecutingAssembly returns the assembly that contains this class, so update
            // resources are looked up beside it rather than in whichever assembly calls the
            // framework.
            ModuleAssembly = Assembly.GetExecutingAssembly();
        }

        /// <summary>
        /// Gets a list of Files (and their locations to be added to attachements during course of upgrades)
        /// </summary>
        public List<SchemaAddFile> Files
        {
            get
            {
                // Each read returns a new empty list, so a caller that adds to it changes nothing
                // for later reads.
                return new List<SchemaAddFile>();
            }
        }

        /// <summary>
        /// Gets a list of Attributes to add
        /// </summary>
        public List<SchemaUpdateDefinition> AddAttributes
        {
            get
            {
                // The definitions are rebuilt on every read. The two differ only in role, field
                // and label text, column name and size.
                var rval = new List<SchemaUpdateDefinition>();

                // The sender's SqlSize is given as text, "4000" here against "100" for the status
                // below. ReadOnly keeps the value from being edited through the attribute form.
                rval.Add(
                    (
                        new StringDefinitionBuilder(
                            KnownDataDrivenEntities.DOCUMENT, KnownDocumentAttributeRoles.DOCUSIGNSENDER, null, false)
                        {
                            ReadOnly = true,
                            FieldName = "DocuSign Sender",
                            LabelTitle = "DocuSign Sender",
                            SqlName = "docusign_sender",
                            SqlSize = "4000",
                            AddToAttributeGroup = "__FIRSTGROUP"
                        }
                    ));

                // Same shape as the sender definition, with a smaller column.
                rval.Add(
                    (
                        new StringDefinitionBuilder(
                            KnownDataDrivenEntities.DOCUMENT, KnownDocumentAttributeRoles.DOCUSIGNSTATUS, null, false)
                        {
                            ReadOnly = true,
                            FieldName = "DocuSign Status",
                            LabelTitle = "DocuSign Status",
                            SqlName = "docusign_status",
                            SqlSize = "100",
                            AddToAttributeGroup = "__FIRSTGROUP"
                        }
                    ));

                return rval;
            }
        }

        /// <summary>
        /// Gets a list of Attributes to verify
        /// </summary>
        public List<SchemaUpdateDefinition> VerifyAttributes
        {
            get
            {
                // Nothing is verified by this update.
                return new List<SchemaUpdateDefinition>();
            }
        }

        /// <summary>
        /// Gets the list of Hooks to add
        /// </summary>
        public Dictionary<string, string> HooksToAdd
        {
            // No hooks are added.
            get { return new Dictionary<string, string>(); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Gets if the DataDriven module knows about the schema to be updated. If SetAttributes() or RemoveAttributes() contains an attribute from an entity not supported by A) the version installed or B) somehow alien to CMS.Business.DataDriven.dll, the file will not be loaded in and therefore the action not executed.
        /// A caveat to this approach is that hence adding a new Entity CAN NOT and WILL NOT be done through the Schema Update architecture ever, its just not possible I don't think.
        /// </summary>
        public bool IsSupported
        {
            // The flag is read from configuration on every access and defaults to false. A missing
            // key therefore leaves these attributes out, and changing the setting affects the next
            // read.
            get { return CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.docusign.isvisible", false); }
        }
    }
}
