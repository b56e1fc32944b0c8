/*
 * Implements IDocumentAutomation by forwarding each call over a WCF named-pipe channel to an
 * IDocumentAutomationActual host. The address is formed from DocumentAutomationConstants.URI and
 * PIPENAME. Every method opens its own channel with the NewNamedPipe binding and sends integers as
 * text through BridgeUtil.ToString. The host's reply string is parsed into a DocumentResult, and
 * the channel is closed in a finally block. Collections travel as delimited strings: ID lists and
 * folders use ';', and properties use the µ/α form. The list and property methods fill their ref
 * parameters only when the host reports Success.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CMS.Ui.Automation
{
  public   class DocumentAutomationHostProxy : IDocumentAutomation
    {
      #region IDocumentAutomation Members

      public DocumentResult ExportDocument(int documentId, string filename)
      {
          System.ServiceModel.EndpointAddress address = new System.ServiceModel.EndpointAddress(string.Format("{0}/{1}", DocumentAutomationConstants.URI, DocumentAutomationConstants.PIPENAME));
          // A new channel is created for every call and is not reused between methods.
          IDocumentAutomationActual proxy = System.ServiceModel.ChannelFactory<IDocumentAutomationActual>.CreateChannel(NewNamedPipe, address);
          ((System.ServiceModel.IClientChannel)proxy).OperationTimeout = new TimeSpan(0, 5, 0, 0); // 5 hours, because export can take a while.

          // The host takes the ID as text and replies with the result as a string, which is parsed
          // below.
          String result = proxy.ExportDocument(CMS.Ui.Office.AddIns.BridgeUtil.ToString(documentId), filename);
          try
          {
              return CMS.Ui.Office.AddIns.BridgeUtil.FromString<DocumentResult>(result);
          }
          finally
          {
              // A failure while closing is swallowed, so it cannot replace the parsed result or an
              // exception already thrown while parsing.
              try
              {
                  ((System.ServiceModel.IClientChannel)proxy).Close();
              }
              catch { }
          }
      }

      public DocumentResult ImportDocument(string filename, string matterNumber, string folder, string comment, Dictionary<string, string> properties, ref int documentId)
      {
          System.ServiceModel.EndpointAddress address = new System.ServiceModel.EndpointAddress(string.Format("{0}/{1}", DocumentAutomationConstants.URI, DocumentAutomationConstants.PIPENAME));
          IDocumentAutomationActual proxy = System.ServiceModel.ChannelFactory<IDocumentAutomationActual>.CreateChannel(NewNamedPipe, address);
          ((System.ServiceModel.IClientChannel)proxy).OperationTimeout = new TimeSpan(0, 5, 0, 0); // 5 hours, because import can take a while.

          // The host writes the new document's ID into this string through the ref parameter. It
          // is parsed into documentId before the result is read, whatever the outcome.
          string docIDString = string.Empty;
          // Properties are flattened with DocumentAutomationConstants.ToString; a null dictionary
          // is sent as an empty string.
          String result = proxy.ImportDocument(filename, matterNumber, folder, comment, DocumentAutomationConstants.ToString(properties), ref docIDString);
          documentId = CMS.Ui.Office.AddIns.BridgeUtil.FromString<int>(docIDString);
          try
          {
              return CMS.Ui.Office.AddIns.BridgeUtil.FromString<DocumentResult>(result);
          }
          finally
          {
              try
              {
                  ((System.ServiceModel.IClientChannel)proxy).Close();
              }
              catch { }
          }
      }

      public DocumentResult CheckoutDocument(int documentId, ref string filename)
      {
          System.ServiceModel.EndpointAddress address = new System.ServiceModel.EndpointAddress(string.Format("{0}/{1}", DocumentAutomationConstants.URI, DocumentAutomationConstants.PIPENAME));
          IDocumentAutomationActual proxy = System.ServiceModel.ChannelFactory<IDocumentAutomationActual>.CreateChannel(NewNamedPipe, address);
          ((System.ServiceModel.IClientChannel)proxy).OperationTimeout = new TimeSpan(0, 5, 0, 0); // 5 hours, because checkout can take a while.

          // filename is passed by ref, so whatever the host writes back reaches the caller.
          String result = proxy.CheckoutDocument(CMS.Ui.Office.AddIns.BridgeUtil.ToString(documentId), ref filename);
          try
          {
              return CMS.Ui.Office.AddIns.BridgeUtil.FromString<DocumentResult>(result);
          }
          finally
          {
              try
              {
                  ((System.ServiceModel.IClientChannel)proxy).Close();
              }
              catch { }
          }
      }

      public DocumentResult CheckinDocument(int documentId, string comment, Dictionary<string, string> properties)
      {
          System.ServiceModel.EndpointAddress address = new System.ServiceModel.EndpointAddress(string.Format("{0}/{1}", DocumentAutomationConstants.URI, DocumentAutomationConstants.PIPENAME));
          IDocumentAutomationActual proxy = System.ServiceModel.ChannelFactory<IDocumentAutomationActual>.CreateChannel(NewNamedPipe, address);
          ((System.ServiceModel.IClientChannel)proxy).OperationTimeout = new TimeSpan(0, 5, 0, 0); // 5 hours, because checkin can take a while.

          // The comment is sent unchanged; the properties go in the same µ/α form as for import.
          String result = proxy.CheckinDocument(CMS.Ui.Office.AddIns.BridgeUtil.ToString(documentId), comment, DocumentAutomationConstants.ToString(properties));
          try
          {
              return CMS.Ui.Office.AddIns.BridgeUtil.FromString<DocumentResult>(result);
          }
          finally
          {
              try
              {
                  ((System.ServiceModel.IClientChannel)proxy).Close();
              }
              catch { }
          }
      }

      public DocumentResult OpenDocument(int documentId)
      {
          System.ServiceModel.EndpointAddress address = new System.ServiceModel.EndpointAddress(string.Format("{0}/{1}", DocumentAutomationConstants.URI, DocumentAutomationConstants.PIPENAME));
          IDocumentAutomationActual proxy = System.ServiceModel.ChannelFactory<IDocumentAutomationActual>.CreateChannel(NewNamedPipe, address);
          ((System.ServiceModel.IClientChannel)proxy).OperationTimeout = new TimeSpan(0, 5, 0, 0); // 5 hours, because opening a document in a browser could take a while.

          String result = proxy.OpenDocument(CMS.Ui.Office.AddIns.BridgeUtil.ToString(documentId));
          try
          {
              return CMS.Ui.Office.AddIns.BridgeUtil.FromString<DocumentResult>(result);
          }
          finally
          {
              try
              {
                  ((System.ServiceModel.IClientChannel)proxy).Close();
              }
              catch { }
          }
      }

      public DocumentResult DocumentLocation(int documentId, ref string filename)
      {
          System.ServiceModel.EndpointAddress address = new System.ServiceModel.EndpointAddress(string.Format("{0}/{1}", DocumentAutomationConstants.URI, DocumentAutomationConstants.PIPENAME));
          IDocumentAutomationActual proxy = System.ServiceModel.ChannelFactory<IDocumentAutomationActual>.CreateChannel(NewNamedPipe, address);
          ((System.ServiceModel.IClientChannel)proxy).OperationTimeout = new TimeSpan(0, 5, 0, 0); // 5 hours, because opening folder window could take a while.

          // As with checkout, the host can write back into the caller's filename.
          String result = proxy.DocumentLocation(CMS.Ui.Office.AddIns.BridgeUtil.ToString(documentId), ref filename);
          try
          {
              return CMS.Ui.Office.AddIns.BridgeUtil.FromString<DocumentResult>(result);
          }
          finally
          {
              try
              {
                  ((System.ServiceModel.IClientChannel)proxy).Close();
              }
              catch { }
          }
      }

      public DocumentResult GetDocumentProperties(int documentId, ref Dictionary<string, string> properties)
      {
          System.ServiceModel.EndpointAddress address = new System.ServiceModel.EndpointAddress(string.Format("{0}/{1}", DocumentAutomationConstants.URI, DocumentAutomationConstants.PIPENAME));
          IDocumentAutomationActual proxy = System.ServiceModel.ChannelFactory<IDocumentAutomationActual>.CreateChannel(NewNamedPipe, address);
          ((System.ServiceModel.IClientChannel)proxy).OperationTimeout = new TimeSpan(0, 5, 0, 0); // 5 hours, because the host could be busy.

          // Starts empty and is filled by the host with the flattened properties.
          string propString = string.Empty;
          String result = proxy.GetDocumentProperties(CMS.Ui.Office.AddIns.BridgeUtil.ToString(documentId), ref propString);
          DocumentResult docResult = CMS.Ui.Office.AddIns.BridgeUtil.FromString<DocumentResult>(result);
          // On any non-Success result the method returns at once and the caller's properties
          // reference is left untouched.
          if (docResult != DocumentResult.Success)
              return docResult;

          try
          {
              // Replaces the caller's dictionary with a new one parsed from the µ/α string, rather
              // than adding to the existing one.
              properties = DocumentAutomationConstants.ToDictionary(propString);
              return docResult;
          }
          finally
          {
              try
              {
                  ((System.ServiceModel.IClientChannel)proxy).Close();
              }
              catch { }
          }
      }


      public DocumentResult GetDocuments(string matterNumber, int maxResults, ref List<int> documentIds)
      {
          System.ServiceModel.EndpointAddress address = new System.ServiceModel.EndpointAddress(string.Format("{0}/{1}", DocumentAutomationConstants.URI, DocumentAutomationConstants.PIPENAME));
          IDocumentAutomationActual proxy = System.ServiceModel.ChannelFactory<IDocumentAutomationActual>.CreateChannel(NewNamedPipe, address);
          ((System.ServiceModel.IClientChannel)proxy).OperationTimeout = new TimeSpan(0, 5, 0, 0); // 5 hours, because copy operation could take a while.

          string docIDs = string.Empty;
          // maxResults travels as text and is applied by the host.
          String result = proxy.GetDocuments(matterNumber, CMS.Ui.Office.AddIns.BridgeUtil.ToString(maxResults), ref docIDs);
          DocumentResult docResult = CMS.Ui.Office.AddIns.BridgeUtil.FromString<DocumentResult>(result);
          // On any non-Success result documentIds keeps whatever the caller passed in.
          if (docResult != DocumentResult.Success)
              return docResult;

          try
          {
              documentIds = new List<int>();
              // IDs arrive separated by ';' and blank pieces are skipped, so "12;34;" gives [12,
              // 34]. A non-numeric piece makes Convert.ToInt32 throw, and the finally block still
              // closes the channel.
              foreach (string strId in docIDs.Split(new char[] { ';' }))
              {
                  if (string.IsNullOrWhiteSpace(strId))
                      continue;
                  documentIds.Add(Convert.ToInt32(strId));
              }
              return docResult;
          }
          finally
          {
              try
              {
                  ((System.ServiceModel.IClientChannel)proxy).Close();
              }
              catch { }
          }
      }

      public DocumentResult SearchDocuments(string searchText, int maxResults, ref List<int> documentIds)
      {
          System.ServiceModel.EndpointAddress address = new System.ServiceModel.EndpointAddress(string.Format("{0}/{1}", DocumentAutomationConstants.URI, DocumentAutomationConstants.PIPENAME));
          IDocumentAutomationActual proxy = System.ServiceModel.ChannelFactory<IDocumentAutomationActual>.CreateChannel(NewNamedPipe, address);
          ((System.ServiceModel.IClientChannel)proxy).OperationTimeout = new TimeSpan(0, 5, 0, 0); // 5 hours, because the host could be busy.

          string docIDs = string.Empty;
          String result = proxy.SearchDocuments(searchText, CMS.Ui.Office.AddIns.BridgeUtil.ToString(maxResults), ref docIDs);
          DocumentResult docResult = CMS.Ui.Office.AddIns.BridgeUtil.FromString<DocumentResult>(result);
          if (docResult != DocumentResult.Success)
              return docResult;

          try
          {
              // A new list is built the same way as in GetDocuments, replacing the caller's list.
              documentIds = new List<int>();
              foreach (string strId in docIDs.Split(new char[] { ';' }))
              {
                  if (string.IsNullOrWhiteSpace(strId))
                      continue;
                  documentIds.Add(Convert.ToInt32(strId));
              }
              return docResult;
          }
          finally
          {
              try
              {
                  ((System.ServiceModel.IClientChannel)proxy).Close();
              }
              catch { }
          }
      }

      public DocumentResult GetFolders(string matterNumber, ref List<string> folders)
      {
          System.ServiceModel.EndpointAddress address = new System.ServiceModel.EndpointAddress(string.Format("{0}/{1}", DocumentAutomationConstants.URI, DocumentAutomationConstants.PIPENAME));
          IDocumentAutomationActual proxy = System.ServiceModel.ChannelFactory<IDocumentAutomationActual>.CreateChannel(NewNamedPipe, address);
          ((System.ServiceModel.IClientChannel)proxy).OperationTimeout = new TimeSpan(0, 5, 0, 0); // 5 hours, because the host could be busy.

          string outfolders = string.Empty;
          String result = proxy.GetFolders(matterNumber, ref outfolders);
          DocumentResult docResult = CMS.Ui.Office.AddIns.BridgeUtil.FromString<DocumentResult>(result);
          if (docResult != DocumentResult.Success)
              return docResult;

          try
          {
              folders = new List<string>();
              // Blank names are dropped, but other names keep any surrounding spaces, so "A; B"
              // gives "A" and " B".
              foreach (string folder in outfolders.Split(new char[] { ';' }))
              {
                  if (string.IsNullOrWhiteSpace(folder))
                      continue;
                  folders.Add(folder);
              }
              return docResult;
          }
          finally
          {
              try
              {
                  ((System.ServiceModel.IClientChannel)proxy).Close();
              }
              catch { }
          }
      }
      #endregion

      /// <summary>
      /// Each read builds a new binding object, which each method passes to its own channel.
      /// </summary>
      public System.ServiceModel.NetNamedPipeBinding NewNamedPipe
      {
          get
          {
              System.ServiceModel.NetNamedPipeBinding proxyBinding = new System.ServiceModel.NetNamedPipeBinding();
              // Raising the buffer pool size and maximum message size to int.MaxValue (2147483647)
              // keeps large replies, such as long ID lists, from exceeding the default quotas.
              proxyBinding.MaxBufferPoolSize = 2147483647;
              proxyBinding.MaxReceivedMessageSize = 2147483647;
              // The reader quotas cover single long strings and arrays in the message, such as one
              // flattened property string.
              proxyBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
              proxyBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
              return proxyBinding;
          }
      }
    }
}
