using System;
using System.Runtime.InteropServices;

namespace Velrafen.Integrate
{
    /// <summary>
    /// A representation of the QUABEMEX Options Object.
    /// </summary>
    public class Options : IDisposable
    {
        #region Settings Collection

        /// <summary>
        /// ProgID used only to resolve the late-bound type. The options object is read from the
        /// application instance.
        /// </summary>
        private const string QuabemexOptionsProgId = "QUABEMEX32.Options";

        /// <summary>
        /// Every property below reads or writes the application's live option by name. Nothing is
        /// cached here, so each access is a separate COM call.
        /// </summary>
        private readonly Type _optionsType;
        private readonly Object _quabemexOptions;

        /// <summary>
        /// Allows hyperlinks within the document to be navigated whilst the document is open. The Ctrl-key + left mouse-button must
        /// be pressed simultaneously.
        /// </summary>
        public Boolean HotTracking
        {
            get { return LateBoundHelper.GetBooleanProperty(_optionsType, "HotTracking", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "HotTracking", _quabemexOptions, value); }
        }

        /// <summary>
        /// Flag to turn oveflow printing on or off.
        /// </summary>
        public Boolean OverflowPrint
        {
            get { return LateBoundHelper.GetBooleanProperty(_optionsType, "OverflowPrint", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "OverflowPrint", _quabemexOptions, value); }
        }

        /// <summary>
        /// Enables or hides the system beep played when infill overflow occurs.
        /// </summary>
        public Boolean OverflowBeep
        {
            get { return LateBoundHelper.GetBooleanProperty(_optionsType, "OverflowBeep", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "OverflowBeep", _quabemexOptions, value); }
        }

        /// <summary>
        /// Returns or sets the flag to determine if bold text should be used as default.
        /// </summary>
        public Boolean DefaultFontBold
        {
            get { return LateBoundHelper.GetBooleanProperty(_optionsType, "DefaultFontBold", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "DefaultFontBold", _quabemexOptions, value); }
        }

        /// <summary>
        /// Returns or sets the flag to determine if italics text should be used as default.
        /// </summary>
        public Boolean DefaultFontItalic
        {
            get { return LateBoundHelper.GetBooleanProperty(_optionsType, "DefaultFontItalic", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "DefaultFontItalic", _quabemexOptions, value); }
        }

        /// <summary>
        /// Sets if a remote server cannot be accessed to use local copies.
        /// </summary>
        public Boolean UseLocalExplorerCache
        {
            get { return LateBoundHelper.GetBooleanProperty(_optionsType, "UseLocalExplorerCache", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "UseLocalExplorerCache", _quabemexOptions, value); }
        }

        /// <summary>
        /// Returns or sets the option for custom QUABEMEX folders to be enabled
        /// </summary>
        public Boolean CustomFoldersEnabled
        {
            get { return LateBoundHelper.GetBooleanProperty(_optionsType, "CustomFoldersEnabled", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "CustomFoldersEnabled", _quabemexOptions, value); }
        }

        /// <summary>
        /// Flag to turn on or off autofit text to fit.
        /// </summary>
        public Boolean AdjustTextToFit
        {
            get { return LateBoundHelper.GetBooleanProperty(_optionsType, "AdjustTextToFit", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "AdjustTextToFit", _quabemexOptions, value); }
        }

        /// <summary>
        /// Option for foreground colour when selected.
        /// </summary>
        public Boolean ForeColour_FocusBlack
        {
            get { return LateBoundHelper.GetBooleanProperty(_optionsType, "ForeColour_FocusBlack", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "ForeColour_FocusBlack", _quabemexOptions, value); }
        }

        /// <summary>
        /// Option for foreground colour when not selected.
        /// </summary>
        public Boolean ForeColour_NoFocusBlack
        {
            get { return LateBoundHelper.GetBooleanProperty(_optionsType, "ForeColour_NoFocusBlack", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "ForeColour_NoFocusBlack", _quabemexOptions, value); }
        }

        /// <summary>
        /// Option for foreground colour when Strikeout.
        /// </summary>
        public Boolean ForeColour_StrikeOutBlack
        {
            get { return LateBoundHelper.GetBooleanProperty(_optionsType, "ForeColour_StrikeOutBlack", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "ForeColour_StrikeOutBlack", _quabemexOptions, value); }
        }

