/*
 * Describes a folder's ID, name, colour, order, read, write and share flags, creator, model key
 * and public flag.
 */
namespace CMS.Business.Diary
{
    public interface IDiaryUserFolder
    {
        int ID { get; set; }
        string Name { get; set; }
        int Colour { get; set; }
        int Order { get; set; }
        bool Read { get; set; }
        bool Write { get; set; }
        bool Share { get; set; }
        int CreatorID { get; set; }
        string ModelID { get; set; }
        bool IsPublic { get; set; }
    }
}
