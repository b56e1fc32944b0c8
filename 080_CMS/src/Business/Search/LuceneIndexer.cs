/*
 * Holds two Lucene indexes, a main one and an entity one, each behind one IndexWriter that is
 * created lazily on first use. Readers and searchers are near-real-time readers taken from the
 * writer, so they see its uncommitted changes. Each call opens a new reader, while the writer is
 * kept for the life of the object.
 */
using System;

using Lucene.Net;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Store;
using Lucene.Net.Index;
using System.IO;
using Lucene.Net.Util;
using System.Collections.Generic;
using Lucene.Net.Search;

namespace CMS.Business.Search
{
    /// <summary>
    /// Create lucene document index and indexWriter
    /// </summary>
    public class LuceneIndexer
    {
        private Lucene.Net.Index.IndexWriter indexWriter;
        private Lucene.Net.Index.IndexWriter entityIndexWriter;
        private Lucene.Net.Store.Directory directory;
        private Lucene.Net.Store.Directory entityDirectory;

        public LuceneIndexer(Lucene.Net.Store.Directory directory, Lucene.Net.Store.Directory entityDirectory)
        {
            this.directory = directory;
            this.entityDirectory = entityDirectory;
        }

        public Lucene.Net.Index.IndexWriter IndexWriter()
        {
            if (indexWriter == null)
            {
                // check if index files exist
                bool createIndex = DirectoryReader.IndexExists(directory);

                // createIndex is true when an index is already present, which selects APPEND; a
                // directory without an index gets CREATE. Text goes through StandardAnalyzer,
                // which removes SearchConstants.STOP_WORDS with case-sensitive matching
                // (ignoreCase false), and that analyzer is wrapped in ASCIIFoldingAnalyzer.
                indexWriter = new IndexWriter(this.directory, new IndexWriterConfig(LuceneVersion.LUCENE_30, new ASCIIFoldingAnalyzer(new StandardAnalyzer(LuceneVersion.LUCENE_30, new Lucene.Net.Analysis.Util.CharArraySet(LuceneVersion.LUCENE_30, new HashSet<String>(SearchConstants.STOP_WORDS), false)))) { OpenMode = !createIndex ? OpenMode.CREATE : OpenMode.APPEND });
            }
            return indexWriter;
        }

        public Lucene.Net.Index.IndexWriter EntityIndexWriter()
        {
            if (entityIndexWriter == null)
            {
                // check if index files exist
                bool createIndex = DirectoryReader.IndexExists(entityDirectory);

                // Uses the same analyzer chain and open-mode rule as the main writer, so both
                // indexes analyse text alike.
                entityIndexWriter = new IndexWriter(this.entityDirectory, new IndexWriterConfig(LuceneVersion.LUCENE_30, new ASCIIFoldingAnalyzer(new StandardAnalyzer(LuceneVersion.LUCENE_30, new Lucene.Net.Analysis.Util.CharArraySet(LuceneVersion.LUCENE_30, new HashSet<String>(SearchConstants.STOP_WORDS), false)))) { OpenMode = !createIndex ? OpenMode.CREATE : OpenMode.APPEND });
            }
            return entityIndexWriter;
        }

        public Lucene.Net.Index.IndexReader IndexReader()
        {
            // GetReader(true) applies pending deletes. Each call opens another reader, which the
            // caller must dispose.
            return IndexWriter().GetReader(true);
        }

        public Lucene.Net.Index.IndexReader EntityIndexReader()
        {
            return EntityIndexWriter().GetReader(true);
        }

        public Lucene.Net.Search.IndexSearcher IndexSearcher()
        {
            // Each searcher wraps a fresh reader that this class keeps no reference to and never
            // disposes.
            return new IndexSearcher(IndexWriter().GetReader(true));
        }

        public Lucene.Net.Search.IndexSearcher EntityIndexSearcher()
        {
            return new IndexSearcher(EntityIndexWriter().GetReader(true));
        }
    }
}
