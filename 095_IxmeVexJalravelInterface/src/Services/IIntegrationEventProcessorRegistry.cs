/*
 * Holds integration event processors and routes sync requests to one by processor name;
 * StopFullSync takes no name, unlike the two run methods.
 */
namespace IxmeVex.Jalravel.Interface.Services
{
    public interface IIntegrationEventProcessorRegistry
    {
        void RegisterProcessor(IIntegrationEventProcessor processor);

        void UnregisterProcessor(IIntegrationEventProcessor processor);

        void RunFullSync(string processorName, string objectType);

        void RunSync(string processorName, string objectType, string objectID);

        void StopFullSync();
    }
}
