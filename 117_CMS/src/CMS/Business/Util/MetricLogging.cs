/*
 * Adds a METRIC log level at 65000, between log4net's Warn (60000) and Error (70000), and an
 * extension that logs one pair as {"key":"value"}.
 */
using System;
using log4net.Core;

namespace CMS.Business.Util
{
    public static class MetricLogging
    {
        public static readonly Level MetricLevel = new Level(65000, "METRIC");
        public static void Metric(this log4net.ILog logger, Type declaringType, String key, String value)
        {
            String jsonPayload = String.Format("{{\"{0}\":\"{1}\"}}", key, value);
            logger.Logger.Log(declaringType, MetricLevel, jsonPayload, null);
        }
    }
}
