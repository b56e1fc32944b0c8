/*
 * Builds the context menu for a contact and runs the dialogs that create and edit contacts through
 * a modal DataDrivenForm. The category-and-folder PerformCreate makes a new contact instance and
 * pre-fills it, then passes it by ref to the dialog overload. That overload shows the form, checks
 * for duplicates when the contact is new, and saves through the session. Open loads or takes an
 * existing entity, shows the form, turns an integer contact type back into the category's prefix,
 * then updates it. Every successful save raises a CONTACT notification. Duplicate checks query the
 * search index only when the attribute's model declares a "searchName" column.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using CMS.Ui.SnapIn;
using CMS.Ui.Util;
using CMS.Ui.Controls.Contact.MenuItems;
using CMS.Ui.DataDriven.Forms;
using CMS.Business;
using CMS.Business.Contact;
using CMS.Business.DataDriven;
using CMS.Ui.Notification;
using CMS.Business.Util;
using CMS.Config;
using CMS.Business.Exceptions;
using CMS.Ui.MenuCommands;
using CMS.Business.Domain;
using CMS.Business.Search;
using CMS.Util;
using CMS.Business.Notification;

namespace CMS.Ui.Diary.Contact
{
    public static class ContactUiController
    {

        /// <summary>
        /// Returns the built-in commands in a fixed order (open, delete, separator, email, diary
        /// entry, copy address), then appends whatever snap-in commands the SnapInManager returns
        /// for the same entity, so snap-in commands always come after the built-ins.
        /// </summary>
        public static List<ICMSMenuCommand> GetMenuCommands(IDataDrivenEntityInfoDescriptor entityDes)
        {
            List<ICMSMenuCommand> menuCommands = new List<ICMSMenuCommand>();
            menuCommands.Add(new OpenContactMenuItem(entityDes));
            menuCommands.Add(new DeleteContactMenuItem(entityDes));
            menuCommands.Add(new SeparatorMenuCommand());
            menuCommands.Add(new EmailContactMenuItem(entityDes));
            menuCommands.Add(new CreateDiaryEntryMenuItem(entityDes));
            menuCommands.Add(new CopyContactAddressMenuItem(entityDes));

            // The foreach casts each ArrayList element to ICMSMenuCommand, so an element of any
            // other type would throw InvalidCastException here.
            ArrayList snapInCommands = SnapInManager.Instance.GetSnapInMenuCommands(entityDes);
            foreach (ICMSMenuCommand cmd in snapInCommands)
            {
                menuCommands.Add(cmd);
            }

            return menuCommands;
        }

        /// <summary>
        /// Returns the saved contact, or null when the user cancels, declines a duplicate warning
        /// or the session save fails; a null instance from the model cache throws CMSException
        /// instead.
        /// </summary>
        public static IDataDrivenInfo PerformCreate(IContactCategoryInfo categoryInfo, IContactFolderInfo folder)
        {
            IDataDrivenInfo newContact = DDMdlCache.Instance.MakeInstance(KnownDataDrivenEntities.CONTACT, true);
            if (newContact == null)
            {
                throw new CMSException("Failed to create the contact for an unknown reason");
            }
            // Pre-filling business.type is best effort: any exception while resolving the option
            // model or its "name" attribute is swallowed, and the contact is still offered without
            // that value.
            try
            {
                // Try and set the correct contact candidate
                IDataDrivenAttribute contactsAttr = EntityUtil.GetAttribute("business.type", newContact);
                if (contactsAttr != null && contactsAttr.Value is OneToManyCollection)
                {
                    // The option's model name is read from the "model" entry of the UI control's
                    // initialiser attributes; if the control is not an IClassInitialiser the cast
                    // throws and is swallowed by the catch below.
                    IDataDrivenInfo option = DDMdlCache.Instance.GetModel((string)((IClassInitialiser)contactsAttr.Model.UiControl).Attributes["model"]).MakeInstance(true);
                    IDataDrivenAttribute name = EntityUtil.GetAttribute("name", option);
                    name.Value = StringUtil.ExpandCapitalization(categoryInfo.ReplacementPrefix);
                    // Whatever the attribute held before is replaced by a collection holding only
                    // the new option.
                    OneToManyCollection newValue = new OneToManyCollection(InfoBase.INVALID_ID);
                    newValue.Add(option);
                    contactsAttr.Value = newValue;
                }
            }
            catch (Exception) { }
            newContact[KnownContactAttributeRoles.CATEGORY].Value = categoryInfo.ID;
            // A null folder is stored as -1 rather than left unset.
            newContact[KnownContactAttributeRoles.FOLDER].Value = folder == null ? -1 : folder.ID;
            // Check if the entity has an attribute with the contact type role
            if (newContact[KnownContactAttributeRoles.CONTACTTYPE] != null)
            {
                // The contact type is stored as the category's ReplacementPrefix string, the same
                // form Open converts an integer category ID into before saving.
                newContact[KnownContactAttributeRoles.CONTACTTYPE].Value = categoryInfo.ReplacementPrefix;
            }

            return (PerformCreate(ref newContact)) ? newContact : null;
        }
        /// <summary>
        /// On success the caller's variable is replaced with the form's entity as updated by the
        /// session. An ID of -1 selects the create path with duplicate checks, and any other ID is
        /// updated. False means cancel, a declined duplicate or a failed save, and no notification
        /// is sent in those cases.
        /// </summary>
        public static bool PerformCreate(ref IDataDrivenInfo entityInfo)
        {
            DataDrivenForm ddform = new DataDrivenForm();
            ddform.DisplayOnly = false;
            ddform.DataDrivenInfo = entityInfo;
            ddform.StartPosition = FormStartPosition.CenterParent;
            // Whether closing the form warns about unsaved changes comes from configuration and
            // defaults to false.
            ddform.WarnOnClose = CMSConfigurationSettings.GetConfigBoolean("cms.ddform.warnonclose", false);

            if (ddform.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }

            entityInfo = ddform.DataDrivenInfo;
            if (entityInfo.ID != -1)
            {
                if (!EntityUtil.Instance.Session.Update(ref entityInfo))
                {
                    return false;
                }
                // send notification that update has been performed
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(EnumUtil.GetDescription(NotificationClass.CONTACT), NotificationType.UPDATE, new DataDrivenEntityInfoDescriptor(entityInfo)));
            }
            else
            {
                // True here means a possible duplicate was found and the user answered No, so
                // nothing is created.
                if (DoesContactExist(entityInfo))
                {
                    return false;
                }
                if (!EntityUtil.Instance.Session.Create(ref entityInfo))
                {
                    return false;
                }
                // send notification that create has been performed
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(EnumUtil.GetDescription(NotificationClass.CONTACT), NotificationType.CREATE, new DataDrivenEntityInfoDescriptor(entityInfo)));
            }

            return true;
        }
        /// <summary>
        /// If FindByPrimaryKey returns null, the other overload returns false without showing a
        /// form.
        /// </summary>
        public static bool Open(IDataDrivenEntityInfoDescriptor entityDes, bool readOnly = false)
        {
            return Open(EntityUtil.Instance.Session.FindByPrimaryKey(entityDes.ModelId, entityDes.ID), readOnly);
        }
        /// <summary>
        /// The update and notification run whenever the dialog is not cancelled, including when
        /// readOnly made it display-only. A failed update is reported to the user and returns false
        /// with no notification.
        /// </summary>
        public static bool Open(IDataDrivenInfo entityInfo, bool readOnly = false)
        {
            if (entityInfo == null)
                return false;
            DataDrivenForm ddform = new DataDrivenForm();
            ddform.DisplayOnly = readOnly;
            ddform.DataDrivenInfo = entityInfo;
            ddform.StartPosition = FormStartPosition.CenterParent;
            ddform.WarnOnClose = CMSConfigurationSettings.GetConfigBoolean("cms.ddform.warnonclose", false);

            if (ddform.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }

            entityInfo = ddform.DataDrivenInfo;
            IDataDrivenAttribute contactType = EntityUtil.GetAttribute(KnownContactAttributeRoles.CONTACTTYPE, entityInfo);
            // Only an integer that is not INVALID_ID is converted. For example, a value of 7 is
            // replaced by category 7's ReplacementPrefix; if no category 7 is found, the integer
            // is left in place.
            if (contactType != null && contactType.Value is int && (int)contactType.Value != InfoBase.INVALID_ID)
            {
                IContactCategoryInfo cCateroy = BusinessAdapter.Instance.ContactCategory.GetContactCategoryByID((int)contactType.Value);
                if (cCateroy != null)
                    contactType.Value = cCateroy.ReplacementPrefix;
            }

            // Apply update now
            if (!EntityUtil.Instance.Session.Update(ref entityInfo))
            {
                MessageBox.Show("Failed to update contact at the time.", DomainManager.Instance.Domain + " - Update", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            // send notification that update has been performed
            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(EnumUtil.GetDescription(NotificationClass.CONTACT), NotificationType.UPDATE, new DataDrivenEntityInfoDescriptor(entityInfo)));

            return true;
        }

        /// <summary>
        /// Returns true only when a match is found and the user answers No; answering Yes or
        /// finding no match lets creation continue. The company check runs after the name check
        /// passes and only when "cms.contact.verify.duplicatecompany" is true (default false).
        /// </summary>
        private static bool DoesContactExist(IDataDrivenInfo entityInfo)
        {
            if (DoesContactNameExist(entityInfo))
            {
                string text = string.Format("A Contact with the name {0} has already been created. Are you sure the Contact you are creating is a new one?", entityInfo.Name);
                if (MessageBox.Show(text, DomainManager.Instance.Domain + " - Create Contact", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return true;
                }
            }

            // The && short-circuits, so the company search is not run at all while the setting is
            // off.
            if (CMSConfigurationSettings.GetConfigBoolean("cms.contact.verify.duplicatecompany", false) && DoesContactCompanyExist(entityInfo))
            {
                if (MessageBox.Show("A Contact with this company name has already been created. Are you sure the Contact you are creating is a new one?", DomainManager.Instance.Domain + " - Create Contact", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Runs an exact-phrase search, limited to the contact type, on the column named by the
        /// attribute's "searchName" entry, using entityInfo.Name as the text. Any search error is
        /// logged and counted as no match, so creation is not blocked.
        /// </summary>
        private static bool DoesContactNameExist(IDataDrivenInfo entityInfo)
        {
            try
            {
                IDataDrivenAttribute nameAttribute = EntityUtil.GetAttribute(KnownContactAttributeRoles.NAME, entityInfo);
                if (nameAttribute == null)
                {
                    return false;
                }
                if (nameAttribute.Model.Attributes.ContainsKey("searchName"))
                {
                    // OK, this attribute is indexed. See if there are any matches for the current text.
                    string searchColumn = nameAttribute.Model.Attributes["searchName"];

                    SearchTextParser searchTextParser = new SearchTextParser();
                    searchTextParser.Add(searchColumn, entityInfo.Name, SearchFieldsAppendType.EXACT_PHRASE);

                    List<SearchType> searchTypes = new List<SearchType>() { new SearchType(DefaultInfoTypes.Instance.ContactType) };
                    List<string> searchFields = new List<string>() { searchColumn };
                    ISearchDetails searchDets = new SearchDetails(searchTextParser.Text, searchTypes, searchFields);

                    ISearchPagedResult res = SearchMgmtSessionSingleton.Session.Search(searchDets, false);
                    // TotalResults counts matches across all pages, not just the returned page.
                    return (res != null && res.TotalResults > 0);
                }
                return false;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Same search pattern as the name check, but the text is the company attribute's value via
        /// ToString. A missing attribute or null value counts as no duplicate, and search errors
        /// are logged and ignored.
        /// </summary>
        private static bool DoesContactCompanyExist(IDataDrivenInfo entityInfo)
        {
            try
            {
                IDataDrivenAttribute companyAttribute = EntityUtil.GetAttribute(KnownContactAttributeRoles.COMPANY, entityInfo);
                if (companyAttribute == null || companyAttribute.Value == null)
                {
                    return false;
                }
                if (companyAttribute.Model.Attributes.ContainsKey("searchName"))
                {
                    // OK, this attribute is indexed. See if there are any matches for the current text.
                    SearchTextParser searchTextParser = new SearchTextParser();
                    string searchColumn = companyAttribute.Model.Attributes["searchName"];
                    searchTextParser.Add(searchColumn, companyAttribute.Value.ToString(), SearchFieldsAppendType.EXACT_PHRASE);

                    List<SearchType> searchTypes = new List<SearchType>() { new SearchType(DefaultInfoTypes.Instance.ContactType) };
                    List<string> searchFields = new List<string>() { searchColumn };
                    ISearchDetails searchDets = new SearchDetails(searchTextParser.Text, searchTypes, searchFields);

                    ISearchPagedResult res = SearchMgmtSessionSingleton.Session.Search(searchDets, false);
                    // This counts only the results in the returned page, unlike the name check,
                    // which uses TotalResults.
                    return (res != null && res.Results.Count > 0);
                }
                return false;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return false;
            }
        }
    }
}
