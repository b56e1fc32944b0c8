/*
 * Output formats a sum tag can take: sum, text, date or boolean.
 */
namespace CMS.Business.Tag.Language
{
   public enum SumTagFormat
   {
      Sum,
      Text,
      Date,
      Bool
   }
}
