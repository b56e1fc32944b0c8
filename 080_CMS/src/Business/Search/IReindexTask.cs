/*
 * Declares two delegate types: one receives a reindex task ID, the other a state message.
 */
using Lucene.Net.Search;
using Lucene.Net.Documents;

using CMS.Business.Doc;
using CMS.Business.IO;
using CMS.Business.Client;
using CMS.Business.Exceptions;
using CMS.Business.Util;

namespace CMS.Business.Search
{
    public delegate void IndexTaskCompletedEventArgs(int reindexTaskId);

    public delegate void ReindexTaskEventArgs(string stateMessage);
}
