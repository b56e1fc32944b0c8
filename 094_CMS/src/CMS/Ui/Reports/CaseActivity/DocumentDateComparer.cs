/*
 * Orders IDocumentInfo objects by Created, ascending, for ArrayList.Sort in the case activity
 * report; both arguments must be IDocumentInfo.
 */
using System;
using System.Collections;
using CMS.Business.Doc;

namespace CMS.Ui.Reports.CaseActivity
{
    /// <summary>
    /// Summary description for DocumentDateComparer.
    /// </summary>
    public class DocumentDateComparer : IComparer
    {
        #region IComparer Members

        public int Compare(object x, object y)
        {
            return ((x as IDocumentInfo).Created).CompareTo((y as IDocumentInfo).Created);
        }

        #endregion
    }
}
