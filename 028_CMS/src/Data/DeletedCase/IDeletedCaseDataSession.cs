/*
 * Declares deleting a record by ID from a named SQL table, and listing all.
 */
using CMS.Business.Deed;
using System.Collections;

namespace CMS.Data.DeletedCase
{
    public interface IDeletedCaseDataSession
    {
        void Delete(int id, string sqlTableName);
        ArrayList FindAll();
    }
}
