/*
 * A tag template category that holds only an id and a name.
 */
namespace CMS.Business.Diary
{
	public interface ITagTemplateCategory
	{
		int ID { get;set; }
		string Name { get;set; }
	}
}
