using System;
using System.Runtime.InteropServices;

namespace Velrafen.Integrate
{
    /// <summary>
    /// A representation of the QUABEMEX Infills Collection.
    /// </summary>
    public class Infills : IDisposable
    {
        /// <summary>
        /// ProgID used only to resolve the late-bound type for collection members such as Count,
        /// Item and SetDataByName.
        /// </summary>
        private const string QuabemexInfillsProgId = "QUABEMEX32.Infills";

        private readonly Type _infillsType;
        private readonly Object _quabemexInfills;

        /// <summary>
        /// Only the infill returned by the indexer most recently is kept, and only that one is
        /// released by Dispose.
        /// </summary>
        private Infill _currentInfill;

		private Infills()
		{
			_infillsType = LateBoundHelper.GetType(QuabemexInfillsProgId);
		}

		/// <summary>
		/// Creates a new instance of the <see cref="Infills"/> class.
		/// </summary>
		/// <param name="infills">The QUABEMEX infills collection object.</param>
		public Infills(Object infills) : this()
		{
			// Wraps an object the caller already holds. Dispose will final-release it, so the
			// caller must not keep using that reference afterwards.
			_quabemexInfills = infills;
		}

		/// <summary>
		/// Creates a new instance of the <see cref="Infills"/> class.
		/// </summary>
		/// <param name="type">The QUABEMEX object type.</param>
		/// <param name="target">The QUABEMEX object.</param>
		/// <param name="propertyName">The property name to navigate to.</param>
		public Infills(Type type, Object target, String propertyName):this ()
        {
            try
            {
                _quabemexInfills = type.InvokeMember(propertyName,
                                                  System.Reflection.BindingFlags.GetProperty,
                                                  null,
                                                  target,
                                                  null);
            }
            catch (System.Runtime.InteropServices.COMException comex)
            {
                // Wraps the COM error with page context and keeps the original as the inner
                // exception.
                throw new COMException("Unable to Get Infills for page.", comex);
            }
        }

        /// <summary>
        /// Get total count of infills within <see cref="Infills"/>.
        /// </summary>
        public Int64 Count
        {
            // Count is read as Int64, but the indexer takes Int32. Loops should convert the count
            // before indexing.
            get { return LateBoundHelper.GetLongProperty(_infillsType, "Count", _quabemexInfills); }
        }

        /// <summary>
        /// Get's an <see cref="Infill"/> with the specified index.
        /// </summary>
        /// <param name="index">The index of the infill.</param>
        /// <returns>An <see cref="Infill"/></returns>
        public Infill this[Int32 index]
        {
            get
            {
                // Each access creates a new Infill and replaces the stored one. Reading this[i] in
                // a loop leaves earlier wrappers for the caller to dispose.
                _currentInfill = new Infill(_infillsType, _quabemexInfills, index, "Item");
                return _currentInfill;
            }
        }
        /// <summary>
        /// Sets the data of the infill with the given name.
        /// </summary>
        /// <param name="infillName">The name of the infill.</param>
        /// <param name="setText">The text to set.</param>
        /// <returns>The value returned by the QUABEMEX object.</returns>
        public int SetDataByName(string infillName, string setText)
        {
			// Convert.ToInt32 accepts the numeric variant the method returns. A null result
			// becomes 0, and a value outside Int32 range throws OverflowException.
			return Convert.ToInt32(LateBoundHelper.CallMethod(_infillsType, "SetDataByName", _quabemexInfills, new object[] { infillName,setText }));
        }

        /// <summary>
        /// Releases the unmanaged (COM) resources used by the object.
        /// </summary>
        public new void Dispose()
        {
            if (_currentInfill != null)
            {
                // The child infill is released first, while the collection it came from is still
                // alive.
                _currentInfill.Dispose();    
            }

            if (_quabemexInfills != null)
            {
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_quabemexInfills);
            }
            
        }
    }
}
