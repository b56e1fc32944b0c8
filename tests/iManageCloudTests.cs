using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using GARVARO.Integrations.iManageCloud;
using GARVARO.Integrations.iManageCloud.Domain;
using iManage.Jalravel.Interface;
using Xunit;

namespace Program.Tests
{
    // The iManage cloud integration (011, 088) with no iManage server on this machine.
    public class iManageCloudTests
    {
        // A local address that nothing listens on.
        static string HostWithNoServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "localhost:" + port;
        }

        // 088: the password grant of the iManage sign-in, when no OAuth server answers: no token, and
        // the cause is added to the caller's errors.
        [Fact]
        public void SignInWithNoServerGivesNoTokenAndSaysWhy()
        {
            string errors = null;
            var config = new iManageConfig { HostName = HostWithNoServer(), ClientId = "cms", ClientSecret = "secret" };

            var result = iManageAuthentication.GetAuth(config, "user", "password", ref errors);

            Assert.Equal(string.Empty, result.access_token);
            Assert.Equal(string.Empty, result.refresh_token);
            Assert.False(string.IsNullOrWhiteSpace(errors));
        }

        // 011: building the cloud client asks the API who the token belongs to; with nothing at the
        // configured address the build fails as the client manager expects (AggregateException from .Result).
        [Fact]
        public void CloudClientBuildFailsWhenTheApiDoesNotAnswer()
        {
            var builder = new iManageCloudClient.Builder(options =>
            {
                options.AutoToken = "token";
                options.ApiEndpointUri = "http://" + HostWithNoServer() + "/work";
                options.Library = "Active";
            });

            var error = Assert.Throws<AggregateException>(() => builder.Build().Result);
            Assert.IsType<HttpRequestException>(error.InnerException);
        }

        // 011: an upload request takes its extension from the name unless a type (custom1) or an
        // extension is given; a name with no extension is typed "unspecified".
        [Theory]
        [InlineData("brief.docx", null, null, "brief", "docx", null)]
        [InlineData("report", null, null, "report", "", "unspecified")]
        [InlineData("brief.docx", "pdf", null, "brief.docx", "pdf", null)]
        [InlineData("brief.docx", null, "WORD", "brief.docx", null, "WORD")]
        public void UploadRequestProfileFollowsNameExtensionAndType(string name, string extension, string custom1,
            string profileName, string profileExtension, string type)
        {
            var request = new DocumentUploadRequest(name, extension, custom1);

            Assert.Equal(profileName, request.DocProfile.Name);
            Assert.Equal(profileExtension, request.DocProfile.Extension);
            Assert.Equal(type, request.Custom1);
            Assert.Equal(string.Empty, request.DocProfile.Type);
            Assert.False(request.WarningsForRequiredAndDisabledFields);
        }

        [Fact]
        public void UploadRequestWithNoNameExtensionOrTypeIsRefused()
        {
            Assert.Throws<ArgumentException>(() => new DocumentUploadRequest());
        }
    }
}
