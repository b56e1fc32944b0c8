/*
 * Declares the prospect schema module: an embedded schema file for the PROSPECT entity and
 * prospect attributes that all go into the Prospect attribute group. Most attributes come from
 * typed builder classes (string, combo, user combo, int, currency, date, memo) that take the
 * entity and display name. Area of Law alone is spelled out in full, with its renderer and SQL
 * column. VerifyAttributes checks only the Area of Law renderer. No hooks are added, and the
 * module is always supported.
 */
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.SchemaUpdate;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace CMS.SchemaUpdates
{
	public class ProspectSchemaUpdate : ASchemaUpdate, ISchemaUpdate
	{
		public string Source { get { return "Prospect Module"; } }

		/// <summary>
		/// A public, assignable field holding the attribute group name, "Prospect" by default;
		/// every AddAttributes entry reads it.
		/// </summary>
		public string PROSPECTTAB = "Prospect";
		
		public ProspectSchemaUpdate()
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
					{ KnownDataDrivenEntities.PROSPECT, "CMS.SchemaUpdates.SchemaFiles.Prospect.schema.xml" },
				};
			}
		}

		public List<CMS.Business.DataDriven.SchemaUpdateDefinition> AddAttributes
		{
            get {
				// The builders are accepted in a list of SchemaUpdateDefinition, so each is one or
				// converts to one. The Stage options form one semicolon-separated string, giving
				// five choices from "Prospect" to "Closed Not Proceeding". Area of Law is stored
				// in column "areaoflaw" with size 100.
				return new List<CMS.Business.DataDriven.SchemaUpdateDefinition>() {
					new StringDefinitionBuilder(KnownDataDrivenEntities.PROSPECT, "Description")
					{
						AddToAttributeGroup = PROSPECTTAB,
					},
					new ComboDefinitionBuilder(KnownDataDrivenEntities.PROSPECT, "Stage", "Prospect;Create Client;Existing Client - Create New Matter;Closed Lost to Competition;Closed Not Proceeding", true)
					{
						AddToAttributeGroup = PROSPECTTAB,
					},
					new UserComboDefinitionBuilder(KnownDataDrivenEntities.PROSPECT, "Acting Person")
					{
						AddToAttributeGroup = PROSPECTTAB,
					},
					new SchemaUpdateDefinition(KnownDataDrivenEntities.PROSPECT, "Area of Law", "AreaOfLaw", true) {
						AddToAttributeGroup = PROSPECTTAB,
						UiClass =  new SchemaClass("CMS.Ui.DataDriven.Render.ModelTypeRenderer") {
							Attributes = new Dictionary<string, string>() {
								{ "models", "matters" }
							}
						},
						SqlClass =  new SchemaClass("CMS.Business.DataDriven.Persistence.StringSqlTypeFactory, CMSDataDrivenServerLibrary"),
						SqlName =  "areaoflaw",
						SqlSize =  "100",
					},
					new IntDefinitionBuilder(KnownDataDrivenEntities.PROSPECT, "Probability")
					{
						AddToAttributeGroup = PROSPECTTAB,
					},
					new CurrencyDefinitionBuilder(KnownDataDrivenEntities.PROSPECT, "Expected Revenue")
					{
						AddToAttributeGroup = PROSPECTTAB,
					},
					new StringDefinitionBuilder(KnownDataDrivenEntities.PROSPECT, "Referred By")
					{
						AddToAttributeGroup = PROSPECTTAB,
					},
					new DateDefinitionBuilder(KnownDataDrivenEntities.PROSPECT, "Last Contacted")
					{
						AddToAttributeGroup = PROSPECTTAB,
					},
					new DateDefinitionBuilder(KnownDataDrivenEntities.PROSPECT, "Close Date")
					{
						AddToAttributeGroup = PROSPECTTAB,
					},
					new MemoDefinitionBuilder(KnownDataDrivenEntities.PROSPECT, "Notes")
					{
						AddToAttributeGroup = PROSPECTTAB,
					},

				};
			}
		}

		public List<CMS.Business.DataDriven.SchemaUpdateDefinition> VerifyAttributes
		{
            get {
				// Repeats the Area of Law renderer, ModelTypeRenderer with models set to matters,
				// without the SQL settings given in AddAttributes.
				return new List<CMS.Business.DataDriven.SchemaUpdateDefinition>() {
					new SchemaUpdateDefinition(KnownDataDrivenEntities.PROSPECT, "Area of Law", "AreaOfLaw", true) {
						UiClass =  new SchemaClass("CMS.Ui.DataDriven.Render.ModelTypeRenderer") {
							Attributes = new Dictionary<string, string>() {
								{ "models", "matters" }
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
