/*
 * A two-page email wizard: pick clients on the chooser page, then set sender, subject and
 * recipient field. Page navigation skips the options page when nothing is checked, and sets the
 * completion texts to match. On Finish, the first email address of each selected client is joined
 * into one semicolon-separated string and handed to OutlookEmailCreator, with an empty body.
 */
using CMS.Business.Util;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Ui.Forms.DataDriven;
using System.ComponentModel;
using CMS.Ui.OutlookAPI;
using CMS.Ui.Util;

namespace CMS.Ui.Forms.Wizards
{
  public class GroupEmailWizard : CMSWizard
  {
    #region Member Variables

    private DDInfoChooserWizardPage _ddInfoChooserWizardPage;
    private SimpleEmailOptionWizardPage _simpleEmailOptionWizardPage; 
    
    #endregion Member Variables

    #region Constructor
    public GroupEmailWizard(WizardController wizardController, DDInfoChooserWizardPageController ddInfoChooserWizardPageController, WizardPageController simpleEmailOptionWizardPageController)
      :base (wizardController)
    {
      _simpleEmailOptionWizardPage = new SimpleEmailOptionWizardPage(simpleEmailOptionWizardPageController);
      _ddInfoChooserWizardPage = new DDInfoChooserWizardPage(ddInfoChooserWizardPageController, WizardPageSize);
      // The order of these calls sets the page order: chooser first, options second.
      AddWizardPage(_ddInfoChooserWizardPage);
      AddWizardPage(_simpleEmailOptionWizardPage);

      Wizard.FinishClick += new CancelEventHandler(Wizard_FinishClick);
      Wizard.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(Wizard_SelectedPageChanging);
    }
    #endregion Constructor

    #region Event Handlers

    private void Wizard_SelectedPageChanging(object sender, DevExpress.XtraWizard.WizardPageChangingEventArgs e)
    {
      if (e.PrevPage == _ddInfoChooserWizardPage && e.Direction == DevExpress.XtraWizard.Direction.Forward)
      {
        // The null test never succeeds, because the property returns a new list; an empty list
        // means nothing is checked.
        if (_ddInfoChooserWizardPage.SelectedDDInfoDescriptors == null || _ddInfoChooserWizardPage.SelectedDDInfoDescriptors.Count == 0)
        {
          // The options page is skipped entirely, and the completion page explains that no email
          // will be created.
          e.Page = this.CompletionPage;
          CompletionPage.Text = string.Format(CMS.Business.Localisation.Local.Instance.GetText(200160)); // Send Email - No Recipients Selected;
          CompletionPage.FinishText = string.Format(CMS.Business.Localisation.Local.Instance.GetText(200161)); // "You have not selected any recipients, therefore an email cannot be created.\r\n\r\nClick Finish to exit this wizard.";
        }
        else
        {
          e.Page = _simpleEmailOptionWizardPage;
          CompletionPage.Text = string.Format(CMS.Business.Localisation.Local.Instance.GetText(200162)); // "Completing the Send Email Wizard";
          CompletionPage.FinishText = string.Format(CMS.Business.Localisation.Local.Instance.GetText(200163)); // "Your email will now be created.\r\n\r\nClick Finish to create your email.";
        }
      }
      else if (e.Page == _simpleEmailOptionWizardPage && e.Direction == DevExpress.XtraWizard.Direction.Backward)
      {
        // Moving back onto the options page with nothing selected lands on the chooser page
        // instead, so the skipped page stays skipped.
        if (_ddInfoChooserWizardPage.SelectedDDInfoDescriptors == null || _ddInfoChooserWizardPage.SelectedDDInfoDescriptors.Count == 0)
        {
          e.Page = _ddInfoChooserWizardPage;
        }
        else
        {
          e.Page = _simpleEmailOptionWizardPage;
        }
      }
    }

    private void Wizard_FinishClick(object sender, CancelEventArgs e)
    {
      // With no selection, Finish only logs and creates no email.
      if (_ddInfoChooserWizardPage.SelectedDDInfoDescriptors == null || _ddInfoChooserWizardPage.SelectedDDInfoDescriptors.Count == 0)
      {
        // Do nothing - just break out of the finish method.
        if (CMSLogger.Logger.IsDebugEnabled)
        {
          CMSLogger.Logger.Debug("The user attempted to send a group client email, but did not select any recipients.");
        }
      }
      else
      {
        string recipient = string.Empty;
        string email;
        foreach (IDDInfoDescriptor ddInfoDes in _ddInfoChooserWizardPage.SelectedDDInfoDescriptors)
        {
          // Returns null for an unknown client or empty when the client has no address; both cases
          // are skipped below.
          email = GetEmailAddressForClient(ddInfoDes);

          if (string.IsNullOrEmpty(email))
          {
            continue;
          }
          // Each address gets a trailing separator, so two clients give "a@x;b@y;".
          recipient += email + @";";

          if (CMSLogger.Logger.IsDebugEnabled)
          {
            CMSLogger.Logger.Debug("Added '" + email + "' to the list of recipients.");
          }
        }

        OutlookEmailCreator.CreateEmail(_simpleEmailOptionWizardPage.From, recipient, _simpleEmailOptionWizardPage.Subject, string.Empty, _simpleEmailOptionWizardPage.RecipientField);
      }
    }

    private string GetEmailAddressForClient(IDDInfoDescriptor ddInfoDes)
    {
      IClientInfo clientInfo = BusinessAdapter.Instance.Client.GetClientByID(ddInfoDes.ID);

      if (clientInfo == null)
      {
        return null;
      }

      // Only the first stored address of a client is used.
      return clientInfo.Emails.Count > 0 ? clientInfo.Emails[0] : string.Empty;
    } 
    #endregion Event Handlers
  }
}
