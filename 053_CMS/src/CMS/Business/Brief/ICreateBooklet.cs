/*
 * Declares one operation that builds a booklet document from its contents, template, replacements
 * and configuration, and returns the resulting document's info.
 */
using System.Collections.Generic;
using CMS.Business.Booklet;
using CMS.Business.Doc;
using CMS.Business.User;
using CMS.Business.DataDriven;
using System.Collections;

namespace CMS.Business.Brief
{
    /// <summary>
    /// Brief-side counterpart of CreateBookletDocument with the same arguments; saveLocation may be
    /// changed, and errors come back in errorList.
    /// </summary>
    public interface ICreateBooklet
    {
        /// <summary>
        /// errorList is an out parameter, so every implementation must assign it before returning
        /// normally; callers can then read it after any normal return.
        /// </summary>
        IDocumentInfo CreateBriefDocument(string bookletName, IBooklet booklet,
                                          List<IBookletContent> bookletContents,
                                          IDDInfoDescriptor infoDes, IDocumentInfo template,
                                          Hashtable replacements, int folderId,
                                          BookletConfig bookConfig,
                                          BookletFormat bookFormat,
                                          IUserInfo userInfo,                                          
                                          ref string saveLocation,
                                          out string[] errorList);
    }
}
