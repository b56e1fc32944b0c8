/*
 * Produces documents from HotDocs templates by running the external HotDocs program and importing
 * its output into the case that owns the target folder. Assemble lets the user choose templates
 * for a category and calls AssembleDocument for each choice. AssembleDocument splits extra
 * switches off the template location, picks the output type and answer file, writes an overlay
 * answer file with CreateOverlay and starts the process. For PDF output, or when the old-ingest
 * setting is on, it also starts a progress loop and an async ingest. The ingest waits for the
 * output file, imports it and closes a modal progress window through the UI
 * SynchronizationContext. HotDocsArguments carries per-call state between these steps, and the
 * static _returnDocument field carries the imported document back.
 */
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.Notification;
using CMS.Config;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Util;
using System;
using System.Collections.Concurrent;
using CMS.Hotdocs.Shared.DataType;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using CMS.Ui.Forms.Doc;
using CMS.Ui.Notification;
using System.Xml;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;
using CMS.Business.DataDriven;
using CMS.Ui.Forms.HotDocs;

namespace CMS.Ui.HotDocs
{
    public class HotDocsUtil
    {
        private class HotDocsRequest
        {
            public int requestId = -1;
            public IFolderInfo folderInfo = null;
            public ICaseInfoDescriptor caseDes = null;
            public IDocumentInfo documentInfo = null;
            public string outputFilename = string.Empty;
            public string templateName = string.Empty;
            public string templateFilename = string.Empty;
            public bool completed = false;
            public HotDocsRequest(int requestId, IFolderInfo folderInfo, ICaseInfoDescriptor caseDes, string outputFilename, string templateName, string templateFilename)
            {
                this.requestId = requestId;
                this.folderInfo = folderInfo;
                this.caseDes = caseDes;
                this.outputFilename = outputFilename;
                this.templateName = templateName;
                this.templateFilename = templateFilename;
            }
        }


        static ConcurrentDictionary<string, HotDocsRequest> Requests = new ConcurrentDictionary<string, HotDocsRequest>();

        /// <summary>
        /// Output keeps one of these extensions (compared case-insensitively), except that .rtf
        /// becomes .docx; any other template extension produces a .pdf.
        /// </summary>
        static List<string> AUTOMATED = new List<string> { ".dot", ".doc", ".docx", ".dotx", ".html", ".rtf", ".dotm", ".docm" };


        #region Public Properties
        /// <summary>
        /// Shared across calls and set on a worker thread; AssembleDocument clears it before
        /// each assembly so only the document from the current import is returned.
        /// </summary>
        private static IDocumentInfo _returnDocument;
        public static List<LibraryDescription> Libraries
        {
            get;
            internal set;
        }

