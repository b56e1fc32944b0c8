/*
 * Checks that the service proxy from the Spring context caches the results of configured methods
 * until a refresh names the method. Both the proxy and the real RateService come from the context,
 * and the target's Calls counter shows which calls reached it.
 */
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.Infrastructure.Library.Aspects;
using Spring.Context.Support;
using Xunit;

namespace Program.Tests
{
    public interface IRateService
    {
        decimal GetRate(string code);
        decimal GetUncachedRate(string code);
    }

    public class RateService : IRateService
    {
        /// <summary>
        /// Counts the calls of both methods together, so each assertion reads the running total.
        /// </summary>
        public int Calls;
        /// <summary>
        /// Returns the code's length, so "AUD" gives 3.
        /// </summary>
        public decimal GetRate(string code) { Calls++; return code.Length; }
        public decimal GetUncachedRate(string code) { Calls++; return code.Length; }
    }

    // 010: service proxies from the Spring context go through the cache interceptor, which answers configured
    // methods from the cache until a refresh request names them.
    public class ServiceCacheTests
    {
        [Fact]
        public void ConfiguredCallsAreCachedUntilRefreshed()
        {
            var context = ContextRegistry.GetContext();
            var service = (IRateService)context.GetObject("rateService");
            var target = (RateService)context.GetObject("rateTarget");

            Assert.Equal(3m, service.GetRate("AUD"));
            Assert.Equal(3m, service.GetRate("AUD"));
            // The second GetRate was answered from the cache, so the target saw only one call.
            Assert.Equal(1, target.Calls);

            service.GetUncachedRate("AUD");
            service.GetUncachedRate("AUD");
            // GetUncachedRate is not cached, so both calls reach the target: 1 + 2 = 3.
            Assert.Equal(3, target.Calls);

            ((CacheInterceptor)context.GetObject("cacheInterceptor")).OnCacheRefreshRequested(this, new EventArgs<string>("GetRate"));
            service.GetRate("AUD");
            // The refresh named GetRate, so its cached value was dropped and this call reached the
            // target again.
            Assert.Equal(4, target.Calls);
        }
    }
}
