using System;

namespace LANBEREX.Infrastructure.Library
{
    /// <summary>An address moved to another host and port, keeping its scheme and path.</summary>
    public static class UriExtensions
    {
        public static Uri ReplaceHostAndPort(this Uri uri, string hostAndPort)
        {
            Uri hostUri = new Uri(uri.Scheme + "://" + hostAndPort);
            return new UriBuilder(uri) { Host = hostUri.Host, Port = hostUri.Port }.Uri;
        }
    }
}
