using System.Collections.Generic;
using System.Reflection;

namespace CMS.Business.DataDriven.SchemaUpdate
{
	/// <summary>
	/// ISchemaUpdate defines a common interface  for schema updates. It can be implemented 
	/// by a Base Schema update instance usign information defined in XML or a Derived Schema update instance.
	/// Derived Schema updates are available to handle complex operations on particular modules that 
	/// are hard to describe in XML.
	/// </summary>
	public interface ISchemaUpdate
	{
		/// <summary>
		/// Source module symbolic name
		/// </summary>
		string							Source		{ get; }

		/// <summary>
		/// Defines the code module where this schema update is dfined. The reference is used to locate 
		/// modul resources (including SQL scripts be be executed).
		/// </summary>
		Assembly						ModuleAssembly	{ get; }

		/// <summary>
		/// If defined, files are copied into document manager directories as defined.
		/// </summary>
		List<SchemaAddFile>				Files { get; }
  
        /// <summary>
		/// Attributes to be removed.
		/// </summary>
		List<SchemaUpdateDefinition>	RemoveAttributes { get; }	
				
		/// <summary>
		/// Attributes to be added.
		/// </summary>
		List<SchemaUpdateDefinition>	AddAttributes { get; }

		/// <summary>
		/// VerifyAttributes is a third list of definitions kept apart from the lists of attributes
		/// to add and to remove.
		/// </summary>
		List<SchemaUpdateDefinition> VerifyAttributes { get; }

		/// <summary>
		/// HooksToAdd is a dictionary, so each key appears once and a repeated key holds only one
		/// value.
		/// </summary>
		Dictionary<string,string>		HooksToAdd { get; }

		/// <summary>
		/// True if this ISchemaUpdate instance can handle the schema update task to which it is attached.
		/// </summary>
		bool							IsSupported { get; }
	}
	}
