/*
 * Routes one email item and reports the outcome as a routing result.
 */
namespace CMS.Business.Exchange
{
    public interface IExchangeEmailRouter
    {
        IExchangeRoutingResult RouteItem(IExchangeEmailOid emailItem);
    }
}
