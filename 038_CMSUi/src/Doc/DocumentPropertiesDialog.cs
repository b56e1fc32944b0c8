/*
 * Opens a properties dialog for one or several documents through the IDocumentProperties
 * implementation held in a static field. Every overload ends in properties.ShowDialog, and nothing
 * is shown while Properties is null. The list form re-fetches full documents by ID and shows a
 * single document directly. For several documents it builds one merged edit instance with the
 * shared values filled in and shows it with some attributes locked. It then copies the user's
 * changed values into each document, and saves, logs and broadcasts each successful update.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Util;

namespace CMS.Ui.Doc
{
    public static class DocumentPropertiesDialog
    {
        /// <summary>
        /// Must be assigned before any ShowDialog overload can show a dialog, and is shared by all
        /// callers.
        /// </summary>
        public static IDocumentProperties Properties
        {
            get
            {
                return properties;
            }
            set 
            { 
                properties = value;
            }
        }

        private static IDocumentProperties properties;
    
        public static void ShowDialog(List<IDataDrivenInfo> docInfos)
        {
            ShowDialog(docInfos, null);
        }

        public static void ShowDialog(Business.Doc.IDocumentInfo docInfo)
        {
            ShowDialog(new List<IDataDrivenInfo>() { docInfo }, null);
        }

        /// <summary>
        /// This will capable of handle multiple document.
        /// </summary>
        /// <param name="docInfos"></param>
        /// <param name="windowOwner"></param>
        public static void ShowDialog(List<IDataDrivenInfo> docInfos, Control windowOwner)
        {
            if (docInfos == null || docInfos.Count == 0 || properties == null)
            {
                return;
            }

            // Get the full info first if not yet
            List<int> ids = new List<int>();
            for(int i=0;i<docInfos.Count;i++)
            {
                ids.Add(docInfos[i].ID);
            }
            // Replaces the caller's possibly partial infos with the session's full copies, fetched
            // by ID, so the attributes read below are complete; the caller's own list is not
            // modified.
            docInfos = new List<IDataDrivenInfo>(Business.Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocuments(ids, null)); // Get full attributes.

            // if there is just one document to view this document.
            if (docInfos.Count == 1 && docInfos[0] != null)
            {
                // A single document skips merging and locking: it is shown as it is, with no
                // uneditable list.
                docInfos[0] = properties.ShowDialog(docInfos[0], windowOwner, null, string.Format("{0} Properties", docInfos[0].Model.ModelName));
                return;
            }

            // The first non-null entry supplies the model name for the bulk title; if every
            // fetched entry is null, there is nothing to show.
            IDataDrivenInfo firstInfo = docInfos.Find(d => d != null);
            if (firstInfo == null) return;

            // For multiple items.
            Cursor.Current = Cursors.WaitCursor;

            // Merges attribute values by name across documents. The first value seen is kept, and
            // a later non-null value that differs turns it to null, which then sticks. For
            // example, A,A gives A; A,B gives null; null,A gives null; A,null gives A.
            Dictionary<string, object> initialEditable = new Dictionary<string, object>();
            for (int i = 0; i < docInfos.Count; i++)
            {
                if (docInfos[i] == null) continue;

                foreach (IDataDrivenAttribute att in docInfos[i].Attributes)
                {
                    if (!initialEditable.ContainsKey(att.Model.Name))
                    {
                        // If there is value initally grabbed then use that value
                        initialEditable[att.Model.Name] = att.Value;
                    }
                    else
                    {
                        // if this value already grabbed then check to see if they
                        // are all the same.  if not set to null
                        if (att.Value != null
                            && initialEditable[att.Model.Name] != null
                            && !initialEditable[att.Model.Name].Equals(att.Value))
                        {
                            initialEditable[att.Model.Name] = null;
                        }
                    }

                }
            }

            // A fresh document instance to edit. Only merged non-null values are copied in, so
            // other attributes keep what MakeInstance gives them. Clearing IsDirty means only the
            // user's edits count as changes below.
            IDataDrivenInfo editInfo = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT).MakeInstance(false);
            foreach (string key in initialEditable.Keys)
            {
                if (initialEditable[key] == null) continue;

                IDataDrivenAttribute attribute = EntityUtil.GetAttribute(key, editInfo);
                if (attribute == null) continue;

                attribute.Value = initialEditable[key];
                attribute.IsDirty = false;
            }

            Cursor.Current = Cursors.Default;

            // disable uneditable components
            foreach (IDataDrivenAttribute attr in editInfo.Attributes)
            {
                // GetBoolean defaults to true, so only attributes whose model sets multi.edit to
                // false are added to UNIQUE, the list passed below as the uneditable set.
                if (!attr.Model.Attributes.GetBoolean("multi.edit", true)             // explicitelly set to not multi.edit
                    && !KnownDocumentAttributeRoles.UNIQUE.Contains(attr.Model.Name)  // Is not already in the unique list
                )
                {
                    // DISABLES unique attributes from editing.  This is done by default and cannot be overridden
                    KnownDocumentAttributeRoles.UNIQUE.Add(attr.Model.Name);
                }
            }

            IDataDrivenInfo ddInfo = ShowDialog(editInfo, windowOwner, KnownDocumentAttributeRoles.UNIQUE, string.Format("Bulk {0} Properties", firstInfo.Model.ModelName));
            // This is a reference comparison: getting back the same instance is treated as no
            // change, and nothing is saved.
            if (ddInfo == editInfo)
            {
                return; // no changes needed to be made to ANYTHING return
            }
            Cursor.Current = Cursors.WaitCursor;

            // Set dirty flags before update.
            // Important to make sure the one to many objects are handled.
            bool dirty = false;
            // Copies each dirty attribute that is not in UNIQUE onto the same-named attribute of
            // every fetched document; dirty becomes true only if at least one document has that
            // attribute.
            foreach (IDataDrivenAttribute attr in ddInfo.Attributes)
            {
                if (!attr.IsDirty) continue;
                if (EntityUtil.IsAttribute(KnownDocumentAttributeRoles.UNIQUE, attr, false)) continue;

                for (int i = 0; i < docInfos.Count; i++)
                {
                    IDataDrivenAttribute mirror = EntityUtil.GetAttribute(attr.Model.Name, docInfos[i]);
                    if (mirror == null) continue;

                    dirty = true;

                    // One-to-many values are rebuilt for each document as a new collection with
                    // INVALID_ID that holds copies of each element, so no document receives the
                    // dialog's own collection instance.
                    if (attr.Value is OneToManyCollection)
                    {
                        OneToManyCollection clone = new OneToManyCollection(InfoBase.INVALID_ID);
                        foreach (Business.DataDriven.IDataDrivenInfo oo in (attr.Value as OneToManyCollection))
                        {
                            clone.Add(Business.DataDriven.OneToManyHelper.Clone(Business.DataDriven.EntityUtil.DeepCopy<IDataDrivenInfo>(oo)));
                        }
                        mirror.Value = clone;
                    }
                    else
                    {
                        mirror.Value = attr.Value;
                    }
                }
            }

            // Do update
            if (!dirty) return;
            // Update takes the info by ref and its result is stored back into the list; logging
            // and the UPDATE notification happen only when Update reports success.
            for (int i = 0; i < docInfos.Count; i++)
            {
                if (docInfos[i] == null) continue;

                Business.Doc.IDocumentInfo docInfo = docInfos[i] as Business.Doc.IDocumentInfo;
                if (Business.Doc.DocumentMgmtSessionSingleton.MasterSession.Update(ref docInfo))
                {
                    Business.Doc.DocumentMgmtSessionSingleton.MasterSession.Log(docInfo, "Properties Changed", string.Empty);
                    Notification.EventSinkResponse.Instance.Respond(new Notification.LocalObjectEventArgs(docInfo.Model.ID, Business.Notification.NotificationType.UPDATE, docInfo));
                }
                docInfos[i] = docInfo;
            }

            Cursor.Current = Cursors.Default;
        }

        public static IDataDrivenInfo ShowDialog(IDataDrivenInfo docInfo, Control windowOwner)
        {
            return ShowDialog(docInfo, windowOwner, null, string.Format("{0} Properties",docInfo.Model.ModelName));
        }

        /// <summary>
        /// Returns null without showing anything when docInfo or Properties is null; otherwise it
        /// returns whatever the properties implementation returns.
        /// </summary>
        public static IDataDrivenInfo ShowDialog(IDataDrivenInfo docInfo, Control windowOwner, List<string> uneditable, string title)
        {
            if (docInfo == null || properties == null)
            {
                return null;
            }
            return properties.ShowDialog(docInfo, windowOwner, uneditable, title);
        }

    }
}
