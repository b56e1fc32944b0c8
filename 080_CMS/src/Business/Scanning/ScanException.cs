/*
 * Wraps failures in the scanning business tier. The constructor that takes only an exception uses
 * that exception's full ToString text as the message and keeps it as the inner exception.
 */
using System;
using System.Runtime.Serialization;


namespace CMS.Business.Scanning
{
	[Serializable]
	public class ScanException : ApplicationException, ISerializable
	{
		public ScanException() : base(){}
		public ScanException(string msg) : base(msg){}
		public ScanException(string msg, Exception inner) : base(msg, inner){}
		/// <summary>
		/// Needed to rebuild the exception during deserialization.
		/// </summary>
		public ScanException(SerializationInfo info, StreamingContext context) : base(info, context){}
		public ScanException(Exception e) : base(e.ToString(), e){}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
	}
}
