/*
 * Commits a debtor plan change for a client; both IDs are nullable.
 */
namespace CMS.EvlaLin.Interface
{
    public interface IUpdateDebtorPlanRequestControl
    {
        bool Commit(long? clientID, long? debtorPlanID);
    }
}
