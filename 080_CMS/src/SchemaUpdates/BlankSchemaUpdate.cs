/*
 * Declares the blank schema module: one embedded schema file under the key "_blank", with no
 * attributes to add or verify and no hooks. Files hands this assembly to the base class's
 * ExtractSchemaDefinitionFromAssembly. SchemaFileList overrides the base member with the
 * key-to-resource-name map.
 */
using CMS.Business.DataDriven.SchemaUpdate;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace CMS.SchemaUpdates
{
	public class BlankSchemaUpdate : ASchemaUpdate, ISchemaUpdate
	{
		public string Source { get { return "Blank Module"; } }
		
		public BlankSchemaUpdate()
		{
			// GetExecutingAssembly returns the assembly that holds this class, so the listed
			// resources are looked for here.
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
					{ "_blank", "CMS.SchemaUpdates.SchemaFiles._blank.schema.xml" },
				};
			}
		}

		public List<CMS.Business.DataDriven.SchemaUpdateDefinition> AddAttributes
		{
            get {
				return new List<CMS.Business.DataDriven.SchemaUpdateDefinition>();
			}
		}

		public List<CMS.Business.DataDriven.SchemaUpdateDefinition> VerifyAttributes
		{
            get {
				return new List<CMS.Business.DataDriven.SchemaUpdateDefinition>();
			}
		}

		public Dictionary<string, string> HooksToAdd
		{
			get { return new Dictionary<string, string>();  }
		}

		public bool IsSupported => true;
	}
}
