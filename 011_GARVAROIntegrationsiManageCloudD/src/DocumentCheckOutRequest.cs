/*
 * Builds a checkout request whose Appname is taken from the application argument passed to the
 * constructor.
 */
using GARVARO.Integrations.iManageCloud.ApiModel.ApiTypes;

namespace GARVARO.Integrations.iManageCloud.Domain
{
    public class DocumentCheckOutRequest : ApiDocumentCheckoutRequest
    {
        public DocumentCheckOutRequest(string application) : base()
        {
            Appname = application;
        }
    }
}
