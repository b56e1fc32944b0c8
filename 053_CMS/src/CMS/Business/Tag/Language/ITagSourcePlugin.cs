using System.Collections.Generic;
using CMS.Business.DataDriven;

namespace CMS.Business.Tag.Language
{
   /// <summary>
   /// A tag source plugin
   /// </summary>
   public interface ITagSourcePlugin
   {
      /// <summary>
      /// Gets the name.
      /// </summary>
      /// <value>
      /// The name.
      /// </value>
      string Name { get; }
      
      /// <summary>
      /// Gets the tags.
      /// </summary>
      /// <returns></returns>
      List<ITag> GetTags(ref IDataDrivenInfo info);
   }
}
