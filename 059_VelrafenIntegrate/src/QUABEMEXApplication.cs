/*
 * Starts the COM application from its ProgID and exposes its settings and commands through
 * late-bound calls, together with wrappers for its documents, active document, explorer and
 * options. The explorer and active-document wrappers are created on first read and then cached.
 * Documents and Options are rebuilt on every read, and their fields keep only the latest wrapper.
 * Dispose disposes those wrappers, then quits the application and releases the application object,
 * in that order.
 */
using System;
using System.Runtime.InteropServices;

namespace Velrafen.Integrate
{
	public class QUABEMEXApplication : IDisposable
	{
		#region " Variables "

		private const string QuabemexAppProgId = "QUABEMEX32.Application";

		private readonly Type _applicationType;
		private readonly object _quabemexApplication;
		private Explorer	   _explorer;
		private Document	   _activeDocument;
		private Documents	   _documents;
		private Options		   _options;

		#endregion " Variables "

		#region " Constructors "

		/// <summary>
		/// A null type from an unregistered ProgID makes CreateInstance throw. That failure, like
		/// any other here, becomes one ApplicationException with the original as its inner
		/// exception.
		/// </summary>
		public QUABEMEXApplication()
		{
			try
			{
				_applicationType = LateBoundHelper.GetType(QuabemexAppProgId);
				_quabemexApplication = LateBoundHelper.CreateObject( _applicationType );
			}
			catch (Exception ex)
			{
				throw new ApplicationException("Failed to Load Velrafen. The Application may not be installed.", ex);
			}

		}

		#endregion " Constructors "

		#region " Properties "

		public Documents Documents
		{
			get
			{
				// Builds a new collection wrapper on each read; the field holds the latest one for
				// Dispose.
				_documents = new Documents( _quabemexApplication, _applicationType );
				return _documents;
			}
		}

		public Document ActiveDocument
		{
			get
			{
				// Fetched once from the application's ActiveDocument property and then cached, so
				// later reads return the same wrapper even if the application's active document
				// changes.
				return _activeDocument ??
					   ( _activeDocument = new Document( _quabemexApplication, _applicationType, "ActiveDocument" ) );
			}
			set
			{
				// The assigned wrapper becomes the one Dispose releases; assigning null makes the
				// next read fetch afresh.
				_activeDocument = value;
			}
		}

		public Explorer Explorer
		{
			get
			{
				// Created on first read and cached for the lifetime of this object.
				return _explorer ?? ( _explorer = new Explorer( _quabemexApplication, _applicationType ) );
			}
		}

		public Options Options
		{
			get
			{
				// Builds a new options wrapper on each read; the field holds the latest one for
				// Dispose.
				_options = new Options( _quabemexApplication, _applicationType );
				return _options;
			}
		}

		public string AppName
		{
			get
			{
				return LateBoundHelper.GetStringProperty( _applicationType, "AppName", _quabemexApplication );
			}
		}

		public string Version
		{
			get
			{
				return LateBoundHelper.GetStringProperty( _applicationType, "Version", _quabemexApplication );
			}
		}

		public string[] EnabledTables
		{
			get
			{
				// The cast needs the COM result to be a string array; a null result arrives as an
				// empty array.
				return (string[])LateBoundHelper.GetObjectProperty( _applicationType, "EnabledTables", _quabemexApplication );
			}
			set
			{
				// The whole array is passed as the single argument of the property put.
				LateBoundHelper.SetProperty( _applicationType, "EnabledTables", _quabemexApplication, value );
			}
		}

		public int WindowState
		{
			get
			{
				return LateBoundHelper.GetIntegerProperty( _applicationType, "WindowState", _quabemexApplication );
			}
			set
			{
				LateBoundHelper.SetProperty( _applicationType, "WindowState", _quabemexApplication, value );
			}
		}

		public bool DatabaseDialogs
		{
			get
			{
				return LateBoundHelper.GetBooleanProperty( _applicationType, "DatabaseDialogs", _quabemexApplication );
			}
			set
			{
				LateBoundHelper.SetProperty( _applicationType, "DatabaseDialogs", _quabemexApplication, value );
			}
		}

		public bool DoOpenLFD
		{
			get
			{
				return LateBoundHelper.GetBooleanProperty( _applicationType, "DoOpenLFD", _quabemexApplication );
			}
			set
			{
				LateBoundHelper.SetProperty( _applicationType, "DoOpenLFD", _quabemexApplication, value );
			}
		}

