/*
 * Wraps one document object of the external COM application, and every property and method
 * forwards by name through LateBoundHelper to that object. A document comes from one of three
 * places: a named property of a parent object, the parent collection's Item property at an index,
 * or an object that some COM call has already returned. Each of these paths then registers this
 * instance as an event sink on the document's connection point. SaveAsCalled, SaveCalled and
 * DocClosed raise the three managed events, each carrying the caller-assigned Key. Dispose
 * detaches the sink and fully releases the COM object, so no member can be used after it.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

namespace Velrafen.Integrate
{
	public class Document : IDisposable, IDocumentEvents
	{
		#region " Variables "

		/// <summary>
		/// Signature for DocumentClosed: fileName is the form file name passed to DocClosed, and
		/// key is this wrapper's Key.
		/// </summary>
		public delegate void DocumentClosedEventHandler(string fileName, string key);

		/// <summary>
		/// Backing field for DocumentClosed, changed only by the compare-exchange loops in the
		/// event's add and remove accessors.
		/// </summary>
		private DocumentClosedEventHandler _documentClosedEvent;

		public delegate void DocumentSavedEventHandler(string key);

		/// <summary>
		/// Save and save-as use the same delegate type but keep separate backing fields, so their
		/// subscribers stay apart.
		/// </summary>
		private DocumentSavedEventHandler _documentSaveAsEvent;
		private	DocumentSavedEventHandler _documentSaveEvent;

		private const string QuabemexDocProgId = "QUABEMEX32.Document";
		/// <summary>
		/// Resolved from the ProgID in the private constructor and used as the late-binding entry
		/// point for every member call on _quabemexDocument.
		/// </summary>
		private readonly Type _documentType;
		/// <summary>
		/// The COM document behind this wrapper; every member forwards to it and Dispose releases
		/// it.
		/// </summary>
		private readonly object _quabemexDocument;

		/// <summary>
		/// Set by AddEvents only when the object exposes the event connection point; otherwise it
		/// stays null and Dispose skips Unadvise.
		/// </summary>
		IConnectionPoint _connectionPoint;

		/// <summary>
		/// Cookie returned by Advise; Unadvise needs this same value to detach the sink.
		/// </summary>
		int _sinkCookie;

		private string _key;

		#endregion " Variables "

		#region " Constructors "

		/// <summary>
		/// Every public constructor chains here first, so _documentType is set before any member
		/// call. If the ProgID is not registered, GetTypeFromProgID yields null and later
		/// late-bound calls cannot dispatch.
		/// </summary>
		private Document()
		{
			_documentType = LateBoundHelper.GetType( QuabemexDocProgId );
		}

		/// <summary>
		/// Reads propertyName from target by late binding and wraps the result, for example the
		/// application's ActiveDocument. Only a COMException is rewrapped; other reflection
		/// exceptions pass through unchanged.
		/// </summary>
		public Document(object target, Type type, string propertyName)
			: this()
		{
			try
			{
				_quabemexDocument = type.InvokeMember( propertyName,
										  BindingFlags.GetProperty,
										  null,
										  target,
										  null );

				// Must follow the assignment, because AddEvents queries _quabemexDocument for its
				// connection point.
				AddEvents();
			}
			catch (COMException ex)
			{
				throw new COMException( "Unable to Get the document.", ex );
			}
		}

		/// <summary>
		/// Fetches element index of the parent collection through its Item property; type here is
		/// the parent's COM type and is used only for this lookup.
		/// </summary>
		public Document(Type type, object target, int index)
			: this()
		{
			try
			{
				// The index is boxed into a one-element argument array, the form InvokeMember
				// takes for an indexed property get.
				object[] parameters = { index };
				_quabemexDocument = type.InvokeMember( "Item", BindingFlags.GetProperty,
												  null,
												  target,
												  parameters );

				AddEvents();
			}
			catch (COMException ex)
			{
				throw new COMException( "Unable to get the document from the specified index.", ex );
			}
		}

		/// <summary>
		/// Wraps an object that a COM call has already returned, as Documents.Add and OpenDocument
		/// do; the reference is kept as is and released by Dispose.
		/// </summary>
		public Document(object document)
			: this()
		{
			_quabemexDocument = document;
			AddEvents();
		}

		/// <summary>
		/// Registers this instance as an event sink. It returns early when the OS check fails, and
		/// it skips the rest when the object is not a connection point container or has no matching
		/// point, leaving _connectionPoint null.
		/// </summary>
		private void AddEvents()
		{
			//Adding Events is done 'LATE' otherwise this does not work for XP Systems.
			//http://support.microsoft.com/default.aspx?scid=kb;en-us;183117

			//Only for Vista and 2008
			if (!OperatingSystemIsGreaterThanWindows2000())
			{
				//Event Handling not available.
				return;
			}

			IConnectionPointContainer cpc;
			// The as-cast gives null instead of throwing when the COM object does not expose
			// connection points.
			cpc = _quabemexDocument as IConnectionPointContainer;
			Guid eventId = new Guid("76A9E85F-D435-4A4B-8A4E-13EADFDB0CF1"); // "_DDocumentEvents/Includes All Events"
			if( cpc != null )
			{
				cpc.FindConnectionPoint(ref eventId, out _connectionPoint);
			}

			//Advise - Links Events
			if( _connectionPoint != null )
			{
				// Passes this object to the COM side as the sink; the cookie is kept for Unadvise
				// in Dispose.
				_connectionPoint.Advise( this, out _sinkCookie );
			}
		}

		/// <summary>
		/// True exactly when the major version is at least 6: version 5.1 fails both clauses, 6.0
		/// passes the second, and 10.0 passes both.
		/// </summary>
		private static bool OperatingSystemIsGreaterThanWindows2000()
		{
			//Indicating the OS is Vista of newer.
			return ( Environment.OSVersion.Version.Major > 5 && Environment.OSVersion.Version.Minor > 0 ) ||
				   Environment.OSVersion.Version.Major >= 6;
		}

		#endregion " Constructors "

		#region " Properties "

		/// <summary>
		/// Caller-assigned tag that is never read from or sent to the COM object; every event
		/// passes it so handlers can tell documents apart.
		/// </summary>
		public string Key
		{
			get
			{
				return _key;
			}
			set
			{
				_key = value;
			}
		}

		/// <summary>
		/// Each read returns a new Page wrapper. Setting null throws NullReferenceException when
		/// QUABEMEXPage is read.
		/// </summary>
		public Page ActivePage
		{
			get
			{
				return new Page( _documentType, _quabemexDocument, "ActivePage" );
			}
			set
			{
				LateBoundHelper.SetProperty( _documentType, "ActivePage", _quabemexDocument, value.QUABEMEXPage );
			}
		}

		public Pages Pages
		{
			get
			{
				// Builds a fresh Pages wrapper from the document's Pages property on every read.
				return new Pages( _documentType, _quabemexDocument, "Pages" );
			}
		}

		/// <summary>
		/// Boolean getters go through Convert.ToBoolean in LateBoundHelper, so a null result from
		/// the COM object reads as false.
		/// </summary>
		public bool DoSave
		{
			get
			{
				return LateBoundHelper.GetBooleanProperty( _documentType, "DoSave", _quabemexDocument );
			}
			set
			{
				LateBoundHelper.SetProperty( _documentType, "DoSave", _quabemexDocument, value );
			}
		}

		public bool DoSaveAs
		{
			get
			{
				return LateBoundHelper.GetBooleanProperty( _documentType, "DoSaveAs", _quabemexDocument );
			}
			set
			{
				LateBoundHelper.SetProperty( _documentType, "DoSaveAs", _quabemexDocument, value );
			}
		}

		public bool IsFormDirty
		{
			get
			{
				return LateBoundHelper.GetBooleanProperty( _documentType, "IsFormDirty", _quabemexDocument );
			}
			set
			{
				LateBoundHelper.SetProperty( _documentType, "IsFormDirty", _quabemexDocument, value );
			}
		}

		public bool ReadOnly
		{
			get
			{
				return LateBoundHelper.GetBooleanProperty( _documentType, "ReadOnly", _quabemexDocument );
			}
		}

		public bool Saved
		{
			get
			{
				return LateBoundHelper.GetBooleanProperty( _documentType, "Saved", _quabemexDocument );
			}
		}

		public bool Visible
		{
			get
			{
				return LateBoundHelper.GetBooleanProperty( _documentType, "Visible", _quabemexDocument );
			}
			set
			{
				LateBoundHelper.SetProperty( _documentType, "Visible", _quabemexDocument, value );
			}
		}

		public bool CanAddBlankPage
		{
			get
			{
				return LateBoundHelper.GetBooleanProperty( _documentType, "CanAddBlankPage", _quabemexDocument );
			}
		}

		/// <summary>
		/// String getters return an empty string when the COM property yields null.
		/// </summary>
		public string FormName
		{
			get
			{
				return LateBoundHelper.GetStringProperty( _documentType, "FormName", _quabemexDocument );
			}
		}

		public string FormType
		{
			get
			{
				return LateBoundHelper.GetStringProperty( _documentType, "FormType", _quabemexDocument );
			}
		}

		public string FormTypeName
		{
			get
			{
				return LateBoundHelper.GetStringProperty( _documentType, "FormTypeName", _quabemexDocument );
			}
		}

		public string LastError
		{
			get
			{
				return LateBoundHelper.GetStringProperty( _documentType, "LastError", _quabemexDocument );
			}
		}

		public string Path
		{
			get
			{
				return LateBoundHelper.GetStringProperty( _documentType, "Path", _quabemexDocument );
			}
		}

		public string SDLTErrors
		{
			get
			{
				return LateBoundHelper.GetStringProperty( _documentType, "SDLTErrors", _quabemexDocument );
			}
		}

		public string XFR
		{
			get
			{
				return LateBoundHelper.GetStringProperty( _documentType, "XFR", _quabemexDocument );
			}
		}

		/// <summary>
		/// Integer getters use Convert.ToInt32, so null reads as 0.
		/// </summary>
		public int Index
		{
			get
			{
				return LateBoundHelper.GetIntegerProperty( _documentType, "Index", _quabemexDocument );
			}
		}

		public int SDLTPrintType
		{
			get
			{
				return LateBoundHelper.GetIntegerProperty( _documentType, "SDLTPrintType", _quabemexDocument );
			}
			set
			{
				LateBoundHelper.SetProperty( _documentType, "SDLTPrintType", _quabemexDocument, value );
			}
		}

		public int OptionalPage
		{
			get
			{
				return LateBoundHelper.GetIntegerProperty( _documentType, "OptionalPage", _quabemexDocument );
			}
			set
			{
				LateBoundHelper.SetProperty( _documentType, "OptionalPage", _quabemexDocument, value );
			}
		}

		#endregion " Properties "

		#region " Methods / Functions "

		/// <summary>
		/// The COM result goes through Convert.ToBoolean, so a null return becomes false.
		/// </summary>
		public bool Activate()
		{
			return Convert.ToBoolean( LateBoundHelper.CallMethodNoParams( _documentType, "Activate", _quabemexDocument ) );
		}

		public bool CloseDocument()
		{
			return Convert.ToBoolean( LateBoundHelper.CallMethodNoParams( _documentType, "CloseDocument", _quabemexDocument ) );
		}

		/// <summary>
		/// The COM result is converted to Int64, so a null return becomes 0.
		/// </summary>
		public long DuplicatePage()
		{
			return Convert.ToInt64( LateBoundHelper.CallMethodNoParams( _documentType, "DuplicatePage", _quabemexDocument ) );
		}

		public void InsertReferences()
		{
			LateBoundHelper.CallMethodNoParams(_documentType, "InsertReferences", _quabemexDocument);
		}

		public bool PrintForm3(string range, string printerName, bool duplex, string tray)
		{
			object[] parameters = { range, printerName, duplex, tray };
			return Convert.ToBoolean( LateBoundHelper.CallMethod( _documentType, "PrintForm3", _quabemexDocument, parameters ) );
		}

		public bool SaveAs(string fileName)
		{
			object[] parameters = { fileName };
			return Convert.ToBoolean( LateBoundHelper.CallMethod( _documentType, "SaveAs", _quabemexDocument, parameters ) );
		}

		/// <summary>
		/// Both Save overloads dispatch to the same COM member "Save", one with the file name as
		/// its single argument and one with no arguments.
		/// </summary>
		public bool Save(string fileName)
		{
			object[] parameters = { fileName };
			return Convert.ToBoolean( LateBoundHelper.CallMethod( _documentType, "Save", _quabemexDocument, parameters ) );
		}

		public bool Save()
		{
			return Convert.ToBoolean( LateBoundHelper.CallMethodNoParams( _documentType, "Save", _quabemexDocument ) );
		}

		public long SetFieldData(string dataFieldName, string textToInsert)
		{
			object[] parameters = { dataFieldName, textToInsert };
			return Convert.ToInt64( LateBoundHelper.CallMethod( _documentType, "SetFieldData", _quabemexDocument, parameters ) );
		}

		/// <summary>
		/// Resets errors, then calls ValidateSDLT with that value as a by-reference argument,
		/// copies whatever the COM call wrote back into errors, and returns the call's result as a
		/// boolean.
		/// </summary>
		public bool ValidateSDLT(ref string errors)
		{
			errors = string.Empty;
			object[] parameters = { errors };
			// Marks argument 0 as by-reference, so the COM call can write the error text back into
			// parameters[0].
			var modifiers = new[] { new ParameterModifier( 1 ) { [0] = true } };
			// Calls InvokeMember directly instead of through LateBoundHelper, so a COMException
			// here is not rewrapped with the method name.
			var value = _documentType.InvokeMember( "ValidateSDLT", BindingFlags.InvokeMethod, null, _quabemexDocument, parameters, modifiers, null, null );
			// Convert.ToString turns a null written-back value into an empty string.
			errors = Convert.ToString( parameters[0] );
			return Convert.ToBoolean( value );
		}

		public long SelectOptionalGroups(long page, long group, long selection)
		{
			// The three longs are boxed as Int64 arguments in page, group, selection order.
			object[] parameters = { page, group, selection };
			return Convert.ToInt64(LateBoundHelper.CallMethod(_documentType, "SelectOptionalGroups", _quabemexDocument, parameters));
		}

		#endregion " Methods / Functions"

		#region " IDisposable Members "

		/// <summary>
		/// Unadvise runs before the connection point is released, so the COM side stops calling
		/// this sink. FinalReleaseComObject then drops every runtime reference to the document at
		/// once, which also cuts off any other wrapper that shares the same runtime callable
		/// wrapper.
		/// </summary>
		public void Dispose()
		{
			if( _connectionPoint != null )
			{
				_connectionPoint.Unadvise( _sinkCookie );
				Marshal.ReleaseComObject( _connectionPoint );
			}

			if( _quabemexDocument != null )
			{
				Marshal.FinalReleaseComObject( _quabemexDocument );
			}
		}

		#endregion " IDisposable Members"

		#region " Events "

		/// <summary>
		/// Adds or removes a handler without a lock. Each attempt combines against a snapshot, and
		/// CompareExchange stores the result only if the field still holds that snapshot; if not,
		/// the loop retries with the value another thread wrote.
		/// </summary>
		public event DocumentClosedEventHandler DocumentClosed
		{
			add
			{
				var combinedEvent = _documentClosedEvent;
				DocumentClosedEventHandler comparand;
				do
				{
					comparand = combinedEvent;
					var newEvent = (DocumentClosedEventHandler)Delegate.Combine( comparand, value );
					combinedEvent = Interlocked.CompareExchange( ref _documentClosedEvent, newEvent, comparand );
				} while( combinedEvent != comparand );
			}
			remove
			{
				var combinedEvent = _documentClosedEvent;
				DocumentClosedEventHandler comparand;
				do
				{
					comparand = combinedEvent;
					var newEvent = (DocumentClosedEventHandler)Delegate.Remove( comparand, value );
					combinedEvent = Interlocked.CompareExchange( ref _documentClosedEvent, newEvent, comparand );
				} while( combinedEvent != comparand );
			}
		}

		/// <summary>
		/// Same lock-free compare-exchange pattern as DocumentClosed, applied to
		/// _documentSaveAsEvent.
		/// </summary>
		public event DocumentSavedEventHandler DocumentSaveAs
		{
			add
			{
				var combinedEvent = _documentSaveAsEvent;
				DocumentSavedEventHandler comparand;
				do
				{
					comparand = combinedEvent;
					var newEvent = (DocumentSavedEventHandler)Delegate.Combine( comparand, value );
					combinedEvent = Interlocked.CompareExchange( ref _documentSaveAsEvent, newEvent, comparand );
				} while( combinedEvent != comparand );
			}
			remove
			{
				var combinedEvent = _documentSaveAsEvent;
				DocumentSavedEventHandler comparand;
				do
				{
					comparand = combinedEvent;
					var newEvent = (DocumentSavedEventHandler)Delegate.Remove( comparand, value );
					combinedEvent = Interlocked.CompareExchange( ref _documentSaveAsEvent, newEvent, comparand );
				} while( combinedEvent != comparand );
			}
		}

		/// <summary>
		/// Same lock-free compare-exchange pattern, applied to _documentSaveEvent.
		/// </summary>
		public event DocumentSavedEventHandler DocumentSave
		{
			add
			{
				var combinedEvent = _documentSaveEvent;
				DocumentSavedEventHandler comparand;
				do
				{
					comparand = combinedEvent;
					var newEvent = (DocumentSavedEventHandler)Delegate.Combine( comparand, value );
					combinedEvent = Interlocked.CompareExchange( ref _documentSaveEvent, newEvent, comparand );
				} while( combinedEvent != comparand );
			}
			remove
			{
				var combinedEvent = _documentSaveEvent;
				DocumentSavedEventHandler comparand;
				do
				{
					comparand = combinedEvent;
					var newEvent = (DocumentSavedEventHandler)Delegate.Remove( comparand, value );
					combinedEvent = Interlocked.CompareExchange( ref _documentSaveEvent, newEvent, comparand );
				} while( combinedEvent != comparand );
			}
		}

		/// <summary>
		/// Invokes the save-as handlers with Key; it does nothing when no handler is attached.
		/// </summary>
		public void SaveAsCalled()
		{
			if( _documentSaveAsEvent != null )
			{
				_documentSaveAsEvent( _key );
			}
		}

		/// <summary>
		/// Invokes the save handlers with Key; it does nothing when no handler is attached.
		/// </summary>
		public void SaveCalled()
		{
			if( _documentSaveEvent != null )
			{
				_documentSaveEvent( _key );
			}
		}

		/// <summary>
		/// sFormFileName is by reference in the signature but is only read here and passed to the
		/// handlers along with Key.
		/// </summary>
		public void DocClosed(ref string sFormFileName)
		{
			if (_documentClosedEvent != null)
			{
				_documentClosedEvent(sFormFileName, _key);
			}
		}

		#endregion " Events "

	}
}
