using CMS.Business.DataDriven;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;

namespace IxmeVex.BusinessCore.Client
{
    /// <summary>
    /// The integrated client's reads beside the business core's: a client's data-driven descriptor,
    /// whose summary attributes hold the summary the matter editor shows.
    /// </summary>
    public static class BusinessCoreClientServiceExtensions
    {
        public static IDataDrivenEntityInfoDescriptor GetClientSummary(this IBusinessCoreClientService service, IClientInfoDescriptor client)
        {
            return EntityUtil.Instance.Session.FindDescriptorByPrimaryKey(client.ModelId, client.ID);
        }
    }
}
