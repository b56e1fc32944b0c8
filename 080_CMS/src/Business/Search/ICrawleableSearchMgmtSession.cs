using System.Collections.Generic;
using Lucene.Net.Documents;
using CMS.Business.Exceptions;
using CMS.Business.User;
using CMS.Business.Configuration;

namespace CMS.Business.Search
{
    /// <summary>
    /// This is an extension to ISearchMgmtSession that supports the crawling functionality
    /// of the Lucene index.
    /// </summary>
    public interface ICrawleableSearchMgmtSession : ISearchMgmtSession, IConfigurableSession
    {
        /// <summary>
        /// Crawl the Lucene index starting at document 'from' to document 'to' and test each document for 
		/// invalid documents and execute required actions on documents. Index crawl actions are executed in 
		/// order:
        /// ==========================================================.
		/// <br/>
		/// "Removal of old temporary documents" action.<br/>
		/// "Removal of documents that no longer exist in the RDBMS." action.<br/>
		/// NOTE: IIndexCrawlerAction.ProcessIndexCrawlCompletion is called for both of these actions
		/// after a previous complete index crawl has occured.
		/// <br/>
		/// "Update reference index" action. Lucene Document Source field will be None Or ClientMatter And Is 
		/// Type fields will be Reference. This action updates Lucene Index Document Category field wth the 
		/// Xref field.<br/>
		/// First block.<br/>
		/// "Update index from metadata" action. Lucene Document Category field will contain the value of 
		/// "ClientMatter".<br/>
		/// Duplicate cross references block.<br/>
		/// "Generation of reference index" action. All documents will be tested by this action. Lucene Index 
		/// Document Category field will contain the combined values of the Client, Matter, Checksum and 
		/// ReferenceType fields separate by "-". This action compares the checksum of each reference type 
		/// document to see if any of the document's content has changed. If it has, it then adds all the 
		/// references back to the reference table for the selected document and adds to a list of non-existent 
		/// cross-references.<br/>
		/// Second block.<br/>
		/// "Check for non-existent cross references" action. This action checks for documents that cross 
		/// reference each other. Lucene Document Source field will be ClientMatter And Is Type field will be 
		/// Document. This action updates the ReferenceType field in the documents with the XRef field of the 
		/// cross references found in the document. This action will also only check documents listed in the 
		/// non-existent cross-references list.<br/>
		/// "Removal of invalid or duplicate reference Lucene documents" action. Removes any reference 
		/// documents that no longer exist in the RDBMS or are duplicated. <br/>
		/// NOTE: IIndexCrawlerAction.ProcessIndexCrawlCompletion is called for both of these actions.
		/// </summary>
        /// <param name="from">start document number.</param>
        /// <param name="to">end document number.</param>
        /// <returns>Index crawl results.</returns>
        List<IndexCrawlResult> Crawl(int from, int to);

		/// <summary>
		/// Gets the Max Document Count of documents in Lucene
		/// </summary>
		int LuceneMaxDocumentCount { get; }

        /// <summary>
        /// Allows boost strapping of completion actions should a complete crawl of the index be performed
        /// previously but could not perform completion actions.
        /// 
        /// If an actions completion handler returns remove action = true then this action is removed
        /// from the list of actions to be executed in the crawler.
        /// The purpose of an actions ProcessIndexCrawlCompletion is to execute one or more proceeding actions such
        /// that all actions belonging to a single container can be executed and then be removed such that actions
        /// which serve no purpose are not executed more than once.
        /// </summary>
        void ProcessIndexCrawlCompletion();	
        
		/// <summary>
        /// Retrieves the number of actions registered.
        /// </summary>
        int CrawlActionCount { get; }
    }
}
