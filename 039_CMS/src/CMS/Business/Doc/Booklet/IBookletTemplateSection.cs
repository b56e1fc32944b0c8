/*
 * Declares a template section with an id, name, order and level.
 */
namespace CMS.Business.Doc.Booklet
{
    public interface IBookletTemplateSection
    {
        int ID { get; set; }
        string Name { get; set; }
        int Order { get; set; }
        int Level { get; set; }
    }
}
