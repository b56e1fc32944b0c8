using System;
using System.Collections.Generic;

using CMS.Business.Util;
using CMS.Business.Tag;
using CMS.Business.Tag.Language;
using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.Archive;

namespace CMS.Business.Doc
{
    /// <summary>
    /// Custom property shared plugin
    /// </summary>
    public class WordDocumentCustomPropertiesShared
    {
        /// <summary>
        /// One shared static controller serves every call.
        /// </summary>
        static ITextReplacementController controller = new DocumentTextReplacementController();

        /// <summary>
        /// Sets the custom properties.
        /// </summary>
        /// <param name="documentInfo">The document info.</param>
        /// <param name="userId">The user id.</param>
        /// <param name="filename">Name of the file.</param>
        /// <returns>True if the custom properties were set, false otherwise.</returns>
        public static bool SetDocumentProperties(IDocumentInfo documentInfo, int userId, string filename)
        {
            bool result = false;

            int oldOwner = documentInfo.Owner;
            // Field values are resolved as if the given user owned the document; the owner is put
            // back straight after.
            documentInfo.Owner = userId;

            // Identify the fields to replace
            TextReplacementObject textReplacementObject = new TextReplacementObject();
            // If Convert throws, the owner is not restored, and the document keeps userId as its
            // owner.
            controller.Convert(new TextReplacementState(documentInfo, null), documentInfo, string.Empty, OneToManyConstants.DEFAULT_ORDINAL_ALIGNMENT, ref textReplacementObject);

            // Restore owner.
            documentInfo.Owner = oldOwner;

            // If it is readonly, set it to normal
            if (FileSystemLayer.FileExists(filename))
            {
                // Clears read-only so the final copy back over the file can succeed.
                FileSystemLayer.SetFileToNormalAttribute(filename);
            }

            //make a temp copy of the file
            string tempFilename = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(documentInfo.Name));
            FileSystemLayer.FileCopy(filename, tempFilename);
            CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFilename + "'");

            List<ITag> tags = new List<ITag>();
            //set the document variables from the replacements, or to the tag names when the library has tags
            TextReplacementList replacements = textReplacementObject.SimpleOrFirst;
            
            // When the library has tags, each field is filled with its own key instead of its
            // resolved value, so the tag names stay in the document.
            bool hasRbi = DocumentLibraryUtil.Instance.LibraryCache.ContainsKey(documentInfo.InfoID) && DocumentLibraryUtil.Instance.LibraryCache[documentInfo.InfoID].HasTags;
            
            foreach (string key in replacements.Keys)
            {
                PrimitiveTag tag = new PrimitiveTag(key, SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING);
                tag.Value = hasRbi ? key : replacements[key].Value;
                tags.Add(tag);
            }
            
            //modify the temp copy
            if (DocumentAssemblyAsposeWordsFileTypeHandler.SetFormFields(tags, documentInfo, tempFilename))
            {
                //copy the new file back into the original file, so that the original file has all the custom fields set.
                FileSystemLayer.FileCopy(tempFilename, filename);
                result = true;
            }

            //delete the temp 
            FileSystemLayer.TryDeleteIfExists(tempFilename);

            return result;
        }
    }
}
