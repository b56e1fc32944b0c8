/*
 * Defines an address lookup that can report whether it is enabled and can search text for a
 * record's attribute.
 */
using CMS.Ui.DataDriven;
using CMS.Business.DataDriven;


namespace CMS.Postcode
{
    public interface IAddressLookup
    {
        bool Enabled();
        void Lookup(string textToSearch, IDataDrivenInfo info, string attributeName, IRenderer renderer);
    }
}
