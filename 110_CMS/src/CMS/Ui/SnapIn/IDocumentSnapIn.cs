#pragma warning disable S107 // Methods should not have too many parameters

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Ui.Shared;
using CMS.Business.User;

namespace CMS.Ui.SnapIn
{
    // Generic Interface for all Snap-in
    public interface ISnapIn
    {
        /// <summary>
        /// Unlike the other snap-in contracts, this one also reports a product name.
        /// </summary>
        string Product { get; }

        /// <summary>
        /// Return the name of the snap-in
        /// </summary>
        string Title { get; }
        
        /// <summary>
        /// Returns the Menu Group ID
        /// </summary>
        int Group { get; }
        
        /// <summary>
        /// Return the Menu Display Importance
        /// </summary>
        int Importance { get; }

        /// <summary>
        /// Returns the name of the icon to use
        /// </summary>
        string IconName { get; }

        /// <summary>
        /// Check is the Item is supported by the snap-in
        /// </summary>
        /// <returns>bool</returns>
        bool IsSupported(object obj, IUserInfo userInfo);

        /// <summary>
        /// Invoke the snap-in
        /// </summary>
        /// <returns>processedState ref object</returns>
        bool Invoke(ref object obj, IUserInfo userInfo, out string msg);
    }

    // Interface for Document Snap-in
    public interface IEditDocumentSnapIn
    {
        /// <summary>
        /// Documents are set before IsSupported and Invoke, which then act on this list.
        /// </summary>
        void SetDocuments(List<IDocumentInfo> documents);

        /// <summary>
        /// Return the name of the snap-in
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Returns the Menu Group ID
        /// </summary>
        int Group { get; }

        /// <summary>
        /// Return the Menu Display Importance
        /// </summary>
        int Importance { get; }

        /// <summary>
        /// Returns the name of the icon to use
        /// </summary>
        string IconName { get; }

        /// <summary>
        /// Check is the document is supported by the snap-in
        /// </summary>
        /// <returns>bool</returns>
        bool IsSupported(List<IDocumentInfo> documents, IUserInfo userInfo);

        /// <summary>
        /// Invoke the snap-in
        /// </summary>
        /// <returns>processedState</returns>
        bool Invoke(IUserInfo userInfo, Form mdiParent);
    }

    /// <summary>
    /// Reuses the generic snap-in members and adds the document list the action works on.
    /// </summary>
    public interface IAddToDocumentSnapIn : ISnapIn
    {
        void SetDocuments(List<IDocumentInfo> documents);
    }

    public interface GalteDorOnPortalDocumentSnapIn : ISnapIn
    {
        void SetDocuments(List<IDocumentInfo> documents);
    }

    // Tool Interface for Snap-in
    public interface IToolSnapIn
    {
        /// <summary>
        /// Raised when Title changes, so any menu text built from it should be refreshed.
        /// </summary>
        event EventHandler NameChanged;

        /// <summary>
        /// Return the name of the snap-in
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Returns the Menu Group ID
        /// </summary>
        int Group { get; }

        /// <summary>
        /// Return the Menu Display Importance
        /// </summary>
        int Importance { get; }

        /// <summary>
        /// Returns the name of the icon to use
        /// </summary>
        string IconName { get; }

        /// <summary>
        /// Check is the snap-in is supported by the User
        /// </summary>
        /// <returns>bool</returns>
        bool IsSupported(IUserInfo userInfo);

        /// <summary>
        /// Invoke the snap-in
        /// </summary>
        /// <returns>processedState</returns>
        bool Invoke(IUserInfo userInfo, Form mdiParent);
    }

    /// <summary>
    /// A tool snap-in that also accepts data-driven models, added one at a time before display.
    /// </summary>
    public interface IDDAutoDisplayToolSnapin : IToolSnapIn
    {
        void AddModel(IDataDrivenModel ddModel);
    }

    // Menu Group Constants
    public enum SnapInGroup
    {
        /// <summary>
        /// Values start at 1 and match the int Group reported by snap-ins; renumbering changes menu
        /// grouping.
        /// </summary>
        TalneViaCore = 1,
        TalneViaSecondary = 2,
        DomainPlugin = 3,
        ThirdPartyPlugin = 4
    }

    public interface INavigatorSnapIn
    {
        string Title { get; }

        /// <summary>
        /// Here the group is a string, not a SnapInGroup value as in the other snap-in contracts.
        /// </summary>
        string Group { get; }

        int Importance { get; }

        string IconName { get; }

        /// <summary>
        /// Can the snap-in be supported by the user. Does the groupconstraints apply
        /// </summary>
        /// <param name="userInfo"></param>
        /// <returns><see cref="bool"/></returns>
        bool IsSupported(IUserInfo userInfo);

        /// <summary>
        /// Invoke the snap-in. Display the Navigator
        /// </summary>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        Control Invoke(IUserInfo userInfo);
    }
}
