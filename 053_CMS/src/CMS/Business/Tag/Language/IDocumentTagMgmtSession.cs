using System.Collections.Generic;
using CMS.Business.Doc;

namespace CMS.Business.Tag.Language
{
   /// <summary>
   /// Represents a document tag management session
   /// </summary>
   public interface IDocumentTagMgmtSession
   {
      /// <summary>
      /// Attempts to find the specified document and bring back its tags
      /// </summary>
      /// <param name="documentId">The document ID.</param>
      /// <param name="tags">Populated with the document's tags.</param>
      /// <returns />
      bool Find(int documentId, ref List<ITag> tags);
      
      /// <summary>
      /// Attempts to find the specified document and bring back its tags
      /// </summary>
      /// <param name="documentId">The document ID.</param>
      /// <param name="tags">The tags.</param>
      /// <returns />
      bool Find(int documentId, ref byte[] tags);
      
      /// <summary>
      /// Saves the specified tags against the specified document.
      /// </summary>
      /// <param name="documentId">The document identifier.</param>
      /// <param name="tags">The tags to save.</param>
      /// <param name="dependencies">The collection of dependency IDs</param>
      void Save(int documentId, List<ITag> tags, List<int> dependencies);

      /// <summary>
      /// Saves the specified tags against the specified document.
      /// </summary>
      /// <param name="documentId">The document identifier.</param>
      /// <param name="tags">The tags to save.</param>
      /// <param name="dependencies">The collection of dependency IDs</param>
      void Save(int documentId, byte[] tags, List<int> dependencies);

      /// <summary>
      /// Purges the specified document from the tag management system.
      /// </summary>
      /// <param name="documentId">The document identifier.</param>
      void Purge(int documentId);
   }
}
