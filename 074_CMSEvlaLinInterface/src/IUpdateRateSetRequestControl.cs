/*
 * Commits a rate set change; isClient tells how to read id, and RateSetID may be null.
 */
namespace CMS.EvlaLin.Interface
{
    public interface IUpdateRateSetRequestControl
    {
        bool Commit(bool isClient, long id, long? RateSetID);
    }
}
