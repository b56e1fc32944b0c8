namespace CMS.Business.Tag.Language
{
   /// <summary>
   /// A formatted tag
   /// </summary>
   public interface IFormattedTag : ITag
   {
      /// <summary>
      /// Formatting text applied to this tag's value when it is written out.
      /// </summary>
      string Formatting { get; set; }
   }
}
