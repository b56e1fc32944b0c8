using System;

namespace LANBEREX.Infrastructure.Interface.Collections
{
	/// <summary>
	/// Typed weak reference; Create hands out the shared WeakNullReference for a null target, so a
	/// stored null reads back as alive.
	/// </summary>
	public class WeakReference<T> : WeakReference
		where T : class
	{
		protected WeakReference(T target)
			: base(target, false)
		{
		}

		public static WeakReference<T> Create(T target)
		{
			if (target == null)
			{
				return WeakNullReference<T>.Singleton;
			}

			return new WeakReference<T>(target);
		}

		public new T Target
		{
			get { return (T)base.Target; }
		}
	}
}
