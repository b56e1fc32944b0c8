using System.Collections.Generic;
using CMS.Business.Util;
using CMS.Business.Archive.Util;

namespace CMS.Business.Tag.Language
{
	/// <summary>
	/// Helper class for retreiving a list of tags for a given document
	/// </summary>
	public class DocumentTagUtil
	{
        /// <summary>
        /// Built once by the static field initializer, which resolves the session; if that resolve
        /// fails, the whole type becomes unusable.
        /// </summary>
        public static DocumentTagUtil Instance
        {
            get 
            {
                return instance;
            }
        }

        public IDocumentTagMgmtSession Session
        {
            get { return session; }
        }

        private IDocumentTagMgmtSession session = null;

        private DocumentTagUtil()
        {
            session = SessionResolver.Resolve(typeof(IDocumentTagMgmtSession), DocumentTagConstants.SESSION) as IDocumentTagMgmtSession;
        }

        /// <summary>
        /// Find the list of tags associated with a document
        /// </summary>
        /// <param name="documentId">The id of the document whose tags are to be retrieved</param>
        /// <param name="tags">The output list of tags</param>
        /// <returns>True if the tags are found</returns>
		public static bool Find(int documentId, ref List<ITag> tags)
		{
            byte[] bytes = null;
            
            // False means no stored entry; tags keeps its incoming value in that case.
            if (!Instance.Session.Find(documentId, ref bytes))
            {
                return false;
            }

            // A payload that decompresses to null also returns false, but tags is then overwritten
            // with null.
            tags = ZipUtil.DecompressSerialisedBytes<List<ITag>>(bytes);
            
            return tags != null;
		}

        /// <summary>
        /// Saves the list of tags and their dependency ids for the given document id
        /// </summary>
        /// <param name="documentId">The id of the document whose tags and dependencies are to be saved</param>
        /// <param name="tags">The list of tags to serialize and store</param>
        /// <param name="dependencies">The list of document ids upon which this document depends</param>
		public static void Save(int documentId, List<ITag> tags, List<int> dependencies)
		{
			// Tags are stored as one serialized, compressed block, so Find must read them back as
			// List of ITag.
			Instance.Session.Save(documentId, ZipUtil.SerialiseAndCompressToBytes(tags), dependencies);
		}

        private static DocumentTagUtil instance = new DocumentTagUtil();
    }
}
