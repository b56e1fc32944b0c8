namespace CMS.Business.Search
{
	/// <summary>
	/// Returned from RequiresIndex method - tells if the document requires to be indexed.
	/// </summary>
	public enum RequiresIndexResult
	{
		/// <summary>
		/// Document requires to be indexed
		/// </summary>
		REQUIRED,

		/// <summary>
		/// Document does not require to be indexed - indicated that the document_queue item can be removed 
		/// from the queue needing processing
		/// </summary>
		NOT_REQUIRED_DELETE,

		/// <summary>
		/// Document does not require to be indexed - indicated that the document_queue item needs to have 
		/// the attempt counter incremented
		/// </summary>
		NOT_REQUIRED_RETRY
	}
}
