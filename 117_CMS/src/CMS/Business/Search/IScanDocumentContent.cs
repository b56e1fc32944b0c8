using CMS.Business.Search;

namespace CMS.Business.Search
	{
	/// <summary>
	/// Synchronously reads the text content of a scanned file.
	/// </summary>
	public interface IScanDocumentContent
		{
		// syncronous operations
		string ReadContent(string filename, string documentName);
		}
	}
