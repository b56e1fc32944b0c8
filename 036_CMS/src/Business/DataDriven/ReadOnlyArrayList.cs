/*
 * Exposes an ArrayList through ICollection. Count, IsSynchronized, SyncRoot and enumeration are
 * passed through to the wrapped list. The constructor stores the caller's list itself, so later
 * changes to that list show through this wrapper.
 */
using System;
using System.Collections;

namespace CMS.Business.DataDriven
{
	/// <summary>
	/// ReadOnlyArrayList currently stubbed out
	/// </summary>
    public class ReadOnlyArrayList : System.Collections.ICollection {
		ArrayList collection = new ArrayList ();

        public ReadOnlyArrayList (ArrayList collection) {
            this.collection = collection;
        }

        public void CopyTo (Array array, int index) {}
        public int   Count { get { return this.collection.Count; } }
        public bool  IsSynchronized { get { return this.collection.IsSynchronized; } }
        public Object SyncRoot { get { return this.collection.SyncRoot; } }

        public System.Collections.IEnumerator GetEnumerator () {
            return this.collection.GetEnumerator ();
        }
    }
}
