/*
 * Client connection states. Offline and OfflineManual are aliases of WorkingOffline.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface
{
    public enum ConnectionStatus
    {
        Online,
        Disconnected,
        WorkingOffline,
        Offline = WorkingOffline,
        OfflineManual = WorkingOffline
    }
}
