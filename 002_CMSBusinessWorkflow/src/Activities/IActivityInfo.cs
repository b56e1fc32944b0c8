using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.User;

namespace CMS.Business.Workflow.Activities
{
    /// <summary>
    /// A workflow template that has been saved.
    /// </summary>
    public interface IActivityInfo
    {
        /// <summary>
        /// Gets a workflow instance.
        /// </summary>
        /// <value>A workflow instance.</value>
        Guid WorkflowInstance { get; }

        /// <summary>
        /// Gets a user name.
        /// </summary>
        /// <value>A user name.</value>
        string User { get; set; }

        /// <summary>
        /// Gets a user id.
        /// </summary>
        /// <value>A user id.</value>
        string UserId { get; set; }

        /// <summary>
        /// Gets or sets a title.
        /// </summary>
        /// <value>A title.</value>
        string Title { get; set; }

        /// <summary>
        /// Gets or sets a description.
        /// </summary>
        /// <value>A description.</value>
        string Description { get; set; }

        /// <summary>
        /// Gets the name of a workflow activity when shown in the toolbox.
        /// </summary>
        /// <value>The name of a workflow activity when showing in the toolbox.</value>
        string ToolboxName { get; }

        /// <summary>
        /// Gets a sub workflow document.
        /// </summary>
        /// <value>A sub workflow.</value>
        IDocumentInfo SubWorkflow { get; }

        /// <summary>
        /// Whether the activity is currently offered.
        /// </summary>
        bool IsEnabled { get; }

        /// <summary>
        /// Groups the activity in the toolbox.
        /// </summary>
        string Category { get; }

        /// <summary>
        /// Checks whether the activity can run on the given source object; reasons are added to the
        /// message list.
        /// </summary>
        bool IsSupported(IDDInfoDescriptor sourceObject, ref List<string> message);

        /// <summary>
        /// Both return true on success and act as the given user.
        /// </summary>
        bool Export(string path, IUserInfo userInfo);

        bool Import(string path, IUserInfo userInfo);

    }

    /// <summary>
    /// Adds a version, a broadcast flag and an ancestry list of types.
    /// </summary>
    public interface IActivityInfoV2 : IActivityInfo
    {
        bool Broadcast { get; }
        string Version { get; }
        List<Type> Ancestry { get; }

    }

}
