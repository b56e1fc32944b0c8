/*
 * Orders documents by Modified time, oldest first.
 */
using System.Collections.Generic;

namespace CMS.Business.Doc {
    public class DocumentModifiedDateComparison : IComparer<IDocumentInfo> {
        public int Compare(IDocumentInfo x, IDocumentInfo y) {
            // A null x sorts before y, and a null y sorts after x.
            if (x == null)
                return -1;

            if (y == null)
                return 1;

            if (x.Modified.Ticks == y.Modified.Ticks)
                return 0;

            if (x.Modified.Ticks < y.Modified.Ticks)
                return -1;

            return 1;
        }
    }
}
