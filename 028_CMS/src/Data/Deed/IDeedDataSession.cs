/*
 * Declares deed record data access: find by key or client ID, create and update by reference,
 * delete by ID, and list all.
 */
using CMS.Business.Deed;
using System.Collections;

namespace CMS.Data.Deed
{
    public interface IDeedDataSession
    {
        CMS.Business.Deed.DeedInfo FindDeedByPrimaryKey(int deedID);
        ArrayList FindDeedsByClientID(int clientID);
        void Create(ref DeedInfo deedInfo);
        void Update(ref DeedInfo deedInfo);
        void Delete(int id);
        ArrayList FindAll();
    }
}
