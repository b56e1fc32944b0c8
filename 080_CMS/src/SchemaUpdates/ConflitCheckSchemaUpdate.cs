/*
 * Declares the conflict check schema module. It supplies one embedded schema file keyed
 * "ConflictCheck", makes no attribute changes, adds no hooks, and IsSupported is always true.
 * Files extracts from the assembly set in the constructor, the one containing this class.
 */
using CMS.Business.DataDriven.SchemaUpdate;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace CMS.SchemaUpdates
{
	public class ConflitCheckSchemaUpdate : ASchemaUpdate, ISchemaUpdate
	{
		public string Source { get { return "Conflict Check Module"; } }

		public ConflitCheckSchemaUpdate()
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
				// Each read builds a new dictionary; the value has the form of an embedded
				// resource name in this assembly.
				return new Dictionary<string, string>() {
					{ "ConflictCheck", "CMS.SchemaUpdates.SchemaFiles.ConflictCheck.schema.xml" },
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
