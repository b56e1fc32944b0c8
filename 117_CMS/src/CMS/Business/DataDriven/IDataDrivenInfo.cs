using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Business.DataDriven
{
  /// <summary>
  /// Specfic IInfo for Data-DrivenEntity provides the generic ability to see the attributes of an entity
  /// </summary>
  public interface IDataDrivenInfo : IInfo, IInfoProperties
  {
    /// <summary>
    /// Get the model
    /// </summary>
    IDataDrivenModel Model { get; }

    /// <summary>
    /// Get the Attributes
    /// </summary>
    List<IDataDrivenAttribute> Attributes { get; }

    /// <summary>
    /// For accessing an attribute from the attribute list
    /// </summary>
    /// <param name="key">a key that discriminates the object</param>
    IDataDrivenAttribute this[string key] { get; }

    /// <summary>
    /// Get the Attribute Pairs
    /// </summary>
    AttributePairs AttributePairs { get; }

    /// <summary>
    /// Get update commads
    /// </summary>
    List<SqlCommand> UpdateCommands { get; }

    /// <summary>
    /// Get insert commands
    /// </summary>
    List<SqlCommand> InsertCommands { get; }

    /// <summary>
    /// Get delete commands
    /// </summary>
    List<SqlCommand> DeleteCommands { get; }

    /// <summary>
    /// Used to track the data reader that the thing came from so we can possibly do lazy loading.
    /// </summary>
    ConcurrentDictionary<string, object> InfoReader { set; }

    /// <summary>
    /// Gets a list of IDDInfoDescriptor for this info instance
    /// </summary>
    /// <param name="associationTag">The tag for the association collection</param>
    List<IDDInfoDescriptor> GetAssocations(string associationTag);

    /// <summary>
    /// Set the association list for a particular association (replaces all existing ones)
    /// </summary>
    /// <param name="associationTag">The tag for the association collection</param>
    /// <param name="associations">the new association list</param>
    bool SetAssocations(string associationTag, List<IDDInfoDescriptor> associations);

    /// <summary>
    /// Get /Set dependency chain - if we see we are in a chaining scenario don't get upset 
    /// </summary>
    string DependencyChain { get; set; }

    /// <summary>
    /// A method to acces the attribute containing this value for the passed role. 
    /// </summary>
    /// <param name="role">The role of the attribute</param>
    /// <returns>An IDataDrivenAttribute instance</returns>
    IDataDrivenAttribute GetAttributeForRole(string role);

    /// <summary>
    /// Registers the Datadriven object for Changes Get Updated
    /// </summary>
    void RegisterForChanges();
  }
}
