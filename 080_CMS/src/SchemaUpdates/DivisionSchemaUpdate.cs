/*
 * Declares the division schema module: an embedded schema file for the DIVISION entity plus a
 * read-only string Name attribute. AddAttributes carries the full definition, including the SQL
 * type factory, column and size. VerifyAttributes repeats only the UI renderer settings for the
 * same attribute. No hooks are added, and the module is always supported.
 */
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.SchemaUpdate;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace CMS.SchemaUpdates
{
	public class DivisionSchemaUpdate : ASchemaUpdate, ISchemaUpdate
	{
		public string Source { get { return "Division Module"; } }

		public DivisionSchemaUpdate()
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
					{ KnownDataDrivenEntities.DIVISION, "CMS.SchemaUpdates.SchemaFiles.Division.schema.xml" },
				};
			}
		}

		public List<CMS.Business.DataDriven.SchemaUpdateDefinition> AddAttributes
		{
            get {
				// Values are stored in column "firmname", with the size given as the string "200".
				// The SQL factory is named by a type string in which the library name follows the
				// comma.
				return new List<CMS.Business.DataDriven.SchemaUpdateDefinition>() {
					new SchemaUpdateDefinition(KnownDataDrivenEntities.DIVISION, "Name", "name", true) {
						UiClass =  new SchemaClass("CMS.Ui.DataDriven.Render.StringTypeRenderer") {
							Attributes = new Dictionary<string, string>() {
								{ "readonly", "true" }
							}
						},
						SqlClass =  new SchemaClass("CMS.Business.DataDriven.Persistence.StringSqlTypeFactory, CMSDataDrivenServerLibrary"),
						SqlName =  "firmname",
						SqlSize =  "200",
					},
				};
			}
		}

		public List<CMS.Business.DataDriven.SchemaUpdateDefinition> VerifyAttributes
		{
            get {
				// Holds the same Name definition without SQL details, so its renderer settings are
				// kept in step with AddAttributes.
				return new List<CMS.Business.DataDriven.SchemaUpdateDefinition>() {
					new SchemaUpdateDefinition(KnownDataDrivenEntities.DIVISION, "Name", "name", true) {
						UiClass =  new SchemaClass("CMS.Ui.DataDriven.Render.StringTypeRenderer") {
							Attributes = new Dictionary<string, string>() {
								{ "readonly", "true" }
							}
						},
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
