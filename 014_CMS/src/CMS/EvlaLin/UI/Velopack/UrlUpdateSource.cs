/*
 * Fetches a Velopack release index from its own URL and packages from a separate location, then
 * filters the index before returning it. The index request carries the machine's known
 * architecture, OS and runtime id, plus the installed package id and version when given, as query
 * parameters. After parsing, assets are kept only if their version is within a configured ceiling.
 * A static helper builds these URLs by appending path segments and merging query parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CMS.Business.Util;
using Velopack.Logging;
using NuGet.Versioning;
using Velopack;
using Velopack.Sources;

namespace CMS.EvlaLin.UI.Velopack
{
    public class UrlUpdateSource : SimpleWebSource
    {
        /// <summary>
        /// Base URL for the release index, kept apart from the packages location passed to the base
        /// class.
        /// </summary>
        private Uri AsseFeedtUrl;
        private Version MaxVersion;

        public UrlUpdateSource(
            string packagesLocation, string releasesLocation, Version maxVersion, IFileDownloader downloader = null)
            : base(
                packagesLocation, downloader)
        {
            // The Uri constructor throws on a relative or malformed string, so a bad releases
            // location fails here rather than at download time.
            this.AsseFeedtUrl = new Uri(releasesLocation);
            this.MaxVersion = maxVersion;
        }

        public override async Task<VelopackAssetFeed> GetReleaseFeed(
            IVelopackLogger logger, string appId, string channel, Guid? stagingId = null, VelopackAsset latestLocalRelease = null)
        {
            var releasesFileName = CoreUtil.GetVeloReleaseIndexName(channel);
            var relasese = HttpUtil.AppendPathToUri(AsseFeedtUrl, releasesFileName);

            // Unknown architecture or OS values are left out, and os and rid are added only
            // together.
            var queryObject = new Dictionary<string, string>();
            if (VelopackRuntimeInfo.SystemArch != RuntimeCpu.Unknown)
                queryObject.Add("arch", VelopackRuntimeInfo.SystemArch.ToString());
            if (VelopackRuntimeInfo.SystemOs != RuntimeOs.Unknown) {
                queryObject.Add("os", VelopackRuntimeInfo.GetOsShortName(VelopackRuntimeInfo.SystemOs));
                queryObject.Add("rid", VelopackRuntimeInfo.SystemRid);
            }

            if (latestLocalRelease != null) {
                queryObject.Add("id", latestLocalRelease.PackageId);
                queryObject.Add("localVersion", latestLocalRelease.Version.ToString());
            }

            var url = HttpUtil.AddQueryParamsToUri(relasese, queryObject);
            CMSLogger.Logger.InfoFormat("Downloading release file {0} from {1}.", releasesFileName, url);
            var json = await Downloader.DownloadString(url.ToString()).ConfigureAwait(false);
            var feed = VelopackAssetFeed.FromJson(json);
            // Assets without a version are dropped; the rest are compared on major.minor.patch
            // alone, so with MaxVersion 2.1.0 an asset 2.1.0-beta passes as 2.1.0 while 2.2.0 is
            // removed.
            feed.Assets = feed.Assets.Where(a => a.Version != null && new Version(a.Version.Major, a.Version.Minor, a.Version.Patch) <= MaxVersion).ToArray();
            return feed;
        }
    }

    static class HttpUtil
    {
        public static Uri AddQueryParamsToUri(Uri uri, IEnumerable<KeyValuePair<string, string>> newQuery)
        {
            // Existing query parameters are kept, and a new value replaces any parameter with the
            // same key.
            var query = System.Web.HttpUtility.ParseQueryString(uri.Query);
            foreach (var item in newQuery) {
                query[item.Key] = item.Value;
            }

            var ub = new UriBuilder(uri);
            ub.Query = query.ToString();
            return ub.Uri;
        }

        /// <summary>
        /// Indicates whether the given URL is a HTTP or HTTPS url.
        /// </summary>
        public static bool IsHttpUrl(string urlOrPath)
        {
            if (!Uri.TryCreate(urlOrPath, UriKind.Absolute, out Uri uri))
                return false;

            return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
        }

        /// <summary>
        /// Returns a new <see cref="Uri"/> with the given path appended to the existing path. eg:
        /// http://localhost/dir/ + file.txt/ = http://localhost/dir/file.txt
        /// </summary>
        public static Uri AppendPathToUri(Uri uri, string path)
        {
            var ub = new UriBuilder(uri);
            // A separator is added only when missing, so both /dir and /dir/ plus file.txt give
            // /dir/file.txt.
            if (!ub.Path.EndsWith("/")) {
                ub.Path += "/";
            }
            ub.Path += path;
            return ub.Uri;
        }

        /// <summary>
        /// Ensure the input Uri ends with a forward-slash. eg:
        /// http://localhost/dir ---> http://localhost/dir/
        /// </summary>
        public static Uri EnsureTrailingSlash(Uri uri)
        {
            // Appending an empty path reuses the separator logic; a path already ending in a slash
            // is returned unchanged.
            return AppendPathToUri(uri, "");
        }
    }
}
