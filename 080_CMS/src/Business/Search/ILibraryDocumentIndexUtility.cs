/*
 * Declares three indexing passes over library documents: whole documents, content only and tags
 * only. Each pass takes busy and quiet sleep values plus the quiet window's start and end times,
 * and each has its own status message property.
 */
using System;

using Lucene.Net.Index;
using Lucene.Net.Documents;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.QueryParsers;
using Lucene.Net.Search;
using Lucene.Net.Analysis;

using CMS.Business.Doc;
using CMS.Business.Search;
using CMS.Business.Util;
using CMS.Business.Client;
using CMS.Business.Exceptions;

namespace CMS.Business.Search
{
    public interface ILibraryDocumentIndexUtility
    {
        void IndexAllLibraryDocuments(int sleepBusy, int sleepQuiet, TimeSpan quietStart, TimeSpan quietEnd);
        void IndexAllLibraryDocumentsContent(int sleepBusy, int sleepQuiet, TimeSpan quietStart, TimeSpan quietEnd);
        void IndexAllLibraryDocumentsTags(int sleepBusy, int sleepQuiet, TimeSpan quietStart, TimeSpan quietEnd);
        string IndexAllStatusMessage { get; }
        string IndexAllContentMessage { get; }
        string IndexAllTagsMessage { get; }
    }
}
