/*
 * WCF contract with one operation returning an array of application licenses.
 */
using System.ServiceModel;

namespace LANBEREX.Infrastructure.Interface.Services {
    [ServiceContract]
    public interface ILicenseRegistryService {

        [OperationContract]
        ApplicationLicense[] GetLicenses();
    }
}
