/*
 * Builds a string key for a document library from its model id and numeric id, and wraps library
 * details in a serializable descriptor whose equality and hash come from the numeric id alone.
 */
using System;
using System.Text;
using CMS.Business.Security.Shared;
using CMS.Security;

namespace CMS.Business.DataDriven.Archive
{
    [Serializable]
    public class DocumentLibraryUri : IDDUri
    {
        public DocumentLibraryUri(IDocumentLibraryInfoDescriptor libraryDes)
            : base(String.Empty)
        {
            // The key is the model id, then IDDUri.ID_MARKER, then the library id, with nothing
            // else added.
            StringBuilder b = new StringBuilder();
            b.Append(libraryDes.ModelId);
            b.Append(IDDUri.ID_MARKER);
            b.Append(libraryDes.ID);
            this.uri = b.ToString();
        }
    }

    [Serializable]
    public class DocumentLibraryInfoDescriptor: DataDrivenInfoDescriptor, IDocumentLibraryInfoDescriptor
    {
        private bool isFeature = false;

        public DocumentLibraryInfoDescriptor(string ddModelId, int id, string name, bool isFeature)
            : base(ddModelId, id, name, null)
        {
            this.isFeature = isFeature;
        }

        public DocumentLibraryInfoDescriptor(IDocumentLibraryInfo docLibraryInfo)
            : this(docLibraryInfo.ModelId, docLibraryInfo.ID, docLibraryInfo.Name, docLibraryInfo.IsFeature)
        {
        }

        public bool IsFeature
        {
            get { return isFeature; }
        }

        public override bool Equals(object obj)
        {
            IDDInfoDescriptor other = obj as IDDInfoDescriptor;

            // Any IDDInfoDescriptor with the same ID is equal, even one of another type or model;
            // null or other objects are unequal.
            if(other == null)
            {
                return false;
            }

            return other.ID == id;
        }

        public override int GetHashCode()
        {
            return id;
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", name, id);
        }
    }
}
