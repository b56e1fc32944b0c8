/*
 * Declares a two-way mapping between external and internal integer ids.
 */
namespace CMS.Business.Reports
{
   public interface IReportsDataMgmtSession
   {
      bool Contains(int externalId);
      int GetInternal(int externalId);
      int GetExternal(int internalId);
      bool Link(int externalId, int internalId);
   }
}
