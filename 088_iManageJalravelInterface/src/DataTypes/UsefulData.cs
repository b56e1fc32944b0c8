/*
 * Serializable data holders describing iManage custom fields, how they map to aliases,
 * descriptions and object types, and which case type maps to which iManage identifier.
 */
using log4net;
using System;

namespace iManage.Jalravel.Interface.DataTypes
{
	[Serializable]
	public class iManageCustomField
	{
		public string Name { get; set; }
		public iManageFieldType Type { get; set; }

		/// <summary>
		/// Returning Name makes a field show as its name wherever it is turned into text, such as
		/// in list controls.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}

		public bool Validated { get; set; }
		public bool NeedParent { get; set; }
	}

	[Serializable]
	public class iManageFieldMap
	{
		public iManageCustomField iManageField { get; set; }
		public string Alias { get; set; }
		public string Description { get; set; }
		public int ObjectType { get; set; }
	}

	[Serializable]
	public class iManageProfileMap
	{
		public string EvolveCaseType { get; set; }
		public string iManageld { get; set; }
	}
}
