using System.Collections.Generic;
using CMS.Shared;

namespace CMS.Business.Tag.Language
{
   /// <summary>
   /// A primitive tag interpreter profile
   /// </summary>
   public interface IPrimitiveTagInterpreterProfile
   {
      /// <summary>
      /// Interpret the tags and yield a collection of tags
      /// </summary>
      /// <param name="data"></param>
      /// <returns></returns>
      List<ITag> Interpret(string data);
   }
}
