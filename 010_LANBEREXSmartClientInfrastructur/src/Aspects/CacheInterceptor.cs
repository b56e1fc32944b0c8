/*
 * Caches the return values of intercepted method calls in the default Enterprise Library cache,
 * but only for methods whose name is a key of CacheSlidingTimeouts, which also gives each method's
 * sliding expiration in seconds. Invoke builds a CacheKey from the method and arguments and looks
 * up its canonical string. On a miss it calls the target, records the key under the method name in
 * methodKeyMap and stores the result. OnCacheRefreshRequested later uses methodKeyMap to drop one
 * method's entries, or flushes the whole cache. CacheSlidingTimeouts must be set before Invoke or
 * AfterPropertiesSet runs, since both read it directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using AopAlliance.Intercept;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using System.Collections;
using Common.Logging;
using Spring.Objects.Factory;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;

namespace LANBEREX.SmartClient.Infrastructure.Library.Aspects
{
    /// <summary>
    /// A interceptor designed for caching service calls. 
    /// </summary>
    public class CacheInterceptor : IMethodInterceptor, IInitializingObject
    {
        private ICacheManager cache;
        private ILog Log = LogManager.GetLogger(typeof(CacheInterceptor));
        private IDictionary<string, int> cacheSlidingTimeouts;
        /// <summary>
        /// Maps a method name to every CacheKey stored for it, so a refresh for one method name can
        /// remove just those cache entries; shared with OnCacheRefreshRequested under a lock on
        /// this dictionary.
        /// </summary>
        private IDictionary<string, IList<CacheKey>> methodKeyMap; // : this is used to record keys of invoked methods

        /// <summary>
        /// Key structure to be used
        /// </summary>
        private class CacheKey
        {
            private MethodInfo method;
            private object[] arguments;
            private string canonical;

            public CacheKey(MethodInfo method, object[] arguments)
            {
                this.method = method;
                this.arguments = arguments;
            }

            /// <summary>
            /// The cache is looked up by this string, not by Equals or GetHashCode. It is built
            /// once and then reused: method.ToString() plus "|" plus the Base64 of the serialized
            /// argument array, or an empty suffix when arguments is null.
            /// </summary>
            public string CanonicalString
            {
                get
                {
                    if(canonical == null)
                    {
                        string argumentBytes = (arguments != null) ? Convert.ToBase64String(SerializationUtility.ToBytes(arguments)) : "";
                        canonical = method.ToString() + "|" + argumentBytes;
                    }
                    return canonical;
                }
            }

            /// <summary>
            /// Matches on the same MethodInfo and the same argument count, then compares each
            /// argument with object !=, which is reference comparison, not value equality.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj == null || GetType() != obj.GetType())
                {
                    return false;
                }
                CacheKey key = (CacheKey)obj;
                if (method != key.method)
                    return false;

                if (arguments.Length != key.arguments.Length)
                    return false;

                for (int i = 0; i < arguments.Length; i++)
                {
                    if (arguments[i] != key.arguments[i])
                        return false;
                }
                return true;
            }

            public override int GetHashCode()
            {
                // Adds the argument hashes together despite the variable name, counting each null
                // as 10. For example, arguments (null, x) where x hashes to 5 give 10 + 5 = 15
                // added to the method hash. Unchecked overflow can wrap to a negative value, and %
                // keeps that sign.
                int hashCode = method.GetHashCode();
                int xor = 0;
                for (int i = 0; i < arguments.Length; i++)
                {
                    if (arguments[i] == null)
                    {
                        xor = (xor + 10) % int.MaxValue;
                    }
                    else
                    {
                        xor = (xor + arguments[i].GetHashCode()) % int.MaxValue;
                    }
                }
                return (hashCode + xor) % int.MaxValue;
            }
        }

        /// <summary>
        /// Used to cache return values of invoked methods
        /// </summary>
        private class CacheItem
        {
            /// <summary>
            /// A wrapper is stored instead of the raw result, so a method that returns null is
            /// still cached and its entry can be told apart from the null that GetData returns on a
            /// miss.
            /// </summary>
            public object Value { get; set; }
        }

        public CacheInterceptor()
        {
            CacheManagerFactory factory = new CacheManagerFactory(
                Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ConfigurationSourceFactory.Create()
            );
            cache = factory.CreateDefault();
            methodKeyMap = new Dictionary<string, IList<CacheKey>>();
        }

        #region IMethodInterceptor Members

        /// <summary>
        /// Execute the method call, which should be invoked on the upstream server, 
        /// grab the result, cache the result, and then retrun it. Or simply return 
        /// cached results when available.
        /// </summary>
        /// <param name="invocation"></param>
        /// <returns></returns>
        [DebuggerStepThrough]
        public object Invoke(IMethodInvocation invocation)
        {
            // Only the method name is used, so all overloads of a name share one timeout entry and
            // one key list in methodKeyMap.
            string signature = string.Format("{0}", invocation.Method.Name);
            if (!CacheSlidingTimeouts.ContainsKey(signature))
            {
                Log.Trace(string.Format("Method call {0} not configured for caching, making direct call.", signature));
                return invocation.Proceed();
            }
            
            CacheKey cacheKey = new CacheKey(invocation.Method, invocation.Arguments);
            CacheItem cacheEntry = (CacheItem)cache.GetData(cacheKey.CanonicalString);

            if (cacheEntry == null)
            {
                Log.Trace(string.Format("Method call result cache miss, making direct call."));
                cacheEntry = new CacheItem();
                // If the target throws, the exception propagates before anything is recorded or
                // cached.
                cacheEntry.Value = invocation.Proceed();

                lock (methodKeyMap)
                {
                    if (!methodKeyMap.ContainsKey(signature))
                    {
                        methodKeyMap.Add(signature, new List<CacheKey>());
                    }
                    methodKeyMap[signature].Add(cacheKey);
                }

                // The timeout is read in seconds and slides: for example, 300 gives a five-minute
                // window that restarts on each access. A null refresh action is passed.
                cache.Add(cacheKey.CanonicalString, cacheEntry, CacheItemPriority.Normal, null,
                    new SlidingTime(new TimeSpan(0, 0, CacheSlidingTimeouts[signature]))
                );
            }
            else
            {
                Log.Trace(string.Format("Method call result cache hit."));
            }
            return cacheEntry.Value;
        }

        #endregion

        /// <summary>
        /// React to a cache refresh request
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [EventSubscription("event://LANBEREX.Infrastructure/CacheRefreshRequested")]
        public void OnCacheRefreshRequested(object sender, LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<string> e)
        {
            // A null or empty method name flushes every cached result, not just those of one
            // method.
            if (string.IsNullOrEmpty(e.Data))
            {
                cache.Flush();
                return;
            }

            string matcher = e.Data;
            lock (methodKeyMap)
            {
                // The name must match the method name recorded by Invoke; names never cached, or
                // unknown, are ignored.
                if (methodKeyMap.ContainsKey(matcher))
                {
                    foreach (CacheKey key in methodKeyMap[matcher])
                    {
                        cache.Remove(key.CanonicalString);
                    }
                }
            }
        }

        # region IInitializingObject Members

        /// <summary>
        /// Print some debug information after configuration is done.
        /// </summary>
        public void AfterPropertiesSet()
        {
            // Called by Spring once properties are injected; logs each configured method with its
            // sliding time.
            string intro = "Cache interceptor initialised, monitoring method calls:\n";
            foreach (KeyValuePair<string, int> pair in cacheSlidingTimeouts)
            {
                intro += string.Format("\t{0}:\t Sliding time {1}s\n", pair.Key, pair.Value);
            }
            Log.Info(intro);
        }

        public IDictionary<string, int> CacheSlidingTimeouts
        {
            get
            {
                return cacheSlidingTimeouts;
            }
            set
            {
                cacheSlidingTimeouts = value;
            }
        }

        #endregion

    }
}
