using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace LANBEREX.WebService.ServiceContracts
{
    /// <summary>
    /// Has an operation's data-contract serializer send LINQ to SQL entity sets as lists (through
    /// DbmlDataContractSurrogate), with no limit on the number of objects in a graph.
    /// </summary>
    public class DbmlSerializationBehavior : IOperationBehavior
    {
        public void AddBindingParameters(OperationDescription description, BindingParameterCollection parameters)
        {
        }

        public void ApplyClientBehavior(OperationDescription description, ClientOperation proxy)
        {
            Apply(description);
        }

        public void ApplyDispatchBehavior(OperationDescription description, DispatchOperation dispatch)
        {
            Apply(description);
        }

        public void Validate(OperationDescription description)
        {
        }

        private static void Apply(OperationDescription description)
        {
            var serializerBehavior = description.Behaviors.Find<DataContractSerializerOperationBehavior>();
            if (serializerBehavior != null)
            {
                serializerBehavior.DataContractSurrogate = new DbmlDataContractSurrogate();
                serializerBehavior.MaxItemsInObjectGraph = int.MaxValue;
            }
        }
    }
}
