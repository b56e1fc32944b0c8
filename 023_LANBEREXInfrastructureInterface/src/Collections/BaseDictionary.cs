/*
 * Leaves storage to subclasses through eight abstract members and derives the rest. The indexer
 * getter goes through TryGetValue and the setter through SetValue. Keys, Values, CopyTo and the
 * pair-based Contains and Remove enumerate or look up through those same members. Keys and Values
 * are snapshot lists built by a full enumeration on each access, so they don't follow later
 * changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace LANBEREX.Infrastructure.Interface.Collections
{
	/// <summary>
	/// Base of a dictionary whose storage is left to the derived class: the indexer, Keys, Values
	/// and the ICollection members are built on the few abstract members.
	/// </summary>
	public abstract class BaseDictionary<TKey, TValue> : IDictionary<TKey, TValue>
	{
		public abstract int Count { get; }

		public abstract void Add(TKey key, TValue value);

		public abstract bool ContainsKey(TKey key);

		public abstract bool Remove(TKey key);

		public abstract bool TryGetValue(TKey key, out TValue value);

		/// <summary>
		/// SetValue backs the indexer setter; whether it adds a missing key or only replaces an
		/// existing one is up to the derived class.
		/// </summary>
		protected abstract void SetValue(TKey key, TValue value);

		public abstract void Clear();

		public abstract IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator();

		public bool IsReadOnly
		{
			get { return false; }
		}

		public TValue this[TKey key]
		{
			get
			{
				TValue value;
				// A missing key throws KeyNotFoundException instead of returning a default value.
				if (!this.TryGetValue(key, out value))
				{
					throw new KeyNotFoundException();
				}

				return value;
			}
			set
			{
				this.SetValue(key, value);
			}
		}

		public ICollection<TKey> Keys
		{
			get { return this.Select(pair => pair.Key).ToList(); }
		}

		public ICollection<TValue> Values
		{
			get { return this.Select(pair => pair.Value).ToList(); }
		}

		public void Add(KeyValuePair<TKey, TValue> item)
		{
			this.Add(item.Key, item.Value);
		}

		public bool Contains(KeyValuePair<TKey, TValue> item)
		{
			TValue value;
			// A pair matches only when the key is present and the stored value equals the given
			// one under the default comparer.
			return this.TryGetValue(item.Key, out value) && EqualityComparer<TValue>.Default.Equals(value, item.Value);
		}

		public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
		{
			// CopyTo copies a snapshot list, so List.CopyTo's bounds checks apply.
			this.ToList().CopyTo(array, arrayIndex);
		}

		public bool Remove(KeyValuePair<TKey, TValue> item)
		{
			// The key is removed only after the exact pair matched. For example, if the key holds
			// a different value, the result is false and the entry stays.
			return this.Contains(item) && this.Remove(item.Key);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
