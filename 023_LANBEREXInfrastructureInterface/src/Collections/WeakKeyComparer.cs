/*
 * Compares dictionary keys that may be stored key wrappers or plain T values, so a lookup can pass
 * a plain key. A dead wrapper never equals a live key.
 */
using System;
using System.Collections.Generic;

namespace LANBEREX.Infrastructure.Interface.Collections
{
	internal sealed class WeakKeyComparer<T> : IEqualityComparer<object>
		where T : class
	{
		private IEqualityComparer<T> comparer;

		internal WeakKeyComparer(IEqualityComparer<T> comparer)
		{
			if (comparer == null)
			{
				comparer = EqualityComparer<T>.Default;
			}

			this.comparer = comparer;
		}

		public int GetHashCode(object obj)
		{
			var weakKey = obj as WeakKeyReference<T>;

			if (weakKey != null)
			{
				// Uses the hash kept in the wrapper, so a key whose target is gone still hashes to
				// the bucket it was added under.
				return weakKey.HashCode;
			}

			return this.comparer.GetHashCode((T)obj);
		}

		public bool Equals(object x, object y)
		{
			bool xIsDead;
			bool yIsDead;

			var first = GetTarget(x, out xIsDead);

			var second = GetTarget(y, out yIsDead);

			if (xIsDead)
			{
				if (!yIsDead)
				{
					return false;
				}

				// Two dead keys are equal only when they are the same wrapper object.
				return (x == y);
			}

			if (yIsDead)
			{
				return false;
			}

			return this.comparer.Equals(first, second);
		}

		private static T GetTarget(object obj, out bool isDead)
		{
			T target;

			var weakRef = obj as WeakKeyReference<T>;

			if (weakRef != null)
			{
				target = weakRef.Target;
				isDead = !weakRef.IsAlive;
			}
			else
			{
				target = (T)obj;
				isDead = false;
			}

			return target;
		}
	}
}
