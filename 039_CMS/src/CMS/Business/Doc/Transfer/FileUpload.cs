/*
 * Receives an uploaded file on the server side, writing each portion to a local file as soon as it
 * arrives. The constructor replaces any file at the target path and opens it. Callers then send
 * portions with UploadNextPortion and finish with Close, or with Abort to drop the partial file.
 * The object is marshalled by reference, using CustomRemotingObjRef unless
 * "cms.remoting.customobjref" is false.
 */
using System;
using System.IO;

using CMS.Config;
using CMS.Business.Util;

namespace CMS.Business.Doc.Transfer
{
  [Serializable]
  public class FileUpload: MarshalByRefObject, IFileUpload
  {
    private FileStream _stream = null;    
    private IFileTransferContext _ftContext = null;

    public override System.Runtime.Remoting.ObjRef CreateObjRef(Type requestedType)
    {
      if (CMSConfigurationSettings.GetConfigBoolean("cms.remoting.customobjref", true))
      {
        return new CustomRemotingObjRef(this, requestedType);
      }
      else
      {
        return base.CreateObjRef(requestedType);
      }
    }

    public FileUpload(string remoteLocation, IFileTransferContext ftContext)
    {             
      _ftContext = ftContext;                     
      Initialise(remoteLocation);    
    }

    private void Initialise(string remoteLocation)
    {      
      // Any existing file at the path is deleted first and the directory is created if needed, so
      // the upload always starts from an empty file.
      if (File.Exists(remoteLocation))
      {                
        File.Delete(remoteLocation);
      }
      string dir = Path.GetDirectoryName(remoteLocation);
      if (!Directory.Exists(dir))
      {                
        Directory.CreateDirectory(dir);
      }      
      _stream = File.Create(remoteLocation);
    }

    /// <summary>
    /// Closes the file if neither Close nor Abort ran.
    /// </summary>
    ~FileUpload()
    {      
      if (_stream != null)
      {
        Close();
      }
    }        

    public IFileTransferContext FTContext
    {
      get 
      {
        return _ftContext;
      }
      set
      {
        _ftContext = value;
      }
    }

    /// <summary>
    /// Each portion is flushed right away. A write error is logged and reported as false, which
    /// FileTransferClient turns into a CMSException.
    /// </summary>
    public bool UploadNextPortion(byte[] portion)
    {      
      try
      {
        _stream.Write(portion, 0, portion.Length);
        _stream.Flush();        
      }
      catch (Exception e)
      {        
        CMSLogger.Logger.Error("Failed to write portion of uploading file - " + _stream.Name, e);
        return false;
      }
      return true;
    }

    public bool Close()
    {
      try
      {        
        _stream.Close();        
      }
      catch (Exception e)
      {        
        CMSLogger.Logger.Error("Failed to close uploading file - " + _stream.Name, e);        
        return false;
      }
      return true;
    }

    /// <summary>
    /// Closes the stream and deletes the partly written file; errors are logged, not thrown.
    /// </summary>
    public void Abort()
    {
      try
      {
        string name = _stream.Name;
        Close();
        if (File.Exists(name))
        {
          File.Delete(name);
        }                
      }
      catch (Exception e)
      {
        CMSLogger.Logger.Error("Failed to close uploading file - " + _stream.Name, e);        
      }
    }
  }
}
