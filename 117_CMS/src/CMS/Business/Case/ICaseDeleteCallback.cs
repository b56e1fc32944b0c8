/*
 * Callback contract notified with the integer ID of a deleted case.
 */
namespace CMS.Business.Case
{
    public interface ICaseDeleteCallback
    {
        void OnDelete(int caseID);
    }
}
