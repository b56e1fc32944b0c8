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
      EmailTags,
      // the kinds the client's tag editor also asks about (no tag of this language has them)
      For,
      ForeachIndex,
      ForeachGlobalIndex,
      Ddi,
      DataDriven,
      Lookup,
      Repeat,
      Multiple,
      Calculation,
      ToDo,
      QuickCase,
      Task
   }
}
