using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Services;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.WinForms;

namespace LANBEREX.SmartClient.Infrastructure.Library
{
    /// <summary>
    /// The smart client's shell application: it loads the catalog's modules but the add-in hosts' ones; its root
    /// work item offers the services every module stands on
    /// (action catalog, workspace locator, permission registry, entity translation); the client's description
    /// is kept in the application domain for the server; "ApplicationClosing" (cancellable) and
    /// "ApplicationClosed" are announced around the shell's closing.
    /// </summary>
    public abstract class SmartClientApplication<TWorkItem, TShell> : FormShellApplication<TWorkItem, TShell>
        where TWorkItem : WorkItem, new()
        where TShell : Form
    {
        protected override void AddServices()
        {
            base.AddServices();
            RootWorkItem.Services.Remove<IModuleLoaderService>();
            RootWorkItem.Services.AddNew<ShellModuleLoaderService, IModuleLoaderService>();
            AppDomain.CurrentDomain.SetData(AppDomainDataNames.LocalEndPointInfo, GetClientInfo());
            RootWorkItem.Services.AddNew<ActionCatalogService, IActionCatalogService>();
            RootWorkItem.Services.AddNew<WorkspaceLocatorService, IWorkspaceLocatorService>();
            RootWorkItem.Services.AddNew<PermissionsRegistryService, IPermissionsRegistryService>();
            RootWorkItem.Services.AddNew<EntityTranslatorService, IEntityTranslatorService>();
        }

        protected override void AfterShellCreated()
        {
            base.AfterShellCreated();
            Shell.FormClosing += (sender, e) =>
            {
                CancelEventArgs closing = new CancelEventArgs(e.Cancel);
                RootWorkItem.EventTopics["ApplicationClosing"].Fire(this, closing, null, PublicationScope.Global);
                e.Cancel = closing.Cancel;
            };
        }

        protected override void Start()
        {
            base.Start();
            RootWorkItem.EventTopics["ApplicationClosed"].Fire(this, EventArgs.Empty, null, PublicationScope.Global);
        }

        /// <summary>This client: the program's name and version, the user and the machine.</summary>
        protected virtual EndPointInfo GetClientInfo()
        {
            AssemblyName program = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName();
            return new EndPointInfo
            {
                DisplayName = program.Name,
                InternalName = program.Name,
                Version = program.Version.ToString(),
                NetworkInterfaces = NetUtils.GetInterfaces(),
                UserName = Environment.UserName,
                ComputerName = Environment.MachineName
            };
        }
    }
}
