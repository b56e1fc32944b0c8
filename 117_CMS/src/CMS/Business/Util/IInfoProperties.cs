/*
 * Exposes a read-only string-to-string map of the properties an object shows for display.
 */
using System.Collections.Generic;

namespace CMS.Business.Util
{
    public interface IInfoProperties
    {
        Dictionary<string, string> DisplayProperties { get; }
    }
}
