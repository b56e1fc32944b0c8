using System;
using System.Collections.Generic;
using System.Linq;
using CMS.Business.Configuration;
using CMS.Business.Util;
using CMS.Search.Data.Shared;
using Lucene.Net.Documents;

namespace CMS.Business.Search
{
	public interface ISearchMgmtSession : IConfigurableSession
	{
		#region Async Tasks

		/// <summary>
		/// Starts the background indexing process
		/// </summary>
		void						StartContentIndexingProcess();

		/// <summary>
		/// Stops the background indexing process
		/// </summary>
		void						StopContentIndexingProcess();

		/// <summary>
		/// Increments the number of attempts on queue item
		/// </summary>
		/// <param name="queueItemId">Queue item to increment attempts on</param>
		void						IncrementQueueItemAttempts(long queueItemId);

		/// <summary>
		/// Applies content found in the document binary - retrieved by processing
		/// </summary>
		/// <param name="documentId">Document identifier</param>
		/// <param name="content">Document content</param>
		void						ApplyDocumentIndexContent(int documentId, string content);

		/// <summary>
		/// This removes one queue item by its long id, while DeleteQueueItems removes a list of
		/// them.
		/// </summary>
		bool DeleteQueueItem(long searchQueueId);

		#region Action Queue Record Accessors

		/// <summary>
		/// Returns list of oldest 'maxRecords' queue items by 'priority'
		/// </summary>
		/// <param name="total">Maximum number of queue items to retrieve</param>
		/// <param name="priorityLevelToRetrieveTo">Priority level to retrieve to</param>
		/// <param name="modelId">Only retrieve queue items matching this model id</param>
		/// <returns>List of queue items</returns>
		IList<ISearchQueueItem>		GetQueueItems(int total, int priorityLevelToRetrieveTo, string modelId);

		/// <summary>
		/// Deletes a set of queue items
		/// </summary>
		/// <param name="searchQueueId">unique id identifying the queue item</param>
		/// <returns>a flag indicating the success of the delete</returns>
		bool							DeleteQueueItems(List<long> searchQueueId);

		/// <summary>
		/// The queue counts come back as a dictionary from a string key to an integer count.
		/// </summary>
		Dictionary<string, int>			GetQueueCountInfo();

		#endregion

		#endregion

		#region Query functions and utilities
		/// <summary>
		/// Constructs a new document that can be added to the index.
		/// Exposed for indexcontirbuters that need to wrap the core document.
		/// </summary>
		/// <param name="info">Information object to construct document from</param>
		/// <param name="modelId">Information object model id of model id for info object</param>
		/// <returns>Reference to new Lucene Docuemnt object</returns>
		Document					ConstructDocumentForAdd(IInfo info, string modelId);

		List<string>				GetReindexTaskStatuses();
		List<ReindexTaskDescriptor> GetReindexTasks();

		/// <summary>
		/// Validates a document version and reindexes document if required
		/// </summary>
		/// <param name="info">Information object to constructdocument from</param>
		/// <returns>True when the document was indexed, false if not</returns>
		bool						ValidateDocumentVersion(IInfo info);

		/// <summary>
		/// entityIndex defaults to false, so a caller that leaves it out gets that default.
		/// </summary>
		ISearchPagedResult			Search(ISearchDetails details, bool entityIndex = false);

		/// <summary>
		/// The Guid is the Id of the earlier paged result, and page picks the page to return.
		/// </summary>
		ISearchPagedResult			GetNextSearchResults(Guid id, int page);

		/// <summary>
		/// DisposeSearchResults is called with the same Guid once its results are no longer needed.
		/// </summary>
		void						DisposeSearchResults(Guid id);

		/// <summary>
		/// For each category the dictionary holds a pair of integers, returned beside the combined
		/// paged result.
		/// </summary>
		Tuple<Dictionary<string, Tuple<int, int>>, ISearchPagedResult> CombineCategorisedPagedResults(ISearchDetails searchDetails, List<Guid> resultsGuids);

		/// <summary>
		/// Used to Add/Update entries in the search index
		/// </summary>
		/// <param name="objToUpdate">Object to update index</param>
		/// <returns>true on success false on failure</returns>
		bool						Update(IInfo objToUpdate);

		/// <summary>
		/// Used to Add/Update entries in the search index
		/// </summary>
		/// <param name="objToAdd">Object to add to index</param>
		/// <returns>true on success false on failure</returns>
		bool						Add(IInfo objToAdd);

		/// <summary>
		/// Used to remove entries from the search index
		/// </summary>
		/// <param name="searchId">Search id that is uniquely used in the index</param>
		/// <returns>true on success, false on failure</returns>
		bool						Remove(string searchId);

		/// <summary>
		/// Clean and IndexAll act on the index as a whole and not on one object.
		/// </summary>
		void						Clean();

		/// <summary>
		/// The two sleep values are used inside and outside the busy window set by the start and
		/// end TimeSpans.
		/// </summary>
		void						IndexAll(string reindexTaskName, int sleepForQuiet, int sleepForBusy, TimeSpan busyIntervalStart, TimeSpan busyIntervalEnd);
		#endregion
		#region Content Index Retrievals

		/// <summary>
		/// Used to get the full content of a document from the index
		/// </summary>
		/// <param name="docId">document id</param>
		/// <returns>content from document</returns>
		string						GetSearchableContent(int docId);

		#endregion
		}
	}
