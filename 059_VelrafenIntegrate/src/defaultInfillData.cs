/*
 * Wraps a list-like COM object read as a named property of a parent, exposing its element count
 * and its elements as strings by index through late-bound method calls; Dispose fully releases the
 * object.
 */
using System;
using System.Runtime.InteropServices;

namespace Velrafen.Integrate
{
	public class defaultInfillData : IDisposable
	{
		#region " Variables "

		private const string QuabemexDefaultInfillProgId = "QUABEMEX32.defaultInfillData";
		private readonly Type _defaultInfillType;
		private readonly object _quabemexDefaultInfill;

		#endregion " Variables "

		#region " Constructors "

		/// <summary>
		/// Chains to the private constructor first, so _defaultInfillType is resolved before the
		/// property is read; only a COMException is rewrapped.
		/// </summary>
		public defaultInfillData(Type type, object target, string propertyName)
			: this( )
		{
			try
			{
				_quabemexDefaultInfill = type.InvokeMember( propertyName,
													  System.Reflection.BindingFlags.GetProperty,
													  null,
													  target,
													  null );
			}
			catch (COMException ex)
			{
				throw new COMException( "Unable to Get Default Infill.", ex );
			}
		}

		private defaultInfillData()
		{
			_defaultInfillType = LateBoundHelper.GetType( QuabemexDefaultInfillProgId );
		}

		#endregion " Constructors "

		#region " Methods / Functions "

		public long Count()
		{
			// Count is invoked as a COM method, not read as a property, and its result is
			// converted to Int64.
			return Convert.ToInt64( LateBoundHelper.CallMethodNoParams( _defaultInfillType, "Count", _quabemexDefaultInfill ) );
		}

		public string this[int index]
		{
			get
			{
				// Item is invoked as a method with the index as its one argument, and its result
				// is returned as a string.
				object[] parameters = { index };
				return LateBoundHelper.CallMethod( _defaultInfillType, "Item", _quabemexDefaultInfill, parameters ).ToString();

			}
		}

		#endregion " Methods / Functions"

		#region " IDisposable Members "

		public void Dispose()
		{
			if( _quabemexDefaultInfill != null )
			{
				Marshal.FinalReleaseComObject( _quabemexDefaultInfill );
			}
		}

		#endregion " IDisposable Members "
	}
}
