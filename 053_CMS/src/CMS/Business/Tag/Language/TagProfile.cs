namespace CMS.Business.Tag.Language
{
   /// <summary>
   /// The kind of tag, which decides how it is interpreted and compiled.
   /// </summary>
   public enum TagProfile
   {
      Simple,
      Sum,
      Choice,
      Foreach,
      When,
      If,
      Table,
      InlineForeach,
      EmailTags
   }
}
