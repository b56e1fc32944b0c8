/*
 * Snap-in that creates filled form documents in a matter folder. Invoke rejects workflow folders
 * and folders without a case, loads the precedent catalogue from a spreadsheet refreshed by an
 * external utility, and shows the selection dialog. For each chosen form it starts a COM
 * automation object and copies case values into the form fields whose tags are mapped. It then
 * stores the result to a temp file, imports it into the folder, optionally checks it out, and
 * opens it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

using Aspose.Cells;

using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Tag;
using CMS.Business.Tags;
using CMS.Business.User;
using CMS.Business.Util;

using CMS.Config;
using CMS.Oyez.Shared;
using CMS.Ui.Doc;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Ui.SnapIn;
using CMS.Ui.Forms.Doc;

using OyezFrms;

namespace CMS.Oyez.Ui
{
   public class OyezFormsSnapIn : ISnapIn
   {
      public string Product
      {
         get { return string.Empty; }
      }

      public string Title
      {
         get { return "Add from Oyez Forms..."; }
      }

      public int Group
      {
         get { return 1; }
      }

      public int Importance
      {
         get { return 1; }
      }

      public string IconName
      {
         get { return string.Empty; }
      }

      /// <summary>
      /// Returns false with a message only for the two folder checks; cancelling the dialog and
      /// per-form failures both return true with an empty message.
      /// </summary>
      public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
      {
         var workflowFolderIds = DocumentFolderMgmtSessionSingleton.Instance.GetWorkflowFolderIds();
         var isWorkflowFolder = obj is IFolderInfo && workflowFolderIds.Contains(((IFolderInfo)obj).ID);
         if (isWorkflowFolder)
         {
            msg = "Oyez Form Import is not supported on workflow folders";
            return false;
         }

         var folder = obj as IFolderInfo;
         // The case is found through the info ID linked to the folder; a null descriptor means the
         // folder is not under a matter.
         var caseDescriptor = DDCaseMgmtSession.Session.GetCaseDescriptorById(DocumentFolderMgmtSessionSingleton.Instance.GetInfoIdForFolder(folder.ID));
         if (null == caseDescriptor)
         {
            msg = "Oyez Form import is only supported on Matters";
            return false;
         }

         // Get the dd info and the tag replacements.
         // Get access to the mapping of forms to tags.
         IDataDrivenInfo info = DDCaseMgmtSession.Session.GetCaseByCaseID(caseDescriptor.ID) as IDataDrivenInfo;
         TextReplacementManager manager = new TextReplacementManager();
         // Resolves the replacement values for the case once; tros.Values is keyed by tag name and
         // read for each form below.
         TextReplacementObject tros = manager.GetTextReplacements(info, null, userInfo, null, new Dictionary<string, string>());
         
         IDataDrivenModel model = DDMdlCache.Instance.GetModel(caseDescriptor.ModelId);
         IOyezFormsMgmtSession session = SessionResolver.Resolve<IOyezFormsMgmtSession>("OyezFormsMgmtSession");

         AsposeLicenceHelper.SetLicences();

         var precedents = LoadPrecedents();
         OyezFormsSelectionForm selectionForm = new OyezFormsSelectionForm(precedents);
         selectionForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         var result = selectionForm.ShowDialog();
         if (result != System.Windows.Forms.DialogResult.OK)
         {
            // We didn't do anything but don't display an error because the form was cancelled
            msg = string.Empty;
            return true;
         }

         foreach (var form in selectionForm.SelectedForms)
         {
            // A new automation instance is created for each selected form and is closed by exit
            // after storing.
            Type t = Type.GetTypeFromProgID("OyezLegalForms.Application");
            OyezAutomation createobj = (OyezAutomation)Activator.CreateInstance(t);
            createobj.NewForm(form.FormName);

            // Get the tag mapping from forms->pe and check for matches.
            var mappings = session.GetTagMapping(model.Category, model.Instance);
            CMSLogger.Logger.Info("Got tag mapping:" + mappings.Count);

            List<string> taglist = new List<string>();
            // Pages are numbered from 1; the labels of all pages are gathered from their
            // comma-separated lists.
            for (int i = 1; i <= createobj.Pages; i++)
            {
               createobj.selectpage(i);
               taglist.AddRange(createobj.labellist().Split(','));
            }

            // Loop the oyez tags and find and fill matches from PE
            foreach (string tag in taglist)
            {
               CMSLogger.Logger.Info("Oyez tag:" + tag);
               foreach (var map in mappings)
               {
                  // Tag names are compared ignoring case, and a mapping counts only if its target
                  // tag has a replacement. The first match wins, and the first value for that tag
                  // is written.
                  if (string.Compare(map.OyezFormsTagName, tag, true) == 0 && tros.Values.ContainsKey(map.PETagName))
                  {
                     createobj.fill(tag, tros.Values[map.PETagName][0].Value);
                     break;
                  }
               }
            }

            // Save file 
            string tempFile = FileSystemLayer.GetTempFileName(".olf");
            try
            {
               createobj.store(tempFile);
               createobj.discard();
               createobj.exit();

               CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFile + "'");

               // The imported document is named from the precedent's description plus the .olf
               // extension, e.g. "Lease Renewal.olf".
               IDocumentInfo doc = CMS.Ui.Doc.Controller.DocumentController.Import(caseDescriptor.ClientId, caseDescriptor.ID, folder.ID, form.Description + ".olf", tempFile, null);

               // Check if we should autocheckout the document.
               bool autoCheckout = CMSConfigurationSettings.GetConfigBoolean("cms.oyez.autocheckout", true);
               CMSLogger.Logger.Info("Autocheckout: " + autoCheckout);
               if(autoCheckout)
               {
                  CMS.Ui.Doc.Controller.DocumentController.Checkout(ref doc, CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID, null);
               }
               
               // The checked-out notification is raised whether or not checkout ran.
               EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(CMS.Business.Notification.NotificationClass.DOCUMENT, CMS.Business.Notification.NotificationType.OBJECT_CHECKEDOUT, doc));
               string docLocation = CMS.Ui.Doc.DocPathFormatter.MakeCurrentWorkareaLocation(doc, CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID);
               // The document is downloaded, then the work-area path built above is opened.
               CMS.Ui.Doc.Controller.DocumentController.DownloadDocument(doc, null);
               DocumentOpenHelper.OpenDocument(docLocation);
            }
            catch (Exception ex)
            {
               // A failure with one form is logged, and the loop moves on to the next form.
               CMSLogger.Logger.Error(ex);
            }
            finally
            {
               // The temp file is removed whether the import succeeded or not.
               FileSystemLayer.TryDeleteIfExists(tempFile);
            }
         }

         msg = string.Empty;
         return true;
      }

      /// <summary>
      /// Tied to the same flag as the options tab; here obj only needs to be a folder, and the
      /// workflow and matter checks happen in Invoke.
      /// </summary>
      public bool IsSupported(object obj, IUserInfo userInfo)
      {
         // Only supported if the config option is set, and we're a folder.
         return CMSConfigurationSettings.GetConfigBoolean("cms.oyez.enabled", false) && obj is IFolderInfo;
      }

      /// <summary>
      /// Runs the refresh utility, then reads the first worksheet of OyezPrecedents.xlsx in the
      /// user's roaming application data folder.
      /// </summary>
      private List<OyezFormsPrecedent> LoadPrecedents()
      {
         List<OyezFormsPrecedent> precedents = new List<OyezFormsPrecedent>();
         AsposeLicenceHelper.SetLicences();

         OyezDatabaseRefreshUtil.Refresh();

         string localAppData = System.IO.Path.Combine(Environment.GetEnvironmentVariable("AppData"), "Jalravel\\TalneVia\\Client");
         string databaseFile = System.IO.Path.Combine(localAppData, "OyezPrecedents.xlsx");

         Workbook book = new Workbook(databaseFile);

         Worksheet sheet = book.Worksheets[0];

         // Row 0 is treated as a header, and rows are read until the first one with an empty form
         // name in column A. Column B holds the description and column C the group.
         for (int i = 1; i < sheet.Cells.Rows.Count; i++)
         {
            string form = sheet.Cells[i,0].StringValue;
            if(string.IsNullOrEmpty(form))
            {
               break;
            }

            string description = sheet.Cells[i,1].StringValue;
            string group = sheet.Cells[i,2].StringValue;
            precedents.Add(new OyezFormsPrecedent(description, description, group, form, string.Empty));
         }

         return precedents;
      }
   }
}
