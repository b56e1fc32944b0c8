/*
 * Three ways list numbering can be handled: continue, restart or maintain.
 */
namespace CMS.Business.Tag.Language
{
   public enum NumberingFormat
   {
      ContinueNumbering,
      RestartNumbering,
      MaintainNumbering
   }
}
