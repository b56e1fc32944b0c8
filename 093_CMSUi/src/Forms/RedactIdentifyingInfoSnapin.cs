/*
 * Provides a Tools snap-in that, after the user confirms, overwrites the attributes flagged for
 * redaction on a case, client or data-driven entity. IsSupported offers the command only for those
 * object types, only to a user with UPDATE permission, and only when at least one attribute
 * carries the redaction flag set to true. Invoke loads the full record, lets RedactAttributes
 * blank the flagged values in memory and collect their names, and shows those names for
 * confirmation. It then saves through the session that matches the object type, redacts the audit
 * entries for each listed name, and, for cases only, rewrites matching name=value pairs in
 * activity notes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CMS.Business;
using CMS.Business.Archive.Util;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Case.Digest;
using CMS.Ui.Desktop;
using CMS.Ui.Notification;
using CMS.Ui.SnapIn;
using CMS.Ui.Util;

namespace CMS.Ui.Forms
{
    public class RedactIdentifyingInfoSnapin : ISnapIn
    {
        /// <summary>
        /// Model attribute key that marks an attribute for redaction when its value, compared
        /// case-insensitively, is "true".
        /// </summary>
        private const string RedactAttributeName = "pii.redact";

        /// <summary>
        /// Replacement text written over string values, audit entries and activity note values.
        /// </summary>
        private readonly string RedactedString;

        /// <summary>
        /// Initialise a new instance of the <see cref="RedactIdentifyingInfoSnapin"/> class.
        /// </summary>
        public RedactIdentifyingInfoSnapin()
        {
            RedactedString = CMSConfigurationSettings.GetConfigString("cms.redacted.string", "*REDACTED*");
        }

        /// <summary>
        /// Determines the group that this SnapIn appears in the SnapIn menu.
        /// </summary>
        public string Product
        {
            get { return "Tools"; }
        }

        /// <summary>
        /// The title of the SnapIn.
        /// </summary>
        public string Title
        {
            get { return "Redact Identifying Information..."; }
        }

        /// <summary>
        /// Determines the order ( within the product group ) that this SnapIn appears.
        /// </summary>
        public int Group
        {
            get { return 1; }
        }

        /// <summary>
        /// Determines the order ( within each group ) that this SnapIn appears.
        /// </summary>
        public int Importance
        {
            get { return 1; }
        }

        /// <summary>
        /// Name of the icon to use for this SnapIn in UI interface.
        /// </summary>
        public string IconName
        {
            get { return "Delete"; }
        }

        /// <summary>
        /// Determines whether this instance is supported.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>
        /// 	<c>true</c> if the specified obj is supported; otherwise, <c>false</c>.
        /// </returns>
        public bool IsSupported(object obj, IUserInfo userInfo)
        {
            // Only case, client and data-driven entity descriptors qualify, and only for a user
            // who holds UPDATE on the named permission.
            if (!(obj is ICaseInfoDescriptor || obj is IClientInfoDescriptor || obj is IDataDrivenEntityInfoDescriptor)) return false;
            if (userInfo == null || !RoleController.Instance.HasPermission("Redact Indentifying Info", new List<string> { "UPDATE" }, userInfo.ID)) return false;

            var supported = false;
            // All three accepted descriptor types are read here as IDDInfoDescriptor to get the
            // model ID.
            var objDescriptor = obj as IDDInfoDescriptor;
            // The object is supported as soon as any attribute of its own model carries the flag;
            // the second model check below runs only when none does.
            var model = DDMdlCache.Instance.GetModel(objDescriptor.ModelId);
            //ensure that we have one supported attribute in the model
            if (model.AttributeModels.Exists(a => a.Attributes.ContainsKey(RedactAttributeName) && a.Attributes[RedactAttributeName].ToLower() == "true"))
            {
                supported = true;
            }
            //ensure that we additionally check the client model if we have one because some attributes are on client info and not client name info
            if (!supported && obj is IClientInfoDescriptor)
            {
                var clientModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.ENTITY);
                if (clientModel.AttributeModels.Exists(a => a.Attributes.ContainsKey(RedactAttributeName) && a.Attributes[RedactAttributeName].ToLower() == "true"))
                {
                    supported = true;
                }
            }
            return supported;
        }

        /// <summary>
        /// Invokes this SnapIn with the supplied object return a status update for the OUT parameter.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="msg">The msg.</param>
        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
        {
            // If the user answers No at the confirmation prompt, every save is skipped and the
            // method still returns true with an empty msg.
            msg = string.Empty;
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                var dbDescriptor = obj as IDDInfoDescriptor;
                // The full record is loaded so attribute values can be changed in memory before
                // anything is saved.
                var info = EntityUtil.Instance.Session.FindByPrimaryKey(dbDescriptor.ModelId, dbDescriptor.ID);
                var name = info.Name.ToString();
                var isClient = obj is IClientInfoDescriptor;
                var isDataDrivenEntity = obj is IDataDrivenEntityInfoDescriptor;

                var redactedAttributes = new List<string>();
                // RedactAttributes changes info's attribute values in place and appends the name
                // of each flagged attribute to the list.
                RedactAttributes(info.Attributes, redactedAttributes);

                var clientAttributes = new List<string>();
                if (isClient)
                {
                    // For clients, the flagged name attributes sit in the first row of the Client
                    // Name one-to-many collection; that row is redacted and written back into info
                    // so the client update below saves it.
                    var oneToManyCollection = info["Client Name"].Value as OneToManyCollection;
                    var oneToManyInfo = oneToManyCollection[0];
                    if (oneToManyInfo != null)
                    {
                        RedactAttributes(oneToManyInfo.Attributes, clientAttributes);
                        oneToManyCollection[0] = oneToManyInfo;
                        info["Client Name"].Value = oneToManyCollection;
                    }
                }
                // Concat is lazy, so concatedAttributes is enumerated again later for the audit
                // and note redaction.
                var concatedAttributes = redactedAttributes.Concat(clientAttributes);
                // Names are sorted only for the confirmation text; for example, Phone and Address
                // are listed as Address, then Phone.
                var allRedactedAttributes = string.Join(Environment.NewLine, concatedAttributes.OrderBy(alphabetical => alphabetical));

                var confirmRedaction =
                    System.Windows.Forms.MessageBox.Show(
                        $"This action will permanently and irrevocably redact the following attributes of '{name}':{Environment.NewLine}{Environment.NewLine}{allRedactedAttributes}" +
                        $"{Environment.NewLine}{Environment.NewLine}Do you wish to continue?", "Warning", System.Windows.Forms.MessageBoxButtons.YesNo,
                        System.Windows.Forms.MessageBoxIcon.Exclamation);

                // Every save, history entry, notification and audit or note change below happens
                // only after the user confirms.
                if (confirmRedaction == System.Windows.Forms.DialogResult.Yes)
                {
                    if (isClient)
                    {
                        var updatedClient = info as IClientInfo;
                        // A client is saved through ClientMgmtSession, then gets a history entry
                        // and a CLIENT refresh notification.
                        ClientMgmtSession.Session.UpdateClient(ref updatedClient, Authentication.Instance.LoggedOnUser);
                        BusinessAdapter.Instance.ClientHistory.AddClientHistory(new ClientHistoryInfo
                        {
                            ClientId = info.ID,
                            UserId = Authentication.Instance.LoggedOnUser.ID,
                            Action = "Redacted Identifying Information"
                        });
                        var clientUniqueIdentifier = EntityUtil.ParseClientUniqueId(updatedClient);
                        EventSinkResponse.Instance.Respond(
                            new LocalObjectEventArgs(
                                NotificationClass.CLIENT,
                                NotificationType.REFRESH,
                                new ClientInfoDescriptor(updatedClient, clientUniqueIdentifier)));
                    }
                    else if (isDataDrivenEntity)
                    {
                        // A data-driven entity is saved through the generic session; refresh
                        // notifications then go to the clients and contacts linked to it.
                        EntityUtil.Instance.Session.Update(ref info);

                        // FindEntityInvolvement returns compressed bytes that decompress to a
                        // dictionary from entity ID to its involvements; only info.ID is
                        // requested.
                        var involvements = ZipUtil.DecompressSerialisedBytes<Dictionary<int, List<EntityInvolvement> > >(EntityUtil.Instance.Session.FindEntityInvolvement(new List<int>() { info.ID }) );
                        if (involvements.Any())
                        {
                            var downloadedClientIds = new List<int>();
                            // Each linked client gets one history entry and one refresh
                            // notification; the ID list skips any client that appears again.
                            foreach (var clientInvolvement in involvements[info.ID].Where(i => i.ModelName == "oe.client"))
                            {
                                if (downloadedClientIds.Contains(clientInvolvement.Id)) { continue; }
                                var client = ClientMgmtSession.Session.GetClientByID(clientInvolvement.Id);
                                BusinessAdapter.Instance.ClientHistory.AddClientHistory(new ClientHistoryInfo
                                {
                                    ClientId = clientInvolvement.Id,
                                    UserId = Authentication.Instance.LoggedOnUser.ID,
                                    Action = "Redacted Identifying Information"
                                });
                                var clientUniqueIdentifier = EntityUtil.ParseClientUniqueId(client);
                                EventSinkResponse.Instance.Respond(
                                    new LocalObjectEventArgs(
                                        NotificationClass.CLIENT,
                                        NotificationType.REFRESH,
                                        new ClientInfoDescriptor(client, clientUniqueIdentifier)));
                                downloadedClientIds.Add(clientInvolvement.Id);
                            }
                            // Contact involvements are checked against the same ID list before a
                            // CONTACT refresh notification is raised.
                            foreach (var contactInvolvement in involvements[info.ID].Where(i => i.ModelName == "oe.contact"))
                            {
                                if (downloadedClientIds.Contains(contactInvolvement.Id)) { continue; }
                                var contact = EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.CONTACT, contactInvolvement.Id);
                                EventSinkResponse.Instance.Respond(
                                    new LocalObjectEventArgs(
                                        NotificationClass.CONTACT,
                                        NotificationType.REFRESH,
                                        new DataDrivenEntityInfoDescriptor(info)));
                                downloadedClientIds.Add(contactInvolvement.Id);
                            }
                        }  
                    }
                    else
                    {
                        // Any other object is treated as a case: it is saved through
                        // DDCaseMgmtSession and gets a case history entry and a CASE refresh
                        // notification.
                        var updatedObj = info as ICaseInfo;
                        DDCaseMgmtSession.Session.Update(ref updatedObj, Authentication.Instance.LoggedOnUser);
                        BusinessAdapter.Instance.CaseHistory.AddCaseHistory(new CaseHistoryInfo
                        {
                            CaseId = updatedObj.ID,
                            User = Authentication.Instance.LoggedOnUser,
                            Action = "Redacted Identifying Information"
                        });
                        EventSinkResponse.Instance.Respond(
                            new LocalObjectEventArgs(
                                NotificationClass.CASE,
                                NotificationType.REFRESH,
                                new CaseInfoDescriptor(updatedObj as IDataDrivenCaseInfo)));
                    }

                    // Audit redaction runs for every listed name, client-name attributes included,
                    // using the top-level model ID and record ID.
                    foreach (var redactedAttribute in concatedAttributes)
                    {
                        EntityUtil.Instance.Session.RedactAudits(dbDescriptor.ModelId, redactedAttribute, dbDescriptor.ID, RedactedString);
                    }

                    //Redact case activity notes for cases.
                    if (!isClient && !isDataDrivenEntity)
                    {
                        // Histories whose notes change are collected during the scan and saved
                        // after it, with one UpdateCaseHistory call for each.
                        var activities = ActivityManager.Instance.GetObjects(ActivityManager.Instance.GetObjects(dbDescriptor));
                        var caseHistoryList = new List<CaseHistoryInfo>();

                        foreach (var activity in activities)
                        {
                            if (activity.Info != null && activity.Info is CaseHistoryInfo)
                            {
                                var dirty = false;
                                var caseHistory = activity.Info as CaseHistoryInfo;
                                var notes = caseHistory.Notes;
                                foreach(var redactedAttribute in concatedAttributes)
                                {
                                    // Notes hold name=value pairs separated by "; ", and only the
                                    // first occurrence of each name is checked. Example: for notes
                                    // "Name=John; Phone=123" and attribute Name, attrStart is 0,
                                    // valueStart is 5 and valueEnd is 9, so "John" becomes
                                    // "*REDACTED*" under the default setting.
                                    var attrStart = notes.IndexOf(redactedAttribute);
                                    if (attrStart != -1)
                                    {
                                        var valueStart = attrStart + redactedAttribute.Length + 1;
                                        // Skips a name that sits at the very end of the notes or
                                        // is not followed by '=', such as a name inside ordinary
                                        // text.
                                        if (valueStart - 1 >= notes.Length) { continue; }
                                        if (notes[valueStart - 1] != '=') { continue; }
                                        var valueEnd = notes.IndexOf("; ", valueStart);
                                        // The last pair has no separator after it, so its value
                                        // runs to the end of the notes.
                                        if (valueEnd == -1) { valueEnd = notes.Length; }
                                        // An empty value, or one already equal to RedactedString,
                                        // is left alone and does not mark the history dirty.
                                        if (valueEnd == valueStart) { continue; }
                                        if (notes.Substring(valueStart, valueEnd - valueStart) == RedactedString) { continue; }
                                        notes = notes.Remove(valueStart, valueEnd - valueStart).Insert(valueStart, RedactedString);

                                        dirty = true;
                                    }
                                }
                                if (dirty)
                                {
                                    caseHistory.Notes = notes;
                                    caseHistoryList.Add(caseHistory);
                                }
                            }
                        }

                        foreach (var history in caseHistoryList)
                        {
                            BusinessAdapter.Instance.CaseHistory.UpdateCaseHistory(history);
                        }
                    }
                }
            }
            catch(Exception e)
            {
                // Failures are logged, reported in msg and false is returned.
                CMSLogger.Logger.Error(e);
                // Saves made before the exception stay in place; the caller gets only the
                // exception message.
                msg = $"Redaction did not complete: {e.Message}";
                return false;
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            return true;
        }

        /// <summary>
        /// Blanks every attribute whose model carries the redaction flag and appends its model name
        /// to redactedAttributes, even when the value is already empty. The replacement depends on
        /// the value's runtime type: non-blank strings get RedactedString, DateTime gets
        /// DateTimeUtil.MIN_VALUE, decimal gets 0, a one-to-many collection becomes an empty
        /// collection with the same FKId, and any other value, null included, becomes null.
        /// </summary>
        private void RedactAttributes(List<IDataDrivenAttribute> attributes, List<string> redactedAttributes)
        {
            foreach (var attribute in attributes)
            {
                if (attribute.Model.Attributes.ContainsKey(RedactAttributeName) && attribute.Model.Attributes[RedactAttributeName].ToLower() == "true")
                {
                    redactedAttributes.Add(attribute.Model.Name);
                    if (attribute.Value is string)
                    {
                        // Empty and whitespace strings keep their value, though the attribute name
                        // is still listed.
                        if(!string.IsNullOrWhiteSpace(attribute.Value as string))
                        {
                            attribute.Value = RedactedString;
                        }
                    }
                    else if (attribute.Value is DateTime)
                    {
                        attribute.Value = DateTimeUtil.MIN_VALUE;
                    }
                    else if (attribute.Value is decimal)
                    {
                        attribute.Value = 0.0M;
                    }
                    else if (attribute.Value is OneToManyCollection)
                    {
                        var existing = attribute.Value as OneToManyCollection;
                        // The new collection keeps the existing FKId but holds no rows.
                        var otherCollection = new OneToManyCollection(existing.FKId);
                        attribute.Value = otherCollection;
                    }
                    else
                    {
                        attribute.Value = null;
                    }
                }
            }
        }
    }
}
