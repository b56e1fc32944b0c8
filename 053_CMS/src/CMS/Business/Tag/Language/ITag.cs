using System;
using System.Collections.Generic;

namespace CMS.Business.Tag.Language
{
   /// <summary>
   /// A tag read from a template. Id and TextId are separate, so a tag can carry both a key and its
   /// textual identifier. Opening and Closing are the encapsulators that surround the tag in the
   /// document text, and Data is read-only, growing only through AppendData. Tags holds child tags,
   /// so nested profiles such as Foreach, Choice, When and If form a tree. Value is held as a
   /// string, and ValueType records the type it stands for.
   /// </summary>
   public interface ITag
   {
      #region Properties
      /// <summary>
      /// Gets the profile.
      /// </summary>
      /// <value>
      /// The profile.
      /// </value>
      TagProfile Profile { get; }

      /// <summary>
      /// Gets or sets the id.
      /// </summary>
      /// <value>
      /// The id.
      /// </value>
      TagId Id { get; set; }
      
      /// <summary>
      /// Gets or sets the TAG identifier.
      /// </summary>
      /// <value>
      /// The TAG identifier.
      /// </value>
      TagId TextId { get; set; }

      /// <summary>
      /// Gets the opening encapsulator.
      /// </summary>
      /// <value>
      /// The opening.
      /// </value>
      string Opening { get; }

      /// <summary>
      /// Gets the closing encapsulator.
      /// </summary>
      /// <value>
      /// The closing.
      /// </value>
      string Closing { get; }

      /// <summary>
      /// Gets the name.
      /// </summary>
      /// <value>
      /// The name.
      /// </value>
      string Name { get; }

      /// <summary>
      /// Gets the alias.
      /// </summary>
      /// <value>
      /// The alias.
      /// </value>
      string Alias { get; }

      /// <summary>
      /// Gets or sets the value.
      /// </summary>
      /// <value>
      /// The value.
      /// </value>
      string Value { get; set; }

      /// <summary>
      /// Gets or sets the type of the value.
      /// </summary>
      /// <value>
      /// The type of the value.
      /// </value>
      Type ValueType { get; set; }
      
      /// <summary>
      /// Gets the data.
      /// </summary>
      /// <value>
      /// The data.
      /// </value>
      string Data { get; }

      /// <summary>
      /// Gets or sets the source.
      /// </summary>
      /// <value>
      /// The source.
      /// </value>
      string Source { get; set; }
      
      /// <summary>
      /// Gets or sets the tags.
      /// </summary>
      /// <value>
      /// The tags.
      /// </value>
      List<ITag> Tags { get; set; }
      #endregion
      #region Method
      /// <summary>
      /// Appends the data.
      /// </summary>
      /// <param name="data">The data.</param>
      void AppendData(string data);
      #endregion
   }
}
