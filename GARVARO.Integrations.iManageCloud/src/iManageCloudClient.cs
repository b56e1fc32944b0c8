using System;
using System.Net.Http;
using System.Threading.Tasks;
using GARVARO.Integrations.iManageCloud.ApiModel.ApiTypes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GARVARO.Integrations.iManageCloud
{
    /// <summary>
    /// A client of the iManage cloud REST API, signed in with an access token and bound to one library.
    /// </summary>
    public interface IiManageCloudClient
    {
    }

    /// <summary>
    /// The iManage cloud REST client. The Builder takes the API address (setting cms.imanage.endpoint),
    /// the access token and the library; Build asks the API's discovery resource ("api") who the token
    /// belongs to and binds the client to that customer's library. It fails when the address does not
    /// answer or refuses the token.
    /// </summary>
    public class iManageCloudClient : IiManageCloudClient
    {
        private const string TokenHeader = "X-Auth-Token";

        private readonly HttpClient _http;

        private readonly string _libraryPath;

        private iManageCloudClient(HttpClient http, string libraryPath)
        {
            _http = http;
            _libraryPath = libraryPath;
        }

        /// <summary>
        /// The OAuth2 token resource of the given authorization host (name, or name:port).
        /// </summary>
        public static Uri BuildTokenRequestUri(string host, bool useHttps)
        {
            return new Uri((useHttps ? Uri.UriSchemeHttps : Uri.UriSchemeHttp) + Uri.SchemeDelimiter + host + "/auth/oauth2/token");
        }

        public class Options
        {
            /// <summary>The access token sent with every request.</summary>
            public string AutoToken { get; set; }

            /// <summary>The address of the REST API.</summary>
            public string ApiEndpointUri { get; set; }

            /// <summary>The library the client works in.</summary>
            public string Library { get; set; }
        }

        public class Builder
        {
            private readonly Options _options = new Options();

            public Builder(Action<Options> configure)
            {
                configure(_options);
            }

            public async Task<IiManageCloudClient> Build()
            {
                var http = new HttpClient { BaseAddress = new Uri((_options.ApiEndpointUri ?? string.Empty).TrimEnd('/') + "/") };
                try
                {
                    http.DefaultRequestHeaders.TryAddWithoutValidation(TokenHeader, _options.AutoToken);

                    using (var response = await http.GetAsync("api").ConfigureAwait(false))
                    {
                        var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        if (!response.IsSuccessStatusCode)
                        {
                            throw new HttpRequestException(string.Format("The iManage API at {0} answered {1} ({2}): {3}",
                                http.BaseAddress, (int)response.StatusCode, response.ReasonPhrase, ErrorMessage(body)));
                        }

                        var customerId = (string)JObject.Parse(body).SelectToken("data.user.customer_id");
                        if (string.IsNullOrEmpty(customerId))
                        {
                            throw new HttpRequestException("The iManage API at " + http.BaseAddress + " named no customer for the token.");
                        }

                        return new iManageCloudClient(http, "api/v2/customers/" + customerId + "/libraries/" + Uri.EscapeDataString(_options.Library ?? string.Empty) + "/");
                    }
                }
                catch
                {
                    http.Dispose();
                    throw;
                }
            }

            private static string ErrorMessage(string body)
            {
                try
                {
                    return JsonConvert.DeserializeObject<ApiError>(body)?.Error?.CodeMessage ?? body;
                }
                catch (JsonException)
                {
                    return body;
                }
            }
        }
    }
}
