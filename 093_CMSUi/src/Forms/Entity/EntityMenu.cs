/*
 * Menu commands for an entity list, each a MenuItem bound to one EntityContextControl. On click, a
 * command reads the control's selected entity info or descriptor, then calls entity actions,
 * sessions or forms. When something is created, the result is handed back through control.Add. The
 * New and Save As commands build one child item per aggregated entity model when they are
 * constructed, so their submenus reflect the models and rights present at that moment. Save As
 * links the new instance to the selected entity, fills in the remaining attributes through a form,
 * then creates, notifies and adds the result. Delete removes the entity's involvements first, then
 * the entity itself, then its grid row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Archive.Beta;
using CMS.Ui.Desktop;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.DataDriven.Hooks;
using CMS.Ui.DataDriven.Render;
using CMS.Ui.Forms.DataDriven;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Business.Notification;

namespace CMS.Ui.Forms.Entity
{
    /// <summary>
    /// Builds the "New" submenu with one child per aggregated entity model that the logged-on user
    /// may create.
    /// </summary>
    public class NewEntityMenuCommand : MenuItem
    {
        private EntityContextControl control = null;

        public NewEntityMenuCommand(EntityContextControl control)
        {
            Text = "New";

            this.control = control;

            // A non-null extending model on the search control limits the submenu to that one
            // model, compared by reference. A null extending model offers every model that passes
            // the authorisation check.
            IDataDrivenModel extendingModel = control.SearchControl.ExtendingModel;

            foreach (IDataDrivenModel model in EntityUtil.AggregateModels(KnownDataDrivenEntities.ENTITY, false))
            {
                if (AuthorisedToCreate(model) && (null == extendingModel || model == extendingModel))
                {
                    MenuItems.Add(new CreateNewEntityMenuCommand(control, model));
                }
            }
        }

        /// <summary>
        /// Reads the "cms.imanage.cancelled" setting, which defaults to false when absent. When the
        /// setting is true, it warns the user and returns false, and callers must stop before doing
        /// any work.
        /// </summary>
        public static bool iManageAllowed()
        {
            bool isiManageCancelled = CMSConfigurationSettings.GetConfigBoolean("cms.imanage.cancelled", false);

            if (isiManageCancelled)
            {
                MessageBox.Show("This feature is not available whilst you are not logged into iManage.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the client model, matched by name ignoring case, is checked against the "Clients"
        /// role for CREATE on the logged-on user, and every other model returns true. A denial
        /// arrives as NotAuthorizedException and becomes false; any other exception propagates out
        /// of the constructor.
        /// </summary>
        private bool AuthorisedToCreate(IDataDrivenModel model)
        {
            try
            {
                if (string.Compare(model.ModelName, KnownDataDrivenEntities.CLIENT, true) == 0)
                {
                    RoleController.Instance.Check("Clients", new string[] { "CREATE" }, Authentication.Instance.LoggedOnUser.ID);
                }

                return true;
            }
            catch (NotAuthorizedException)
            {
                return false;
            }
        }

        /// <summary>
        /// Child of the New submenu that creates one instance of the model it was built for.
        /// </summary>
        private class CreateNewEntityMenuCommand : MenuItem
        {
            private EntityContextControl control = null;
            private IDataDrivenModel model = null;

            public CreateNewEntityMenuCommand(EntityContextControl control, IDataDrivenModel model)
            {
                Text = model.ModelName;

                this.control = control;
                this.model = model;
            }

            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);

                // The iManage gate runs before any instance is made, so a cancelled session
                // creates nothing.
                if (!NewEntityMenuCommand.iManageAllowed())
                {
                    return;
                }

                // A null result from NewAction leaves the control unchanged.
                IDataDrivenInfo drivenInfo = EntityActions.NewAction(model, "Save");

                if (null != drivenInfo)
                {
                    control.Add(drivenInfo, false);
                }
            }
        }
    }

    /// <summary>
    /// Opens the selected entity through EntityActions; nothing happens when no entity is selected.
    /// </summary>
    public class OpenEntityMenuCommand : MenuItem
    {
        private EntityContextControl control = null;

        public OpenEntityMenuCommand(EntityContextControl control)
        {
            Text = "Open";

            this.control = control;
        }

        protected override void OnClick(EventArgs e)
        {
            IDataDrivenInfo drivenInfo = control.SelectedEntityInfo;

            if (null != drivenInfo)
            {
                EntityActions.OpenAction(ref drivenInfo, "Save");
            }
        }
    }

    /// <summary>
    /// Opens the document explorer on a descriptor of the selected entity; with no selection
    /// nothing opens.
    /// </summary>
    public class EntityDocumentsMenuCommand : MenuItem
    {
        private EntityContextControl control = null;

        public EntityDocumentsMenuCommand(EntityContextControl control)
        {
            Text = "Document Explorer";

            this.control = control;
        }

        protected override void OnClick(EventArgs e)
        {
            IDataDrivenInfo drivenInfo = control.SelectedEntityInfo;

            if (null != drivenInfo)
            {
                DocumentExplorerForm.ShowInstance(new DataDrivenInfoDescriptor(drivenInfo, false));
            }
        }
    }

    /// <summary>
    /// Shows conflict checks for the selected entity in an MDI child form. The item is visible only
    /// while the ConflictCheck model is in the model cache.
    /// </summary>
    public class EntityConflictChecksMenuCommand : MenuItem
    {
        private EntityContextControl control = null;

        public EntityConflictChecksMenuCommand(EntityContextControl control)
        {
            Text = "Show Conflict Checks";

            this.control = control;

            Visible = (null != DDMdlCache.Instance.GetModel("ConflictCheck"));
        }

        protected override void OnClick(EventArgs e)
        {
            IDataDrivenInfo drivenInfo = control.SelectedEntityInfo;

            if (null != drivenInfo)
            {
                ConflictCheckForm form = new ConflictCheckForm();

                // Filters the ConflictCheck search to rows whose "Entity" attribute SQL column
                // equals the selected entity's ID, joined with " AND ". With SearchOnLoad set,
                // only that entity's checks appear when the form loads.
                form.MandatoryParameters = new List<DDQueryParameter>(new DDQueryParameter[] { new DDQueryParameter(EntityUtil.GetAttribute("Entity", DDMdlCache.Instance.GetModel("ConflictCheck"), false).SqlName, drivenInfo.ID, " AND ", " = ") });
                form.Model = "ConflictCheck";
                form.SearchOnLoad = true;
                form.Text = string.Format("{0} - Conflict Checks for '{1}'", DomainManager.Instance.Domain, drivenInfo.Name);
                form.MdiParent = DesktopMdiParent.Instance.MdiParent;
                form.Show();
            }
        }
    }

    /// <summary>
    /// Starts a conflict check, hidden unless the ConflictCheck model is cached.
    /// </summary>
    public class NewEntityConflictCheckMenuCommand : MenuItem
    {
        private EntityContextControl control = null;

        public NewEntityConflictCheckMenuCommand(EntityContextControl control)
        {
            Text = "New Conflict Check";

            this.control = control;

            Visible = (null != DDMdlCache.Instance.GetModel("ConflictCheck"));
        }

        protected override void OnClick(EventArgs e)
        {
            IDataDrivenInfo drivenInfo = control.SelectedEntityInfo;

            if (null != drivenInfo)
            {
                // Passes the entity's "Preferred Name" attribute value as the name, falling back
                // to the entity's Name when that attribute gives none.
                EntityConflictCheckUtil.RunConflictCheck(drivenInfo, EntityUtil.GetAttributeValue<string>("Preferred Name", drivenInfo, drivenInfo.Name), string.Empty, string.Empty, false);
            }
            else
            {
                // With no selection, a null info and empty strings are passed with the final flag
                // set to true.
                EntityConflictCheckUtil.RunConflictCheck(drivenInfo, string.Empty, string.Empty, string.Empty, true);
            }
        }
    }

    /// <summary>
    /// Copies the selected entity with OneToManyHelper.Clone. The copy goes through NewAction by
    /// reference and is added to the control only when NewAction returns true.
    /// </summary>
    public class CopyEntityMenuCommand : MenuItem
    {
        private EntityContextControl control = null;

        public CopyEntityMenuCommand(EntityContextControl control)
        {
            Text = "Copy";

            this.control = control;
        }

        protected override void OnClick(EventArgs e)
        {
            IDataDrivenInfo drivenInfo = OneToManyHelper.Clone(control.SelectedEntityInfo);

            if (null != drivenInfo)
            {
                if (EntityActions.NewAction(ref drivenInfo, "Save"))
                {
                    control.Add(drivenInfo, false);
                }
            }
        }
    }

    /// <summary>
    /// Same flow as Copy, but the entity is duplicated with OneToManyHelper.CloneAll.
    /// </summary>
    public class CopyAllEntityMenuCommand : MenuItem
    {
        private EntityContextControl control = null;

        public CopyAllEntityMenuCommand(EntityContextControl control)
        {
            Text = "Copy All";

            this.control = control;
        }

        protected override void OnClick(EventArgs e)
        {
            IDataDrivenInfo drivenInfo = OneToManyHelper.CloneAll(control.SelectedEntityInfo);

            if (null != drivenInfo)
            {
                if (EntityActions.NewAction(ref drivenInfo, "Save"))
                {
                    control.Add(drivenInfo, false);
                }
            }
        }
    }

    /// <summary>
    /// Builds the "Save As" submenu with one child per aggregated entity model. Unlike New, there
    /// is no authorisation filter and no extending-model filter.
    /// </summary>
    public class SaveAsEntityMenuCommand : MenuItem
    {
        private EntityContextControl control = null;

        public SaveAsEntityMenuCommand(EntityContextControl control)
        {
            Text = "Save As";

            this.control = control;

            foreach (IDataDrivenModel model in EntityUtil.AggregateModels(KnownDataDrivenEntities.ENTITY, false))
            {
                MenuItems.Add(new _SaveAsEntityMenuCommand(control, model));
            }
        }

        private class _SaveAsEntityMenuCommand : MenuItem
        {
            private EntityContextControl control = null;
            private IDataDrivenModel model = null;

            public _SaveAsEntityMenuCommand(EntityContextControl control, IDataDrivenModel model)
            {
                Text = string.Format(model.ModelName);

                this.control = control;
                this.model = model;
            }

            /// <summary>
            /// Steps in order: make an instance, run pre-create hooks, link the selected entity,
            /// optionally ask about a duplicate client, collect the remaining attributes in a form,
            /// then create.
            /// </summary>
            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);

                // A null instance ends the click silently, before any hook runs.
                IDataDrivenInfo info = model.MakeInstance(true);

                if (null == info)
                {
                    return;
                }

                // Only hooks of type IDDGuiCrudHook run. A failure reports an error and stops
                // before any attribute is set.
                bool result = DDHooksHelper.RunPreCreateHooks(info, Authentication.Instance.LoggedOnUser, typeof(IDDGuiCrudHook));

                if (!result)
                {
                    MessageBox.Show(string.Format("Failed to pre create the {0}.", model.ModelName), string.Format("{0} - Create {1} Error", DomainManager.Instance.Domain, model.ModelName), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                bool involved = false;
                IDataDrivenInfo involvementInfo = null;
                string involvementInvolvedClients = string.Empty;
                List<string> attributeSubset = new List<string>();

                // The first attribute whose UI control has a "model" setting equal to the entity
                // model, ignoring case, becomes the involvement link. Every other attribute,
                // including later matching ones, goes into attributeSubset for the form.
                foreach (IDataDrivenAttribute attribute in info.Attributes)
                {
                    if (!involved
                        && null != attribute.Model.UiControl
                        && attribute.Model.UiControl.Attributes.ContainsKey("model")
                        && string.Compare(attribute.Model.UiControl.Attributes["model"] as string, KnownDataDrivenEntities.ENTITY, true) == 0)
                    {
                        // The link value is a new one-to-many collection created with INVALID_ID
                        // that holds just the involved entity.
                        OneToManyCollection type = new OneToManyCollection(CMS.Business.Util.InfoBase.INVALID_ID);

                        // When the selected entity is also the selected master entity, the
                        // master's info is used. If that info is null, the code falls back to the
                        // selected entity's info.
                        involvementInfo = (control.SelectedMasterEntity == control.SelectedEntity) ? control.SelectedMasterEntityInfo : control.SelectedEntityInfo;

                        if (null == involvementInfo)
                        {
                            involvementInfo = control.SelectedEntityInfo;
                        }

                        type.Add(involvementInfo);

                        attribute.Value = type;

                        // Keeps the link attribute's name for the duplicate-client lookup below.
                        involvementInvolvedClients = attribute.Model.Name;

                        involved = true;
                    }
                    else
                    {
                        attributeSubset.Add(attribute.Model.Name);
                    }
                }

                // A duplicate client is only checked when an involvement was set from a selected
                // entity. Here involvementInfo is non-null and involvementInvolvedClients holds the
                // attribute name.
                if (involved && null != involvementInfo && (model.ModelName == "Client"))
                {
                    // Passes the involved entity's ID attribute as a string, together with the
                    // link attribute name. A true result means a client already exists for that
                    // entity, and answering No to the prompt abandons the creation.
                    bool isClientAlreadyCreated = ClientMgmtSession.Session.IsEnitySelfClient((involvementInfo["ID"].Value).ToString(), involvementInvolvedClients);

                    if (isClientAlreadyCreated)
                    {
                        if (MessageBox.Show(string.Format("A Client by the name of '{0}' has already been created.Are you sure the client you are creating is a new one?", involvementInfo.Name),
                            DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return;
                        }
                    }
                }

                // With attributes left besides the link, a modal DataDrivenForm limited to them
                // edits the instance. With none left, the instance is created straight away with
                // only the link set.
                if (0 != attributeSubset.Count)
                {
                    using (DataDrivenForm form = new DataDrivenForm())
                    {
                        form.AttributeSubset = attributeSubset;
                        form.DataDrivenInfo = info;
                        form.StartPosition = FormStartPosition.CenterParent;
                        form.AcceptEnabled = true;

                        // Cancel abandons the creation. Any other result is passed to OnFormClosed
                        // inside the using block, so the form's DataDrivenInfo is read before the
                        // form is disposed.
                        if (form.ShowDialog() == DialogResult.Cancel)
                        {
                            return;
                        }

                        OnFormClosed(form, new FormClosedEventArgs(CloseReason.UserClosing));
                    }
                }
                else
                {
                    Create(info);
                }
            }

            private void OnFormClosed(object sender, FormClosedEventArgs e)
            {
                // The sender must be a DataDrivenForm; any other sender leaves form null and the
                // next line throws.
                DataDrivenForm form = sender as DataDrivenForm;

                form.FormClosed -= OnFormClosed;

                if (form.DialogResult == DialogResult.OK)
                {
                    Create(form.DataDrivenInfo);
                }
            }

            /// <summary>
            /// Creates the instance and, on success, announces it and adds it to the control.
            /// Client instances go through the client management session and all others through the
            /// entity session. Both calls take the info by reference, so the reassignment keeps
            /// whatever instance the session returns.
            /// </summary>
            private void Create(IDataDrivenInfo info)
            {
                bool create = true;

                if(info is IClientInfo)
                {
                    IClientInfo clientInfo = info as IClientInfo;

                    create = ClientMgmtSessionSingleton.Session.CreateClient(ref clientInfo, Authentication.Instance.LoggedOnUser);

                    info = clientInfo;
                }
                else
                {
                    create = EntityUtil.Instance.Session.Create(ref info);
                }

                if (create)
                {
                    // A local CREATE notification is raised before the post-create hooks run. If a
                    // hook fails, the entity already exists but is not added to the control.
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(info.ModelId, NotificationType.CREATE, info));

                    bool result = DDHooksHelper.RunPostCreateHooks(info, Authentication.Instance.LoggedOnUser, typeof(IDDGuiCrudHook));

                    if (!result)
                    {
                        MessageBox.Show(string.Format("Failed to post create the {0}.", model.ModelName), string.Format("{0} - Create {1} Error", DomainManager.Instance.Domain, model.ModelName), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // Blocks the calling thread for 1000 ms before the new entity is added to the
                    // control.
                    System.Threading.Thread.Sleep(1000);

                    control.Add(info, true);
                }
                else
                {
                    MessageBox.Show(string.Format("Failed to create the {0}.", model.ModelName), string.Format("{0} - Create {1} Error", DomainManager.Instance.Domain, model.ModelName), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }

    /// <summary>
    /// Deletes the selected entity after its involvements. Deletion proceeds only if every
    /// involvement belongs to a deletable model and every involvement delete succeeds.
    /// </summary>
    public class DeleteEntityMenuCommand : MenuItem
    {
        private EntityContextControl control = null;

        public DeleteEntityMenuCommand(EntityContextControl control)
        {
            Text = "Delete";

            this.control = control;
        }

        protected override void OnClick(EventArgs e)
        {
            try
            {
                // The wait cursor is reset in the finally block, so every early return restores
                // it.
                Cursor.Current = Cursors.WaitCursor;

                IDataDrivenEntityInfoDescriptor entityDescriptor = control.SelectedEntity;

                if (null == entityDescriptor)
                {
                    return;
                }

                // Only descriptors whose ModelId is the entity model, compared ignoring case, can
                // be deleted here; any other model is refused with a warning.
                if (string.Compare(entityDescriptor.ModelId, KnownDataDrivenEntities.ENTITY, true) != 0)
                {
                    MessageBox.Show(string.Format("It is not possible to delete '{0}' as it is a '{1}'.", entityDescriptor.Name, entityDescriptor.ModelId), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                List<EntityInvolvement> inolvement = EntityUtil.Instance.FindEntityInvolvement(entityDescriptor);

                // The cursor is reset before any message box can appear.
                Cursor.Current = Cursors.Default;

                List<EntityInvolvement> deletable = new List<EntityInvolvement>();

                // An entity with no involvements skips these checks and goes straight to the
                // confirmation with nothing else to delete.
                if (0 != inolvement.Count)
                {
                    bool allDeletable = true;
                    List<IDataDrivenModel> notAllowedModels = new List<IDataDrivenModel>();
                    List<IDataDrivenModel> allModels = EntityUtil.AggregateModels(KnownDataDrivenEntities.ENTITY, true);
                    List<IDataDrivenModel> allowedModes = new List<IDataDrivenModel>(new IDataDrivenModel[] { DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT) });

                    foreach (EntityInvolvement involvement in inolvement)
                    {
                        IDataDrivenModel model = DDMdlCache.Instance.GetModel(involvement.ModelName);

                        // A model missing from the cache aborts the whole delete, including
                        // involvements already judged deletable.
                        if (null == model)
                        {
                            allDeletable = false;
                            MessageBox.Show(string.Format("Cannot find the model '{0}' in order to verify it is possible to delete '{1}'", involvement.ModelName, entityDescriptor.Name), string.Format("{0} - Delete '{1}'", DomainManager.Instance.Domain, entityDescriptor.Name), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        // An involvement blocks the delete when its model is outside the
                        // aggregated entity models or is the Client model. Each blocking model is
                        // listed once however many involvements use it.
                        if (!allModels.Contains(model) || allowedModes.Contains(model))
                        {
                            allDeletable = false;

                            if (!notAllowedModels.Contains(model))
                            {
                                notAllowedModels.Add(model);
                            }
                        }
                        else
                        {
                            deletable.Add(involvement);
                        }
                    }

                    if (!allDeletable)
                    {
                        // Joins model names with ", " and puts " and " before the last one. For A,
                        // B and C: i=0 appends 'A', i=1 appends ", 'B'", and i=2 is the last so it
                        // appends " and 'C'", giving 'A', 'B' and 'C'.
                        StringBuilder namesBuilder = new StringBuilder();

                        for (int i = 0; i < notAllowedModels.Count; i++)
                        {
                            if (namesBuilder.Length != 0)
                            {
                                namesBuilder.Append(i == notAllowedModels.Count - 1 ? " and " : ", ");
                            }

                            namesBuilder.Append(string.Format("'{0}'", notAllowedModels[i].ModelName));
                        }

                        MessageBox.Show(string.Format("Please remove the {0} involvement before attempting to delete '{1}'.", namesBuilder, entityDescriptor.Name), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                if (MessageBox.Show(string.Format("Are you sure you want to delete '{0}'", entityDescriptor.Name), DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                // Involvements are deleted one at a time. After a failure, answering No returns at
                // once and keeps the earlier deletions, while Yes continues but clears the flag,
                // so the entity itself is then kept.
                bool delete = true;

                foreach(EntityInvolvement involvement in deletable)
                {
                    if(!EntityUtil.Instance.Session.Delete(involvement.ModelName, involvement.Id))
                    {
                        if (MessageBox.Show(string.Format("Failed to delete '{0}' involvement, do you want to continue?", involvement.ModelName), string.Format("{0} - Delete {1}", DomainManager.Instance.Domain, entityDescriptor.Name), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return;
                        }

                        delete = false;
                    }
                }

                // The entity is deleted only when every involvement delete succeeded.
                if(!delete)
                {
                    return;
                }
                else if (!EntityUtil.Instance.Session.Delete(entityDescriptor.ModelId, entityDescriptor.ID))
                {
                    MessageBox.Show(string.Format("'{0}' cannot be deleted as this time", entityDescriptor.Name), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Finds the first grid row whose entity ID matches. The foreach casts each element
                // to EntityGridRow, so an element of any other IEntityGridRow type throws
                // InvalidCastException.
                EntityGridRow row = null;

                foreach (EntityGridRow gridRow in control.DataSource)
                {
                    if (gridRow.Entity.ID == entityDescriptor.ID)
                    {
                        row = gridRow;
                        break;
                    }
                }

                // The focused handle is read before DataSource is reassigned. Afterwards focus
                // moves one row up, so removing the row at handle 3 focuses handle 2, and removing
                // handle 0 sets -1.
                int position = control.FocusedRowHandle;

                if (null != row)
                {
                    List<IEntityGridRow> list = control.DataSource;

                    list.Remove(row);

                    control.DataSource = list;

                    control.FocusedRowHandle = position - 1;
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }

    /// <summary>
    /// Builds a "Print" submenu holding two PrintSearchResultsMenuCommand items, one constructed
    /// with true and one with false.
    /// </summary>
    public class PrintMenuCommand : MenuItem
    {
        public PrintMenuCommand(EntityContextControl control)
        {
            Text = "Print";

            MenuItems.Add(new PrintSearchResultsMenuCommand(control, true));
            MenuItems.Add(new PrintSearchResultsMenuCommand(control, false));
        }
    }
}
