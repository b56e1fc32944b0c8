using System;

namespace Velrafen.Integrate
{
	/// <summary>
	///     A representation of the QUABEMEX Explorer object.
	/// </summary>
    public class Explorer : IDisposable
    {
        /// <summary>
        /// ProgID resolved only for its type, used to get and set properties by name on the
        /// explorer object.
        /// </summary>
        private const string QuabemexDocProgId = "QUABEMEX32.Explorer";

        private readonly Type _explorerType;
        private readonly Object _quabemexExplorer;

        /// <summary>
        ///     Boolean value that will either show or hide the QUABEMEX Explorer.
        /// </summary>
        public Boolean Visible
        {
            get { return LateBoundHelper.GetBooleanProperty(_explorerType, "Visible", _quabemexExplorer); }
            set { LateBoundHelper.SetProperty(_explorerType, "Visible", _quabemexExplorer, value); }
        }

        /// <summary>
        ///     Creates a new instance of the <see cref="Explorer" /> class.
        /// </summary>
        /// <param name="applicationObject">The QUABEMEX application instance object.</param>
        /// <param name="applicationType">The QUABEMEX application instance type.</param>
        public Explorer(Object applicationObject, Type applicationType)
        {
            try
            {
                // The type is resolved before the explorer is fetched. If the ProgID is not
                // registered, the failure here may not be a COMException and so is not wrapped
                // below.
                _explorerType = LateBoundHelper.GetType(QuabemexDocProgId);
                // The explorer is read as the "Explorer" property of the application object, not
                // created from the ProgID, so it belongs to that running application.
                _quabemexExplorer = applicationType.InvokeMember("Explorer",
                                                            System.Reflection.BindingFlags.GetProperty, null,
                                                            applicationObject, null);
            }
            catch (System.Runtime.InteropServices.COMException comex)
            {
                // The original COMException is kept as the inner exception so callers still see
                // its HRESULT and message.
                throw new System.Runtime.InteropServices.COMException("Unable to Get Explorer object.", comex);
            }
        }

        /// <summary>
        ///     Releases the unmanaged (COM) resources used by the object.
        /// </summary>
        public void Dispose()
        {
            if (_quabemexExplorer != null)
            {
                // FinalReleaseComObject drops every reference this runtime wrapper holds. Any
                // other .NET reference to the same COM object fails after this, so dispose only
                // when nothing else uses the explorer.
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_quabemexExplorer);
            }
        }
    }
}
