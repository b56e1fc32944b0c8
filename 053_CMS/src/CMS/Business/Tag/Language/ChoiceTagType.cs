/*
 * Two kinds a choice can refer to: a tag or a question.
 */
namespace CMS.Business.Tag.Language
{
   public enum ChoiceTagType
   {
      Tag,

      Question
   }
}
