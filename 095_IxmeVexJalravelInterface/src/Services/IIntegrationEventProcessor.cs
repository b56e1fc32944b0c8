/*
 * Named sync processor: initialise it, run full or single-object syncs by type, stop full syncs,
 * or process object events.
 */
using CMS.Business.Notification;

namespace IxmeVex.Jalravel.Interface.Services
{
    public interface IIntegrationEventProcessor
    {
        string Name { get; }

        void Initialise();

        void FullSync(string objectType);

        void StopFullSync();

        void Sync(string objectType, string objectID);

        void ProcessEvent(ObjectEventArgs newEvent);
    }
}
