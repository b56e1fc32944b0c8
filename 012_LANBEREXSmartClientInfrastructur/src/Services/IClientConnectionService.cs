namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
    // Methods for checking connection status.
    public interface IClientConnectionService
    {
        /// <summary>
        /// Sets offline mode with a bool; ConnectionStatus reports the resulting state.
        /// </summary>
        void SetOfflineMode(bool value);
        ConnectionStatus ConnectionStatus {get;}
    }
}
