using CMS.Business.Util;
using System.Collections.Generic;
using System;
using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Business.User;

namespace CMS.Business.Workflow
{
    /// <summary>
    /// Each action is one point in a record's lifecycle that can start a workflow.
    /// </summary>
    public enum AutoStartAction { AfterCreate, AfterUpdate, AfterArchive, AfterReactivate };

    /// <summary>
    /// A AutoStart consists of a Model, an Attribute, a list of Users, and a Template.
    /// </summary>
    public interface IAutoStartInfo : IInfo
    {
        /// <summary>
        /// Gets or sets a model id.
        /// </summary>
        /// <value>A mode id.</value>
        string Model { get; set; }

        /// <summary>
        /// Gets or sets an attribute id.
        /// </summary>
        /// <value>An attribute id.</value>
        string Attribute { get; set; }

        /// <summary>
        /// Gets or sets a list of user ids for users that are to be notified.
        /// </summary>
        /// <value>A list of user ids for users that are to be notified.</value>
        List<IAutoStartUser> Users { get; set; }

        /// <summary>
        /// Gets or sets a template document.
        /// </summary>
        /// <value>A template document.</value>
        IDocumentInfo Template { get; set; }

        /// <summary>
        /// Gets or sets a list of actions (AfterCreate or AfterUpdate or AfterArchive or AfterReactivate).
        /// </summary>
        /// <value>A list of actions ( AfterCreate or AfterUpdate or AfterArchive or AfterReactivate).</value>
        List<AutoStartAction> Actions { get; set; }

        /// <summary>
        /// Gets or sets the formula.
        /// </summary>
        /// <value>The formula.</value>
        string Formula { get; set; }
    }

    /// <summary>
    /// A interface for the AutoStart data access class.
    /// </summary>
    public interface IAutoStartMgmtSession
    {
        /// <summary>
        /// Gets a list of AutoStarts.
        /// </summary>
        /// <returns>A list of AutoStarts.</returns>
        List<IAutoStartInfo> Get();
        /// <summary>
        /// Auto-starts registered for the given model id and lifecycle action.
        /// </summary>
        List<IAutoStartInfo> Get(string model, AutoStartAction action);
        /// <summary>
        /// Auto-starts linked to the given document.
        /// </summary>
        List<IAutoStartInfo> Get(IDocumentInfo documentInfo);
        /// <summary>
        /// Saves the specified auto start.
        /// </summary>
        /// <param name="autoStartInfo">The auto start.</param>
        /// <param name="userInfo">The user info.</param>
        /// <returns><b>true</b>if success, otherwise <b>false</b>.</returns>
        bool Save(ref IAutoStartInfo autoStartInfo, IUserInfo userInfo);

        /// <summary>
        /// Removes a single auto-start entry.
        /// </summary>
        bool Delete(IAutoStartInfo autoStartInfo, IUserInfo userInfo);
        /// <summary>
        /// Removes the auto-starts linked to the given document.
        /// </summary>
        bool Delete(IDocumentInfo documentInfo, IUserInfo userInfo);
        /// <summary>
        /// Gets the auto start models.
        /// </summary>
        /// <value>The auto start models.</value>
        List<IDataDrivenModel> AutoStartModels { get; }
    }

    /// <summary>
    /// One recipient of an auto-start, named by role, role id or attribute, or marked as the record
    /// owner.
    /// </summary>
    public interface IAutoStartUser
    {

        string UserRole { get; set; }
        string UserRoleId { get; set; }
        string Attribute { get; set; }
        bool IsOwner { get; set; }

    }

}
