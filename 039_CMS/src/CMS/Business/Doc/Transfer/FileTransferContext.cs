/*
 * Holds the IDs and unique name that identify one file transfer; upload calls return it through
 * IFileTransferContext.
 */
using System;

namespace CMS.Business.Doc.Transfer
{
  [Serializable]
  public class FileTransferContext: IFileTransferContext
  {
    public int MasterSite
    {
      get { return _masterSite; }
      set { _masterSite = value; }
    }

    public int InfoId
    {
      get { return _infoId; }
      set { _infoId = value; }
    }

    public int FsId
    {
      get { return _fsId; }
      set { _fsId = value; }
    }

    public int DocumentId
    {
      get { return _documentId; }
      set { _documentId = value; }
    }

    public string UniqueName
    {
      get { return _uniqueName; }
      set { _uniqueName = value; }
    }

    /// <summary>
    /// Every ID starts at -1 and the name starts empty until its setter is used.
    /// </summary>
    private int _masterSite = -1;
    private int _infoId = -1;
    private int _fsId = -1;
    private int _documentId = -1;
    private string _uniqueName = String.Empty;

    public FileTransferContext()
    {      
    }
  }
}
