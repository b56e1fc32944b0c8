/*
 * A diary tag with an id, a template id, a type, a name and a value.
 */
namespace CMS.Business.Diary
{
	public interface ITag
	{
		int ID { get; set; }
		int TemplateID { get; set; }
		string Type  { get;set; }
		string Name { get; set; }
		string Value { get; set; }
	}
}
