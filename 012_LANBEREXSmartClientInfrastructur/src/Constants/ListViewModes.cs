namespace LANBEREX.SmartClient.Infrastructure.Interface.Constants
{
	public enum ListViewModes
	{
		/// <summary>
		/// ManageMode has value 0, so it is the default.
		/// </summary>
		ManageMode,
		HostedManageMode,
		SelectSingleMode,
		SelectMultipleMode,
		SelectMultipleTabMode,
		SideBarSelectMode,
		Single = SelectSingleMode,
		SingleSelect = SelectSingleMode,
		ByTreeSelect = SelectSingleMode,
		Selector = SelectSingleMode,
		MultiSelect = SelectMultipleMode,
		SelectMany = SelectMultipleMode,
		ByTreeMultipleSelect = SelectMultipleMode,
		MultipleSelector = SelectMultipleMode,
		Browse = ManageMode,
		ByTree = ManageMode,
		Manage = ManageMode,
		Default = ManageMode,
		Details = ManageMode,
		ListView = ManageMode,
		Edit = ManageMode,
		ClientsMatters = HostedManageMode,
		ContextMode = HostedManageMode,
		GroupByModeCase = HostedManageMode,
		SemiDynamic = HostedManageMode,
		Select = SelectSingleMode,
		Add = SelectSingleMode,
		EntitySelectorView = SelectSingleMode,
		ForeignSelector = SelectSingleMode,
		// the views of another version that keep their own list of chosen items beside the found ones
		SearchAndSelect = 6,
		ItemWithMulitpleSelection = 7,
		BulkPayment = 8,
		QuickListSelectable = 9,
		// the Irish interest-to-trust view (104) lists the found matters with its own list to post
		SearchingOnly = 10,
		// 107's time entry list in generate mode adds no ribbon items of its own
		Generate = 11,
		// 107's office-to-trust transfer list shows its ribbon buttons as icons alone
		NoTextOnlyIcons = 12,
		// 107's lodgement list searches only when asked
		OnDemand = 13
	}
}
