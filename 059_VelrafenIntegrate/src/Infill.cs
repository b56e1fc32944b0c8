using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Velrafen.Integrate
{
	/// <summary>
	///     A representation of the QUABEMEX Infill object.
	/// </summary>
	public class Infill : IDisposable
	{
		/// <summary>
		/// ProgID used only to resolve the late-bound type. The infill object itself is always read
		/// from a parent property.
		/// </summary>
		private const string QuabemexInfillProgId = "QUABEMEX32.Infill";

		private readonly Type _infillType;
		private readonly Object _QUABEMEXInfill;

		/// <summary>
		/// Holds only the most recent defText wrapper, so that Dispose can release it.
		/// </summary>
		private defaultInfillData _defaultInfill;

		/// <summary>
		/// The QUABEMEX Infill instance, for passing back into late-bound calls.
		/// </summary>
		internal object QUABEMEXInfill
		{
			get { return _QUABEMEXInfill; }
		}

        /// <summary>
        /// Default Infill Data
        /// </summary>
		public defaultInfillData defText
		{
			// Every read builds a new wrapper and replaces the stored one. Only the last one is
			// released by Dispose, so callers must dispose any earlier wrappers themselves.
			get
			{
				_defaultInfill = new defaultInfillData(_infillType, _QUABEMEXInfill, "defText");
				return _defaultInfill;
			}
		}

        /// <summary>
        /// Data within Infill.
        /// </summary>
		public String Data
		{
			get { return LateBoundHelper.GetStringProperty(_infillType, "Data", _QUABEMEXInfill); }
			set { LateBoundHelper.SetProperty(_infillType, "Data", _QUABEMEXInfill, value); }
		}

        /// <summary>
        /// Get's Infill Description
        /// </summary>
		public String Description
		{
			get { return LateBoundHelper.GetStringProperty(_infillType, "Description", _QUABEMEXInfill); }
		}

        /// <summary>
        /// Get's or Sets Infill FontName
        /// </summary>
		public String FontName
		{
			get { return LateBoundHelper.GetStringProperty(_infillType, "FontName", _QUABEMEXInfill); }
			set { LateBoundHelper.SetProperty(_infillType, "FontName", _QUABEMEXInfill, value); }
		}

        /// <summary>
        /// Get's or Sets Infill Fontsize
        /// </summary>
		public Int32 FontSize
		{
			// Font size goes through the integer helper, so a fractional size from the application
			// arrives as an Int32 through that conversion.
			get { return LateBoundHelper.GetIntegerProperty(_infillType, "FontSize", _QUABEMEXInfill); }
			set { LateBoundHelper.SetProperty(_infillType, "FontSize", _QUABEMEXInfill, value); }
		}

        /// <summary>
        /// Get infill name.
        /// </summary>
		public String InfillName
		{
			get { return LateBoundHelper.GetStringProperty(_infillType, "InfillName", _QUABEMEXInfill); }
		}

        /// <summary>
        /// Get's infill key.
        /// </summary>
		public String Key
		{
			get { return LateBoundHelper.GetStringProperty(_infillType, "Key", _QUABEMEXInfill); }
		}

        /// <summary>
        /// Get's Infill Index.
        /// </summary>
        public Int32 Index
        {
            get { return LateBoundHelper.GetIntegerProperty(_infillType, "Index", _QUABEMEXInfill); }
        }

        /// <summary>
        /// Get's Infill TableIndex
        /// </summary>
		public Int32 TableIndex
		{
			get { return LateBoundHelper.GetIntegerProperty(_infillType, "TableIndex", _QUABEMEXInfill); }
		}

        /// <summary>
        /// Get's Max chars of the infill
        /// </summary>
		public Int32 MaxChars
		{
			get { return LateBoundHelper.GetIntegerProperty(_infillType, "MaxChars", _QUABEMEXInfill); }
		}

        /// <summary>
        /// Get's Infill TabIndex.
        /// </summary>
		public Int32 TabIndex
		{
			get { return LateBoundHelper.GetIntegerProperty(_infillType, "TabIndex", _QUABEMEXInfill); }
		}

        /// <summary>
        /// Get's Infill XPos.
        /// </summary>
		public Double XPos
		{
			get { return LateBoundHelper.GetDoubleProperty(_infillType, "XPos", _QUABEMEXInfill); }
		}

        /// <summary>
        /// Get's Infill YPos.
        /// </summary>
		public Double YPos
		{
			get { return LateBoundHelper.GetDoubleProperty(_infillType, "YPos", _QUABEMEXInfill); }
		}

        /// <summary>
        /// Get's Infill Height.
        /// </summary>
		public Double Height
		{
			get { return LateBoundHelper.GetDoubleProperty(_infillType, "Height", _QUABEMEXInfill); }
		}

        /// <summary>
        /// Get's Infill Width.
        /// </summary>
		public Double Width
		{
			get { return LateBoundHelper.GetDoubleProperty(_infillType, "Width", _QUABEMEXInfill); }
		}

        /// <summary>
        /// Get's Boolean if infill is expandable.
        /// </summary>
		public Boolean Expandable
		{
			get { return LateBoundHelper.GetBooleanProperty(_infillType, "Expandable", _QUABEMEXInfill); }
		}

        /// <summary>
        /// Get's Infill Strikeout.
        /// </summary>
		public Boolean Strikeout
		{
			get { return LateBoundHelper.GetBooleanProperty(_infillType, "Strikeout", _QUABEMEXInfill); }
		}

        /// <summary>
        /// Get's Boolean if Infill has table data.
        /// </summary>
		public Boolean TableRow
		{
			get { return LateBoundHelper.GetBooleanProperty(_infillType, "TableRow", _QUABEMEXInfill); }
		}

        /// <summary>
        /// Get's Boolean if infill is the last table row.
        /// </summary>
		public Boolean TableEnd
		{
			get { return LateBoundHelper.GetBooleanProperty(_infillType, "TableEnd", _QUABEMEXInfill); }
		}

        /// <summary>
        /// Get's Long value of the table row index.
        /// </summary>
		public Int64 TableRowIndex
		{
			// The application stores this as a long, so it is read and written as Int64, unlike
			// the other Int32 indexes here.
			get { return LateBoundHelper.GetLongProperty(_infillType, "TableRowIndex", _QUABEMEXInfill); }
			set { LateBoundHelper.SetProperty(_infillType, "TableRowIndex", _QUABEMEXInfill, value); }
		}

        /// <summary>
        ///     Creates a new instance of the <see cref="Infill" /> class.
        /// </summary>
        private Infill()
        {
            // Shared by both public constructors through this(), so the type is resolved before
            // any InvokeMember call. A ProgID failure surfaces from here, not from the catch
            // blocks.
            _infillType = LateBoundHelper.GetType(QuabemexInfillProgId);
        }

        /// <summary>
        ///     Creates a new instance of the <see cref="Infill" /> class.
        /// </summary>
        /// <param name="type">The QUABEMEX application type.</param>
        /// <param name="target">The QUABEMEX application object.</param>
        /// <param name="propertyName">The name of the property to invoke.</param>
        public Infill(System.Type type, Object target, String propertyName)
			: this()
		{
			try
			{
				// The property name decides which infill is returned, for example "ActiveInfill"
				// from a page.
				_QUABEMEXInfill =  type.InvokeMember(propertyName, BindingFlags.GetProperty, null, target,
				                                null);
			}
			catch (System.Runtime.InteropServices.COMException comex)
			{
				throw new COMException("Unable to Get Infill.", comex);
			}
		}

        /// <summary>
        ///     Creates a new instance of the <see cref="Infill" /> class.
        /// </summary>
        /// <param name="type">The QUABEMEX application type.</param>
        /// <param name="target">The QUABEMEX application object.</param>
        /// <param name="index">The index of the infill item.</param>
        /// <param name="propertyName">The name of the property to invoke.</param>
        public Infill(Type type, Object target, Int32 index, String propertyName)
            : this()
		{
			try
			{
				// The index is passed as the single argument of an indexed property such as
				// "Item". Whether it is 0- or 1-based is up to the application.
				_QUABEMEXInfill = type.InvokeMember(propertyName, BindingFlags.GetProperty, null,
				                               target, new object[] {index});
			}
			catch (System.Runtime.InteropServices.COMException comex)
			{
				// Only COMExceptions are rewrapped. Other reflection errors, such as a missing
				// member, pass through unchanged.
				throw new COMException("Unable to Get Infill from Index.", comex);
			}
		}

        /// <summary>
        ///     Releases the unmanaged (COM) resources used by the object.
        /// </summary>
        public new void Dispose()
        {
            // The defText wrapper is released before the infill it came from.
            if (_defaultInfill != null)
            {
                _defaultInfill.Dispose();
            }

            if (_QUABEMEXInfill != null)
            {
                // This releases the whole runtime wrapper. Any Infill, or caller, that holds the
                // same COM object can no longer use it.
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_QUABEMEXInfill);
            }

        }
    }
}
