/*
 * Maps keys to values, holding each value in a WeakReference and each key in a WeakKeyReference,
 * with one WeakKeyComparer shared by the inner dictionary and every key wrapper. Callers look up
 * with a plain TKey, which the comparer matches against stored wrappers. Entries whose key or
 * value has died stay stored until RemoveCollectedEntries runs.
 */
using System;
using System.Collections.Generic;

namespace LANBEREX.Infrastructure.Interface.Collections
{
	public sealed class WeakDictionary<TKey, TValue> : BaseDictionary<TKey, TValue>
		where TKey : class
		where TValue : class
	{
		private Dictionary<object, WeakReference<TValue>> dictionary;
		private WeakKeyComparer<TKey> comparer;

		public WeakDictionary()
			: this(0, null)
		{
		}

		public WeakDictionary(int capacity)
			: this(capacity, null)
		{
		}

		public WeakDictionary(IEqualityComparer<TKey> comparer)
			: this(0, comparer)
		{
		}

		public WeakDictionary(int capacity, IEqualityComparer<TKey> comparer)
		{
			// A null comparer becomes EqualityComparer<TKey>.Default inside WeakKeyComparer; this
			// instance is then given to each key wrapper.
			this.comparer = new WeakKeyComparer<TKey>(comparer);
			this.dictionary = new Dictionary<object, WeakReference<TValue>>(capacity, this.comparer);
		}

		public override int Count
		{
			// Counts entries whose key or value was already collected, until
			// RemoveCollectedEntries drops them.
			get { return this.dictionary.Count; }
		}

		public override void Add(TKey key, TValue value)
		{
			if (key == null)
			{
				throw new ArgumentNullException("key");
			}

			var weakKey = new WeakKeyReference<TKey>(key, this.comparer);

			var weakValue = WeakReference<TValue>.Create(value);

			// A key already present makes Dictionary.Add throw instead of replacing the entry.
			this.dictionary.Add(weakKey, weakValue);
		}

		public override bool ContainsKey(TKey key)
		{
			return this.dictionary.ContainsKey(key);
		}

		public override bool Remove(TKey key)
		{
			return this.dictionary.Remove(key);
		}

		public override bool TryGetValue(TKey key, out TValue value)
		{
			WeakReference<TValue> weakValue;

			if (this.dictionary.TryGetValue(key, out weakValue))
			{
				// Target is read before IsAlive, so the returned value cannot be collected between
				// the two reads.
				value = weakValue.Target;

				return weakValue.IsAlive;
			}

			value = null;

			return false;
		}

		protected override void SetValue(TKey key, TValue value)
		{
			var weakKey = new WeakKeyReference<TKey>(key, this.comparer);

			this.dictionary[weakKey] = WeakReference<TValue>.Create(value);
		}

		public override void Clear()
		{
			this.dictionary.Clear();
		}

		public override IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
		{
			foreach (var pair in this.dictionary)
			{
				var weakKey = (WeakReference<TKey>)pair.Key;

				var weakValue = pair.Value;

				// Both targets are held in locals before the IsAlive test, so a pair that passes
				// cannot lose its key or value before it is yielded.
				var key = weakKey.Target;

				var value = weakValue.Target;

				if (weakKey.IsAlive && weakValue.IsAlive)
				{
					yield return new KeyValuePair<TKey, TValue>(key, value);
				}
			}
		}

		public void RemoveCollectedEntries()
		{
			// Created only once a dead entry is found; removal waits for the loop to end, because
			// changing a Dictionary while enumerating it throws.
			List<object> keysToRemove = null;

			foreach (var pair in this.dictionary)
			{
				var key = (WeakReference<TKey>)pair.Key;

				var value = pair.Value;

				if (!key.IsAlive || !value.IsAlive)
				{
					if (keysToRemove == null)
					{
						keysToRemove = new List<object>();
					}

					keysToRemove.Add(key);
				}
			}

			if (keysToRemove != null)
			{
				foreach (var key in keysToRemove)
				{
					// The stored wrapper itself is passed, since the comparer treats a dead key as
					// equal only to that same reference.
					this.dictionary.Remove(key);
				}
			}
		}
	}
}
