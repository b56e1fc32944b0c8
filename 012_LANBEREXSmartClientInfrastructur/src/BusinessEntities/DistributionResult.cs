/*
 * Aggregates per-channel outcomes, keyed by string, into one success flag and one joined failure
 * message.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    public class DistributionResult
    {
        public DistributionResult()
        {
            Channels = new ConcurrentDictionary<string, ChannelDistributionResult>();
        }

        /// <summary>
        /// True only when every channel succeeded. It is also true when no channel has been
        /// recorded yet.
        /// </summary>
        public bool Success
        {
            get { return Channels.Values.All(r => r.Success); }
        }

        /// <summary>
        /// Joins only the failed channels as "key: message" separated by "; ", e.g. "Email:
        /// timeout; Fax: busy". The result is empty when none failed.
        /// </summary>
        public string Message
        {
            get
            {
                return string.Join(
                    "; ",
                    Channels.Where(kv => !kv.Value.Success)
                        .Select(v => v.Key + ": " + (v.Value.Success ? "Success" : v.Value.Message))
                        .ToArray());
            }
        }

        public IDictionary<string, ChannelDistributionResult> Channels { get; private set; }
    }
}
