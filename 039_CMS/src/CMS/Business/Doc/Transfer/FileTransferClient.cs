/*
 * Moves files to and from a file transfer management session in fixed-size portions on the client
 * side. Downloads ask the session for an IFileDownload and hand it to PushDownload. Uploads open
 * the local file, ask the session for an IFileUpload and hand both to PushUpload. When
 * CryptoLayer.EncryptionEnabled is set, uploads are encrypted on the fly with a fresh IV sent
 * first, and downloads read that IV back before decrypting the rest. An optional IProgressCallback
 * gets progress text and is polled for cancellation after each portion; cancelling cleans up both
 * ends and throws UserCancelledException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

using CMS.Config;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Business.Doc.Exceptions;
using CMS.Ui.Util;

using log4net;

namespace CMS.Business.Doc.Transfer
{
  public class FileTransferClient
  {     
    /// <summary>
    /// Bytes per portion. Every constructor replaces this from the "cms.file.transfer.portion"
    /// setting, which defaults to 1024000.
    /// </summary>
    private int _defaultPortionSize = 1024000; // 1024000
    private IFileTransferMgmtSession _ftSession = null; 

    public FileTransferClient(IFileTransferMgmtSession ftSession)
    {
      _ftSession = ftSession;
      SetTransferPortionSizeInBytes();
    }

    public void SetTransferPortionSizeInBytes()
    {
      _defaultPortionSize = CMSConfigurationSettings.GetConfigInt("cms.file.transfer.portion", 1024000);
    }

    /// <summary>
    /// Uses the site session, which itself falls back to the master session if the site one cannot
    /// be resolved. Any failure is logged and rethrown.
    /// </summary>
    public FileTransferClient()
    {
      try
      {
        _ftSession = FileTransferMgmtSessionSingleton.SiteSession;
        SetTransferPortionSizeInBytes();
      }
      catch (Exception e)
      {        
        CMSLogger.Logger.Error("Failed to connect to file mgmt session");                
        throw e;
      }
    }

    /// <summary>
    /// True picks the site session, false the master session.
    /// </summary>
    public FileTransferClient(bool useSiteConnection)
    {
      try
      {
        if (useSiteConnection)
        {
          _ftSession = FileTransferMgmtSessionSingleton.SiteSession;
        }
        else
        {
          _ftSession = FileTransferMgmtSessionSingleton.MasterSession;
        }
        SetTransferPortionSizeInBytes();
      }
      catch (Exception e)
      {
        CMSLogger.Logger.Error("Failed to connect to file mgmt session");
        throw e;
      }
    }

    /// <summary>
    /// Downloads the given document version into fullFilePath. An empty path is rejected before the
    /// session is contacted.
    /// </summary>
    public void Download(int fsId, int infoId, int documentId, int version, 
      string fullFilePath, List<string> actionNames, IProgressCallback progressBar)
    {
      if (string.IsNullOrEmpty(fullFilePath))
      {
        CMSLogger.Logger.Error("Failed to download document. location argument is null");
        throw new ArgumentNullException();
      }

      IFileDownload ftDownload = _ftSession.Download(fsId, infoId,
                                                documentId, version);
      PushDownload(ftDownload, fullFilePath, progressBar);
    }

    public void Download(int fsId, int infoId, int documentId, int version,
                         string fullFilePath, IProgressCallback progressBar)
    {
      if (string.IsNullOrEmpty(fullFilePath))
      {
        CMSLogger.Logger.Error("Failed to download document. location argument is null");
        throw new ArgumentNullException();
      }

      IFileDownload ftDownload = _ftSession.Download(fsId, infoId,
                                                    documentId, version);
      PushDownload(ftDownload, fullFilePath, progressBar);
    }

    /// <summary>
    /// Downloads by remote path instead of by IDs, and both paths must be non-empty.
    /// </summary>
    public void Download(string localLocation, string remoteLocation,
                         IProgressCallback progressBar)
    {
      if (string.IsNullOrEmpty(localLocation) || string.IsNullOrEmpty(remoteLocation))
      {
        CMSLogger.Logger.Error("Failed to download document. argument is null");
        throw new ArgumentNullException();
      }

      string fullFilePath = localLocation;
      IFileDownload ftDownload = _ftSession.Download(remoteLocation);
      PushDownload(ftDownload, fullFilePath, progressBar);
    }

    /// <summary>
    /// Uploads without IDs and returns the transfer context of the new upload. A user cancel and
    /// FileOpenException pass through unchanged. An IOException becomes a ValidationException
    /// saying the file is in use. Any other failure is logged and yields null.
    /// </summary>
    public IFileTransferContext Upload(string localFileLocation,
                                       IProgressCallback progressBar)
    {
      if (string.IsNullOrEmpty(localFileLocation))
      {
        CMSLogger.Logger.Error("FT: Incorrect Parameters Passed.");
        throw new ArgumentNullException();
      }

      if (!File.Exists(localFileLocation))
      {
        string noFile = "FT Upload: [" + localFileLocation + "] does not exist.";
        CMSLogger.Logger.Error(noFile);
        throw new ArgumentException(noFile);
      }

      FileStream fStream = null;
      IFileUpload fileUpload = null;
      bool bSuccess = false;
      try
      {
        // The local file is opened before the session upload is created, so a failure to open
        // needs no remote abort.
        fStream = FileSystemLayer.OpenForRead(localFileLocation);
        string startPath = Path.GetFileName(localFileLocation);        
        fileUpload = _ftSession.Upload();        
        PushUpload(fileUpload, fStream, startPath, progressBar);
        bSuccess = true;        
        return fileUpload.FTContext;                       
      }
      catch (UserCancelledException ex)
      {       
        throw ex;
      }
      catch (FileOpenException ex)
      {        
        throw ex;
      }
      catch (IOException ioex)
      {        
        CMSLogger.Logger.Error("File '" + localFileLocation + "' already in use.", ioex);
        throw new ValidationException(
          string.Format("Cannot open '{0}' because it is being used by another application.", localFileLocation));
      }
      catch (Exception ex)
      {        
        CMSLogger.Logger.Error("While attempting to upload the large document " +
                               "'" + localFileLocation + "'.", ex);
        return null;
      }
      finally
      {
        // bSuccess is set only after PushUpload returns, so every exception path, a cancel
        // included, aborts the remote upload here. Errors from that abort are ignored.
        if (!bSuccess && fileUpload != null)
        {
          try
          {
            fileUpload.Abort(); // It could have failed due to network issues.
          }
          catch (Exception e)
          {
          }
        }
        try
        {
          if (fStream != null)
          {
            fStream.Close();
          }
        }
        catch (Exception e)
        {
        }
      }
    }

    /// <summary>
    /// Uploads into the given file system and info, and returns the upload's transfer context.
    /// Every failure other than a user cancel aborts the remote upload and is rethrown as
    /// FileUploadException.
    /// </summary>
    public IFileTransferContext Upload(int fsId, int infoId,
                                       string fullLocalFilePath,                                      
                                       IProgressCallback progressBar)
    {
      if (string.IsNullOrEmpty(fullLocalFilePath))
      {
        CMSLogger.Logger.Error("FT: Incorrect Parameters Passed.");
        throw new ArgumentNullException();
      }

      if (!File.Exists(fullLocalFilePath))
      {
        string noFile = "FT Upload: [" + fullLocalFilePath + "] does not exist.";
        CMSLogger.Logger.Error(noFile);
        throw new ArgumentException(noFile);
      }
            
      string fileName = Path.GetFileName(fullLocalFilePath);
      FileStream fStream = null;
      IFileUpload fileUpload = null;
      try
      {
        // Here the remote upload is created first, so a failure to open the local file also
        // reaches the abort in the catch block.
        fileUpload = _ftSession.Upload(fsId, infoId);
        fStream = FileSystemLayer.OpenForRead(fullLocalFilePath);                
        PushUpload(fileUpload, fStream, fileName, progressBar);
        return fileUpload.FTContext;                       
      }
      catch (UserCancelledException ex)
      {        
        throw ex;
      }
      catch (Exception e)
      {
        string msg = String.Format("FT Upload - Wrror uploading document '{0}'", 
                                  fullLocalFilePath);
        CMSLogger.Logger.Error(msg, e);
        if (fileUpload != null)
        {
          try
          {
            fileUpload.Abort(); // It could have failed due to network issues.
          }
          catch (Exception ex)
          {
          }
        }
        throw new FileUploadException(msg);
      }
      finally
      {
        try
        {
          if (fStream != null)
          {
            fStream.Close();
          }
        }
        catch (Exception e)
        {
        }
      }
    }

    /// <summary>
    /// Sends the open stream through fileUpload portion by portion, then closes both. Without
    /// encryption, each portion is the smaller of the portion size and the bytes left. For example,
    /// a 2,500,000 byte file with 1,024,000 byte portions goes as 1,024,000, 1,024,000 and 452,000
    /// bytes, reported as 40%, 81% and 100%. An empty file sends nothing before the close.
    /// </summary>
    private void PushUpload(IFileUpload fileUpload, FileStream fStream,
                            string fileName, IProgressCallback progressBar)
    {      
      if (CryptoLayer.EncryptionEnabled)
      {
        PushUploadAndEncrypt(fileUpload, fStream, fileName, progressBar);
      }
      else
      {
        long totUploaded = fStream.Length;
        long uploaded = 0;

        while (uploaded < totUploaded)
        {
          int nextPortion = (int)Math.Min(_defaultPortionSize, totUploaded - uploaded);
          if (nextPortion == 0)
          {
            break;
          }

          byte[] portion = new byte[nextPortion];                                      
          fStream.Read(portion, 0, portion.Length);          
          // A false result from the upload side stops the transfer with a CMSException.
          bool done = fileUpload.UploadNextPortion(portion);
          if (!done)
          {
            throw new CMSException("Aborting upload as chunk upload failed.");
          }
          uploaded += portion.Length;

          // Cancellation is checked after each portion has been sent. The remote upload is aborted
          // and the local stream closed before the exception is thrown.
          if (progressBar != null)
          {
            if (progressBar.IsAborting)
            {                
              AbortUpload(fStream, fileUpload);
              progressBar.End();
              throw new UserCancelledException();
            }

            int percentage = totUploaded > 0 ? (int)((uploaded * 100) / totUploaded) : 100;                        
            progressBar.SetText(string.Format("Uploading '{0}' - {1}%", fileName, percentage));
          }
        }

        fileUpload.Close();
        fStream.Close();
      }            
    }

    /// <summary>
    /// Encrypts the file while reading it and sends the ciphertext in portions that follow the IV.
    /// </summary>
    private void PushUploadAndEncrypt(IFileUpload fileUpload, FileStream fStream,
                            string fileName, IProgressCallback progressBar)
    {
      // Block encryption needs an initialising vector.                               
      byte[] iv = CryptoLayer.GetIV();
      // The IV travels as its own first portion, so the stored file begins with it, and
      // PushDownloadAndDecrypt reads it back from there.
      using (ICryptoTransform encryptor = CryptoLayer.GetEncryptor(iv))
      {
        // The initialising vector is public, it is sent ahead of the
        // file portions.
        bool done = fileUpload.UploadNextPortion(iv);
        if (!done)
        {
          throw new CMSException("Aborting upload as chunk upload failed.");
        }
        iv = null;

        // In read mode the CryptoStream encrypts data as it is pulled from the file, so fStream is
        // never read directly here.
        using (CryptoStream cryptoStream =
               new CryptoStream(fStream, encryptor, CryptoStreamMode.Read))
        {
          long totUploaded = fStream.Length;         
          int lenPortion = _defaultPortionSize;
          byte[] bufferRead = new byte[lenPortion];
          int bytesRead = 0;
          int uploaded = 0;                   
          // The loop ends only after a read returns 0, and that empty portion is still passed to
          // UploadNextPortion before the test.
          do
          {
            bytesRead = cryptoStream.Read(bufferRead, 0, lenPortion);                        
            // A full buffer is sent as it is; a shorter read is copied into an array of exactly
            // bytesRead bytes.
            if (bytesRead == lenPortion)
            {
              done = fileUpload.UploadNextPortion(bufferRead);              
            }
            else
            {
              byte[] finalBuffer = new byte[bytesRead];
              Array.Copy(bufferRead, finalBuffer, bytesRead);
              done = fileUpload.UploadNextPortion(finalBuffer);
            }

            if (!done)
            {
              throw new CMSException("Aborting upload as chunk upload failed.");
            }
            uploaded += bytesRead;                        
            if (progressBar != null)
            {
              if (progressBar.IsAborting)
              {                
                AbortUpload(fStream, fileUpload);
                progressBar.End();
                throw new UserCancelledException();
              }
              
              long position = uploaded;
              // Progress compares the encrypted bytes sent with the plain file length.
              int percentage = totUploaded > 0 ? (int)((position * 100) / totUploaded) : 100;              
              progressBar.SetText(string.Format("Uploading '{0}' - {1}%", fileName, percentage));
            }
          } while (bytesRead > 0);
        }

        fileUpload.Close();
        fStream.Close();
      }
    }

    /// <summary>
    /// Writes the download to outputFilePath, creating its directory and replacing any existing
    /// file. Without encryption, server-sized portions are written until GetNextPortion returns an
    /// empty array. Any failure other than a cancel is logged and rethrown as
    /// FileDownloadException, and the download is released in every case.
    /// </summary>
    private void PushDownload(IFileDownload fileDownload, string outputFilePath,
                              IProgressCallback progressBar)     
    {
      if (CryptoLayer.EncryptionEnabled)
      {
        PushDownloadAndDecrypt(fileDownload, outputFilePath, progressBar); 
      }
      else
      {
        string fileName = Path.GetFileName(outputFilePath);
        FileStream outputFileStream = null;

        try
        {
          FileSystemLayer.GetOrCreateDirectory(FileSystemLayer.GetFilePath(outputFilePath));
          FileSystemLayer.DeleteIfExists(outputFilePath);

          long totDownload = fileDownload.TotalSize;

          outputFileStream = FileSystemLayer.CreateFile(outputFilePath);
          // The first portion is fetched before the loop, and each pass writes one portion and
          // then fetches the next. The empty end marker is therefore never written.
          byte[] portion = fileDownload.GetNextPortion();
          do
          {            
            outputFileStream.Write(portion, 0, portion.Length);            
            portion = fileDownload.GetNextPortion();

            if (progressBar != null)
            {
              if (progressBar.IsAborting)
              {                                
                AbortDownload(outputFileStream, fileDownload);
                progressBar.End();
                throw new UserCancelledException("User cancelled file download - " + outputFilePath);
              }
              // Progress compares the bytes written so far with TotalSize; a zero total shows
              // 100%.
              int percentage = totDownload > 0 ? (int)((outputFileStream.Position * 100) / totDownload) : 100;
              progressBar.SetText(string.Format("Downloading '{0}' - {1}%", fileName, percentage));
            }
          } while (portion.Length != 0);
                                 
          outputFileStream.Close();          
          fileDownload.Release();
          // Cleared so the finally block does not release the download a second time.
          fileDownload = null;
        }                 
        catch (UserCancelledException e)
        {         
          throw e;         
        }
        catch (Exception e)
        {             
          string msg = "Error while attempting to download the document " +
                       "'" + outputFilePath + "'.";
          CMSLogger.Logger.Error(msg, e);         
          throw new FileDownloadException(msg);
        }
        finally
        {
          if (fileDownload != null)
          {
            try
            {
              fileDownload.Release();
            }
            catch (Exception e)
            {
            }
          }

          if (outputFileStream != null)
          {
            try
            {
              outputFileStream.Close();                 
            }
            catch (Exception e)
            {
            }
          }
        }
      }     
    }

    /// <summary>
    /// Reads the IV from the start of the download, then decrypts each following portion into the
    /// output file through a write-mode CryptoStream.
    /// </summary>
    private void PushDownloadAndDecrypt(IFileDownload fileDownload, string outputFilePath,
                                        IProgressCallback progressBar)
    {           
      string fileName = Path.GetFileName(outputFilePath);
      try
      {
        FileSystemLayer.GetOrCreateDirectory(FileSystemLayer.GetFilePath(outputFilePath));
        FileSystemLayer.DeleteIfExists(outputFilePath);
        long totDownload = fileDownload.TotalSize;
       
        
        // first get the initialising vector.        
        byte[] iv = fileDownload.GetNextPortion(32);

        // The IV is the first portion of up to 32 bytes, fetched before the decryptor is built
        // from it.
        using(ICryptoTransform decryptor = CryptoLayer.GetDecryptor(iv))
        {
          iv = null;

          using (FileStream outputFileStream =
                 FileSystemLayer.CreateFile(outputFilePath))
          {
            using (CryptoStream cryptoStream =
                   new CryptoStream(outputFileStream, decryptor, CryptoStreamMode.Write))
            {
              int lenPortion = _defaultPortionSize;           
              byte[] portion = new byte[lenPortion];
              int bytesRead = 0;                                              
              do
              {
                // Each pass writes what it fetched, including the final empty portion that ends
                // the loop.
                portion = fileDownload.GetNextPortion(lenPortion);
                bytesRead = portion.Length;

                cryptoStream.Write(portion, 0, bytesRead);

                if (progressBar != null)
                {
                  if (progressBar.IsAborting)
                  {                                
                    // AbortDownload closes the output stream and deletes the partial file. The
                    // crypto stream is disposed first, as it cannot be disposed over a closed stream.
                    try
                    {
                      cryptoStream.Dispose();
                    }
                    catch (Exception e)
                    {
                    }
                    AbortDownload(outputFileStream, fileDownload);
                    progressBar.End();
                    throw new UserCancelledException("User cancelled file download - " + outputFilePath);
                  }
                  int percentage = totDownload > 0 ? (int)((outputFileStream.Position * 100) / totDownload) : 100;
                  progressBar.SetText(string.Format("Downloading '{0}' - {1}%", fileName, percentage));
                }
              } while (bytesRead > 0);
              // Writes out the last decrypted block, which the stream keeps buffered until told
              // the input is complete.
              cryptoStream.FlushFinalBlock();
              cryptoStream.Close();
            }
            outputFileStream.Close();
          }
        }        
      }
      catch (UserCancelledException e)
      {        
        throw e;
      }
      catch (Exception e)
      {        
        string msg = "Error while attempting to download the document " +
                      "'" + outputFilePath + "'.";
        CMSLogger.Logger.Error(msg, e);
        throw new FileDownloadException(msg);
      }
      finally
      {
        // Unlike PushDownload, this method releases the download after success as well as after
        // failure.
        if (fileDownload != null)
        {
          try
          {
            fileDownload.Release();
          }
          catch (Exception e)
          {
          }
        }
      }           
    }

    /// <summary>
    /// Releases the remote download, then closes and deletes the partial local file. The file name
    /// is read before the close. Each step has its own try, so a failed release still lets the file
    /// be deleted.
    /// </summary>
    private void AbortDownload(FileStream stream, IFileDownload filePortion)
    {
      if (stream == null)
      {
        return; // Nothing to abort.
      }

      string filePath = stream.Name;
      try
      {
        filePortion.Release();
      }
      catch (Exception e)
      {
        CMSLogger.Logger.Error("Failed to release remote file portion download for file - " + filePath, e);
      }

      try
      {                     
        stream.Close();
        File.Delete(filePath);
      }
      catch (Exception e)
      {
        CMSLogger.Logger.Error("Failed to about download for file - " + filePath, e);
      }
    }

    /// <summary>
    /// Aborts the remote upload and closes the local source file, which is kept. As in
    /// AbortDownload, a failure in the first step does not stop the second.
    /// </summary>
    private void AbortUpload(FileStream stream, IFileUpload fileUpload)
    {
      if (stream == null)
      {
        return; // Nothing to abort.
      }
      
      string filePath = stream.Name;
      try
      {
        fileUpload.Abort();
      }
      catch (Exception e)
      {
        CMSLogger.Logger.Error("Failed to release remote file upload for file - " + filePath, e);
      }

      try
      {
        stream.Close();
      }
      catch (Exception e)
      {
        CMSLogger.Logger.Error("Failed to about upload for file - " + filePath, e);
      }
    }
  }
}
