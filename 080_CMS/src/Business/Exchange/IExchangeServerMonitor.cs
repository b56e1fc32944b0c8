/*
 * Describes a server monitor that is started with an interval and then stopped, exposing its
 * status, the interval, the last response time and its mailbox.
 */
using System;

namespace CMS.Business.Exchange
{
    public interface IExchangeServerMonitor
    {
        void Start(double interval);

        void Stop();

        String Status
        {
            get;
        }

        double Interval
        {
            get;
        }

        DateTime LastResponseTime
        {
            get;
        }

        IExchangeMailbox Mailbox
        {
            get;
        }
    }
}
