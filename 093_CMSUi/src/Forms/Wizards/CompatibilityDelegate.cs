/*
 * Checks whether a descriptor is compatible, returning the reason in msg.
 */
using CMS.Business.DataDriven;

namespace CMS.Ui.Forms.Wizards
{
    public delegate bool IsCompatible(IDDInfoDescriptor ddInfoDes, out string msg);
}
