/*
 * Holds a document search result: the array of returned documents together with an Overflow flag.
 */
namespace GARVARO.Integrations.iManageCloud.Domain
{
    public class DocumentSearchResponse
    {
        public Document[] Data { get; set; }
        public bool Overflow { get; set; }
    }
}
