namespace CMS.Business.Search
	{
	public interface IFileIndexer
		{
		/// <summary>
		/// Document extensions supported by this indexer
		/// </summary>
		System.Collections.Generic.List<string>	SupportedExtensions { get; }

		/// <summary>
		/// Retrieve the actual content from the document
		/// </summary>
		/// <param name="filePath">full location where file is stored in staging folder</param>
		/// <param name="documentName">value of DocumentDescriptionAttribute</param>
		/// <param name="altered">out parameter to indicate whether or not the original file was altered - i.e. a pdf watermarking was added</param>
		/// <returns>The content of the document</returns>
		string GetContent(string filePath, string documentName, ref bool altered);

		/// <summary>
		/// Retrieves the number of pages in the document
		/// </summary>
		/// <param name="filePath">full location where file is stored</param>
		/// <returns>Number of pages</returns>
		int GetPageCount(string filePath);
		}
	}
