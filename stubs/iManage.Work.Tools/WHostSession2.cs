// Stand-in for iManage.Work.Tools.Host (the iManage Work tools host). The host program, its sign-in and the
// iManage cloud are not here, so this is a plain stand-in: a session is created for the given server, finds
// no host to reach and refuses to connect, saying why.
using System;

namespace iManage.Work.Tools.Host
{
    public interface IWHostSession2
    {
        string AuthToken { get; }

        DateTime AuthTokenExpiry { get; }

        void RenewAuthToken();
    }

    public class WHostSession2 : IWHostSession2
    {
        private const int HostNotAvailable = -1;

        private readonly string _serverUrl;

        internal WHostSession2(string serverUrl)
        {
            _serverUrl = serverUrl;
        }

        public bool IsServerReachable
        {
            get { return false; }
        }

        public string AuthToken { get; private set; }

        public DateTime AuthTokenExpiry { get; private set; }

        public string CustomerId { get; private set; }

        public string UserEmail { get; private set; }

        public string UserId { get; private set; }

        public int LastErrorCode { get; private set; }

        public string LastError { get; private set; }

        /// <summary>Always false here: there is no iManage Work host to sign in through.</summary>
        public bool Connect()
        {
            LastErrorCode = HostNotAvailable;
            LastError = "The iManage Work host is not available on this machine"
                + (string.IsNullOrEmpty(_serverUrl) ? "." : " (server " + _serverUrl + ").");
            return false;
        }

        public void RenewAuthToken()
        {
            throw new InvalidOperationException("The session is not connected: the iManage Work host is not available on this machine.");
        }
    }

    public static class WHostFactory
    {
        public static IWHostSession2 CreateEmptySession2()
        {
            return new WHostSession2(null);
        }

        public static IWHostSession2 CreateSession2(string serverUrl)
        {
            return new WHostSession2(serverUrl);
        }

        public static IWHostSession2 CreateEmptyOAuth2Session(string clientId)
        {
            return new WHostSession2(null);
        }

        public static IWHostSession2 CreateOAuth2Session(string serverUrl, string clientId)
        {
            return new WHostSession2(serverUrl);
        }
    }
}
