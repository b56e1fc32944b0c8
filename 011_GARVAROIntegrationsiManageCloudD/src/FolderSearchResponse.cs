/*
 * Holds a folder search result: the array of returned folders together with an Overflow flag.
 */
namespace GARVARO.Integrations.iManageCloud.Domain
{
    public class FolderSearchResponse
    {
        public Folder[] Data { get; set; }
        public bool Overflow { get; set; }
    }
}
