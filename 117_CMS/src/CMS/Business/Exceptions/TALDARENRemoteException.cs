using System;
using System.Runtime.Remoting;
using System.Runtime.Serialization;

namespace CMS.Business.Exceptions
{
	/// <summary>
	///  Replacement for RemotingException, which is sealed and causes known issues
	///  with serialization of the _ClassName, _Message fields (CASEMAP-3328)
	///
	/// Only TALDARENRemoteExceptions should be thrown in the ServerAccess library since any sort of remoting
	/// exception will cause a WCF fault and ruin the whole reason we're trying to catch the
	/// exceptions we do in the first place!
	/// </summary>
	[Serializable]
	public class CMSRemoteException : RemotingException, ISerializable
	{
		/// <summary>
		/// Message is kept here and serialized by this class itself, so it is rebuilt without
		/// relying on the base class fields.
		/// </summary>
		string _internalMessage = string.Empty;

		public CMSRemoteException()
		{
			_internalMessage = string.Empty;
		}

		public CMSRemoteException( string message ) : base( message )
		{
			_internalMessage = message;
		}

		/// <summary>
		/// Only _internalMessage is restored; base fields such as the stack trace are not written,
		/// so they are lost across serialization.
		/// </summary>
		public CMSRemoteException( SerializationInfo info, StreamingContext context )
		{
			_internalMessage = (string)info.GetValue( "_internalMessage", typeof(string) );
		}

		/// <summary>
		/// base.GetObjectData is not called, so only the message is written.
		/// </summary>
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AddValue( "_internalMessage", _internalMessage );
		}

		/// <summary>
		/// Overridden so the message comes from the serialized field after a round trip.
		/// </summary>
		public override string Message
		{
			get { return _internalMessage; }
		}
	}
}