        /// <summary>
        /// Sets if the system uses cached forms or not.
        /// </summary>
        public Boolean CacheForcedOff
        {
            get { return LateBoundHelper.GetBooleanProperty(_optionsType, "CacheForcedOff", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "CacheForcedOff", _quabemexOptions, value); }
        }

        /// <summary>
        /// Returns or sets a flag to determine if the initialisation has been performed.
        /// </summary>
        public Boolean Initialised
        {
            get { return LateBoundHelper.GetBooleanProperty(_optionsType, "Initialised", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "Initialised", _quabemexOptions, value); }
        }

        /// <summary>
        /// Returns or sets the Quabemex classics initial font name.
        /// </summary>
        public String DefaultFontName
        {
            get { return LateBoundHelper.GetStringProperty(_optionsType, "DefaultFontName", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "DefaultFontName", _quabemexOptions, value); }
        }

        /// <summary>
        /// Default Dictionaries
        /// </summary>
        public String Dictionaries
        {
            get { return LateBoundHelper.GetStringProperty(_optionsType, "Dictionaries", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "Dictionaries", _quabemexOptions, value); }
        }

        /// <summary>
        /// Quabemex web address.
        /// </summary>
        public String QuabemexWebAddress
        {
            get { return LateBoundHelper.GetStringProperty(_optionsType, "QuabemexWebAddress", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "QuabemexWebAddress", _quabemexOptions, value); }
        }

        /// <summary>
        /// Quabemex support address.
        /// </summary>
        public String QuabemexSupportAddress
        {
            get { return LateBoundHelper.GetStringProperty(_optionsType, "QuabemexSupportAddress", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "QuabemexSupportAddress", _quabemexOptions, value); }
        }

        /// <summary>
        /// Gets or sets the printer used by the selected print id <see cref="PrintId"/>.
        /// </summary>
        public String Printer
        {
            get { return LateBoundHelper.GetStringProperty(_optionsType, "Printer", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "Printer", _quabemexOptions, value); }
        }

        /// <summary>
        /// Returns or sets the background colour when selected.
        /// </summary>
        public String BackColourWithFocus
        {
            get { return LateBoundHelper.GetStringProperty(_optionsType, "BackColourWithFocus", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "BackColourWithFocus", _quabemexOptions, value); }
        }

        /// <summary>
        /// Returns or sets the background colour no focus.
        /// </summary>
        public String BackColourWithoutFocus
        {
            get { return LateBoundHelper.GetStringProperty(_optionsType, "BackColourWithoutFocus", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "BackColourWithoutFocus", _quabemexOptions, value); }
        }

        /// <summary>
        /// Returns or sets the background colour when an infill is in strikeout.
        /// </summary>
        public String BackColourStrikeout
        {
            get { return LateBoundHelper.GetStringProperty(_optionsType, "BackColourStrikeout", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "BackColourStrikeout", _quabemexOptions, value); }
        }

        /// <summary>
        /// Represents the data overflow actions.
        /// </summary>
        public enum OverflowActions
            {
                /// <summary>
                /// Values are numbered 0 to 4 in declaration order and must match the application's
                /// integers, for example OF_SHOW_WARNING is 3. Reordering or inserting members
                /// changes what the getter and setter mean.
                /// </summary>
                OF_TRUNCATE,
                OF_REDUCE_FONT,
                OF_LINE_BREAKS_TO_COMMAS,
                OF_SHOW_WARNING,
                OF_SMART_FORMAT
            }

        /// <summary>
        /// Can be one of the follow: 
        /// <see cref="OverflowActions.OF_LINE_BREAKS_TO_COMMAS"/> : Converts newlines to commas 
        /// else select one of <see cref="OverflowActions"/>.
        /// </summary>
        public OverflowActions OverflowAction
        {
            // Any integer is cast without checking, so a value the application adds beyond 4 comes
            // back as an unnamed enum value.
            get { return (OverflowActions)LateBoundHelper.GetIntegerProperty(_optionsType, "OverflowAction", _quabemexOptions); }
            // The enum is boxed as passed. Whether the late binder coerces it to the integer the
            // application expects depends on the dispatch conversion.
            set { LateBoundHelper.SetProperty(_optionsType, "OverflowAction", _quabemexOptions, value); }
        }

