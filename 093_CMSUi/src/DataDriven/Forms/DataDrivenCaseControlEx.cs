/*
 * Lets a user edit a case record whose attribute groups are shown in separate groups, with editing
 * allowed only for users who hold the UPDATE permission on "Cases". The first group is shown from
 * data that is already loaded. Every other group fetches its remaining attribute values from the
 * case session the first time it is opened, then copies them into the local case without marking
 * it changed. Validation runs each visible renderer's rule engine and also requires a non-empty
 * Name. It can report problems in one message box or just return whether the case passed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;

using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Security.Shared;
using CMS.Ui.Util;
using CMS.Business.Domain;
using CMS.Business.Case;
using CMS.Ui.DataDriven.Render;
using System.ComponentModel;

namespace CMS.Ui.DataDriven.Forms
{
    public partial class DataDrivenCaseControlEx : DataDrivenControlEx
    {
        #region Public Properties
        /// <summary>
        /// Always reports "Cases"; the setter ignores any value it is given.
        /// </summary>
        public override string FeatureName
        {
            get
            {
                return "Cases";
            }
            set { }
        }
        
        /// <summary>
        /// Both this property and Case read and write the same base.DataDrivenInfo. Assigning an
        /// info that is not an IDataDrivenCaseInfo stores null, because the "as" cast fails.
        /// </summary>
        public override IDataDrivenInfo DataDrivenInfo
        {
            get
            {
                return this.Case;
            }
            set
            {
                Case = value as IDataDrivenCaseInfo;
            }
        }

        /// <summary>
        /// Returns null when the stored info is not a case info.
        /// </summary>
        public IDataDrivenCaseInfo Case
        {
            get
            {
                return base.DataDrivenInfo as IDataDrivenCaseInfo;
            }
            set
            {
                base.DataDrivenInfo = value;
            }
        }
        #endregion Public Properties

        public DataDrivenCaseControlEx()
        {
        }

        /// <summary>
        /// Sets DisplayOnly after the default constructor has run.
        /// </summary>
        private DataDrivenCaseControlEx(bool displayOnly)
            : this()
        {
            this.DisplayOnly = displayOnly;
        }

		#region Public Methods
		/// <summary>
		/// Downloads a group's attribute values at most once, on first display, and then hands the
		/// group to the base class so it gets built in every case, including after a download
		/// failure.
		/// </summary>
		public override DataDrivenAttributePanel InitialiseAttributeGroup(DataDrivenAttributeGroup group)
        {
            // No download happens if the group is already initialised, if there is no model or
            // case, if the case has no valid ID yet, or if this is the first group, whose values
            // are already present.
            if (AttributeGroupInitialised(group) ||
                DataDrivenModel == null ||
                ddInfo == null ||
                ddInfo.ID == Business.Util.InfoBase.INVALID_ID ||
                (DataDrivenModel.Groups.Count != 0 &&
                String.Compare(DataDrivenModel.Groups[0].Name, group.Name) == 0))
            {
                return base.InitialiseAttributeGroup(group);
            }
            
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Get a list of all the attributes for this group that weren't displayed on the main data driven tab, since these are
                // the attributes we need to reload
                List<String> groupAttributes = EntityUtil.GetGroupAttributes(DataDrivenModel, group, false);

                // Remove all the attributes of the groups that have already been initialised.
                List<String> displayAttributes = new List<string>();
                // Attributes from the first group are gathered with the flag set to true, and
                // those from any other initialised group with it set to false.
                foreach (DataDrivenAttributeGroup g in initialisedGroups)
                {
                    displayAttributes.AddRange(EntityUtil.GetGroupAttributes(DataDrivenModel, g, String.Compare(DataDrivenModel.Groups[0].Name, g.Name) == 0));
                }

                // For example, if the group has Status, Owner and ID, and Owner is already shown,
                // the request asks for Status and ID only.
                foreach (String attributeName in displayAttributes)
                {
                    // ID is always included in the list of attributes and should be downloaded.
                    if (String.Compare(attributeName, KnownDocumentAttributeRoles.ID, true) == 0)
                    {
                        continue;
                    }

                    // "Remove" the attribute from the group
                    groupAttributes.Remove(attributeName);
                }
                
                // Fetches a fresh copy of the case holding only the requested attributes. The
                // values are then copied inside a BeginUpdate/EndUpdate(false) bracket on the
                // local case.
                IDataDrivenCaseInfo dDInfo = DDCaseMgmtSession.Session.GetCaseByCaseID(ddInfo.ID, groupAttributes);
				(ddInfo as DataDrivenCaseInfo).BeginUpdate();
				// Attributes missing on either side are skipped, so local values stay as they
				// were.
				foreach (String attr in groupAttributes)
                {
                    IDataDrivenAttribute localAttr = EntityUtil.GetAttribute(attr, ddInfo);
                    IDataDrivenAttribute remoteAttr = EntityUtil.GetAttribute(attr, dDInfo);
                    if (localAttr == null ||
                        remoteAttr == null)
                    {
                        continue;
                    }

                    // Clearing IsDirty after the copy makes downloaded values count as unchanged,
                    // so they are not taken for user edits.
                    localAttr.Value = remoteAttr.Value;
                    localAttr.IsDirty = false;
                }

                (ddInfo as DataDrivenCaseInfo).EndUpdate(false);
            }
            catch (Exception e)
            {
                // The user only sees the group name; the exception itself goes to the log.
                MessageBox.Show(String.Format("Failed to download information data '{0}'.", group.Name), 
                                DomainManager.Instance.Domain,
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Asterisk);
                Business.Util.CMSLogger.Logger.Error(e);
            }
            finally
            {
                // The wait cursor is reset whether or not the download succeeded.
                Cursor.Current = Cursors.Default;
            }

            return base.InitialiseAttributeGroup(group);
        }
		#endregion

		#region Protected Methods
		/// <summary>
		/// Returns true when no attribute rule failed and Name is non-empty. When message is true,
		/// any failures are also shown in one message box.
		/// </summary>
		protected override bool RunValidation(bool message)
        {
            GetValues();
            Dictionary<string, System.Collections.ArrayList> errors = new Dictionary<string, System.Collections.ArrayList>();

            foreach (IDataDrivenAttribute dDAttr in Attributes)
            {
                // Attributes without a renderer on this control are not validated.
                if (!renderers.ContainsKey(dDAttr.Model.Name))
                {
                    continue;
                }

                // Hidden default renderers are skipped below. A default renderer uses its own rule
                // engine; other renderers look one up from the attribute's rule class, and
                // attributes with no engine are skipped.
                IRenderer renderer = renderers[dDAttr.Model.Name] as IRenderer;

                // If it is a default renderer and it is not visible then we don't want
                // to validate this attribute.
                if (renderer is ADefaultRenderer && !(renderer as ADefaultRenderer).Visibility)
                {
                    continue;
                }

                System.Collections.ArrayList errorList = new System.Collections.ArrayList();
                IRuleEngine ruleEngine = renderer is ADefaultRenderer ? (renderer as ADefaultRenderer).RuleEngine : GetRule(dDAttr.Model.RuleClass);
                if (ruleEngine == null)
                {
                    continue;
                }
                // If the renderer is a default renderer then we need to explictly call the run validation function
                // so that the value can be passed to the rule engine.
                if (renderer is ADefaultRenderer)
                {
                    (renderer as ADefaultRenderer).RunValidation();
                }

                // Errors are keyed by the attribute's name or title, so a later attribute with the
                // same key replaces the earlier list.
                if (!ruleEngine.Run(ddInfo, dDAttr, renderer.Mandatory, errorList))
                {
                    errors[EntityUtil.GetNameOrTitle(dDAttr.Model)] = errorList;
                }
            }

            // Name is checked apart from the rule engines, and the result is stored under the key
            // "Name".
            if (ddInfo.Name == null || ddInfo.Name == string.Empty)
            {
                System.Collections.ArrayList errorList = new System.Collections.ArrayList();
                errorList.Add("An invalid value for 'Name' has been provided.");
                errors["Name"] = errorList;
            }

            // With message false the result is returned without any user interface.
            if (!message)
            {
                return errors.Count == 0;
            }

            if (errors.Count != 0)
            {
                StringBuilder displayErrorMessage = new StringBuilder();
                displayErrorMessage.Append("Please correct the following issues before attempting to save:\n\n");
                foreach (string key in errors.Keys)
                {
                    foreach (string message2 in errors[key])
                    {
                        // Each message is itself used as a format string, with the key filling
                        // {0}. For example, key Title with "{0} is required" gives "Title: Title
                        // is required". Messages under one key are joined with no separator, and
                        // each key ends its line.
                        displayErrorMessage.AppendFormat("{0}: {1}", key, String.Format(message2, key));
                    }

                    displayErrorMessage.AppendLine();
                }

                MessageBox.Show(displayErrorMessage.ToString(), 
                                DomainManager.Instance.Domain, 
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Exclamation);
            }

            return errors.Count == 0;
        }

        /// <summary>
        /// Base initialisation runs first, then displayOnly is set from the logged-on user's UPDATE
        /// permission on "Cases", which replaces any earlier setting.
        /// </summary>
        protected override void CustomInitializeComponent()
        {
            base.CustomInitializeComponent();            
            displayOnly = !RoleController.Instance.HasPermission("Cases",
                                                                 new string[] { "UPDATE" },
                                                                 Authentication.Instance.LoggedOnUser.ID);  
        }

		#endregion

		#region IDisposable Members Implementation

		/// <summary>
		/// Disposes the components container, if any, before the base control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
		}

		#endregion

		#region Data Members
		private static String CONTACTS = " Contacts";
        private System.ComponentModel.IContainer components = null;
        #endregion Data Members

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DataDrivenCaseForm));
            this.SuspendLayout();
            // 
            // DataDrivenCaseControlEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(636, 431);
            this.Name = "DataDrivenCaseControlEx";
            this.Text = "Wizard";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
