using System.Collections.Generic;
using TALDAREN.Business.Booklet;
using TALDAREN.Business.Doc;
using TALDAREN.Business.User;
using TALDAREN.Business.DataDriven;
using System.Collections;

namespace TALDAREN.Business.Brief
{
    /// <summary>
    /// Brief-side counterpart of CreateBookletDocument with the same arguments; saveLocation may be
    /// changed, and errors come back in errorList.
    /// </summary>
    public interface ICreateBooklet
    {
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
