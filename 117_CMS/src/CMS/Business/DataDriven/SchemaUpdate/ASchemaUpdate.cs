using System.Collections.Generic;
using System.IO;
using System.Reflection;
using CMS.Business.Util;

namespace CMS.Business.DataDriven.SchemaUpdate
{
	/// <summary>
	/// Base class for locating, executing and cleaning up schema changes
	/// to Install and Business data
	/// </summary>
	public abstract class ASchemaUpdate
	{

		/// <summary>
		/// Entities whose attributes are to be removed.
		/// </summary>
		/// <returns>List of <see cref="SchemaUpdateDefinition"/></returns>
		/// <remarks>SchemaChanges occur after the schema definition transition changes have been
		/// completed. This method allows there removal of any legacy attributes.
		/// Derived classes can override as required</remarks>
		public virtual List<SchemaUpdateDefinition> RemoveAttributes
		{
			// Null means there are no attributes to remove, so callers must check for null before
			// enumerating.
			get { return null; }
		}

		/// <summary>
		/// A list of files either to be extracted or added to the database.
		/// </summary>
		/// <remarks>
		/// The LHS represents the in transient file to be added or if RHS is empty the name under which it should be added to the DB
		/// The RHS - embedded resource in the current assembly. If empty then TempPath property should contain the filepath.
		/// All resources should be located in the same namespace </remarks>
		public virtual Dictionary<string, string> SchemaFileList { get; set; }

		/// <summary>
		/// Extract the schema file from the assembly
		/// </summary>
		/// <param name="assembly">Assembly</param>
		/// <returns>A schema to be added to the database</returns>
		public virtual List<SchemaAddFile> ExtractSchemaDefinitionFromAssembly(Assembly assembly)
		{
			// Resources that are missing are skipped, so the result may hold fewer entries than
			// SchemaFileList, or none at all.
			List<SchemaAddFile> schema = new List<SchemaAddFile>();

            // SchemaFileList has no default value, so it must be set before this is called or the
            // foreach throws NullReferenceException.
            foreach (KeyValuePair<string, string> item in SchemaFileList)
			{
				CMSLogger.Logger.Info(string.Format("Attempting to extract file {0} from {1}", item.Value, assembly.GetName())); ;
				string source = string.Empty;
				
				
				// Key is the name under which the file is stored; Value is the manifest resource
				// name and must match it exactly, namespace included.
				using (Stream inStream = assembly.GetManifestResourceStream(item.Value))
				{
					if (inStream == null)
					{
						CMSLogger.Logger.Error("File " + item.Value + " not found");
						// A missing resource is logged and skipped rather than thrown, so
						// extraction carries on with the next entry.
						continue;
					}
					using (StreamReader sr = new StreamReader(inStream))
					{
						source = sr.ReadToEnd();
					}
					// The whole resource is read into memory as text, using the reader's default
					// encoding detection.
					schema.Add(new SchemaAddFile(item.Key, source));
					CMSLogger.Logger.Info(string.Format("File {0} extracted from {1}", item.Value, assembly.GetName()));
				}
			}
			return schema;
		}
	}
}
