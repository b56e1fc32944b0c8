/*
 * Wraps an EmployeeMatter so its employee appears as a FormattedEmployee and its association type
 * as a DirectedAssociationType. The inner record's references are kept in step when either is
 * reassigned.
 */
using System.Runtime.Serialization;

using Microsoft.Practices.CompositeUI;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;

using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.BusinessCore.BusinessEntities
{
	[DataContract]
	public class FormattedEmployeeMatter : EmployeeMatterDecorator

	{
		#region Constructors

		public FormattedEmployeeMatter() : this(new EmployeeMatter())
		{
		}

		public FormattedEmployeeMatter(EmployeeMatter inner) : base(inner)
		{
			if (inner.Employee != null)
			{
				formattedEmployee = new FormattedEmployee(inner.Employee);
			}

			if (inner.AssociationType != null)
			{
				formattedAssociationType = new DirectedAssociationType(inner.AssociationType, false);
			}
			else
			{
				// Without a loaded AssociationType object, the wrapper is built from
				// AssociationTypeID alone.
				formattedAssociationType = new DirectedAssociationType(inner.AssociationTypeID, false);
			}
		}

		#endregion

		#region Properties
		[DataMember] private FormattedEmployee formattedEmployee;
		[DataMember] private DirectedAssociationType formattedAssociationType;

		public DirectedAssociationType AssociationType
		{
			get { return formattedAssociationType; }
			set
			{
				formattedAssociationType = value;
				// Unlike Employee, this setter raises no change notification.
				base.AssociationType = value.Inner;
			}
		}

		public FormattedEmployee Employee
		{
			get { return formattedEmployee; }
			set
			{
				// Only a different employee updates the inner record and raises Employee;
				// EmployeeFullName gets no separate notification.
				if (formattedEmployee != value)
				{
					formattedEmployee = value;
					base.Employee = value == null ? null : value.Inner;
					NotifyPropertyChanged("Employee");
				}
			}
		}

		public string EmployeeFullName
		{
			get
			{
				if (formattedEmployee == null)
					return null;

				return formattedEmployee.FullName;
			}
		}
		#endregion
		
		/// <summary>
		/// Returns null when there is no employee.
		/// </summary>
		public override string ToString()
		{
			return EmployeeFullName;
		}
	}
}
