/*
 * Service fault for authentication failures; its three constructors pass the message and optional
 * inner exception straight to ServiceFault.
 */
using System;
using System.Security.Authentication;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Interface.Exceptions;
    
namespace LANBEREX.Infrastructure.Security
{
    [DataContract]
	public class AuthenticationFault : ServiceFault
	{
		public AuthenticationFault() : base() { }
		public AuthenticationFault(string message) : base(message) { }
		public AuthenticationFault(string message, Exception inner) : base(message, inner) { }
	}
}