        /// <summary>
        /// Returns or sets the quabemex classics default font size (unless form specifies).
        /// </summary>
        public Int32 DefaultFontSize
        {
            get { return LateBoundHelper.GetIntegerProperty(_optionsType, "DefaultFontSize", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "DefaultFontSize", _quabemexOptions, value); }
        }

        /// <summary>
        /// Retruns or sets the last known selected printer.
        /// </summary>
        public Int32 PrintId
        {
            get { return LateBoundHelper.GetIntegerProperty(_optionsType, "PrintId", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "PrintId", _quabemexOptions, value); }
        }

        /// <summary>
        /// Gets or sets the flag for Dms Saving.
        /// </summary>
        public Int32 DMSSaveLocal
        {
            // Several on/off options here are Int32, not Boolean, because the application exposes
            // them as integers. Keep the numeric type so the values round-trip unchanged.
            get { return LateBoundHelper.GetIntegerProperty(_optionsType, "DMSSaveLocal", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "DMSSaveLocal", _quabemexOptions, value); }
        }

        /// <summary>
        /// Gets or sets the sendto printer id.
        /// </summary>
        public Int32 SendTo
        {
            get { return LateBoundHelper.GetIntegerProperty(_optionsType, "SendTo", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "SendTo", _quabemexOptions, value); }
        }

        /// <summary>
        /// Gets or sets the duplex value.
        /// </summary>
        public Int32 DuplexPrinting
        {
            get { return LateBoundHelper.GetIntegerProperty(_optionsType, "DuplexPrinting", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "DuplexPrinting", _quabemexOptions, value); }
        }

        /// <summary>
        /// Returns/Sets the View authority for the user.
        /// </summary>
        public Int32 ViewMode
        {
            get { return LateBoundHelper.GetIntegerProperty(_optionsType, "ViewMode", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "ViewMode", _quabemexOptions, value); }
        }

        /// <summary>
        /// Overflow Rich text box to DB.
        /// </summary>
        public Int32 OverflowRtfToDB
        {
            get { return LateBoundHelper.GetIntegerProperty(_optionsType, "OverflowRtfToDB", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "OverflowRtfToDB", _quabemexOptions, value); }
        }

        /// <summary>
        /// Returns or Sets the current version of Word to use.
        /// </summary>
        public Int32 WordVersion
        {
            get { return LateBoundHelper.GetIntegerProperty(_optionsType, "WordVersion", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "WordVersion", _quabemexOptions, value); }
        }

        /// <summary>
        /// A Flag to set database reporting on.
        /// </summary>
        public Int32 DbRetOn
        {
            get { return LateBoundHelper.GetIntegerProperty(_optionsType, "DbRetOn", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "DbRetOn", _quabemexOptions, value); }
        }

        /// <summary>
        /// Width of explorer.
        /// </summary>
        public Int32 ExplorerWidth
        {
            get { return LateBoundHelper.GetIntegerProperty(_optionsType, "ExplorerWidth", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "ExplorerWidth", _quabemexOptions, value); }
        }

        /// <summary>
        /// Sets if QUABEMEX Explorer should show subdirectories.
        /// </summary>
        public Int32 SubDirectories
        {
            get { return LateBoundHelper.GetIntegerProperty(_optionsType, "SubDirectories", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "SubDirectories", _quabemexOptions, value); }
        }

        /// <summary>
        /// QUABEMEX instance resolution value.
        /// </summary>
        public Int32 res
        {
            // Kept lowercase because the name string must match the application's member name.
            get { return LateBoundHelper.GetIntegerProperty(_optionsType, "res", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "res", _quabemexOptions, value); }
        }

        /// <summary>
        /// Returns or sets the last used form.
        /// </summary>
        public Int32 Mru
        {
            get { return LateBoundHelper.GetIntegerProperty(_optionsType, "Mru", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "Mru", _quabemexOptions, value); }
        }

        /// <summary>
        /// Enables system auditing.
        /// </summary>
        public Int32 AuditEnabled
        {
            get { return LateBoundHelper.GetIntegerProperty(_optionsType, "AuditEnabled", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "AuditEnabled", _quabemexOptions, value); }
        }

        /// <summary>
        /// Turns on or off the organiser.
        /// </summary>
        public Int32 Organiser
        {
            get { return LateBoundHelper.GetIntegerProperty(_optionsType, "Organiser", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "Organiser", _quabemexOptions, value); }
        }

