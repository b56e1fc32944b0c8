/*
 * Configures the file-to-folder distributor. InitView fills the read-only folder box and a context
 * label from the arguments, and GetConfig turns the box's trimmed text into a
 * FileToDistributorConfig. The folder starts as "Accounts" and may be replaced from the
 * DirectoryMap of the global Filing configuration. The injected ModuleServices and
 * ConfigurationService must be set before InitView runs.
 */
using DevExpress.XtraEditors;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.SmartClient.Infrastructure.Module.Constants;
using LANBEREX.WebService.ServiceContracts;
using static CMS.EvlaLin.UI.Services.FileToDistributor;
using IxmeVex.Jalravel.Interface.Config;
using IxmeVex.Jalravel.Interface.Constants;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using System;
using System.Collections.Generic;
namespace CMS.EvlaLin.UI.Views.DistributionView
{
    public partial class FileToDistributorConfigView : BaseView, IDistributorConfigUI
    {
        public FileToDistributorConfigView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// With null args the box keeps the default and the label stays hidden.
        /// </summary>
        public void InitView(IDictionary<string, object> args)
        {
            string folderName = DefaultFilingFolder;
            this.folderNameTextEdit.Text = folderName;
            if (args != null)
            {
                long id;
                // A MatterID that parses as a long takes precedence over ClientID; a value that
                // does not parse falls through to the next check, and with neither the label stays
                // hidden.
                if (args.ContainsKey(DistributionItemArgKey.MatterID) && long.TryParse(args[DistributionItemArgKey.MatterID].ToString(), out id))
                {
                    this.descriptionLabelControl.Visible = true;
                    var matter = ModuleServices.GetMatterByID(id);
                    this.descriptionLabelControl.Text = string.Format("in Matter {0} ", matter.DisplayName);
                }
                else if (args.ContainsKey(DistributionItemArgKey.ClientID) && long.TryParse(args[DistributionItemArgKey.ClientID].ToString(), out id))
                { 
                    this.descriptionLabelControl.Visible = true;
                    var client = ModuleServices.GetClientByID(id);
                    this.descriptionLabelControl.Text = string.Format("in Client {0} ", client.FullName);
                }

                // The configuration and its map are consulted only when the item type is given;
                // otherwise the default set at the start stays.
                if (args.ContainsKey(DistributionItemArgKey.DistributableItemType))
                {
                    FilingConfig config;
                    // Any failure reading or unpacking the configuration falls back to a new
                    // FilingConfig instead of stopping the view.
                    try
                    {
                        config = ConfigurationService.GetConfig(LANBEREX.Infrastructure.Domain.Constants.ConfigScopeType.Global, "config://CMS.EvlaLin.UI.ConfigView/Filing", "Global", null)
                                .ConfigData.Unpack<FilingConfig>();                    
                    }
                    catch
                    {
                        config = new FilingConfig();
                    }
                    if (config.DirectoryMap != null)
                    {
                        // Lookup order: the item type's own non-empty entry; else, if a MatterID
                        // key exists at all (parseable or not), the "Matter" entry; else the
                        // "Client" entry. An empty or missing entry at the chosen step keeps the
                        // default and does not fall through to a later step. Example: type
                        // "Invoice" mapped to "", MatterID present, and "Matter" mapped to "Bills"
                        // gives "Bills".
                        if (args.ContainsKey(DistributionItemArgKey.DistributableItemType) && 
                            config.DirectoryMap.ContainsKey(args[DistributionItemArgKey.DistributableItemType] as string) && 
                            !string.IsNullOrEmpty(config.DirectoryMap[args[DistributionItemArgKey.DistributableItemType] as string]))
                        {
                            folderName = config.DirectoryMap[args[DistributionItemArgKey.DistributableItemType] as string];
                        }
                        else if (args.ContainsKey(DistributionItemArgKey.MatterID))
                        {
                            if (config.DirectoryMap.ContainsKey(DistributionItemContext.Matter.ToString()))
                            {                            
                                if(!string.IsNullOrEmpty(config.DirectoryMap[DistributionItemContext.Matter.ToString()]))
                                {
                                    folderName = config.DirectoryMap[DistributionItemContext.Matter.ToString()];
                                }                           
                            }
                        }
                        else if (!args.ContainsKey(DistributionItemArgKey.MatterID))
                        {
                            if (config.DirectoryMap.ContainsKey(DistributionItemContext.Client.ToString()))
                            {
                                if (!string.IsNullOrEmpty(config.DirectoryMap[DistributionItemContext.Client.ToString()]))
                                {
                                    folderName = config.DirectoryMap[DistributionItemContext.Client.ToString()];
                                }
                            }
                        }
                    }
                    this.folderNameTextEdit.Text = folderName;
                }
            }
        }

        /// <summary>
        /// Explicit implementation so the distributor interface's Validate runs the base view's
        /// validation.
        /// </summary>
        bool IDistributorConfigUI.Validate()
        {
            return base.Validate();
        }

        public LANBEREX.SmartClient.Infrastructure.Interface.Services.IDistributorConfig GetConfig()
        {
            // Only the trimmed folder text is carried over; the constructor argument is null.
            return new FileToDistributorConfig(null)
            {
                DirectoryName = this.folderNameTextEdit.Text.Trim(),
            };
        }

        /// <summary>
        /// Kept when no argument or map entry overrides it.
        /// </summary>
        const string DefaultFilingFolder = "Accounts";

        [ServiceDependency]
        public LANBEREX.SmartClient.BusinessCore.Interface.Services.IBusinessCoreClientService ModuleServices { get; set; }

        [ServiceDependency]
        public IConfigurationService ConfigurationService { get; set; }
    }
}
