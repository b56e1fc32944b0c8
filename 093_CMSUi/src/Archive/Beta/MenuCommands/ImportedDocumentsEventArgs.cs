/*
 * Event data that carries an array of IDocumentInfo; DocumentInfos stays null until whoever raises
 * the event assigns it.
 */
using System;

using CMS.Business;
using CMS.Business.Doc;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
	public class ImportedDocumentsEventArgs : EventArgs
	{
		#region Private Variables

		private IDocumentInfo[] _documentInfos = null;

		#endregion

		#region Constructors

		public ImportedDocumentsEventArgs()
		{
		}

		#endregion

		#region Public Properties

		public IDocumentInfo[] DocumentInfos
		{
			get
			{
				return _documentInfos;
			}
			set
			{
				_documentInfos = value;
			}
		}

		#endregion
	}
}
