/*
 * Manages booklet templates for an editor view. It creates each template on the server through the
 * booklet management session and hands the stored result to the view. It reads the template list
 * back by the same InfoId marker. SetView has to be called before AddNewTemplate, which uses the
 * stored view.
 */
using CMS.Business.Booklet;
using CMS.Business.Util;
using CMS.Ui.Util;
using System.Collections.Generic;
using System;

namespace CMS.Ui.Doc.Booklet
{
    public class BookletTemplateEditorController : IBookletTemplateEditorController
    {

        #region Fields
        /// <summary>
        /// Set only by SetView. AddNewTemplate reads it after the server call.
        /// </summary>
        private IBookletTemplateEditorView _view = null;
        #endregion

        #region ctor Methods

        public BookletTemplateEditorController()
        {

        }

        #endregion

        #region Methods
        public void SetView(IBookletTemplateEditorView view)
        {
            _view = view;
        }

        /// <summary>
        /// Templates are booklets with InfoId -1 and no content. The view is told only after the
        /// server has assigned an id.
        /// </summary>
        public void AddNewTemplate(string name, string description, string category)
        {
            BookletImpl template = new BookletImpl();
            template.Name = name;
            template.InfoId = -1;
            template.Description = description;

            // The logged-on user's ID is sent with the request, so a user must be logged on first.
            int id = BookletMgmtSessionSingleton.Instance.CreateBooklet(
                template,
                new List<IBookletContent>(),
                Authentication.Instance.LoggedOnUser.ID);

            template.ID = id;

            _view.AddNewBookletTemplate(template);
        }

        public List<IBooklet> GetTemplates()
        {
            try
            {
                // -1 selects templates, matching the InfoId given to new templates.
                return BookletMgmtSessionSingleton.Instance.GetBooklets(-1);
            }
            catch(Exception e)
            {
                // The message is logged and the exception is thrown again, so callers still see
                // the failure.
                CMSLogger.Logger.Error("Failed to get templates");
                throw e;
            }
        }

        public void Save()
        { 
        }
        #endregion
    }
}
