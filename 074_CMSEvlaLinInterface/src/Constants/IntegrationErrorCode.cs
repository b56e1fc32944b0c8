/*
 * Lists the integration error codes; the matter and role failures use the values 100 and 200.
 */
namespace CMS.EvlaLin.Interface.Constants
{
    public enum IntegrationErrorCode
    {
        GenericError = 0,
        CannotSyncMatter = 100,
        CannotSyncRole = 200,
    }
}
