/*
 * A general service fault built either from a message or from an existing exception.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.Exceptions;

namespace LANBEREX.WebService.ServiceContracts.Infrastructure.Exceptions
{
	[DataContract]
	public class GenericServiceFault : ServiceFault
	{
		public GenericServiceFault(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Reuses ex.Message and keeps ex as the inner exception.
		/// </summary>
		public GenericServiceFault(System.Exception ex)
			: base(ex.Message, ex)
		{
		}
	}
}
