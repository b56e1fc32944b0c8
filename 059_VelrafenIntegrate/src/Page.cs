using System;
using System.Runtime.InteropServices;

namespace Velrafen.Integrate
{
    /// <summary>
    /// A representation of the QUABEMEX Page Object.
    /// </summary>
    public class Page : IDisposable
    {
        /// <summary>
        /// ProgID used only to resolve the late-bound type for the page's own members.
        /// </summary>
        private const string QuabemexPageProgId = "QUABEMEX32.Page";

        private readonly Type _pageType;
        private readonly Object _quabemexPage;
        /// <summary>
        /// Only the most recent ActiveInfill and Infills wrappers are kept, and only those are
        /// released by Dispose.
        /// </summary>
        private Infill _currentInfill;
        private Infills _infills;

		/// <summary>
		/// get's the Quabemex Page instance.
		/// </summary>
    	public object QUABEMEXPage
    	{
			// Exposes the raw COM object so it can be passed back into late-bound calls. It stops
			// working once this Page is disposed.
			get{return _quabemexPage;}
    	}

		private Page()
		{
			_pageType = LateBoundHelper.GetType(QuabemexPageProgId); 
		}

		/// <summary>
		///  Creates a new instance of the <see cref="Page"/> class.
		/// </summary>
		public Page(Object page) : this()
		{
			// Takes ownership of a COM object returned elsewhere, for example by Pages.Add.
			// Dispose will final-release it.
			_quabemexPage = page;
		}

    	/// <summary>
        ///     Creates a new instance of the <see cref="Page" /> class.
        /// </summary>
        /// <param name="type">The QUABEMEX instance type.</param>
        /// <param name="target">The QUABEMEX Instance object.</param>
        /// <param name="propertyName">The property name to navigate to.</param>
        public Page(Type type, Object target, String propertyName) : this ()
        {
            try
            {
                _quabemexPage = type.InvokeMember(propertyName,
                                               System.Reflection.BindingFlags.GetProperty,
                                               null,
                                               target,
                                               null);
            }
            catch (System.Runtime.InteropServices.COMException comex)
            {
                throw new COMException("Unable to get the Page.", comex);
            }
        }

        /// <summary>
        ///     Creates a new instance of the <see cref="Page" /> class from a page index.
        /// </summary>
        /// <param name="type">The QUABEMEX pages type.</param>
        /// <param name="target">The QUABEMEX pages object.</param>
        /// <param name="index">The index of the page.</param>
        public Page(Type type, Object target, Int32 index) : this()
        {
            try
            {
                // The page is read through the collection's indexed "Item" property, with the
                // index as its only argument.
                _quabemexPage = type.InvokeMember("Item",
                                               System.Reflection.BindingFlags.GetProperty, null, target,
                                               new object[] {index});
            }
            catch (System.Runtime.InteropServices.COMException comex)
            {
                throw new COMException("Unable to get the page from the specified index.", comex);    
            }
        }

        /// <summary>
        /// Gets the <see cref="Infills"/> of the page.
        /// </summary>
        public Infills Infills
        {
            get
            {
                // Each read builds a new Infills wrapper and replaces the stored one. A wrapper
                // read earlier is not disposed by this page.
                _infills = new Infills(_pageType, QUABEMEXPage, "Infills");
                return _infills;
            }
        }

        /// <summary>
        /// Gets the index of the page currently open
        /// </summary>
        public Int32 Index
        {
            get { return LateBoundHelper.GetIntegerProperty(_pageType,"Index",QUABEMEXPage); }
        }

        /// <summary>
        /// Gets or Sets the current <see cref="Infill"/>
        /// </summary>
        public Infill ActiveInfill
        {
            get
            {
                // Each read fetches whatever infill is active at that moment. An earlier wrapper
                // may refer to a different infill and is not released here.
                _currentInfill = new Infill(_pageType, QUABEMEXPage, "ActiveInfill");
                return _currentInfill;
            }
            set { LateBoundHelper.SetProperty(_pageType, "ActiveInfill", QUABEMEXPage, value.QUABEMEXInfill);}
        }

        /// <summary>
        /// Gets whether the page can be duplicated.
        /// </summary>
        public Boolean CanDuplicate
        {
            get { return LateBoundHelper.GetBooleanProperty(_pageType, "CanDuplicate", _quabemexPage); }
        }

        /// <summary>
        /// Gets whether the page can be removed.
        /// </summary>
        public Boolean CanRemove
        {
            get { return LateBoundHelper.GetBooleanProperty(_pageType, "CanRemove", _quabemexPage); }
        }


        /// <summary>
        ///     Releases the unmanaged (COM) resources used by the object.
        /// </summary>
        public new void Dispose()
        {
            if (_currentInfill != null)
            {
                // Children are released before the page object they were read from.
                _currentInfill.Dispose();
            }

            if (_infills != null)
            {
                _infills.Dispose();
            }

            if (_quabemexPage != null)
            {
                // Releases the page for every holder in the process, including any reference
                // obtained through QUABEMEXPage.
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_quabemexPage);
            }
        }
    }
}
