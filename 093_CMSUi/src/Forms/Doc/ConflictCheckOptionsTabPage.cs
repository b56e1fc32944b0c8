/*
 * Builds an administrator-only options tab that chooses how conflict check results are masked and,
 * for the two alerting modes, which user receives the alert. Initialise reads the stored mask
 * type, fills the combo and the person picker, then hooks the combo so that each change of mode
 * rereads the matching recipient key through SetDesignatedPersonControls and
 * SetDesignatedPersonText. The picker button writes the chosen user's ID into designatedPersonID
 * or defaultOwnerID, depending on the current mode. SaveOptions checks the choice with
 * ValidateSettings and then writes the mode plus only the recipient key that belongs to it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Security;
using CMS.Business.Domain;
using CMS.Business.Configuration;
using CMS.Business.User;

using CMS.Ui.Notification;
using CMS.Ui.User;
using CMS.Ui.Util;
using CMS.Ui.Doc;
using CMS.Ui.Archive;
using CMS.Ui.Archive.Util;
using CMS.Ui.Archive.Version;
using CMS.Ui.Options.Tab;
using CMS.Ui.Options;
using DevExpress.XtraLayout;
using CMS.Ui.Forms;
using CMS.Ui.DataDriven;
using DevExpress.XtraLayout.Utils;
using CMS.Ui.Client;
using CMS.Ui.Case;
using DevExpress.XtraLayout.Customization;
using CMS.Business.Notification;
using CMS.Business.Template;
using CMS.Ui.Diary;

namespace CMS.Ui.Forms.Doc
{
	public class ConflictCheckOptionsTabPage : ACheckBoxOptionsTabPage
	{
		//labels
		private const string DesignatedPerson = "Designated Person: ";
		private const string SelectDesignatedPerson = "Select Designated Person";

		//controls
		private ComboBox maskTypeCombo;
		private Button getDesignatedPersonButton;
		private Label designatedPersonLabel;

		//data
		private int designatedPersonID = -1;
		/// <summary>
		/// Holds the recipient for the owner-alert mode, kept apart from designatedPersonID so each
		/// alerting mode keeps its own choice.
		/// </summary>
		private int defaultOwnerID = -1;

		public override bool Initialise()
		{
			// Returns false for anyone without the Administrator role, before any control is
			// registered or any key is read.
			if (!Authentication.Instance.LoggedOnUser.HasRole("Administrator"))
			{
				//not supported for non admins
				return false;
			}			

			// Get the value for the control settings from the config key
			string maskTypeText;

			// Read the config key
			IConfigKey maskTypeKey = BusinessAdapter.Instance.RemoteConfiguration.ReadKey("cms.conflict.check.masktype");

			// A missing key falls back to Show All, the same value passed below as the combo
			// default.
			if (maskTypeKey == null)
			{
				//default to show all
				maskTypeText = "Show All";
			}
			else
			{
				maskTypeText = maskTypeKey.Value;
			}			

			//mask type
			List<string> items = new List<string>();
			// Every mode check in this class compares these exact strings with ==, which is
			// case-sensitive, including the differing "And" and "and"; renaming an item means
			// changing every comparison too.
			items.Add("Show All");
			items.Add("Obfuscate");
			items.Add("Hide And Alert Owner");
			items.Add("Hide and Alert Designated Person");
			maskTypeCombo = RegisterComboBox("cms.conflict.check.masktype", "Conflict Check Mask Type:", items, "Show All");
			maskTypeCombo.SelectedItem = maskTypeText;

			//recipient
			getDesignatedPersonButton = RegisterButton("", SelectDesignatedPerson, new EventHandler(GetDesignatedPersonButton_Click));
			designatedPersonLabel = RegisterLabel(DesignatedPerson, false);
			SetDesignatedPersonControls();

			RegisterForDirtyNotifications(maskTypeCombo);
			// Choosing a person changes only this label's text and an ID field, so the label is
			// registered alongside the combo.
			RegisterForDirtyNotifications(designatedPersonLabel);

			// Attached last so that setting SelectedItem during setup cannot fire the handler
			// before the label and button exist; the initial state comes from the explicit call
			// above instead.
			maskTypeCombo.SelectedValueChanged += new EventHandler(MaskTypeCombo_SelectedValueChanged);			

			return true;
		}		

		private void MaskTypeCombo_SelectedValueChanged(object sender, EventArgs e)
		{
			SetDesignatedPersonControls();
		}

		private void SetDesignatedPersonControls()
		{
			designatedPersonLabel.Visible = getDesignatedPersonButton.Visible = false;
			if (maskTypeCombo.SelectedItem.ToString() == "Hide and Alert Designated Person")
			{
				designatedPersonLabel.Visible = getDesignatedPersonButton.Visible = true;
				// Each alerting mode reads its own stored key, so switching modes reloads that
				// mode's saved recipient into the label and its ID field.
				SetDesignatedPersonText(BusinessAdapter.Instance.RemoteConfiguration.ReadKey("cms.conflict.check.designated_recipient"));
			}
			else if (maskTypeCombo.SelectedItem.ToString() == "Hide And Alert Owner")
			{
				designatedPersonLabel.Visible = getDesignatedPersonButton.Visible = true;
				SetDesignatedPersonText(BusinessAdapter.Instance.RemoteConfiguration.ReadKey("cms.conflict.check.default_alert_owner_recipient"));
			}
		}

		/// <summary>
		/// The combo is checked again to decide which ID field to fill; for a stored value of "42"
		/// in the designated mode, designatedPersonID becomes 42 and the label reads "Designated
		/// Person: " plus that user's FriendlyName. int.Parse throws on a non-numeric value, and a
		/// missing key shows the select prompt instead.
		/// </summary>
		private void SetDesignatedPersonText(IConfigKey recipientKey)
		{
			IUserInfo user = null;
			if (recipientKey != null)
			{

				if (maskTypeCombo.SelectedItem.ToString() ==
					"Hide and Alert Designated Person")
				{
					designatedPersonID = int.Parse(recipientKey.Value);
					user = UserSessionProxy.Instance.GetUserByID(designatedPersonID);
				}
				else if (maskTypeCombo.SelectedItem.ToString() ==
					"Hide And Alert Owner")
				{
					defaultOwnerID = int.Parse(recipientKey.Value);
					user = UserSessionProxy.Instance.GetUserByID(defaultOwnerID);
				}

				if (user != null)
				{
					designatedPersonLabel.Text = DesignatedPerson + user.FriendlyName;
				}
			}
			else
			{
				designatedPersonLabel.Text = SelectDesignatedPerson;
			}
		}

		/// <summary>
		/// The dialog gets an empty Role so that users of every role are listed; on OK, the picked
		/// user's ID goes to the field for the current mode and the label shows their name, while
		/// Cancel changes nothing.
		/// </summary>
		private void GetDesignatedPersonButton_Click(object sender, EventArgs e)
		{
			//show user list to user
			UserSelectionForm users = new UserSelectionForm();
			users.Role = string.Empty; //show em all
			if (users.ShowDialog() == DialogResult.OK)
			{
				if (maskTypeCombo.SelectedItem.ToString() ==
					"Hide and Alert Designated Person")
				{
					designatedPersonID = users.Value.ID;
				} 
				else if (maskTypeCombo.SelectedItem.ToString() ==
					"Hide And Alert Owner")
				{
					defaultOwnerID = users.Value.ID;
				}

				designatedPersonLabel.Text = DesignatedPerson + users.Value.FriendlyName;
			}
		}

		private bool ValidateSettings()
		{
			bool isValid = true;
			if (maskTypeCombo.SelectedItem.ToString() ==
				"Hide and Alert Designated Person")
			{
				if (designatedPersonID == -1)
				{
					MessageBox.Show("You must select a designated person to enable this option", GetTabName(),
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					isValid = false;
				}
			}
			else if (maskTypeCombo.SelectedItem.ToString() ==
				"Hide And Alert Owner")
			{
				if (defaultOwnerID == -1)
				{
					MessageBox.Show("You must select a default owner to enable this option", GetTabName(),
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					isValid = false;
				}
			}

			return isValid;
		}

		public override string GetTabName()
		{
			return "Conflict Check";
		}

		public override string GetTabTooltip()
		{
			return "This Tab contains Conflict Check options";
		}

		public override string GetTabDescription()
		{
			return "This Tab contains Conflict Check options";
		}

		public override OptionsTabType GetOptionsTabType()
		{
			return OptionsTabType.Admin;
		}

		/// <summary>
		/// When validation fails nothing is written and false is returned, after ValidateSettings
		/// has already shown its warning.
		/// </summary>
		public override bool SaveOptions()
		{
			if(ValidateSettings())
			{
				// The mode is written first, and only the recipient key for that mode follows, so
				// the other mode's stored recipient is left as it was.
				BusinessAdapter.Instance.RemoteConfiguration.CreateOrUpdateKey("cms.conflict.check.masktype", maskTypeCombo.SelectedItem.ToString(), string.Empty, true);
				if (maskTypeCombo.SelectedItem.ToString() ==
					"Hide and Alert Designated Person")
				{
					BusinessAdapter.Instance.RemoteConfiguration.CreateOrUpdateKey("cms.conflict.check.designated_recipient", designatedPersonID.ToString(), string.Empty, true);
				}
				else if (maskTypeCombo.SelectedItem.ToString() ==
					"Hide And Alert Owner")
				{
					BusinessAdapter.Instance.RemoteConfiguration.CreateOrUpdateKey("cms.conflict.check.default_alert_owner_recipient", defaultOwnerID.ToString(), string.Empty, true);
				}
				
				return true;
			}

			return false;
		}
	}
}
