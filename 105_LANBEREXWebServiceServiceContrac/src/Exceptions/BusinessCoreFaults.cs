/*
 * Defines the fault types sent back to service callers. Business-core faults carry an error code.
 * The other faults cover missing, stale, unauthorised or profile-service errors, and each passes
 * its message to ServiceFault.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.Exceptions;
using LANBEREX.WebService.ServiceContracts.BusinessCore.Constants;

namespace LANBEREX.WebService.ServiceContracts.Exceptions
{
	[DataContract]
	public class InvalidPropertyValueFault : BusinessCoreFault
	{
		/// <summary>
		/// Builds the message from the name; for example, "Amount" gives "Property 'Amount' has an
		/// invalid value."
		/// </summary>
		public InvalidPropertyValueFault(string propertyName)
			: base(string.Format("Property '{0}' has an invalid value.", propertyName))
		{
			this.PropertyName = propertyName;
		}

		[DataMember]
		public string PropertyName { get; private set; }
	}

	[DataContract]
	public class ProfileServiceFault : ServiceFault
	{
		public ProfileServiceFault(string message) : base(message)
		{
		}
	}

	[DataContract]
	public class BusinessCoreFault : ServiceFault
	{
		public BusinessCoreFault(string message) : base(message)
		{
		}

		/// <summary>
		/// This field is private, so only this class or the serializer can set it. No constructor
		/// here sets it, so a newly built fault carries 0.
		/// </summary>
		[DataMember]
		private int _errorCode;

        public BusinessCoreErrorCode ErrorCode
        {
            get
            {
                try
                {
                    return (BusinessCoreErrorCode)_errorCode;
                }
                catch
                {
                    return BusinessCoreErrorCode.GenericBusinessCoreException;
                }
            }
        }
	}

	[DataContract]
	public class MissingDataFault : ServiceFault
	{
		/// <summary>
		/// Formats, for example, "The Order with ID 42 no longer exists."; a null id formats as
		/// empty text.
		/// </summary>
		public MissingDataFault(string entity, object id)
			: base(string.Format("The {0} with ID {1} no longer exists.", entity, id))
		{
		}

		public MissingDataFault(string message)
			: base(message)
		{
		}
	}

	[DataContract]
	public class StaleDataFault : ServiceFault
	{
		/// <summary>
		/// This is the only fault here with a parameterless constructor.
		/// </summary>
		public StaleDataFault()
		{
		}

		public StaleDataFault(string message)
			: base(message)
		{
		}

		public StaleDataFault(string message, Exception inner)
			: base(message, inner)
		{
		}
	}

	[DataContract]
	public class AuthorisationFault : ServiceFault
	{
		public AuthorisationFault(string message)
			: base(message)
		{
		}
	}
}
