/*
 * Describes a workflow auto-start configuration as plain serializable data. AutoStartConstants
 * names the auto-start session, which AutoStartUtil resolves by SESSION_NAME, and an auto-start
 * key. AutoStartUser holds one user entry: a role, a role id, an attribute and an owner flag.
 * AutoStartInfo extends InfoBase and carries the model, the users, a template document, the
 * actions and a formula.
 */
using System;
using System.Collections.Generic;

using CMS.Business.Doc;
using CMS.Business.Search;
using CMS.Business.Util;

namespace CMS.Business.Workflow
{
    public class AutoStartConstants
    {
        public static readonly string SESSION_NAME = "WorkflowAutoStartMgmtSession";
        public static readonly string AUTO_START = "WorkflowAutoStart";
    }

    /// <summary>
    /// Entity object for handling the auto-start of workflows
    /// </summary>
    [Serializable]
    public class AutoStartUser : IAutoStartUser
    {
        #region IAutoStartUser Members
        /// <summary>
        /// Every string field starts as String.Empty, so getters return null only after a caller
        /// has assigned null.
        /// </summary>
        private string userRole = String.Empty;
        public string UserRole
        {
            get { return this.userRole; }
            set { this.userRole = value; }
        }

        private string userRoleId = String.Empty;
        public string UserRoleId
        {
            get { return this.userRoleId; }
            set { this.userRoleId = value; }
        }

        private string attribute = String.Empty;
        public string Attribute
        {
            get { return this.attribute; }
            set { this.attribute = value; }
        }

        /// <summary>
        /// A new user entry is not an owner until this is set.
        /// </summary>
        private bool isOwner = false;
        public bool IsOwner
        {
            get { return this.isOwner; }
            set { this.isOwner = value; }
        }
        #endregion
    }

    [Serializable]
    public class AutoStartInfo : InfoBase, IAutoStartInfo, IInfo
    {
        /// <summary>
        /// The same fixed id is returned for every instance, so it identifies the info type rather
        /// than one configuration.
        /// </summary>
        public override string ModelId
        {
            get
            {
                return "oe.workflowautostart";
            }
        }

        #region IAutoStartInfo Members
        /// <summary>
        /// Model has no storage of its own: it reads and writes the inherited Name, so changing
        /// either one changes both.
        /// </summary>
        public string Model
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        /// <summary>
        /// The setter replaces the list reference, so a list obtained earlier stops reflecting this
        /// object after reassignment.
        /// </summary>
        private List<IAutoStartUser> users = new List<IAutoStartUser>();
        public List<IAutoStartUser> Users
        {
            get { return this.users; }
            set { this.users = value; }
        }

        /// <summary>
        /// No template is attached until one is assigned.
        /// </summary>
        private IDocumentInfo documentInfo = null;
        public IDocumentInfo Template
        {
            get { return this.documentInfo; }
            set { this.documentInfo = value; }
        }

        /// <summary>
        /// AutoStartActionComparer in AutoStartUtil can order this list through
        /// AutoStartAction.CompareTo.
        /// </summary>
        private List<AutoStartAction> actions = new List<AutoStartAction>();
        public List<AutoStartAction> Actions
        {
            get { return this.actions; }
            set { this.actions = value; }
        }

        private string _formula = String.Empty;
        public string Formula
        {
            set { this._formula = value; }
            get { return this._formula; }
        }
        #endregion

        #region IAutoStartInfo Members
        /// <summary>
        /// Unlike the other string members, this auto-property starts as null.
        /// </summary>
        public String Attribute { get; set; }
        #endregion

    }
}
