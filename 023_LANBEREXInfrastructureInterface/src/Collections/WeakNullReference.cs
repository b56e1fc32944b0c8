/*
 * One shared reference with a null target whose IsAlive is always true, so a stored null never
 * counts as collected.
 */
namespace LANBEREX.Infrastructure.Interface.Collections
{
	public class WeakNullReference<T> : WeakReference<T>
		where T : class
	{
		public static readonly WeakNullReference<T> Singleton = new WeakNullReference<T>();

		private WeakNullReference()
			: base(null)
		{
		}

		public override bool IsAlive
		{
			get { return true; }
		}
	}
}
