namespace LANBEREX.SmartClient.Infrastructure.Module
{ 

    /// <summary>
    /// Presenter for the user-management view; it currently adds no behaviour of its own.
    /// </summary>
    public class ManageUsersViewPresenter : Infrastructure.Interface.Presenter<IManageUsersView>
    {
        public override void OnViewReady()
        {            
            base.OnViewReady();
        }

        /// <summary>
        /// Closes the view through the presenter to make sure that
        /// all associated objects are well disposed
        /// </summary>
        public override void OnCloseView()
        {
            // Closing goes through the base presenter.
            base.CloseView();
        }

        public void ShowUser()
        {
        }

    }
}
