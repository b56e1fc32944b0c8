/*
 * Describes an appointment's resource by its ID, name, integer color and image.
 */
using System.Drawing;

namespace LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities
{
    public interface IResource
    {
        long ResourceID { get; set; }
        string ResourceName { get; set; }
        int Color { get; set; }
        Image Image { get; set; }
    }
}