        /// <summary>
        /// Returns or sets the simulated duplex value.
        /// </summary>
        public Int32 SimulatedDuplex
        {
            get { return LateBoundHelper.GetIntegerProperty(_optionsType, "SimulatedDuplex", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "SimulatedDuplex", _quabemexOptions, value); }
        }

        /// <summary>
        /// Gets or Sets if the system is to use the Printer paper size.
        /// </summary>
        public Int32 UsePrinterDef
        {
            get { return LateBoundHelper.GetIntegerProperty(_optionsType, "UsePrinterDef", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "UsePrinterDef", _quabemexOptions, value); }
        }

        /// <summary>
        /// Gets or Sets if the system is to use the defined paper size.
        /// </summary>
        public Int32 UsePaperDef
        {
            get { return LateBoundHelper.GetIntegerProperty(_optionsType, "UsePaperDef", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "UsePaperDef", _quabemexOptions, value); }
        }

        /// <summary>
        /// Gets or sets if the system is to strike through infills with no data.
        /// </summary>
        public Int32 StrikeThrough
        {
            get { return LateBoundHelper.GetIntegerProperty(_optionsType, "StrikeThrough", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "StrikeThrough", _quabemexOptions, value); }
        }

        /// <summary>
        /// Gets or Sets the double click sleep value.
        /// </summary>
        public Int64 DoubleClickSleep
        {
            // Long-valued options use the Int64 helper. Narrowing them to Int32 would truncate
            // values the application stores.
            get { return LateBoundHelper.GetLongProperty(_optionsType, "DoubleClickSleep", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "DoubleClickSleep", _quabemexOptions, value); }
        }

        /// <summary>
        /// Gets or sets the spell checking options.
        /// </summary>
        public Int64 SpellOptions
        {
            get { return LateBoundHelper.GetLongProperty(_optionsType, "SpellOptions", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "SpellOptions", _quabemexOptions, value); }
        }

        /// <summary>
        /// Gets or Sets the current security level that explorer is using.
        /// </summary>
        public Byte Security
        {
            // Byte-valued options accept only 0 to 255. The helper converts the returned value to
            // Byte.
            get { return LateBoundHelper.GetByteProperty(_optionsType, "Security", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "Security", _quabemexOptions, value); }
        }

        /// <summary>
        /// Gets or sets the window position.
        /// </summary>
        public Byte WindowPos
        {
            get { return LateBoundHelper.GetByteProperty(_optionsType, "WindowPos", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "WindowPos", _quabemexOptions, value); }
        }

        /// <summary>
        /// Gets or sets the system's zoom factor.
        /// </summary>
        public Double ZoomFactor
        {
            // The zoom factor is a floating-point value passed straight through to the
            // application.
            get { return LateBoundHelper.GetDoubleProperty(_optionsType, "ZoomFactor", _quabemexOptions); }
            set { LateBoundHelper.SetProperty(_optionsType, "ZoomFactor", _quabemexOptions, value); }
        }
        #endregion

		/// <summary>
		/// Shared by the public constructor, so the type lookup happens before the options object
		/// is fetched.
		/// </summary>
		private Options()
		{
			_optionsType = LateBoundHelper.GetType(QuabemexOptionsProgId);
		}
        /// <summary>
        /// Gets the QUABEMEX instance options type.
        /// </summary>
        /// <param name="applicationObject">QUABEMEX Instance</param>
        /// <param name="applicationType">QUABEMEX instance type.</param>
        public Options(object applicationObject, System.Type applicationType) : this()
        {
            try
            {
                // The options come from the running application's "Options" property, so changes
                // here affect that instance.
                _quabemexOptions = applicationType.InvokeMember("Options",
                                                           System.Reflection.BindingFlags.GetProperty, null,
                                                           applicationObject, null);
            }
            catch (System.Runtime.InteropServices.COMException comex)
            {
                throw new COMException("Unable to Get Options object.", comex);
            }
        }

        /// <summary>
        /// Releases the unmanaged (COM) resources used by the object.
        /// </summary>
        public void Dispose()
        {
            if (_quabemexOptions != null)
            {
                // Final release invalidates this wrapper for every holder in the process. Create a
                // new Options object to read the options again.
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_quabemexOptions);
            }
        }
    }
}
