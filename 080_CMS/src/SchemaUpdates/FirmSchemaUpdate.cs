/*
 * Declares the firm schema module, which brings no schema file of its own: Files returns an empty
 * list and SchemaFileList is not overridden. It adds one Divisions attribute, defined identically
 * for the FIRM and FIRM_IE entities. The attribute is rendered by a one-to-many list view with
 * editonly set and persisted through a one-to-many SQL factory. VerifyAttributes repeats the UI
 * part of both definitions. No hooks are added, and the module is always supported.
 */
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.SchemaUpdate;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace CMS.SchemaUpdates
{
	public class FirmSchemaUpdate : ASchemaUpdate, ISchemaUpdate
	{
		public string Source { get { return "Firm Module"; } }

		public FirmSchemaUpdate()
		{
			ModuleAssembly = System.Reflection.Assembly.GetExecutingAssembly();
		}

		public Assembly ModuleAssembly { get; private set; }

		public List<CMS.Business.DataDriven.SchemaAddFile> Files
		{
			get { return new List<CMS.Business.DataDriven.SchemaAddFile>(); }
		}

		public List<CMS.Business.DataDriven.SchemaUpdateDefinition> AddAttributes
		{
            get {
				// The two definitions differ only in entity, so a change to one is mirrored in the
				// other and in VerifyAttributes. Both store in "fk_divisions" with size 100. The
				// renderer and the factory each come from the library named after the comma in
				// their type strings.
				return new List<CMS.Business.DataDriven.SchemaUpdateDefinition>() {
					new SchemaUpdateDefinition(KnownDataDrivenEntities.FIRM, "Divisions", "divisions", true) {
						UiClass =  new SchemaClass("CMS.Ui.DataDriven.Render.OneToManyListViewTypeRenderer,CMSOneToManyRendererLibrary") {
							Attributes = new Dictionary<string, string>() {
								{ "editonly", "true" }
							}
						},
						SqlClass =  new SchemaClass("CMS.Business.DataDriven.Persistence.OneToManySqlTypeFactory,CMSOneToManyServerLibrary"),
						SqlName =  "fk_divisions",
						SqlSize =  "100",
					},
					new SchemaUpdateDefinition(KnownDataDrivenEntities.FIRM_IE, "Divisions", "divisions", true) {
						UiClass =  new SchemaClass("CMS.Ui.DataDriven.Render.OneToManyListViewTypeRenderer,CMSOneToManyRendererLibrary") {
							Attributes = new Dictionary<string, string>() {
								{ "editonly", "true" }
							}
						},
						SqlClass =  new SchemaClass("CMS.Business.DataDriven.Persistence.OneToManySqlTypeFactory,CMSOneToManyServerLibrary"),
						SqlName =  "fk_divisions",
						SqlSize =  "100",
					},
				};
			}
		}

		public List<CMS.Business.DataDriven.SchemaUpdateDefinition> VerifyAttributes
		{
            get {
				// Holds only the renderer part of both Divisions definitions, in the same FIRM
				// then FIRM_IE order.
				return new List<CMS.Business.DataDriven.SchemaUpdateDefinition>() {
					new SchemaUpdateDefinition(KnownDataDrivenEntities.FIRM, "Divisions", "divisions", true) {
						UiClass =  new SchemaClass("CMS.Ui.DataDriven.Render.OneToManyListViewTypeRenderer,CMSOneToManyRendererLibrary") {
							Attributes = new Dictionary<string, string>() {
								{ "editonly", "true" }
							}
						},
					},
					new SchemaUpdateDefinition(KnownDataDrivenEntities.FIRM_IE, "Divisions", "divisions", true) {
						UiClass =  new SchemaClass("CMS.Ui.DataDriven.Render.OneToManyListViewTypeRenderer,CMSOneToManyRendererLibrary") {
							Attributes = new Dictionary<string, string>() {
								{ "editonly", "true" }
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
