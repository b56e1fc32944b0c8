/*
 * Processes one Exchange item and returns its processing result.
 */
namespace CMS.Business.Exchange
{
    public interface IExchangeServerProcessor
    {
        IExchangeProcessingResult ProcessItem(IExchangeOid item);
    }
}
