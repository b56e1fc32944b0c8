/*
 * Identifies one employee on one matter, optionally with a department, and normalises that
 * department on every assignment.
 */
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.Constants
{
	[DataContract]
	public struct MatterEmployeeKey
	{
		private long _matterID;

		[DataMember]
		public long MatterID
		{
			readonly get => _matterID;
			set => _matterID = value;
		}

		private long _employeeID;

		[DataMember]
		public long EmployeeID
		{
			readonly get => _employeeID;
			set => _employeeID = value;
		}
		
		private string employeeDepartment;

		[DataMember]
		public string EmployeeDepartment
		{
			get => employeeDepartment;
			// Blank or whitespace input becomes null and anything else is trimmed, so "  Tax " is
			// stored as "Tax".
			set
			{
				if (string.IsNullOrWhiteSpace(value))
				{
					employeeDepartment = null;
					return;
				}

				employeeDepartment = value.Trim();
			}
		}
	}
}
