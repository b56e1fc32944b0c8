/*
 * Describes a document with its file-system ID and info ID, alongside the id, name and access list
 * kept by the base descriptor. Equality and hashing use the id alone.
 */
using System;
using System.Text;

using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Security;

namespace CMS.Business.Doc.Impl
{  
  [Serializable]
  public class DocumentInfoDescriptor: DataDrivenInfoDescriptor,
                                       IDocumentInfoDescriptor
  {
    private int fsId = InfoBase.INVALID_ID;
    private int infoId = InfoBase.INVALID_ID;

    public int FsId
    {
      get { return fsId; }
    }

    public int InfoId
    {
      get { return infoId; }
    }

    public DocumentInfoDescriptor(string ddModelId, int id, int fsId, int infoId, 
      string name): base(ddModelId, id, name, null)
    {
      this.fsId = fsId;
      this.infoId = infoId;
    }

    /// <summary>
    /// Copies the IDs, name and access list from the document and fixes the model id to "oe.doc".
    /// The other constructor passes no access list.
    /// </summary>
    public DocumentInfoDescriptor(IDocumentInfo docInfo)
      : base("oe.doc", docInfo.ID, docInfo.Name, docInfo.AccessControlList)
    {
      fsId = docInfo.FSID;
      infoId = docInfo.InfoID;
    }

    public override bool Equals(object obj)
    {      
      // Any IDDInfoDescriptor with the same ID counts as equal, whatever its concrete type or
      // model.
      IDDInfoDescriptor anotherInfo = obj as IDDInfoDescriptor;
      if (anotherInfo == null)
      {
        return false;
      }

      return (anotherInfo.ID == this.id);
    }

    public override int GetHashCode()
    {
      return this.id;
    }

    /// <summary>
    /// Produces "name (id)", for example "Report (42)".
    /// </summary>
    public override string ToString()
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append(name);
      stringBuilder.Append(" (");
      stringBuilder.Append(id);
      stringBuilder.Append(")");
      return stringBuilder.ToString();
    }
  }
}
