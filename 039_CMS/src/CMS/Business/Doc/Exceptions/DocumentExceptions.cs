using System;
using System.Runtime.Serialization;
using CMS.Business.Exceptions;

namespace CMS.Business.Doc.Exceptions
{
	[Serializable]
	public class DocumentReadException : CMSException
	{
		public DocumentReadException() : base()
		{
		}

		public DocumentReadException(string msg) : base(msg)
		{
		}

		/// <summary>
		/// Needed so the exception can be rebuilt after crossing a serialization boundary.
		/// </summary>
		public DocumentReadException(SerializationInfo info, StreamingContext context) : base(info, context)
		{ }
	}

	[Serializable]
	public class DocumentExistsException : CMSException
	{
		public DocumentExistsException() : base()
		{
		}

		public DocumentExistsException(string msg)
			: base(msg)
		{
		}

		public DocumentExistsException(SerializationInfo info, StreamingContext context) : base(info, context)
		{ }
	}

	/// <summary>
	/// To be thrown when a content management operation on a document fails because the document doesn't exist.
	/// An example would be trying to move a non-existant document
	/// </summary>
	[Serializable]
	public class DocumentNotExistsException : CMSException
	{
		public DocumentNotExistsException()
			: base()
		{ }

		public DocumentNotExistsException(string msg)
			: base(msg)
		{ }

		public DocumentNotExistsException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
	}

	/// <summary>
	/// Base class for failures reported across a remote call.
	/// </summary>
	[Serializable]
	public class FileTooLargeException : CMSRemoteException
	{
		/// <summary>
		/// Default message, used as a key string rather than readable text.
		/// </summary>
		public static string MESSAGE = "FileTooLarge";

		public FileTooLargeException() : 	base(MESSAGE)
		{}

		public FileTooLargeException(string msg) : base(msg)
		{ }

		public FileTooLargeException(SerializationInfo info, StreamingContext context) : base(info, context)
		{ }
	}

	[Serializable]
	public class FileOpenException : CMSRemoteException
	{
		public FileOpenException() : base()
		{ }

		public FileOpenException(string msg) : base(msg)
		{ }

		public FileOpenException(SerializationInfo info, StreamingContext context) : base(info, context)
		{ }
	}

	[Serializable]
	public class FileUploadException : CMSRemoteException
	{
		public FileUploadException() : base()
		{ }

		public FileUploadException(string msg) : base(msg)
		{ }

		public FileUploadException(SerializationInfo info, StreamingContext context) : base(info, context)
		{ }
	}

	[Serializable]
	public class FileDownloadException : CMSRemoteException
	{
		public FileDownloadException()
			: base()
		{ }

		public FileDownloadException(string msg)
			: base(msg)
		{ }

		public FileDownloadException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
	}

	[Serializable]
	public class DocumentNotCheckedOutException : CMSRemoteException
	{
		/// <summary>
		/// Document name is extra detail set by the thrower; it stays null unless assigned.
		/// </summary>
		private string _docName = null;

		public DocumentNotCheckedOutException() : base()
		{ }

		public DocumentNotCheckedOutException(string msg) : base(msg)
		{ }

		public DocumentNotCheckedOutException(SerializationInfo info, StreamingContext context) : base(info, context)
		{ }

		public string DocumentName
		{
			get { return _docName; }
			set { _docName = value; }
		}

	}

    /// <summary>
    /// To be thrown when an operation is denied because a document is checked out by another user.  
    /// Two examples would be trying to move or checkin a document that is checked out by 
    /// another user.
    /// </summary>
    [Serializable]
    public class DocumentCheckedOutException : CMSRemoteException
    {
        public DocumentCheckedOutException() : base()
        { }

        public DocumentCheckedOutException(string msg) : base(msg)
        { }

        public DocumentCheckedOutException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }


	/// <summary>
	/// To be thrown when a move or copy operation requires a user to have create rights in the DESTINATION,
	/// but the user doesn't have them.
	/// </summary>
	[Serializable]
	public class DestinationFolderException : CMSRemoteException
	{
		/// <summary>
		/// Document name stays null unless the thrower assigns it.
		/// </summary>
		private string _docName = null;

		public DestinationFolderException() : base()
		{ }

		public DestinationFolderException(string msg) : base(msg)
		{ }

		public DestinationFolderException(SerializationInfo info, StreamingContext context) : base(info, context)
		{ }

		public string DocumentName
		{
			get { return _docName; }
			set { _docName = value; }
		}
	}
}
