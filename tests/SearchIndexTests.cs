/*
 * Builds a Lucene index in a throwaway folder and checks three things on it: accent-folded
 * matching, reopening an existing index to add to it, and case-insensitive sorting by name. Each
 * test makes a LuceneIndexer over two file-system directories under its own temporary root. It
 * writes documents through the indexer's writer with Add, commits, and then queries through the
 * indexer's searcher or reader. Ids turns the hits back into their stored ID values, so results
 * compare as plain lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CMS.Business.Search;
using Lucene.Net.Documents;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;
using Xunit;

namespace Program.Tests
{
    // 080: the CMS server's search index (LuceneIndexer, ASCIIFoldingAnalyzer and the name sort of
    // SearchMgmtSession) on Lucene.Net 4.8.
    public class SearchIndexTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID per instance keeps the tests apart: xUnit makes a new instance for each
        /// test, so no two tests share an index folder.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "search-" + Guid.NewGuid());

        public void Dispose()
        {
            System.IO.Directory.Delete(root, true);
        }

        LuceneIndexer NewIndexer()
        {
            // The first directory holds the searchable index and the second the entity one; both
            // sit under root, so Dispose removes them together.
            return new LuceneIndexer(new SimpleFSDirectory(new DirectoryInfo(Path.Combine(root, "index"))),
                new SimpleFSDirectory(new DirectoryInfo(Path.Combine(root, "entity"))));
        }

        static void Add(LuceneIndexer indexer, string id, string name, string content)
        {
            var document = new Document();
            // ID and name are stored unanalysed, so each is one exact term: Ids reads ID back
            // verbatim, and the name sort compares whole values.
            document.Add(new Field("ID", id, Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            document.Add(new Field("name", name, Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
            // Only the content field is analysed, so it alone is split into tokens and folded; the
            // queries in these tests search this field.
            document.Add(new Field(SearchConstants.CONTENT, content, Field.Store.YES, Field.Index.ANALYZED_NO_NORMS));
            indexer.IndexWriter().AddDocument(document);
        }

        static List<string> Ids(IndexSearcher searcher, TopDocs hits)
        {
            // ScoreDocs come in rank or sort order, so the list keeps the searcher's ordering for
            // the assertions.
            return hits.ScoreDocs.Select(h => searcher.Doc(h.Doc).Get("ID")).ToList();
        }

        [Fact]
        public void WrittenDocumentsAreFoundWithoutTheirAccents()
        {
            var indexer = NewIndexer();
            // Document 1 holds the accented word and document 2 only a longer word with the same
            // start. Folding turns "Café" into the token "cafe", while "cafeteria" stays a
            // different token, so searching "cafe" must return document 1 alone.
            Add(indexer, "1", "Menu", "The Café Royal lease");
            Add(indexer, "2", "Other", "A plain cafeteria contract");
            indexer.IndexWriter().Commit();

            // The query side folds with the same analyzer wrapper and stop words as the index
            // side, so accented and plain input reach the same terms.
            var analyzer = new ASCIIFoldingAnalyzer(new Lucene.Net.Analysis.Standard.StandardAnalyzer(LuceneVersion.LUCENE_30,
                new Lucene.Net.Analysis.Util.CharArraySet(LuceneVersion.LUCENE_30, new HashSet<string>(SearchConstants.STOP_WORDS), false)));
            var query = new MultiFieldQueryParser(LuceneVersion.LUCENE_30, new[] { SearchConstants.CONTENT }, analyzer).Parse("cafe");
            var searcher = indexer.IndexSearcher();
            Assert.Equal(new[] { "1" }, Ids(searcher, searcher.Search(query, null, 10)));
        }

        [Fact]
        public void AnExistingIndexIsOpenedAndAddedTo()
        {
            var indexer = NewIndexer();
            Add(indexer, "1", "First", "first");
            indexer.IndexWriter().Commit();
            // Disposing the first writer releases the index's write lock; without that, the second
            // indexer could not open a writer on the same directory.
            indexer.IndexWriter().Dispose();

            var reopened = NewIndexer();
            Add(reopened, "2", "Second", "second");
            reopened.IndexWriter().Commit();
            // Two documents show that the second indexer appended to the committed index instead
            // of starting a new one.
            Assert.Equal(2, reopened.IndexReader().NumDocs);
        }

        [Fact]
        public void NamesSortIgnoringCaseWhenMoreDocumentsMatchThanAreKept()
        {
            var indexer = NewIndexer();
            // Each name is also its ID. Ordinal order would rank upper-case B and D first, but
            // ignoring case the order is a, B, bb, c, D, so with two hits kept the result is a
            // then B.
            var names = new[] { "D", "c", "B", "a", "bb" };
            for (int i = 0; i < names.Length; i++)
            {
                Add(indexer, names[i], names[i], "x");
            }
            indexer.IndexWriter().Commit();

            var searcher = indexer.IndexSearcher();
            // Keeping two of five matches makes the comparator decide which documents enter the
            // top hits, not only how the kept ones are ordered; false means ascending.
            var hits = searcher.Search(new MatchAllDocsQuery(), null, 2,
                new Sort(new SortField("name", new CaseInsensitiveFieldComparatorSource(), false)));
            Assert.Equal(new[] { "a", "B" }, Ids(searcher, hits));
        }
    }
}
