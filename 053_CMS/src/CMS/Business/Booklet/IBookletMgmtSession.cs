/*
 * Declares the booklet service. It creates booklet documents from a template and content, and it
 * creates, updates, deletes and lists booklets and their content. Each change carries the acting
 * user's id.
 */
using CMS.Business.Tag;
using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Util;
using System.Collections.Generic;
using System.Collections;

namespace CMS.Business.Booklet
{
    public interface IBookletMgmtSession
    {
        BriefCreationArgs GetBriefCreationArgs(long key);
        string GetBookletTemplate();
        /// <summary>
        /// Besides returning the created document, it reports problems through the errorList out
        /// parameter and can change saveLocation, which is passed by ref.
        /// </summary>
        IDocumentInfo CreateBookletDocument(string bookletName, IBooklet booklet, 
                                            List<IBookletContent> bookletContents, 
                                            IDDInfoDescriptor infoDes, IDocumentInfo template, 
                                            Hashtable replacements, int folderId, 
                                            BookletConfig bookConfig, 
                                            BookletFormat bookFormat, 
                                            IUserInfo userInfo, 
                                            ref string saveLocation,
                                            out string[] errorList);
        int CreateBooklet(IBooklet booklet, List<IBookletContent> content, int userId);
        void UpdateBooklet(IBooklet booklet, int userId);
        void DeleteBooklet(int bookletId, int userId);
        void CreateBookletContent(int bookletId, List<IBookletContent> createdList, int userId);
        void UpdateBookletContent(int bookletId, List<IBookletContent> updatedList, int userId);
        void DeleteBookletContent(int bookletId, List<IBookletContent> deletedList, int userId);
        List<IBooklet> GetBooklets(int infoId);
        IBooklet GetBooklet(int bookletId);
        List<IBookletContent> GetBookletContent(int bookletId);
    }
}
