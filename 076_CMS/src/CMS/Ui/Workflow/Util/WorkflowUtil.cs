using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using CMS.Config;
using CMS.Business;
using CMS.Business.Doc;
using CMS.Business.Exceptions;
using CMS.Ui.Forms.Doc;
using CMS.Business.Domain;
using CMS.Business.Archive;
using CMS.Business.Workflow;
using CMS.Ui.Util;
using CMS.Business.Security.Shared;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Ui.Forms;
using CMS.Security;
using log4net;
using CMS.Ui.Workflow.MenuCommands;
using CMS.Ui.Workflow.Designer;
using DevExpress.XtraTreeList.Columns;

namespace CMS.Ui.Workflow.Util
{
    /// <summary>
    /// Provides general utilities for the Workflow Library
    /// </summary>
    public class WorkflowUtil
    {
        private static readonly string WORKFLOW_WHITELIST = "cms.workflow.whitelist";
        private static bool _valid = false;

        //this is the whitelist variable that will be checked against
        //providing a way for user-defined roles that should have admin-level permissions
        private List<string> whitelist = new List<string>
        {
            "Template Administrator",
            "Administrator",
            "Workflow Administrator"
        };

        /// <summary>
        /// Gets the shared instance
        /// </summary>
        public static WorkflowUtil Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// This instance is created in the static initializer, so the whitelist config is read once
        /// and later config changes are not picked up.
        /// </summary>
        private static WorkflowUtil instance = new WorkflowUtil();

        /// <summary>
        /// Parameterless constructor
        /// </summary>
        public WorkflowUtil()
        {
            // The config value is a semicolon-separated list of role names. For example
            // "Reviewer;;Administrator" adds only "Reviewer", because empty entries and roles
            // already in the list are skipped.
            string[] ids = CMSConfigurationSettings.GetConfigString(WORKFLOW_WHITELIST, string.Empty).Split(new Char[] { ';' });

            foreach (string str in ids)
            {
                if (!string.IsNullOrEmpty(str) && !whitelist.Contains(str))
                {
                    whitelist.Add(str);
                }
            }
        }

        /// <summary>
        /// Checks if the user has clearance to perform a specific permission
        /// </summary>
        /// <param name="userInfo">The user to check</param>
        /// <param name="accessType">The specified permission</param>
        public bool HasClearence(IUserInfo userInfo, string accessType)
        {
            // A null user is always refused rather than throwing.
            if (null == userInfo)
            {
                return false;
            }
            //check users permission
            if (RoleController.Instance.HasPermission("Workflow", new string[] { accessType }, userInfo.ID))
            {
                return true;
            }
            //check whitelist
            foreach (string role in whitelist)
            {
                if (userInfo.HasRole(role))
                {
                    return true;
                }
            }
            return false;
        }

    }
}
