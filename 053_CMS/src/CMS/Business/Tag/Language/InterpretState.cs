/*
 * Values ITagInterpreter.Interpret returns: block starts and ends, plain data, if conditions and
 * inline loops.
 */
namespace CMS.Business.Tag.Language
{
   public enum InterpretState
   {
      ChoiceStart,
      ChoiceEnd,
      WhenStart,
      WhenEnd,
      ForeachStart,
      ForeachEnd,
      Data,
      If,
      TableStart,
      TableEnd,
      InlineForeach
   }
}
