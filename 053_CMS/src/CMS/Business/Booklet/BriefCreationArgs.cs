/*
 * Bundles everything needed to create a brief or booklet in a single object: the booklet and its
 * contents, case descriptor, template, replacement values, target folder, configuration, output
 * format and requesting user. Serializing it succeeds only if every object assigned to these
 * properties is serializable too.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Booklet;
using CMS.Business.User;

namespace CMS.Business.Booklet
{
    /// <summary>
    /// Arguments for creating a brief or booklet asynchronously (must be serializable!)
    /// </summary>
    [Serializable]
    public class BriefCreationArgs
    {
        public string BookletName
        {
            get;
            set;
        }

        public IBooklet Booklet
        {
            get;
            set;
        }

        public List<IBookletContent> BookletContents
        {
            get;
            set;
        }

        public IDDInfoDescriptor InfoDes
        {
            get;
            set;
        }

        public IDocumentInfo Template
        {
            get;
            set;
        }

        public Hashtable Replacements
        {
            get;
            set;
        }

        /// <summary>
        /// As an auto-property of type int, it defaults to 0 when it is not set.
        /// </summary>
        public int FolderId
        {
            get;
            set;
        }

        public BookletConfig BookletConfig
        {
            get;
            set;
        }

        public BookletFormat BookFormat
        {
            get;
            set;
        }

        public IUserInfo UserInfo
        {
            get;
            set;
        }
    }
}
