/*
 * Serves a stream in byte-array portions to a remote caller. The caller pulls portions with
 * GetNextPortion until it gets an empty array, then calls Release. The object is marshalled by
 * reference, and its ObjRef comes from CustomRemotingObjRef unless the "cms.remoting.customobjref"
 * setting is false.
 */
using System;
using System.IO;

using CMS.Config;
using CMS.Business.Util;

namespace CMS.Business.Doc.Transfer
{
  [Serializable]
  public class FileDownload: MarshalByRefObject, IFileDownload
  {
    private Stream _stream; 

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

    private int _defaultPortionSize = 655000; // 655000;
    private int _siteId = -1;

    public FileDownload(Stream stream, int siteId)
    {     
      _stream = stream;      
      _siteId = siteId;
    }

    public FileDownload(Stream stream, int portionSize, int siteId)
    {            
      _stream = stream; 
      _defaultPortionSize = portionSize;      
      _siteId = siteId;
    }

    /// <summary>
    /// Closes the stream if the caller never called Release.
    /// </summary>
    ~FileDownload()
    {      
      Release();
    }

    /// <summary>
    /// Clamps the request to the bytes left: with Length 1000 and Position 900, a request for
    /// 655000 yields at most 100 bytes. At the end of the stream an empty array comes back, which
    /// callers treat as the end marker. A short Read is trimmed to an array holding exactly the
    /// bytes read.
    /// </summary>
    public byte[] GetNextPortion(int portionSize)
    {
      portionSize = (int)Math.Min(_stream.Length - _stream.Position, portionSize);      

      byte[] portion = new byte[portionSize];           
      if (portion.Length == 0)
      {                
        return portion;
      }

      portionSize = _stream.Read(portion, 0, portion.Length);      
      if (portionSize != portion.Length)
      {    
        byte[] finalPortion = new byte[portionSize];
        Buffer.BlockCopy(portion, 0, finalPortion, 0, portionSize);
        return finalPortion;
      }      
      return portion;
    }

    public byte[] GetNextPortion()
    {
      return GetNextPortion(_defaultPortionSize);
    }

    public long TotalSize
    {
      get {return _stream.Length;}
    }

    public int SiteId
    {
      get { return _siteId; }
    }   
  
    public void Release()
    {            
      // Close errors are swallowed, so Release can run from the finalizer and after an abort.
      if (_stream != null)
      {
        try
        {
          _stream.Close();
        }
        catch (Exception e)
        {
        }
      }      
    }
  }
}
