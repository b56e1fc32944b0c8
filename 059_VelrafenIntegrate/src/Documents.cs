/*
 * Wraps the documents collection of the COM application and hands out Document wrappers for its
 * members. The collection object is read once, from the application's Documents property at
 * construction, and every later call forwards by name through LateBoundHelper. Two fields remember
 * the latest wrapper returned by the opening and ring-form methods, so Dispose can release them
 * together with the collection.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Velrafen.Integrate
{
	public class Documents : IDisposable
	{
		#region " Variables "

		private const string QuabemexDocsProgId = "QUABEMEX32.Documents";
		private readonly Type _documentsType;
		private readonly object _quabemexDocuments;
		/// <summary>
		/// Latest ring-form wrapper, replaced by CurrentRingFormDocument, AddNewRingForm and
		/// AddNewRingFormFromFile.
		/// </summary>
		private Document _currentRingDocument;
		/// <summary>
		/// Latest wrapper returned by OpenDocument, OpenDocument2 or LoadXFR.
		/// </summary>
		private Document _openDocument;

		#endregion " Variables "

		#region " Constructors "

		public Documents(object applicationObject, Type applicationType)
		{
			try
			{
				// An unregistered ProgID gives a null type here without throwing; only a failing
				// COM property read is caught and rewrapped.
				_documentsType = LateBoundHelper.GetType(QuabemexDocsProgId);

				_quabemexDocuments = applicationType.InvokeMember( "Documents",
															  BindingFlags.GetProperty,
															  null,
															  applicationObject,
															  null );
			}
			catch( COMException ex )
			{
				throw new COMException( "Unable to Get the documents collection.", ex );
			}
		}

		#endregion " Constructors "

		#region " Properties "

		public long Count
		{
			get
			{
				return LateBoundHelper.GetLongProperty( _documentsType, "Count", _quabemexDocuments );
			}
		}

		public long RingFormCount
		{
			get
			{
				return LateBoundHelper.GetLongProperty( _documentsType, "RingFormCount", _quabemexDocuments );
			}
		}

		public long CurrentRingForm
		{
			get
			{
				return LateBoundHelper.GetLongProperty( _documentsType, "CurrentRingForm", _quabemexDocuments );
			}
			set
			{
				LateBoundHelper.SetProperty( _documentsType, "CurrentRingForm", _quabemexDocuments, value );
			}
		}

		public int FormType
		{
			get
			{
				return LateBoundHelper.GetIntegerProperty( _documentsType, "FormType", _quabemexDocuments );
			}
		}

		public string LastError
		{
			get
			{
				return LateBoundHelper.GetStringProperty( _documentsType, "LastError", _quabemexDocuments );
			}
		}

		public Document this[int index]
		{
			get
			{
				// Each access builds and subscribes a new Document; nothing in this class keeps or
				// disposes it, so the caller owns it.
				return new Document( _documentsType, _quabemexDocuments, index );
			}
		}

		public Document CurrentRingFormDocument
		{
			get
			{
				// Disposes the previous wrapper first, so a Document returned by an earlier read
				// is released and must not be used after the next read.
				if( _currentRingDocument != null )
				{
					_currentRingDocument.Dispose();
				}

				_currentRingDocument = new Document( _quabemexDocuments, _documentsType, "CurrentRingFormDocument" );
				return _currentRingDocument;
			}
		}

		#endregion " Properties "

		#region " Methods / Functions "

		/// <summary>
		/// key goes only to the COM Add call; the returned wrapper's Key property is not set from
		/// it, and this class neither keeps nor disposes the wrapper.
		/// </summary>
		public Document Add(string formName, string key)
		{
			object[] parameters = { formName, key };
			return new Document( LateBoundHelper.CallMethod( _documentsType, "Add", _quabemexDocuments, parameters ) );
		}

		public bool PrintToFile(string printerName, string outputFolder, ref string outputFilename)
		{
			object[] parameters = { printerName, outputFolder, outputFilename };
			// ParameterModifier(3) with index 2 set marks only outputFilename as by-reference, so
			// the COM call can write the file name back into parameters[2].
			var modifiers = new[] { new ParameterModifier( 3 ) { [2] = true } };
			var value = LateBoundHelper.CallMethod( _documentsType, "PrintToFile", _quabemexDocuments, parameters, modifiers );
			outputFilename = parameters[2].ToString();
			return Convert.ToBoolean( value );
		}

		public Document OpenDocument(string fileName)
		{
			object[] parameters = { fileName };
			// The new wrapper becomes the one Dispose releases through _openDocument.
			_openDocument = new Document( LateBoundHelper.CallMethod( _documentsType, "OpenDocument", _quabemexDocuments, parameters ) );
			return _openDocument;
		}

		public Document OpenDocument2(string fileName, bool noDialogs)
		{
			object[] parameters = { fileName, noDialogs };
			_openDocument = new Document( LateBoundHelper.CallMethod( _documentsType, "OpenDocument2", _quabemexDocuments, parameters ) );
			return _openDocument;
		}

		public bool Remove(object indexKey)
		{
			object[] parameters = { indexKey };
			return Convert.ToBoolean( LateBoundHelper.CallMethod( _documentsType, "Remove", _quabemexDocuments, parameters ) );
		}

		public Document LoadXFR(string XFRData)
		{
			object[] parameters = { XFRData };
			_openDocument = new Document( LateBoundHelper.CallMethod( _documentsType, "LoadXFR", _quabemexDocuments, parameters ) );
			return _openDocument;
		}

		public Document AddNewRingForm(string formName)
		{
			object[] parameters = { formName };
			// The new wrapper becomes the one the next CurrentRingFormDocument read disposes and
			// the one Dispose releases.
			_currentRingDocument = new Document( LateBoundHelper.CallMethod( _documentsType, "AddNewRingForm", _quabemexDocuments, parameters ) );
			return _currentRingDocument;
		}

		public Document AddNewRingFormFromFile(string pathToForm)
		{
			object[] parameters = { pathToForm };
			_currentRingDocument = new Document( LateBoundHelper.CallMethod( _documentsType, "AddNewRingFormFromFile", _quabemexDocuments, parameters ) );
			return _currentRingDocument;
		}

		public bool RemoveRingForm(long formIndex, bool warningOff)
		{
			object[] parameters = { formIndex, warningOff };
			return Convert.ToBoolean( LateBoundHelper.CallMethod( _documentsType, "RemoveRingForm", _quabemexDocuments, parameters ) );
		}

		#endregion " Methods / Functions"

		#region " IDisposable Members "

		/// <summary>
		/// Disposes the remembered wrappers before the collection; wrappers from the indexer or Add
		/// are not tracked here.
		/// </summary>
		public void Dispose()
		{
			if( _currentRingDocument != null )
			{
				_currentRingDocument.Dispose();
			}

			if( _openDocument != null )
			{
				_openDocument.Dispose();
			}

			if( _quabemexDocuments != null )
			{
				Marshal.FinalReleaseComObject( _quabemexDocuments );
			}
		}

		#endregion " IDisposable Members "
	}
}
