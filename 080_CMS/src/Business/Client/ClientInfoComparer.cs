/*
 * Orders client infos by their ToString display text, ignoring case, for use with non-generic
 * sorts.
 */
using System;
using System.Collections;
using CMS.Business.DataDriven;
using CMS.Business.Util;


namespace CMS.Business.Client
{
   public class ClientInfoComparer : IComparer
    {
        public int Compare(Object x, Object y)
        {
            IClientInfo ddInfo1 = x as IClientInfo;
            IClientInfo ddInfo2 = y as IClientInfo;

            return CaseInsensitiveComparer.Default.Compare(ddInfo1.ToString(), ddInfo2.ToString());
        }
    }
}
