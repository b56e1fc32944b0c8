/*
 * Sorts Lucene search hits by a string field without regard to case. The source hands the search a
 * comparator sized to the hit count. The comparator keeps one value per queue slot. For each index
 * segment in turn, it loads every document's value of the field, so hits can be compared and
 * copied by segment-local doc id. All comparisons use ordinal case-insensitive order, so "apple"
 * and "APPLE" compare equal.
 */
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Util;
using System;

namespace CMS.Business.Search
{
    public class CaseInsensitiveFieldComparatorSource : FieldComparerSource
    {
        public override FieldComparer NewComparer(string field,
            int maxHits,
            int sortPos = 0,
            bool reverse = false)
        {
            // sortPos and reverse are not passed on; only the hit count and the field shape the
            // comparator.
            return new CaseInsensitiveFieldComparator(
                maxHits,
                field);
        }
    }

    public class CaseInsensitiveFieldComparator : FieldComparer<string>
    {
         private string[] values;
        private string[] currentReaderValues;
        private string bottom;
        private string top;
        private string field;

        public CaseInsensitiveFieldComparator(int numHits, string field)
        {
            values = new string[numHits];
            this.field = field;
        }

        public override int Compare(int slot1, int slot2)
        {
            return string.Compare(values[slot1], values[slot2], StringComparison.OrdinalIgnoreCase);
        }

        public override void SetBottom(int slot)
        {
            this.bottom = values[slot];
        }

        public override int CompareBottom(int doc)
        {
            // Positive when the weakest kept value sorts after the document's value. It reads the
            // current segment's array, so SetNextReader must have run for this segment first.
            return string.Compare(this.bottom, this.currentReaderValues[doc], StringComparison.OrdinalIgnoreCase);
        }

        public override void SetTopValue(string value)
        {
            this.top = value;
        }

        public override int CompareTop(int doc)
        {
            return string.Compare(this.top, this.currentReaderValues[doc], StringComparison.OrdinalIgnoreCase);
        }

        public override void Copy(int slot, int doc)
        {
            values[slot] = currentReaderValues[doc];
        }

        public override FieldComparer SetNextReader(AtomicReaderContext context)
        {
            BinaryDocValues terms = FieldCache.DEFAULT.GetTerms(context.AtomicReader, field, false);
            // One string per document in the segment, filled eagerly so that later lookups are
            // plain array reads; memory grows with the segment's MaxDoc.
            currentReaderValues = new string[context.AtomicReader.MaxDoc];
            for (int doc = 0; doc < currentReaderValues.Length; doc++) { BytesRef term = new BytesRef(); terms.Get(doc, term); currentReaderValues[doc] = term.Utf8ToString(); }
            return this;
        }

        public override string this[int slot]
        {
            get
            {
                return values[slot];
            }
        }
    }
}
