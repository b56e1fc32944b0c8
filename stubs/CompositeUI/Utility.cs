// Stand-in for the Composite UI Application Block (CAB): small helper types of Microsoft.Practices.CompositeUI.Utility.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI.Utility
{
    /// <summary>Event arguments that carry one value.</summary>
    public class DataEventArgs<TData> : EventArgs
    {
        private readonly TData data;

        public DataEventArgs(TData data)
        {
            this.data = data;
        }

        public TData Data
        {
            get { return data; }
        }
    }

    /// <summary>A read-only view over a dictionary that follows its later changes.</summary>
    public class ReadOnlyDictionary<TKey, TValue> : System.Collections.ObjectModel.ReadOnlyDictionary<TKey, TValue>
    {
        public ReadOnlyDictionary(IDictionary<TKey, TValue> dictionary)
            : base(dictionary)
        {
        }
    }
}
