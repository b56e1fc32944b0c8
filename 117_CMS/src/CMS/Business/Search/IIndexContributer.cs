using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Search.Highlight;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Notification;

namespace CMS.Business.Search
{
	public interface IIndexContributer
	{
		ISearchMgmtSession SearchMgmtSession { set; }

		// version is a property used to determine if the schema and implementation of the index
		// is upto date. if not upto date then all documents are re-indexed
		string ModelVersion { get; }

		/// <summary>
		/// Determines if an information object requires indexing
		/// </summary>
		/// <param name="info">Information object to check</param>
		/// <returns>True if object requires indexing and false if not</returns>
		RequiresIndexResult RequiredIndexing(IInfo info);

		/// <summary>
		/// Indicates an info derived class that this contributer can index.
		/// This is the name of the class from the info descriptor
		/// </summary>
		string ModelId { get; }

		/// <summary>
		/// Type of information that this contributer can index.
		/// This can be any string, but convention is to use the lucene class name.
		/// </summary>
		string InfoType { get; }

		/// <summary>
		/// Constructs a document for adding to lucene.
		/// </summary>
		/// <param name="info">Information object to construct document from</param>
		/// <returns>Document object</returns>
		Document ConstructLuceneDocument(IInfo info);

		/// <summary>
		/// Constructs a document for adding to lucene with custom (document) content
		/// </summary>
		/// <param name="info">Information object to construct document from</param>
		/// <param name="content">Content of the document</param>
		/// <returns>Document object</returns>
		Document ConstructLuceneDocument(IInfo info, string content);

		/// <summary>
		/// Fields that must be indexed for this object
		/// </summary>
		List<string> SearchFields { get;}

		/// <summary>
		/// Notification class of the information object to be indexed.
		/// This field should be set to a NotificationClass element
		/// </summary>
		string NotifyClass { get; }

		/// <summary>
		/// Notification type that this index contributor reacts to
		/// </summary>
		NotificationType NotifyType { get; }

		/// <summary>
		/// Resolve an information object from an eventObject that comes from a notification event
		/// </summary>
		/// <param name="eventObject">Event object passed in with notification</param>
		/// <returns>Resolved inforamtion object</returns>
		IInfo ResolveInfo(object eventObject);

		/// <summary>
		/// The results come back keyed by int id in a ConcurrentDictionary, so they can be filled
		/// from more than one thread.
		/// </summary>
		ConcurrentDictionary<int, ISearchResult> BuildSearchResults(System.Collections.Generic.List<int> resultIds, ISearchDetails searchDetails, IUserInfo userInfo);

		/// <summary>
		/// Constructs the abstract (summary) for information that will persist in the search index.
		/// This is done here because the constructed search abstract can be used in documents where the content
		/// is known to be invalid
		/// </summary>
		/// <param name="info">Information object to construct abstract with</param>
		/// <returns>abstract for search results</returns>
		string ConstructAbstract(IInfo info);

		/// <summary>
		/// Retrieves a summary with keywords highlighted
		/// </summary>
		/// <param name="luceneDocument">Document to highlight</param>
		/// <param name="analyzer">Analyzer</param>
		/// <param name="highlighter">Highlighter</param>
		/// <returns>Summary with highlights</returns>
		string GetAbstract(Document luceneDocument, Analyzer analyzer, Highlighter highlighter);

		/// <summary>
		/// Reads sequentially all the indexed fields (keys) and retrieves their value (returns) from the document
		/// This build the list of (key) and (value) pairs that can be reported individually. This is intended for 
		/// advanced search
		/// </summary>
		/// <param name="luceneDocument">Document to retrieve indexed fields</param>
		/// <returns>Dictionary of key/value value indexed pairs</returns>
		Dictionary<string, string> GetIndexedFields(Document luceneDocument);
	}
	}
