/*
 * Options for how inserted content is formatted: source, destination, or destination multilevel.
 */
namespace CMS.Business.Tag.Language
{
   public enum InsertFormatting
   {
      UseSourceFormatting,
      UseDestinationFormatting,
      UseDestinationMultilevel
   }
}
