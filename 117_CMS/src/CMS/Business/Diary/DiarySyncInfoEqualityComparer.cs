using System;
using System.Collections.Generic;

namespace CMS.Business.Diary
{
	[Serializable]
	public class DiarySyncInfoEqualityComparer : IEqualityComparer<DiarySyncInfo>
	{

		#region IEqualityComparer<DiarySyncInfo> Members

		/// <summary>
		/// Two nulls count as unequal here, unlike the usual comparer rule.
		/// </summary>
		public bool Equals( DiarySyncInfo x, DiarySyncInfo y )
		{
			if ( x == null )
				return false;
			if ( y == null )
				return false;

			if ( ( y.GetType() != x.GetType() ) )
				return false;

			// Only ExternalReference is compared, ignoring case; two null references count as
			// equal.
			if (string.Compare(x.ExternalReference, y.ExternalReference, true) != 0)
				return false;

			return true;
		}

		public int GetHashCode( DiarySyncInfo obj )
		{
			var info = obj;
			if ( info == null )
			{
				// Also used for the fallback when ExternalReference is null, so entries that
				// Equals treats as equal share a hash.
				return 0;
			}
			if ( info.ExternalReference != null )
			{
				// Uses the current culture to ignore case, while Equals uses string.Compare with
				// ignoreCase; these must agree or matching in hashed sets breaks.
				return StringComparer.CurrentCultureIgnoreCase.GetHashCode( info.ExternalReference );
			}
			return 0;
		}

		#endregion
	}
}
