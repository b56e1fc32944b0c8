/*
 * Declares an internal enum for four kinds of membership change between groups and members.
 */
using LANBEREX.Infrastructure.Interface;
using System.Windows.Forms;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using DevExpress.XtraEditors;
using DevExpress.Utils.Menu;
using System.Xml.Serialization;
using System.Security.Cryptography;
using DevExpress.XtraGrid.Views.Base;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.Exceptions;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    /// <summary>
    /// GroupAddedTo and GroupRemovedFrom describe the member's side, and AddedMember and
    /// RemovedMember the group's side. With no explicit values, they number 0 to 3 in declaration
    /// order.
    /// </summary>
    internal enum AssociationType { GroupAddedTo, GroupRemovedFrom, AddedMember, RemovedMember }
    
}
