using System;
using System.Runtime.InteropServices;

namespace Velrafen.Integrate
{
    /// <summary>
    ///     A representation of the QUABEMEX Pages object.
    /// </summary>
    public class Pages : IDisposable
    {
        /// <summary>
        /// ProgID used only to resolve the late-bound type for Count, FormType, Item, Add and
        /// Remove.
        /// </summary>
        private const string QuabemexPagesProgId = "QUABEMEX32.Pages";
        private readonly Type _pagesType;
        private readonly Object _quabemexPages;
        /// <summary>
        /// Shared by the indexer and Add. Only the most recently returned Page is released by
        /// Dispose.
        /// </summary>
        private Page _currentPage;

        /// <summary>
        /// Gets the number of <see cref="Pages"/> in the collection.
        /// </summary>
        public Int64 Count
        {
            // Read as Int64, while the indexer takes Int32. Convert the count before indexing
            // pages.
            get { return LateBoundHelper.GetLongProperty(_pagesType, "Count", _quabemexPages); }
        }

        /// <summary>
        /// Gets the type of form that is loaded.
        /// </summary>
        public String FormType
        {
            get { return LateBoundHelper.GetStringProperty(_pagesType, "FormType", _quabemexPages); }
        }

        /// <summary>
        /// Gets a specified <see cref="Page"/> with the passed index.
        /// </summary>
        /// <param name="index">Index of the page to open.</param>
        /// <returns>A <see cref="Page"/></returns>
        public Page this[Int32 index]
        {
            get
            {
                // Each access creates a new Page and replaces the stored one. Earlier pages from
                // this indexer or from Add must be disposed by the caller.
                _currentPage = new Page(_pagesType, _quabemexPages, index);
                return _currentPage;
            }
        }

        private Pages()
		{
			// Runs before any public constructor body, so the type is available before the
			// collection is fetched.
			_pagesType = LateBoundHelper.GetType(QuabemexPagesProgId);
		}

		/// <summary>
		/// Creates a new instance of the <see cref="Pages"/>.
		/// </summary>
		public Pages(Type type, Object target, String propertyName) : this()
        {
            try
            {
                _quabemexPages = type.InvokeMember(propertyName,
                                                System.Reflection.BindingFlags.GetProperty,
                                                null,
                                                target,
                                                null);
            }
            catch (System.Runtime.InteropServices.COMException comex)
            {
                throw new COMException("Unable to get the pages collection.", comex);
            }

        }

        /// <summary>
        /// Method to Add a page to the current Pages.
        /// </summary>
        /// <param name="key">The key of the new page.</param>
        /// <param name="contSheet">The continuation sheet.</param>
        /// <returns>The added <see cref="Page"/>.</returns>
        public Page Add(string key, string contSheet)
        {
            // The returned COM object is wrapped directly. If Add fails, the exception comes from
            // the helper unwrapped, and _currentPage keeps its previous value.
            _currentPage = new Page(LateBoundHelper.CallMethod(_pagesType, "Add", _quabemexPages,new object[]{key,contSheet}));
            return _currentPage;
        }

        /// <summary>
        /// Method to Remove a page from the current pages.
        /// </summary>
        /// <param name="indexKey">The index or key of the page.</param>
        public void Remove(Object indexKey)
        {
            // The argument is passed as object so the application can accept either a numeric
            // index or a string key. A Page wrapper already held for the removed page is not
            // disposed here.
            LateBoundHelper.CallMethod(_pagesType, "Remove", _quabemexPages, new object[] {indexKey});
        }

        /// <summary>
        ///     Releases the unmanaged (COM) resources used by the object.
        /// </summary>
        public new void Dispose()
        {
            if (_currentPage != null)
            {
                // The tracked page is released before the collection it belongs to.
                _currentPage.Dispose();
            }

            if (_quabemexPages != null)
            {
                // Final release invalidates the collection wrapper for every holder. Pages read
                // from it earlier hold their own references, which their own Dispose releases.
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_quabemexPages);
            }
        }
    }
}
