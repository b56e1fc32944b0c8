/*
 * Names of the UI extension sites where menus, toolbars, ribbon groups, status bar areas and the
 * options view are attached. Each constant's value matches its name, apart from the bracketed path
 * entries and ManagementRibbonSettingsGroup.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.Constants
{
    public class UIExtensionSiteNames
	{
		public const string MainMenu = "MainMenu";
		public const string ApplicationMenu = "ApplicationMenu";
		public const string ConnectionStatusMenu = "ConnectionStatusMenu";
		public const string ManagementRibbonGroups = "ManagementRibbonGroups";
        /// <summary>
        /// The bracketed Name[Page].Name[PageGroup] form differs from the plain names around it. As
        /// with HomeCommonButtons, only the exact string matters.
        /// </summary>
        public const string ManagementSecurityButtons = "Management[Page].Security[PageGroup]";
        public const string SystemAdminRibbonGroups = "SystemAdminRibbonGroups";
		public const string ContextualMainMenu = "ContextualMainMenu";
		public const string ContextualStatusBar = "ContextualStatusBar";
		public const string ContextualRibbonTabPage = "ContextualRibbonTabPage";
		public const string LawyerHomeGroups = "LawyerHomeGroups";
	    public const string HomeCommonButtons = "Home[Page].Common[PageGroup]";
		public const string MainToolbar = "MainToolbar";
		public const string HeaderToolbar = "HeaderToolbar";
		public const string MainStatus = "MainStatus";
		public const string OptionsView = "OptionsView";
		public const string MainMenuFileMenu = "MainMenuFileMenu";
		/// <summary>
		/// The value uses an underscore, ManagementRibbon_SettingsGroup, which the constant name
		/// does not.
		/// </summary>
		public const string ManagementRibbonSettingsGroup = "ManagementRibbon_SettingsGroup";
    }
}