		public bool DoOpenNew
		{
			get
			{
				return LateBoundHelper.GetBooleanProperty( _applicationType, "DoOpenNew", _quabemexApplication );
			}
			set
			{
				LateBoundHelper.SetProperty( _applicationType, "DoOpenNew", _quabemexApplication, value );
			}
		}

		public bool ShowDataErrorDialogs
		{
			get
			{
				return LateBoundHelper.GetBooleanProperty( _applicationType, "ShowDataErrorDialogs", _quabemexApplication );
			}
			set
			{
				LateBoundHelper.SetProperty( _applicationType, "ShowDataErrorDialogs", _quabemexApplication, value );
			}
		}

		public bool CloseQuietly
		{
			get
			{
				return LateBoundHelper.GetBooleanProperty( _applicationType, "CloseQuietly", _quabemexApplication );
			}
			set
			{
				LateBoundHelper.SetProperty( _applicationType, "CloseQuietly", _quabemexApplication, value );
			}
		}

		public bool NoCalcs
		{
			get
			{
				return LateBoundHelper.GetBooleanProperty( _applicationType, "NoCalcs", _quabemexApplication );
			}
			set
			{
				LateBoundHelper.SetProperty( _applicationType, "NoCalcs", _quabemexApplication, value );
			}
		}

		public bool CloseOnExit
		{
			get
			{
				return LateBoundHelper.GetBooleanProperty( _applicationType, "CloseOnExit", _quabemexApplication );
			}
			set
			{
				LateBoundHelper.SetProperty( _applicationType, "CloseOnExit", _quabemexApplication, value );
			}
		}

		public bool Persists
		{
			get
			{
				return LateBoundHelper.GetBooleanProperty( _applicationType, "Persists", _quabemexApplication );
			}
			set
			{
				LateBoundHelper.SetProperty( _applicationType, "Persists", _quabemexApplication, value );
			}
		}

		public bool MergingData
		{
			get
			{
				return LateBoundHelper.GetBooleanProperty( _applicationType, "MergingData", _quabemexApplication );
			}
			set
			{
				LateBoundHelper.SetProperty( _applicationType, "MergingData", _quabemexApplication, value );
			}
		}

		public bool Visible
		{
			get
			{
				return LateBoundHelper.GetBooleanProperty( _applicationType, "Visible", _quabemexApplication );
			}
			set
			{
				LateBoundHelper.SetProperty( _applicationType, "Visible", _quabemexApplication, value );
			}
		}

		#endregion " Properties "

		#region " Methods / Functions "

		public bool Activate()
		{
			return Convert.ToBoolean( LateBoundHelper.CallMethodNoParams( _applicationType, "Activate", _quabemexApplication ) );
		}

		public void DisableQUABEMEXClose()
		{
			LateBoundHelper.CallMethodNoParams( _applicationType, "DisableQUABEMEXClose", _quabemexApplication );
		}

		public bool HasActiveDocument()
		{
			return Convert.ToBoolean( LateBoundHelper.CallMethodNoParams( _applicationType, "HasActiveDocument", _quabemexApplication ) );
		}

		public void Quit()
		{
			LateBoundHelper.CallMethodNoParams( _applicationType, "Quit", _quabemexApplication );
		}

		public void RaiseFormCloseEvent()
		{
			LateBoundHelper.CallMethodNoParams( _applicationType, "RaiseFormCloseEvent", _quabemexApplication );
		}

		public void RaiseAppQuit()
		{
			LateBoundHelper.CallMethodNoParams( _applicationType, "RaiseAppQuit", _quabemexApplication );
		}

		public string GetApplicationPath(int pathToGet)
		{
			object[] parameters = { pathToGet };
			// pathToGet is the only argument, and the COM result is returned in its string form.
			return LateBoundHelper.CallMethod( _applicationType, "GetApplicationPath", _quabemexApplication, parameters ).ToString();
		}

		#endregion " Methods / Functions "

		#region " IDisposable Members "

		/// <summary>
		/// Child wrappers are disposed first, while the application object is still alive.
		/// </summary>
		public void Dispose()
		{
			if( _explorer != null )
			{
				_explorer.Dispose();
			}

			if( _activeDocument != null )
			{
				_activeDocument.Dispose();
			}

			if( _documents != null )
			{
				_documents.Dispose();
			}

			if( _options != null )
			{
				_options.Dispose();
			}

			// With no application object there is nothing to quit or release.
			if( _quabemexApplication == null )
			{
				return;
			}

			// Quit has to run before FinalReleaseComObject, because a released runtime wrapper can
			// no longer be called.
			Quit(); //Close Velrafen before releasing.
			Marshal.FinalReleaseComObject( _quabemexApplication );
		}

		#endregion " IDisposable Members"
	}
}
