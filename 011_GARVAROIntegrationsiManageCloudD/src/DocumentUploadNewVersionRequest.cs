/*
 * Creates a new-version upload request with an empty DocProfileClass already attached, so
 * DocProfile is not null after construction.
 */
using GARVARO.Integrations.iManageCloud.ApiModel.ApiTypes;

namespace GARVARO.Integrations.iManageCloud.Domain
{
    public class DocumentUploadNewVersionRequest : ApiDocumentUploadNewVersionRequest
    {
        public DocumentUploadNewVersionRequest() : base()
        {
            DocProfile = new DocProfileClass();
        }
    }
}
