/*
 * A trash bin restore request whose FolderIds starts as an empty array, so it is not null after
 * construction.
 */
using GARVARO.Integrations.iManageCloud.ApiModel.ApiTypes;

namespace GARVARO.Integrations.iManageCloud.Domain
{
    public class TrashBinDocumentsRestorePostRequest : ApiTrashBinDocumentsRestorePostRequest
    {
        public TrashBinDocumentsRestorePostRequest()
        {
            FolderIds = new string[] { };
        }
    }
}