        #endregion
        #region Main Methods
        public static bool Assemble(IFolderInfo folderInfo, IDDInfoDescriptor infoDes)
        {
            try
            {
                // Restored in the finally block on every path, including cancel and errors.
                Cursor.Current = Cursors.WaitCursor;

                // A null descriptor gives "OTHER", a case gives its model's category, and a client
                // gives "CLIENT"; any other descriptor leaves the category empty.
                string category = string.Empty;
                if (infoDes == null) category = "OTHER";
                else
                {
                    ICaseInfoDescriptor caseDes = infoDes as ICaseInfoDescriptor;
                    if (caseDes != null) category = DDMdlCache.Instance.GetCaseCategoryByModelID(caseDes.ModelId);
                    else
                    {
                        IClientInfoDescriptor clientDes = infoDes as IClientInfoDescriptor;
                        if (clientDes != null) category = "CLIENT";
                    }
                }
                HotDocsSelectionForm form = new HotDocsSelectionForm(category);
                // A cancelled dialog counts as success, so true is returned without assembling
                // anything.
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return true;
                }
                Dictionary<string, string> Selected = form.Selected;
                // Each selected pair is passed as key = template name and value = template
                // location; results are discarded, and failures surface through AssembleDocument's
                // own message boxes.
                foreach (string templateName in Selected.Keys)
                {
                    IDocumentInfo doc = AssembleDocument(folderInfo, templateName, Selected[templateName]);
                }
                return true;
            }
            catch (Exception ex)
            {
                // The raw message and stack trace are shown first, then a generic error box titled
                // with the domain name, and false is returned.
                MessageBox.Show(ex.Message + ":" + ex.StackTrace);
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("An unexpected error occurred.", DomainManager.Instance.Domain,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        /// <returns>the null here means an error occured
        ///          the IDocumentInfo means success</returns>
        public static IDocumentInfo AssembleDocument(IFolderInfo folderInfo, string templateName, string templateLocation)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                _returnDocument = null;

                // The case is found from the info that owns the folder; with no case, null is
                // returned before any file is written or any process is started.
                ICaseInfoDescriptor caseDes = DDCaseMgmtSession.Session.
                    GetCaseDescriptorById(DocumentFolderMgmtSessionSingleton.Instance.GetInfoIdForFolder(folderInfo.ID));

                if (caseDes == null)
                {
                    return null;
                }
                string customArguments = string.Empty;
                // Everything from the first " /" onward is treated as extra switches, e.g.
                // "C:\t\a.docx /ov=x.anx /x" gives customArguments " /ov=x.anx /x" and
                // templateLocation "C:\t\a.docx".
                int overlayLoc = templateLocation.IndexOf(" /");
                if (overlayLoc != -1)
                {
                    customArguments = templateLocation.Substring(overlayLoc, templateLocation.Length - overlayLoc);
                    templateLocation = templateLocation.Replace(customArguments, string.Empty).Trim();
                }
                // E.g. ".RTF" becomes ".docx", ".docx" stays ".docx", and ".xls" becomes ".pdf".
                string docType = FileSystemLayer.GetExtension(templateLocation);
                if (!AUTOMATED.Contains(docType, StringComparer.CurrentCultureIgnoreCase))
                    docType = ".pdf";
                else if (string.Compare(docType, ".rtf", true) == 0)
                    docType = ".docx";
                string outputFilename = FileSystemLayer.GetTempFileName(docType);
                string answerPath = string.Empty;

                // existing answers dir config
                string answerDirConfig = string.Format("{0}\\answers", CMSConfigurationSettings.GetConfigString("cms.hotdocs.datadirectory", string.Empty));
                // system.io check for existing answers file and the answer directory
                if (!string.IsNullOrWhiteSpace(answerDirConfig) && System.IO.Directory.Exists(answerDirConfig))
                {
                    var answerPathStd = string.Format("{0}\\{1}.anx", answerDirConfig,
                        DocumentHelper.GetValidDocumentName(caseDes.Reference));

                    if (FileSystemLayer.FileExists(answerPathStd))
                        answerPath = answerPathStd;
                }

                // Removed so that the ingest loop, which polls for this file, only sees the file
                // HotDocs writes.
                FileSystemLayer.DeleteIfExists(outputFilename);

                ProgressWindow progress = new ProgressWindow();
                // Captured on the calling UI thread; the worker tasks use it to post window
                // updates back to that thread.
                SynchronizationContext syncContext = System.Threading.SynchronizationContext.Current;

                HotDocsArguments args = new HotDocsArguments(syncContext, progress, caseDes, folderInfo, templateName, templateLocation, outputFilename, answerPath, customArguments, docType);
                (args.progress).Text = string.Format("Assembling '{0}'", args.templateName);
                (args.progress).StartPosition = FormStartPosition.CenterScreen;

                // CreateOverlay strips any /ov switches from customArguments by ref, so
                // args.customArguments is refreshed from it on the next line.
                string overlayFile = CreateOverlay(caseDes.ID, folderInfo.ID, answerDirConfig, ref customArguments);
                args.customArguments = customArguments;
                Process hotdocsProcess = new Process();
                hotdocsProcess.StartInfo.FileName = CMSConfigurationSettings.GetConfigString("cms.hotdocs.executable", @"C:\Program Files (x86)\HotDocs\HotDocs.exe");
                // E.g. /of="<temp>.docx" /tf="<template>" /af="<answers>" <switches>
                // /ov="<overlay>.anx" /hl /db.
                hotdocsProcess.StartInfo.Arguments = args.GetHotDocsArgString(overlayFile);
                hotdocsProcess.StartInfo.CreateNoWindow = true;
                hotdocsProcess.EnableRaisingEvents = true;
                hotdocsProcess.Start();

                // Outside this branch nothing here waits for HotDocs or imports its output, so
                // _returnDocument keeps the null assigned above.
                if (docType == ".pdf" || CMSConfigurationSettings.GetConfigBoolean("cms.hotdocs.useoldingest", false))
                {
                    // Both are async void and return at their first await, so control reaches
                    // ShowDialog while the progress loop and the ingest run.
                    RunProgressBar(args);
                    DoAssembly(args);

                    // Modal, so the UI thread pumps posted progress updates until the ingest posts
                    // Close; a closed dialog is not disposed, so it is disposed here to end the
                    // progress loop.
                    args.progress.ShowDialog();
                    args.progress.Dispose();
                }


                CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name +
                        " - Created temp file '" + outputFilename + "'");

                // IngestFile assigns this before it posts Close, so the value is set once
                // ShowDialog returns; it stays null if the import threw.
                return _returnDocument;
            }
            catch (Exception ex)
            {
                // Same reporting as in Assemble; null tells the caller that assembly failed.
                MessageBox.Show(ex.Message + ":" + ex.StackTrace);
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("An unexpected error occurred.", DomainManager.Instance.Domain,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return null;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        // the .anx file needs FILEID and ASSOCID added, and so we have custom code to check for /OV= arg
        private static string CreateOverlay(int infoId, int folderId, string answerFileLocation, ref string customArguments)
        {
            // The overlay always goes to a new temp .anx file, so a source answer file given by
            // /ov is read but never changed.
            string resultFilename = FileSystemLayer.GetTempFileName(".anx");

            // The search is case-insensitive, so "/OV=" and "/ov=" both match.
            int ovLoc = customArguments.ToLower().IndexOf("/ov");
            bool foundOvArg = false;
            try
            {
                if (!string.IsNullOrEmpty(customArguments) && ovLoc != -1)
                {
                    // Switches are split on spaces; every token except the /ov ones is rebuilt
                    // into customArguments with a trailing space, which GetHotDocsArgString trims.
                    string[] args = customArguments.Split(' ');
                    customArguments = string.Empty;
                    foreach (string arg in args)
                    {
                        if (arg.ToLower().StartsWith("/ov"))
                        {
                            string answersfile = string.Empty;
                            // E.g. "/OV=Std.anx" gives "std.anx", which is tried first as given
                            // and then inside the answers directory.
                            string argFile = arg.ToLower().Replace("/ov=", "");

                            if (System.IO.File.Exists(argFile))
                            {
                                answersfile = argFile;
                            }
                            else if (System.IO.File.Exists(answerFileLocation + "\\" + argFile))
                            {
                                answersfile = answerFileLocation + "\\" + argFile;
                            }
                            if (!string.IsNullOrEmpty(answersfile))
                            {
                                foundOvArg = true;
                                // add fileId and assocId
                                XmlDocument xmlDoc = new XmlDocument();
                                // With no resolver, external resources such as DTDs referenced by
                                // the answer file are not fetched while loading.
                                xmlDoc.XmlResolver = null;
                                xmlDoc.Load(answersfile);
                                // The last top-level node is the root element, placed after any
                                // XML declaration, so the two answers are added to the end of the
                                // answer set.
                                XmlNode node = xmlDoc.LastChild;
                                node.AppendChild(CreateAnswerNode("FILEID", infoId.ToString(), ref xmlDoc));
                                node.AppendChild(CreateAnswerNode("ASSOCID", folderId.ToString(), ref xmlDoc));
                                xmlDoc.Save(resultFilename);
                                CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name +
                                    " - Created temp file '" + resultFilename + "'");
                            }
                        }
                        else
                        {
                            customArguments = customArguments + arg + " ";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is only logged; if no usable /ov file was recorded before the failure,
                // the fallback below still creates an overlay.
                CMSLogger.Logger.Error(string.Format("Failed to update Overlay file for {0}: {1}", infoId, ex));
            }
            // if there was no overlay file passed, create one with fileId and assocId only
            if (!foundOvArg)
            {
                XmlDocument xmlDoc = new XmlDocument();

                XmlProcessingInstruction xmlProc = xmlDoc.CreateProcessingInstruction("xml",
                    "version='1.0' encoding='UTF-8' standalone='yes'");
                xmlDoc.AppendChild(xmlProc);

                XmlElement node = xmlDoc.CreateElement("AnswerSet");
                XmlAttribute att = xmlDoc.CreateAttribute("title");
                att.Value = "";
                node.Attributes.Append(att);

                node.AppendChild(CreateAnswerNode("FILEID", infoId.ToString(), ref xmlDoc));
                node.AppendChild(CreateAnswerNode("ASSOCID", folderId.ToString(), ref xmlDoc));

                xmlDoc.AppendChild(node);
                xmlDoc.Save(resultFilename);
                CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name +
                    " - Created temp file '" + resultFilename + "'");
            }

            return resultFilename;
        }

        /// <summary>
        /// E.g. ("FILEID", "42") builds &lt;Answer
        /// name="FILEID"&gt;&lt;TextValue&gt;42&lt;/TextValue&gt;&lt;/Answer&gt;, which the caller
        /// must append itself.
        /// </summary>
        private static XmlNode CreateAnswerNode(string nodeName, string nodeValue, ref XmlDocument answersFile)
        {
            XmlElement node = answersFile.CreateElement("Answer");
            XmlAttribute att = answersFile.CreateAttribute("name");
            att.Value = nodeName;
            node.Attributes.Append(att);
            XmlElement node2 = answersFile.CreateElement("TextValue");
            XmlText text = answersFile.CreateTextNode(nodeValue);
            node2.AppendChild(text);
            node.AppendChild(node2);

            return node;
        }

        /// <summary>
        /// Runs on a thread-pool thread and ticks the bar about once a second until
        /// AssembleDocument disposes the window after ShowDialog.
        /// </summary>
        private static async void RunProgressBar(HotDocsArguments args)
        {
            await System.Threading.Tasks.Task.Run(() =>
            {
                args.progress.Begin(args.progBeginning, args.progEnd);

                // The loop continues while the window is not disposed and no abort is
                // requested; it stops when either is true.
                while (!args.progress.IsDisposed && !args.progress.IsAborting)
                {
                    TickUpProgressBar(args);
                    Thread.Sleep(1000);
                }
            });
        }

        private static async void DoAssembly(HotDocsArguments args)
        {
            try
            {
                // The continuation resumes on the captured UI context, because DoAssembly is
                // called from the UI thread.
                var result = await IngestFile(args);

                // IngestFile returns the same args object, now carrying Error and ExceptionMsg.
                args = result;

                // Thrown so the catch logs the message and closes the progress window.
                if (args.Error) throw new Exception(args.ExceptionMsg);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                // Closing through the UI context ends the modal ShowDialog in AssembleDocument
                // even when the ingest failed.
                args.syncContext.Post(_ => { args.progress.Close(); }, null);
            }
        }
        private static async System.Threading.Tasks.Task<HotDocsArguments> IngestFile(HotDocsArguments args)
        {
            int wait = CMSConfigurationSettings.GetConfigInt("cms.hotdocs.macrowait", 3000);
            // Posted, not set directly, because the window belongs to the UI thread.
            args.syncContext.Post(_ =>
            {
                args.progress.Text = "Importing File " + args.templateName;
                args.progress.Refresh();
            },
            null);
            HotDocsArguments result = await System.Threading.Tasks.Task.Run(() =>
            {
                // The loop ends only once the output file exists and is still accessible after two
                // one-second pauses, so an output file still being written is not imported.
                while (true)
                {
                    if (FileSystemLayer.FileExists(args.outputFilename))
                    {
                        Thread.Sleep(1000);
                        args.syncContext.Post(_ =>
                        {
                            args.progress.Text = "Waiting for HotDocs to assemble file";
                            args.progress.Refresh();
                        },
                        null);

                        Thread.Sleep(1000);

                        if (FileSystemLayer.CanAccess(args.outputFilename)) break;
                    }
                }
                try
                {
                    // The document name is the file name of the template name plus the chosen
                    // output extension, e.g. ".pdf".
                    _returnDocument = DocumentController.Import(args.caseDes.ClientId,
                        args.caseDes.ID, args.folderInfo.ID,
                        FileSystemLayer.GetFileName(args.templateName) + args.docType, args.outputFilename, null);
                    // The new document is checked out to the logged-on user before listeners are
                    // told it was created.
                    var checkoutUserId = DocumentController.Checkout(ref _returnDocument, Authentication.Instance.LoggedOnUser.ID, null);
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE, _returnDocument));
                    if (CMSConfigurationSettings.GetConfigBoolean("cms.document.action.open", false))
                    {
                        DocumentOpenHelper.OpenDocument(_returnDocument);
                    }
                    // The temp output is removed only after a successful import; on failure it
                    // stays on disk.
                    FileSystemLayer.DeleteIfExists(args.outputFilename);
                    args.syncContext.Post(_ => args.progress.Close(), null);

                    return args;  // success
                }
                catch (Exception ex)
                {
                    // Closing here ends the modal dialog; DoAssembly then throws on Error and logs
                    // the message.
                    args.syncContext.Post(_ => args.progress.Close(), null);
                    args.Error = true;
                    args.ExceptionMsg = "Ingest failed " + ex.ToString();
                    return args; // failed
                }
            });
            return result;
        }

        /// <summary>
        /// With the range 0 to 100, the steps run 0, 1, … 98, and when the counter reaches 99 it
        /// resets to 0, so the bar keeps cycling.
        /// </summary>
        private static void TickUpProgressBar(HotDocsArguments args)
        {
            if (args.progBeginning == args.progEnd - 1)
            {
                args.progBeginning = 0;
            }
            // The increment happens inside the posted lambda, so the counter only advances when
            // the UI thread runs the update.
            args.syncContext.Post(_ => { args.progress.StepTo(args.progBeginning++); }, null);
        }
        #endregion
    }

