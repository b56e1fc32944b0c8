/*
 * A diary tag template with an id, a category id and a name.
 */
namespace CMS.Business.Diary
{
	public interface ITagTemplate
	{
		int ID { get;set; }
		int CategoryID { get; set; }
		string Name { get; set; }
	}
}
