/*
 * Orders client info descriptors by Name, ignoring case, for generic sorts. Comparison uses the
 * current culture through CaseInsensitiveComparer.Default.
 */
using System.Collections;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Util;


namespace CMS.Business.Client
{
   public class ClientInfoDescriptorComparer : IComparer<IClientInfoDescriptor>
   {
     public int Compare(IClientInfoDescriptor x, IClientInfoDescriptor y)
      {
         IClientInfoDescriptor ddInfo1 = x;
         IClientInfoDescriptor ddInfo2 = y;

         return CaseInsensitiveComparer.Default.Compare(ddInfo1.Name, ddInfo2.Name);
      }
    }
}