    /// <summary>
    /// One instance per assembly, shared by reference between the UI thread and the worker tasks,
    /// which write Error and ExceptionMsg back into it.
    /// </summary>
    internal class HotDocsArguments
    {
        internal string outputFilename;
        internal string templateLocation;
        internal string templateName;
        internal string answerFilename;
        internal string customArguments;
        internal string docType;
        internal ICaseInfoDescriptor caseDes;
        internal IFolderInfo folderInfo;
        internal bool Error;
        internal string ExceptionMsg;
        internal ProgressWindow progress;
        internal SynchronizationContext syncContext;
        /// <summary>
        /// Range passed to the progress window's Begin and used by TickUpProgressBar for wrapping.
        /// </summary>
        internal int progBeginning = 0;
        internal int progEnd = 100;
        private const string standardHotdocsArgFormat = "/of=\"{0}\" /tf=\"{1}\" /af=\"{2}\" {3} /ov=\"{4}\" /hl /db";
        public HotDocsArguments()
        {
            Error = false;
        }

        public HotDocsArguments(SynchronizationContext syncContext, ProgressWindow progress, ICaseInfoDescriptor caseDes, CMS.Business.Doc.Folder.IFolderInfo folderInfo,
            string templateName, string templateLocation, string outputFilename, string answerFilename, string customArguments, string docType)
        {
            this.syncContext = syncContext;
            this.progress = progress;
            this.caseDes = caseDes;
            this.folderInfo = folderInfo;
            this.templateName = templateName;
            this.templateLocation = templateLocation;
            this.outputFilename = outputFilename;
            this.answerFilename = answerFilename;
            this.customArguments = customArguments;
            this.docType = docType;
        }

        /// <summary>
        /// Only the extra switches and the final string are trimmed; empty switches leave a double
        /// space between /af and /ov.
        /// </summary>
        public string GetHotDocsArgString(string overlay)
        {
            return string.Format(standardHotdocsArgFormat,
                outputFilename,
                templateLocation,
                answerFilename,
                customArguments.Trim(),
                overlay).Trim();
        }


    }
}
