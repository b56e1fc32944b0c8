/*
 * Holds the name under which the document data management session is resolved.
 */
using System;

namespace CMS.Business.Doc.DataManagement
{
	public class DocumentDataManagementConstants
	{
        public static readonly String SESSIONNAME = "DocumentDataManagementMgmtSession";
	}
}
