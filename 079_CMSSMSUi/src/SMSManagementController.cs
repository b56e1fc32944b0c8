/*
 * Drives the SMS management screen. The controller subscribes to the view's page-selection and
 * close events in its constructor. LoadInitialView then sets the heading, sets up the sent-items
 * view and loads its first page, and selecting the sent-messages page later loads that first page
 * again.
 */
using System;
using log4net;
using CMS.SMS.Shared;

namespace CMS.SMS.Ui
{
    public class SMSManagementController : ISMSManagementController
    {
        #region Variables

        private ISMSManagementView _view = null;
        private ISMSSender _sender = null;
        private ILog _logger = null;

        #endregion

        #region Constructor

        public SMSManagementController(ISMSManagementView view, ISMSSender sender, ILog logger)
        {
            _view = view;
            _sender = sender;
            _logger = logger;

            // A null view fails here at subscription, and no view events reach this controller
            // before this point.
            _view.PageSelected += new Action<SMSManagementViewPages>(OnViewPageSelected);
            _view.CloseClicked += new Action(OnViewCloseClicked);
        }

        #endregion

        #region ISMSManagementController implementation

        public void LoadInitialView()
        {
            _view.SetTitle("SMS Management");
            _view.SetDescription("View sent SMS messages and SMS account information");

            // InitializeView runs only here; later page selections call LoadFirstPage alone and
            // rely on this one-time setup.
            _view.SentItemsView.InitializeView();
            _view.SentItemsView.LoadFirstPage();
        }

        #endregion

        #region Private functions

        private void OnViewPageSelected(SMSManagementViewPages viewPage)
        {
            // Only the sent-messages page reacts, and reselecting it goes back to page one. Any
            // other page is ignored.
            switch (viewPage) {
                case (SMSManagementViewPages.SentMessages):
                    _view.SentItemsView.LoadFirstPage();
                    break;
                default:
                    break;
            }
        }

        private void OnViewCloseClicked()
        {
            _view.CloseView();
        }
        #endregion
    }
}
