/*
 * Base shape of an info object: a settable integer ID and Name, a read-only ModelId, and an
 * ArrayList of naming attributes.
 */
using System.Collections;

namespace CMS.Business.Util
{
    public interface IInfo
    {
        int ID { get; set; }
        string ModelId { get; }
        string Name { get; set; }
        ArrayList NamingAttributes { get; }
    }
}
