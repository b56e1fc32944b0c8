using Aspose.Words;

namespace CMS.Business.Tag.Language
{
   /// <summary>
   /// A document node font
   /// </summary>
   public interface IDocumentNodeFont
   {
      #region Properties

      /// <summary>
      /// Gets the identifier.
      /// </summary>
      /// <value>
      /// The identifier.
      /// </value>
      string Id { get; }

      #endregion
   }
}
