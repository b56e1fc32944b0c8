/*
 * Declares will record data access: find by key or client ID, create and update by reference,
 * delete by ID, and list all.
 */
using CMS.Business.Will;
using System.Collections;

namespace CMS.Data.Will
{
    public interface IWillDataSession
    {
        CMS.Business.Will.WillInfo FindWillByPrimaryKey(int willID);
        ArrayList FindWillsByClientID(int clientID);
        void Create(ref WillInfo willInfo);
        void Update(ref WillInfo willInfo);
        void Delete(int id);
        ArrayList FindAll();
    }
}
