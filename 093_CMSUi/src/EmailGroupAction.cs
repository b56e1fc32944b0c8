/*
 * Offers an email group action over search results. It is available only when the configuration
 * switch allows it and the object is search details with non-empty text. Invoke pages through the
 * search service to collect distinct data-driven descriptors, then hands them to a wizard whose
 * descriptor page checks each one with CompatibleWithSendingEmail. That check finds the
 * descriptor's model in the model cache and accepts it only when the model's role is client and
 * the client's first email is non-empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CMS.Business;
using CMS.Config;
using CMS.Business.DataDriven;
using CMS.Business.Localisation;
using CMS.Business.Search;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Forms.Wizards;
using CMS.Ui.GroupAction;
using CMS.Ui.Status;
using CMS.Ui.Util;

namespace CMS.Ui
{
    /// <summary>
    /// Summary description for EmailGroupAction.
    /// </summary>
    public class EmailGroupAction : IGroupAction
    {
        public string Product => string.Empty;

        public string Title => string.Format(Local.Instance.GetText(200152));
        public int Group => 1;
        public int Importance => 1;

        public string IconName => "Email";

        public bool IsSupported(object obj, IUserInfo userInfo)
        {
            // The setting defaults to true, so the action stays available unless the configuration
            // turns it off.
            bool isEmailEnabled = CMSConfigurationSettings.GetConfigBoolean("cms.group.action.client.email.enabled", true);
            if (!isEmailEnabled)
                return false;

            try
            {
                ISearchDetails searchDetails = obj as ISearchDetails;
                // Anything other than search details, or a search with null or empty text, is not
                // supported; Invoke repeats this same check before searching.
                if (searchDetails == null || string.IsNullOrEmpty(searchDetails.SearchText))
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return false;
            }
        }

        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
        {
            try
            {
                msg = string.Empty;
                ISearchDetails searchDetails = obj as ISearchDetails;
                if (searchDetails == null || string.IsNullOrEmpty(searchDetails.SearchText))
                {
                    return false;
                }

                // The search runs as the logged-on user and is paged from position 1 in blocks of
                // 1000, with Total acting as the page size.
                searchDetails.UserId = Authentication.Instance.LoggedOnUser.ID;
                searchDetails.StartPosition = 1;
                searchDetails.Total = 1000;
                IList<IDDInfoDescriptor> ddInfoDescriptorList = new List<IDDInfoDescriptor>();
                // Each pass fetches one page and advances StartPosition by Total, giving 1, 1001,
                // 2001 and so on; the loop ends only when a page comes back empty.
                while (true)
                {
                    IList<ISearchResult> searchResults = SearchMgmtSessionSingleton.Session.Search(searchDetails, false).Results;
                    if (searchResults.Count == 0)
                    {
                        break;
                    }

                    foreach (var searchResult in searchResults)
                    {
                        if (searchResult.InfoDes != null)
                        {
                            IDDInfoDescriptor dds = searchResult.InfoDes;

                            // Results can repeat the same descriptor, so only one entry is kept
                            // per descriptor, as judged by the list's equality check.
                            if (!ddInfoDescriptorList.Contains(dds))
                            {
                                ddInfoDescriptorList.Add(dds);
                            }
                        }
                    }

                    searchDetails.StartPosition = searchDetails.StartPosition + searchDetails.Total;
                }

                // With nothing collected, Invoke returns false with an explanatory message and
                // shows no wizard.
                if (ddInfoDescriptorList.Count == 0)
                {
                    msg = "No results returned for the specified search query";
                    return false;
                }

                WizardController groupActionWizController = new WizardController(
                    string.Format(Local.Instance.GetText(200175)),
                    string.Format(Local.Instance.GetText(200173)), //title
                    string.Format(Local.Instance.GetText(200174)), //desc
                    string.Format(Local.Instance.GetText(200162)), //next
                    string.Format(Local.Instance.GetText(200163)), //finish
                    new Size(631, 357));

                DDInfoChooserWizardPageController ddinfoController = new DDInfoChooserWizardPageController();
                ddinfoController.Text = string.Format(Local.Instance.GetText(200153));
                ddinfoController.DescriptionText = string.Format(Local.Instance.GetText(200154));
                // The chooser page calls CompatibleWithSendingEmail for each descriptor to decide
                // whether it can be emailed and what message to show.
                ddinfoController.CompatiblityTestLogic = new IsCompatible(CompatibleWithSendingEmail);
                ddinfoController.DDInfoDescriptors = ddInfoDescriptorList;
                
                WizardPageController emailController = new WizardPageController();
                emailController.Text = string.Format(Local.Instance.GetText(200171));
                emailController.DescriptionText = string.Format(Local.Instance.GetText(200172));

                var form = new GroupEmailWizard(groupActionWizController, ddinfoController, emailController);
                // The dialog is modal, and Invoke returns true once it closes, whatever the user
                // did in it.
                form.ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged, and Invoke then falls through to return false with an
                // empty message.
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                // This runs on every exit path, including the early returns, so the status bar
                // text is always reset.
                CMSStatus.Instance.Text = string.Format(Local.Instance.GetText(200155));
            }

            msg = string.Empty;
            return false;
        }

        /// <summary>
        /// Returns true only for a descriptor whose model has the client role and whose client has
        /// a non-empty first email; msg carries a localised reason either way.
        /// </summary>
        private static bool CompatibleWithSendingEmail(IDDInfoDescriptor ddInfoDes, out string msg)
        {
            Dictionary<string, IDataDrivenModel> models = DDMdlCache.Instance.GetModels(true);
            // The model is found by comparing the descriptor's ModelId with each cache key rather
            // than by a direct lookup.
            foreach (string modelID in models.Keys)
            {
                if (ddInfoDes.ModelId.Equals(modelID))
                {
                    if (models[modelID] == null)
                    {
                        // This should NEVER happen !!!
                        if (CMSLogger.Logger.IsWarnEnabled)
                            CMSLogger.Logger.Warn($"When iterating the DDModelCache, found a null model.");
                        continue;
                    }

                    if (models[modelID].Attributes["role"] == null)
                        continue; // Not compatible, but look through all the models in case the IDDInfoDescriptor modelID matches another key.

                    if (models[modelID].Attributes["role"].Equals("client"))
                    {
                        // The descriptor's ID is used as the client ID, and only the first address
                        // in Emails is checked, so a later address does not count if the first is
                        // empty.
                        var clientInfo = BusinessAdapter.Instance.Client.GetClientByID(ddInfoDes.ID);
                        var emails = clientInfo.Emails;
                        if ((emails.Count == 0) || ((emails.Count > 0) && string.IsNullOrEmpty(emails[0]))) // email is null or empty
                        {
                            msg = string.Format(Local.Instance.GetText(200156));
                            return false;
                        }

                        msg = string.Format(Local.Instance.GetText(200157), emails[0]);
                        return true;
                    }

                    // A matching model with any other role is rejected, and its role is named in
                    // the message.
                    msg = string.Format(Local.Instance.GetText(200158), models[modelID].Attributes["role"]);
                    return false;
                }
            }

            // Reached when no cache key matches the ModelId, or when the matching model was null
            // or had no role.
            msg = string.Format(Local.Instance.GetText(200159));
            return false;
        }
    }
}
