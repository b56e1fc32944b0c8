/*
 * Fills VelraFens forms with matter data and stores them as documents in a matter folder. Invoke
 * takes its folder either from a workflow request, whose Templates list names the forms, or from a
 * folder picked in the UI, where the forms come from the selection dialog. It finds the matter,
 * computes its text replacements once, and opens one hidden VelraFens application. For each form
 * it adds a document and calls DoVelraFensTagReplacementImport. That method fills fields through
 * the application's current ring-form document but saves through the passed document, so each form
 * must be added just before it is processed.
 */
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Notification;
using CMS.Business.Tag;
using CMS.Business.Tags;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.VelraFens.Models;
using CMS.VelraFens.Shared;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using Velrafen.Integrate;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace CMS.Ui.VelraFens
{
    /// <summary>
    /// Fills VelraFens form fields from matter data through tag mappings, saves each filled form
    /// into the matter folder and optionally opens it.
    /// </summary>
    public class VelraFensHelper : IVelraFensHelper
    {
        private const string All_Matters_Category = "All Matters";
        private const string All_Matters_Instance = "All Matters";

        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
        {
            QUABEMEXApplication app = null;
            try
            {
                // folderId stays -1 when obj is neither of the two handled types.
                int folderId = -1;
                if (obj is VelraFensPrecedentActivityRequestData)
                {
                    folderId = (obj as VelraFensPrecedentActivityRequestData).FolderInfo.ID;
                }
                else if (obj is Business.Doc.Folder.IFolderInfo)
                {
                    folderId = (obj as Business.Doc.Folder.IFolderInfo).ID;
                }

                var documentFolderMgmtSessionSingleton = CMS.Business.Doc.Folder.DocumentFolderMgmtSessionSingleton.Instance;
                // Case descriptors are keyed by the owning info ID, so the folder ID is converted
                // first; a null descriptor ends the call with a message for the user.
                int infoId = documentFolderMgmtSessionSingleton.GetInfoIdForFolder(folderId);
                var caseDes = DDCaseMgmtSession.Session.GetCaseDescriptorById(infoId);
                if (caseDes == null)
                {
                    msg = "VelraFen import is only supported on Matters";
                    return false;
                }
                var model = DDCaseMgmtSession.Session.GetCaseByCaseID(caseDes.ID) as IDataDrivenInfo;
                var txtRepMgr = new TextReplacementManager();
                // Replacement values are computed once from the matter and user and shared by
                // every form filled below; each value is a list, and only its first entry is
                // written.
                var textReplacements = txtRepMgr.GetTextReplacements(model, null, userInfo, null, new Dictionary<string, string>());
                // The data-driven model supplies the Category and Instance that select the
                // matter-specific tag mappings.
                var ddModel = DDMdlCache.Instance.GetModel(caseDes.ModelId);
                var velraFensMgmtSession = SessionResolver.Resolve<IVelraFensMgmtSession>("VelraFensMgmtSession");
                var selFrm = new VelraFensSelectionForm(VelraFensPrecedentExcelLoader.Instance.LoadVelraFenPrecedents(), velraFensMgmtSession, model.Model.ModelName);
                // One hidden VelraFens application serves all the documents of this call.
                app = new QUABEMEXApplication();
                app.Visible = false;
                  
                if (obj is VelraFensPrecedentActivityRequestData)
                {
                    foreach (var velraFensPrecedentFormName in (obj as VelraFensPrecedentActivityRequestData).Templates)
                    {

                        // Each Templates entry is used both as the form name to open and as the
                        // key for finding its precedent; the precedent list is reloaded and
                        // matched on FormName for every template.
                        var doc = app.Documents.Add(velraFensPrecedentFormName, string.Empty);
                        var precedents = VelraFensPrecedentExcelLoader.Instance.LoadVelraFenPrecedents();
                        var precedent = precedents.FirstOrDefault(e=>e.FormName == velraFensPrecedentFormName);

                        // The workflow path passes false so no document is opened for the user;
                        // the interactive path below passes true.
                        DoVelraFensTagReplacementImport(doc, false, velraFensMgmtSession, ddModel, app, textReplacements, caseDes, folderId, precedent);
                    }
                }
                else if (obj is Business.Doc.Folder.IFolderInfo)
                {
                    selFrm = new VelraFensSelectionForm(VelraFensPrecedentExcelLoader.Instance.LoadVelraFenPrecedents(), velraFensMgmtSession, model.Model.ModelName);
                    selFrm.StartPosition = FormStartPosition.CenterScreen;
                    // The dialog is modal, so SelectedForms is read only after it closes, and the
                    // forms are imported in that order.
                    selFrm.ShowDialog();
                    foreach (var selectedForm in selFrm.SelectedForms)
                    {
                        var doc = app.Documents.Add(selectedForm.FormName, string.Empty);
                        DoVelraFensTagReplacementImport(doc, true, velraFensMgmtSession, ddModel, app, textReplacements, caseDes, folderId, selectedForm);
                    }
                }
                   
                 
                msg = string.Empty;
                return true;
            }
            catch (Exception)
            {
                msg = string.Empty;
                return false;
            }
            finally
            {
                // app is null only when the failure came before the application was created;
                // otherwise Quit runs even after errors.
                if (app != null)
                {
                    app.Quit();
                }
            }
        }

        /// <summary>
        /// Fills the infills of the current ring-form document, saves it to a temp file, imports
        /// and checks it out into the matter folder, stamps the document id into the footer, then
        /// closes the document.
        /// </summary>
        private void DoVelraFensTagReplacementImport(Velrafen.Integrate.Document lfDocument, bool openDocument, IVelraFensMgmtSession velraFensMgmtSession, IDataDrivenModel model, QUABEMEXApplication application, TextReplacementObject textReplacements, ICaseInfoDescriptor caseDes, int folderId, VelraFensPrecedent velraFensPrecedent)
        {
            // Mappings for the matter's own category and instance take priority; "All Matters"
            // mappings are added only for VelraFens tags the matter type does not map itself.
            var caseTypeList = velraFensMgmtSession.GetTagMapping(All_Matters_Category, All_Matters_Instance);
            var caseTypeMapping = velraFensMgmtSession.GetTagMapping(model.Category, model.Instance);
            // Example: if the matter maps tags A and C and "All Matters" maps A and B, only B is
            // appended, so A keeps its matter-specific PE tag.
            var caseTypeMappingTagNames = new HashSet<string>(caseTypeMapping.Select(s => s.VelraFensTagName));
            var uniqueCaseTypeList = caseTypeList.Where(m => !caseTypeMappingTagNames.Contains(m.VelraFensTagName)).ToList();
            caseTypeMapping.AddRange(uniqueCaseTypeList);
            // VelraFens page and infill collections are 1-based, hence the loops run from 1
            // through Count.
            for (int pageCount = 1; pageCount <= application.Documents.CurrentRingFormDocument.Pages.Count; pageCount++)
            {
                for (int infillCount = 1; infillCount <= application.Documents.CurrentRingFormDocument.Pages[pageCount].Infills.Count; infillCount++)
                {
                    var desc = application.Documents.CurrentRingFormDocument.Pages[pageCount].Infills[infillCount].Description;
                    var name = application.Documents.CurrentRingFormDocument.Pages[pageCount].Infills[infillCount].InfillName;
                    // Two keys are built for each infill; for example, description Client, infill
                    // name F1 and form Lease give "Client(F1)" and "Client(F1)(Lease)", and all
                    // comparisons below ignore case.
                    var velrafensFieldFormTag = desc + "(" + name + ")";
                    var velraFensSpecificFieldFormTag = desc + "(" + name + ")" + "(" + velraFensPrecedent.FormName + ")";
                    CMSLogger.Logger.DebugFormat("Velrafens infill desc {0} name {1}", desc, name);
                    // Each mapping is tested against the form-specific key, then "desc(name)",
                    // then the bare description; every write is followed by break, so at most one
                    // value is set per infill.
                    foreach (var tagMapping in caseTypeMapping)
                    {
                        // If a form-specific match has no replacement value, the loop goes on to
                        // later mappings instead of stopping.
                        if (string.Compare(tagMapping.VelraFensTagName, velraFensSpecificFieldFormTag, true) == 0)
                        {
                            if (textReplacements.Values.ContainsKey(tagMapping.PETagName))
                            {
                                application.Documents.CurrentRingFormDocument.SetFieldData(name, textReplacements.Values[tagMapping.PETagName][0].Value);
                                break;
                            }
                        }


                        else if (string.Compare(tagMapping.VelraFensTagName, velrafensFieldFormTag, true) == 0 && textReplacements.Values.ContainsKey(tagMapping.PETagName))
                        {
                            // A generic match gives way to any form-specific mapping for this
                            // infill; FirstOrDefault takes the earliest one in list order, and
                            // when its PE tag has no value nothing is written and the search
                            // continues.
                            if (caseTypeMapping.Any(x => string.Compare(x.VelraFensTagName, velraFensSpecificFieldFormTag, true) == 0))
                            {
                                var velraFenSpecificTagMapping = caseTypeMapping.FirstOrDefault(x => string.Compare(x.VelraFensTagName, velraFensSpecificFieldFormTag, true) == 0);
                                if (textReplacements.Values.ContainsKey(velraFenSpecificTagMapping.PETagName))
                                {
                                    application.Documents.CurrentRingFormDocument.SetFieldData(name, textReplacements.Values[velraFenSpecificTagMapping.PETagName][0].Value);
                                    break;
                                }
                            }
                            else
                            {
                                application.Documents.CurrentRingFormDocument.SetFieldData(name, textReplacements.Values[tagMapping.PETagName][0].Value);
                                break;
                            }
                        }
                        else if (string.Compare(tagMapping.VelraFensTagName, desc, true) == 0 && textReplacements.Values.ContainsKey(tagMapping.PETagName))
                        {
                            if (caseTypeMapping.Any(x => string.Compare(x.VelraFensTagName, velraFensSpecificFieldFormTag, true) == 0))
                            {
                                var velraFenSpecificTagMapping = caseTypeMapping.FirstOrDefault(x => string.Compare(x.VelraFensTagName, velraFensSpecificFieldFormTag, true) == 0);
                                if (textReplacements.Values.ContainsKey(velraFenSpecificTagMapping.PETagName))
                                {
                                    application.Documents.CurrentRingFormDocument.SetFieldData(name, textReplacements.Values[velraFenSpecificTagMapping.PETagName][0].Value);
                                    break;
                                }
                            }
                            else
                            {
                                application.Documents.CurrentRingFormDocument.SetFieldData(name, textReplacements.Values[tagMapping.PETagName][0].Value);
                                break;
                            }
                        }

                    }
                }


            }

            // Import reads from a file path, so the filled form is first written to a temp .xfd
            // file; finally deletes that file whether or not the import succeeds.
            var tempFilename = FileSystemLayer.GetTempFileName(".xfd");
            try
            {
                lfDocument.SaveAs(tempFilename);
                CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFilename + "'");
                // The document is stored under the precedent's Description with an .xfd extension,
                // not under its FormName.
                var doc = DocumentController.Import(caseDes.ClientId, caseDes.ID, folderId, velraFensPrecedent.Description + ".xfd", tempFilename, null);
                // Checkout returns the path of the local working copy, and the form is saved there
                // again once its document ID is known.
                var fileNameInCMSw = DocumentController.Checkout(ref doc, Authentication.Instance.LoggedOnUser.ID, null);

                // The CMS document ID exists only after import, so it is written afterwards into
                // infills described as "Optional footer field"; only the active page is scanned.
                for (int infillCount = 1; infillCount <= application.Documents.CurrentRingFormDocument.ActivePage.Infills.Count; infillCount++)
                {
                    var desc = application.Documents.CurrentRingFormDocument.ActivePage.Infills[infillCount].Description;
                    if (desc == "Optional footer field")
                    {
                        CMSLogger.Logger.Info("Set doc id");
                        application.Documents.CurrentRingFormDocument.SetFieldData(application.Documents.CurrentRingFormDocument.ActivePage.Infills[infillCount].InfillName, doc.ID.ToString());
                    }
                }



                // Saving to the checked-out path puts the footer ID into the working copy; the
                // temp file that was imported was saved before the ID was set.
                application.Documents.CurrentRingFormDocument.Save(fileNameInCMSw);
                LocalObjectEventArgs e = new LocalObjectEventArgs(NotificationClass.DOCUMENT, NotificationType.CREATE, doc);
                // A document-create notification is raised for the newly imported document.
                EventSinkResponse.Instance.Respond(e);


                // The VelraFens copy is closed before the work-area copy is optionally opened.
                application.ActiveDocument.CloseDocument();
                var fi = DocPathFormatter.MakeCurrentWorkareaLocation(doc, Authentication.Instance.LoggedOnUser.ID);
                if (openDocument)
                {
                    DocumentOpenHelper.OpenDocument(fi);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so Invoke carries on with the next form.
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                FileSystemLayer.TryDeleteIfExists(tempFilename);
            }
        }
    }
}
