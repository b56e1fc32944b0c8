using System.Runtime.Serialization.Formatters.Binary;

namespace CMS.Business.Util
{
	/// <summary>
	/// Utility class for obtaining instances of <see cref="BinaryFormatter"/>. 
	/// </summary>
	public static class BinaryFormatterUtil
	{
		/// <summary>
		/// A single shared binder instance is used by every formatter returned here.
		/// </summary>
		static readonly TypeCheckingBinder _typeCheckingBinder = new TypeCheckingBinder();

		/// <summary>
		/// Gets the binary formatter that may be used to deserialize an object over remoting.
		/// This binary formatter has a custom binding that controls the types that
		/// may be deserialized.
		/// </summary>
		/// <returns>the binary formatter</returns>
		public static BinaryFormatter GetBinaryFormatter()
		{
			// A new formatter is made on each call; only the binder is shared, so callers can
			// change other settings without affecting one another.
			var formatter = new BinaryFormatter
			                	{
			                		Binder = _typeCheckingBinder
			                	};
			return formatter;
		}
	}
}
