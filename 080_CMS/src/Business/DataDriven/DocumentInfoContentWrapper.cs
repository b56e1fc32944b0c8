/*
 * Presents an IDocumentInfo as an IInfo under its own model identifier. ID and Name reads and
 * writes, and NamingAttributes reads, go straight to the wrapped document, so a change made
 * through the wrapper changes the document itself.
 */
using System;
using CMS.Business.Doc;
using CMS.Business.Util;
using System.Collections;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Wraps document Info contents as an IInfo instance.  
    /// </summary>
    [Serializable]
    public class DocumentInfoContentWrapper : IInfo
    {
        public DocumentInfoContentWrapper(IDocumentInfo docInfo )
        {
            DocInfo = docInfo;
        }

        public IDocumentInfo DocInfo { get;  set; }
        
        #region IInfo Members

        public string ModelId {
            get { return "oe.doccontent"; }
        }

        /// <summary>
        /// Every member goes through DocInfo, so a wrapper built with a null document throws when
        /// any member is first used.
        /// </summary>
        public int ID
        {
            get { return DocInfo.ID; }
            set { DocInfo.ID = value;}
        }
        
        public string Name
        {
            get { return DocInfo.Name; }
            set { DocInfo.Name = value;}
        }

        public ArrayList NamingAttributes
        {
            get { return DocInfo.NamingAttributes; }
        }


        #endregion
    }
}
