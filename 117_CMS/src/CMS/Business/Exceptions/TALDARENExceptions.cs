/*
 * Declares the exception types the business layer throws, in three families: data and
 * business-rule errors based on CMSException, which keep ApplicationException's ordinary
 * serialization; FindException, based on TALDARENRemotingException and so on RemotingException;
 * and session, license, search and web errors based on CMSRemoteException, which serializes only
 * its message. Every type is marked Serializable and has a constructor taking SerializationInfo
 * and StreamingContext, so each can be rebuilt after crossing a serialization boundary. The types
 * hold no state of their own and differ only by class, so handlers tell them apart by catch type.
 * Only CMSException and TALDARENRemotingException accept an inner exception.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Serialization;

namespace CMS.Business.Exceptions
{
	/// <summary>
	/// Root of the business errors; the serialization constructor and GetObjectData just defer to
	/// the base.
	/// </summary>
	[Serializable]
	public class CMSException : ApplicationException, ISerializable
	{
		/// <summary>
		/// With no message, ApplicationException supplies the framework's default message text.
		/// </summary>
		public CMSException()
		: base() {}

		public CMSException( string msg )
			: base( msg ) {}

		/// <summary>
		/// This is the only CMSException constructor that keeps a cause; the subclasses below have
		/// no such overload, so wrapping an underlying error means throwing CMSException itself.
		/// </summary>
		public CMSException( string msg, Exception inner )
			: base( msg, inner ) {}

		public CMSException( SerializationInfo info, StreamingContext context )
			: base( info, context ) { }

		/// <summary>
		/// Adds nothing to the base data; any extra field written here would need a matching read
		/// in the serialization constructor above.
		/// </summary>
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );
		}
	}

	/// <summary>
	/// Based directly on RemotingException with the base serialization, unlike
	/// TALDARENRemoteException, which writes its own fields.
	/// </summary>
	[Serializable]
	public class TALDARENRemotingException : RemotingException
	{
		/// <summary>
		/// Uses the RemotingException default constructor, so Message is the framework's default
		/// text, not the empty string a CMSRemoteException gives.
		/// </summary>
		public TALDARENRemotingException()
		
			: base() {}

		public TALDARENRemotingException( string msg )
			: base( msg ) {}

		/// <summary>
		/// Keeps the inner exception, which the CMSRemoteException family cannot carry.
		/// </summary>
		public TALDARENRemotingException( string msg, Exception inner )
			: base( msg, inner ) {}

		public TALDARENRemotingException( SerializationInfo info, StreamingContext context )
			: base( info, context ) { }

		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );
		}
	}

	/// <summary>
	/// Business-rule errors derive from TALDARENException; session, license and authorization
	/// errors further down derive from TALDARENRemoteException.
	/// </summary>
	[Serializable]
	public class CreateException : CMSException, ISerializable
	{
		/// <summary>
		/// A distinct type so callers can tell a failed create apart from DeleteException or
		/// UpdateException, which share the same base.
		/// </summary>
		public CreateException()
			: base() {}

		public CreateException( string msg )
			: base( msg ) {}

		/// <summary>
		/// The serialization constructor must exist for the exception to deserialize after crossing
		/// a process boundary.
		/// </summary>
		public CreateException( SerializationInfo info, StreamingContext context )
			: base( info, context ) { }

	}

	[Serializable]
	public class ArchiveCaseUnderatkingHeldException : CMSException
	{
		/// <summary>
		/// Does not restate ISerializable like its siblings, but inherits it from CMSException, so
		/// it serializes the same way.
		/// </summary>
		public ArchiveCaseUnderatkingHeldException()
			: base() { }

		public ArchiveCaseUnderatkingHeldException( string msg )
			: base( msg ) { }

		public ArchiveCaseUnderatkingHeldException( SerializationInfo info, StreamingContext context )
			: base( info, context ) { }

	} 

	[Serializable]
	public class DeleteException : CMSException, ISerializable
	{
		public DeleteException()
			: base() {}

		public DeleteException( string msg )
			: base( msg ) {}

		public DeleteException( SerializationInfo info, StreamingContext context )
			: base( info, context ) { }

	}

	[Serializable]
	public class UpdateException : CMSException, ISerializable
	{
		public UpdateException()
			: base() {}

		public UpdateException( string msg )
			: base( msg ) {}

		public UpdateException( SerializationInfo info, StreamingContext context )
			: base( info, context ) { }

	}

	[Serializable]
	public class OverwriteException : CMSException, ISerializable
	{
		public OverwriteException()
			: base() { }

		public OverwriteException( string msg )
			: base( msg ) { }

		public OverwriteException( SerializationInfo info, StreamingContext context )
			: base( info, context ) { }

	}

	[Serializable]
	public class AlreadyExistsException : CMSException, ISerializable
	{
		public AlreadyExistsException()
			: base() {}

		public AlreadyExistsException( string msg )
			: base( msg ) {}

		public AlreadyExistsException( SerializationInfo info, StreamingContext context )
			: base( info, context ) { }

	}

	[Serializable]
	public class AlreadyRunningException : CMSException, ISerializable
	{
		public AlreadyRunningException()
			: base() {}

		public AlreadyRunningException( string msg )
			: base( msg ) {}

		public AlreadyRunningException( SerializationInfo info, StreamingContext context )
			: base( info, context ) { }

	}

	/// <summary>
	/// Unlike the other data-access errors, this one derives from TALDARENRemotingException, so
	/// catch blocks for TALDARENException do not catch it.
	/// </summary>
	[Serializable]
	public class FindException : TALDARENRemotingException
	{
		/// <summary>
		/// Because the base is RemotingException, serialization keeps the message and the
		/// framework's stack trace data, unlike the CMSRemoteException types.
		/// </summary>
		public FindException()
			: base() { }

		public FindException( string msg )
			: base( msg ) { }

		public FindException( SerializationInfo info, StreamingContext context )
			: base( info, context ) { }
	}

	[Serializable]
	public class RetrieveException : CMSException, ISerializable
	{
		public RetrieveException()
			: base() { }

		public RetrieveException( string msg )
			: base( msg ) { }

		public RetrieveException( SerializationInfo info, StreamingContext context )
			: base( info, context ) { }
	}

	[Serializable]
	public class ValidationException : CMSException, ISerializable
	{
		public ValidationException()
			: base() { }

		public ValidationException( string msg )
			: base( msg ) { }

		public ValidationException( SerializationInfo info, StreamingContext context )
			: base( info, context ) { }
	}

	/// <summary>
	/// Deserialization of this and the subclasses below restores only the message, through
	/// TALDARENRemoteException.
	/// </summary>
	[Serializable]
	public class InvalidLogonException : CMSRemoteException
	{
		/// <summary>
		/// Message is an empty string here, because the CMSRemoteException default constructor sets
		/// the stored message to empty.
		/// </summary>
		public InvalidLogonException()
			: base() {}

		/// <summary>
		/// The text goes both to the RemotingException base and to the field that Message returns,
		/// so Message reads the same before and after a round trip.
		/// </summary>
		public InvalidLogonException( string msg )
			: base( msg ) {}

		public InvalidLogonException( SerializationInfo info, StreamingContext context )
			: base( info, context ) { }
	}

	[Serializable]
	public class LicenseException : CMSRemoteException
	{
		/// <summary>
		/// A catch for this type also catches NoLicenseLogonException, which derives from it.
		/// </summary>
		public LicenseException()
			: base() { }

		public LicenseException( string msg )
			: base( msg ) { }

		public LicenseException( SerializationInfo info, StreamingContext context )
			: base( info, context ) { }
	}

	/// <summary>
	/// Derives from LicenseException, so handlers for license errors also catch it.
	/// </summary>
	[Serializable]
	public class NoLicenseLogonException : LicenseException
	{
		/// <summary>
		/// A catch clause for this type must come before one for LicenseException; the reverse
		/// order does not compile.
		/// </summary>
		public NoLicenseLogonException()
			: base() { }

		public NoLicenseLogonException( string msg )
			: base( msg ) { }

		public NoLicenseLogonException( SerializationInfo info, StreamingContext context )
			: base( info, context ) { }
	}

	[Serializable]
	public class NotLoggedOnException : CMSRemoteException
	{
		public NotLoggedOnException()
			: base() {}

		public NotLoggedOnException( string msg )
			: base( msg ) {}

		public NotLoggedOnException( SerializationInfo info, StreamingContext context )
			: base( info, context ) { }
	}

	[Serializable]
	public class NotInitialisedException : CMSRemoteException
	{
		public NotInitialisedException()
			: base() {}

		public NotInitialisedException( string msg )
			: base( msg ) {}

		public NotInitialisedException( SerializationInfo info, StreamingContext context )
			: base( info, context ) { }
	}

	[Serializable]
	public class SearchTextException : CMSRemoteException
	{
		public SearchTextException()
			: base() { }

		public SearchTextException( string msg )
			: base( msg ) { }

		public SearchTextException( SerializationInfo info, StreamingContext context )
			: base( info, context ) { }
	}

	/// <summary>
	/// Travels like the other remote exceptions and keeps only its message after serialization.
	/// </summary>
	[Serializable]
	public class CMSLuceneTooManyClausesException : CMSRemoteException
	{
		/// <summary>
		/// With no inner-exception overload, any detail about a cause has to go into the message,
		/// the only state that survives serialization.
		/// </summary>
		public CMSLuceneTooManyClausesException()
			: base() { }

		public CMSLuceneTooManyClausesException( string msg )
			: base( msg ) { }

		public CMSLuceneTooManyClausesException( SerializationInfo info, StreamingContext context )
			: base( info, context ) { }
	}

	// Web
	[Serializable]
	public class PageExpiredException : CMSRemoteException
	{
		public PageExpiredException()
			: base() { }

		public PageExpiredException( string msg )
			: base( msg ) { }

		public PageExpiredException( SerializationInfo info, StreamingContext context )
			: base( info, context ) { }
	}

	[Serializable]
	public class UserCancelledException : CMSRemoteException
	{
		public UserCancelledException()
			: base() { }

		public UserCancelledException( string msg )
			: base( msg ) { }

		public UserCancelledException( SerializationInfo info, StreamingContext context )
			: base( info, context ) { }
	}

	[Serializable]
	public class UserRoleInUseException : CMSRemoteException
	{
		public UserRoleInUseException()
			: base()
		{ }

		public UserRoleInUseException( string msg )
			: base( msg )
		{ }

		public UserRoleInUseException( SerializationInfo info, StreamingContext context )
			: base( info, context ) {}
	}

	/// <summary>
	/// Separate from NotAuthenticatedException and NotLoggedOnException; the three share only
	/// CMSRemoteException, so a handler for one does not catch the others.
	/// </summary>
	[Serializable]
	public class NotAuthorizedException : CMSRemoteException
	{
		public NotAuthorizedException()
			: base() { }

		public NotAuthorizedException( string msg )
			: base( msg ) { }

		public NotAuthorizedException( SerializationInfo info, StreamingContext context )
			: base( info, context ) { }
	}

	[Serializable]
	public class NotAuthenticatedException : CMSRemoteException
	{
		public NotAuthenticatedException()
			: base() { }

		public NotAuthenticatedException( string msg )
			: base( msg ) { }

		public NotAuthenticatedException( SerializationInfo info, StreamingContext context )
			: base( info, context ) { }
	}

	/// <summary>
	/// An exception that is thrown when an attempt is made to convert a message to event that has already been converted.
	/// </summary>
	[Serializable]
	public class AlreadyConvertedException : CMSRemoteException
	{
		/// <summary>
		/// Has no fields, so which message was already converted can be told only through the
		/// message text.
		/// </summary>
		public AlreadyConvertedException()
			: base() { }

		public AlreadyConvertedException( string msg )
			: base( msg ) { }

		public AlreadyConvertedException( SerializationInfo info, StreamingContext context )
			: base( info, context ) { }
	}

	/// <summary>
	/// Exception for when an underatking is declared as a record.
	/// </summary>
	[Serializable]
	public class DeclaredAsRecordException : CMSRemoteException
	{
		/// <summary>
		/// The constructors only pass through; all behaviour, including the Message override, comes
		/// from CMSRemoteException.
		/// </summary>
		public DeclaredAsRecordException()
			: base()
		{ }

		public DeclaredAsRecordException( string msg )
			: base( msg )
		{ }

		public DeclaredAsRecordException( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{ }
	}
}
