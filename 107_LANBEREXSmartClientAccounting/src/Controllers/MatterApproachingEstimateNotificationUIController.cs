/*
 * Supplies the UI behaviour for matter-estimate notifications. The constructor builds one "Open"
 * menu item, and that item is returned both as the only action and as the default open action.
 * Running it asks the action catalog to execute the matter-edit action for the notification's
 * subject ID. The service properties are filled in after construction, so the handler reads them
 * only when it runs.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Infrastructure.Client.Interface;
using IxmeVex.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Controllers
{
    public class MatterApproachingEstimateNotificationUIController : NotificationUIController
    {
        #region Fields

        ActionMenuItem openAction;

        #endregion

        #region Services Dependency

        [ServiceDependency]
        public IActionCatalogService ActionCatalog { get; set; }

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        [ServiceDependency]
        public INotificationService NotificationService { get; set; }

        #endregion

        #region Constructors

        public MatterApproachingEstimateNotificationUIController()
        {
            // The same item instance is handed out on every call, so its Action delegate always
            // points back to this controller.
            openAction = new ActionMenuItem()
            {
                ActionName = "Open",
                Action = OnOpen,
                Glyph = Properties.Resources.book_open,
            };
        }

        #endregion

        #region Event Handlers

        private void OnOpen(UINotification obj)
        {
            // SubjectID is nullable, and reading Value requires the notification to carry a
            // subject.
            long subjectID = obj.SubjectID.Value;
            // Passes the injected WorkItem, this controller as the caller and the matter ID as the
            // argument.
            ActionCatalog.Execute("O:BusinessCore.EditMatter", WorkItem, this, subjectID);
        }

        #endregion

        #region Methods

        public override IList<ActionMenuItem> GetActions(UINotification notification)
        {
            return new ActionMenuItem[] { openAction };
        }

        public override ActionMenuItem GetOpenAction(UINotification notification)
        {
            return openAction;
        }

        #endregion
    }
}
