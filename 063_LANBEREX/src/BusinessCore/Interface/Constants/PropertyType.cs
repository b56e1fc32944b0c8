using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.BusinessCore.Interface.Constants
{
	/// <summary>
	/// Constants of the possible Property Types
	/// </summary>
	public enum PropertyType
	{
		/// <summary>
		/// Standard property that can be used anywhere.
		/// </summary>
		[EnumInfo("Standard property")]
		StandardProperty = 0,
		/// <summary>
		/// Property that has a matter association
		/// </summary>
		[EnumInfo("Matter property")]
		MatterProperty = 1,
		/// <summary>
		/// Property that has a supplier association
		/// </summary>
		[EnumInfo("Supplier property")]
		SupplierProperty = 2,
		/// <summary>
		/// Property that has a client association
		/// </summary>
		[EnumInfo("Client property")]
		ClientProperty = 3,
		/// <summary>
		/// Property that has a file association
		/// </summary>
		[EnumInfo("File property")]
		FileProperty = 4,
		/// <summary>
		/// Property that has a workflow association
		/// </summary>
		[EnumInfo("Workflow property")]
		WorkflowProperty = 5,
		/// <summary>
		/// Property that has an employee association
		/// </summary>
		[EnumInfo("Employee property")]
		EmployeeProperty = 6,
		/// <summary>
		/// Property that has a transaction association
		/// </summary>
		[EnumInfo("Transaction Property")]
		TransactionProperty = 7,
	}
}
