/*
 * Lazily resolves the document folder management session through SessionResolver under the name in
 * DocumentFolderMgmtSessionName and caches it in a static field. The first read of Instance
 * resolves it, and later reads return the cached object. A failure or a null result is logged and
 * rethrown as CMSException, and the cache stays null, so the next read tries again.
 */
using System;

using CMS.Business.Exceptions;
using CMS.Business.Util;

namespace CMS.Business.Doc.Folder
{
	public class DocumentFolderMgmtSessionSingleton
	{
		private static IDocumentFolderMgmtSession _instance;


		public static IDocumentFolderMgmtSession Instance
		{
			get
			{
				if (_instance == null)
				{
					try
					{
						Type resolvableType = typeof (IDocumentFolderMgmtSession);
						if (resolvableType == null)
						{
							throw new CMSException("Failed to resolve Document Folder Mgmt Session" );
						}

						_instance = (IDocumentFolderMgmtSession)SessionResolver.Resolve(resolvableType, DocumentFolderMgmtSessionName.NAME);

						if (_instance == null)
						{
							throw new CMSException("Failed to resolve Document Folder Mgmt Session" );
						}

					}
					catch (Exception ex)
					{
						string msg = "Failed to resolve Document Folder Mgmt Session";
						CMSLogger.Logger.Error(msg , ex);
						// The caught exception is wrapped, so a null-result CMSException thrown
						// above arrives nested inside a second CMSException with the same message.
						throw new CMSException(msg, ex);
					}
				}
				return _instance;
			}
		}


	}
}
