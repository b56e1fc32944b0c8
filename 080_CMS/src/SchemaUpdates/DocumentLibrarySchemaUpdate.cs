/*
 * Declares the document library schema module: an embedded schema file for the LIBRARY entity and
 * a Name attribute placed in the DocumentLibrary attribute group. The Name renderer works out its
 * read-only state from a formula rather than a fixed flag. VerifyAttributes checks the same Name
 * renderer, plus a Public attribute with its description.
 */
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.SchemaUpdate;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace CMS.SchemaUpdates
{
	public class DocumentLibrarySchemaUpdate : ASchemaUpdate, ISchemaUpdate
	{
		public string Source { get { return "DocumentLibrary Module"; } }

		/// <summary>
		/// A public, assignable field used as the attribute group name, "DocumentLibrary" by
		/// default.
		/// </summary>
		public string DOCLIBRARYTAB = "DocumentLibrary";
		
		public DocumentLibrarySchemaUpdate()
		{
			ModuleAssembly = System.Reflection.Assembly.GetExecutingAssembly();
		}

		public Assembly ModuleAssembly { get; private set; }

		public List<CMS.Business.DataDriven.SchemaAddFile> Files
		{
			get { return ExtractSchemaDefinitionFromAssembly(ModuleAssembly); }
		}

		public override Dictionary<string, string> SchemaFileList
		{
            get {
				return new Dictionary<string, string>() {
					{ KnownDataDrivenEntities.LIBRARY, "CMS.SchemaUpdates.SchemaFiles.DocumentLibrary.schema.xml" },
				};
			}
		}

		public List<CMS.Business.DataDriven.SchemaUpdateDefinition> AddAttributes
		{
            get {
				return new List<CMS.Business.DataDriven.SchemaUpdateDefinition>() {
					new SchemaUpdateDefinition(KnownDataDrivenEntities.LIBRARY, "Name", "name", true) {
						// By the IF form of the formula, a library named "Quick Templates" gets
						// readonly false and any other name gets true. Values land in column
						// "libraryname" with size 100.
						AddToAttributeGroup = DOCLIBRARYTAB,
						UiClass =  new SchemaClass("CMS.Ui.DataDriven.Render.StringTypeRenderer") {
							Attributes = new Dictionary<string, string>() {
								{ "readonly.formula", "IF('name'=\"Quick Templates\", false, true)" }
							}
						},
						SqlClass =  new SchemaClass("CMS.Business.DataDriven.Persistence.StringSqlTypeFactory, CMSDataDrivenServerLibrary"),
						SqlName =  "libraryname",
						SqlSize =  "100",
					},
				};
			}
		}

		public List<CMS.Business.DataDriven.SchemaUpdateDefinition> VerifyAttributes
		{
            get {
				// The Public entry gives only entity and display name plus a description, with no
				// renderer or SQL settings.
				return new List<CMS.Business.DataDriven.SchemaUpdateDefinition>() {
					new SchemaUpdateDefinition(KnownDataDrivenEntities.LIBRARY, "Name", "name", true) {
						UiClass =  new SchemaClass("CMS.Ui.DataDriven.Render.StringTypeRenderer") {
							Attributes = new Dictionary<string, string>() {
								{ "readonly.formula", "IF('name'=\"Quick Templates\", false, true)" }
							}
						},
					},
					new SchemaUpdateDefinition(KnownDataDrivenEntities.LIBRARY, "Public") {
						Description = "When true this library will be visible to all users"
					},
				};
			}
		}

		public Dictionary<string, string> HooksToAdd
		{
			get { return new Dictionary<string, string>();  }
		}


		public bool IsSupported => true;
	}
}
