/*
 * Starts workflows automatically when attributes of a data-driven record are touched by a given
 * action. A derived hook passes the touched attribute names to the list-based Instantiate. That
 * method keeps the stored auto-start definitions that match both the action and an attribute, then
 * hands them to the second Instantiate. The second Instantiate runs ThreadSafeInstantiate on a new
 * thread, which chooses an owner, checks each definition's formula, fills the template's role
 * slots from the record's user attributes and asks the workflow session to create the instance.
 * Along this path exceptions are caught and logged, so the caller never sees a failure.
 */
using System;
using System.Linq;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Util;
using System.Collections.Generic;
using System.Threading;
using CMS.Data.Workflow;

namespace CMS.Business.Workflow.AutoStart
{
    public abstract class AAutoStartHook
    {
        /// <summary>
        /// Key into an attribute model's Attributes; a value whose string form equals "True"
        /// (ignoring case) marks that attribute as holding the instance owner.
        /// </summary>
        protected static readonly string INSTANCE_OWNER = "instanceowner";
        /// <summary>
        /// Key into an attribute model's Attributes whose value is compared with the attribute name
        /// stored on an auto-start user.
        /// </summary>
        protected static readonly string ROLE = "role";

        public AAutoStartHook()
        {
        }

        /// <summary>
        /// A null or empty attribute list returns at once. A non-empty overrideModel replaces the
        /// record's model name both in the lookup and in the keys matched below.
        /// </summary>
        protected void Instantiate(List<string> attributes, IDataDrivenInfo info, IDDInfoDescriptor desc, IUserInfo userInfo, AutoStartAction action, string overrideModel = "")
        {
            if (attributes == null || attributes.Count == 0){
                return;
            }

            try
            {
                string modelName = string.IsNullOrEmpty(overrideModel) ? info.Model.ModelName : overrideModel;

                // Candidates are fetched by the model name plus a dot; the exact pair check below
                // still decides which ones are kept.
                List<IAutoStartInfo> infoAudtoStarts = AutoStartPersistence.Instance.Find($"{modelName}.", true);

                // Keys are "Model.attribute" compared ignoring case, so model Contract with
                // attribute owner gives "Contract.owner", which also matches a definition with
                // Model "contract" and Attribute "Owner".
                HashSet<string> attributeSet = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (string attribute in attributes)
                {
                    attributeSet.Add(modelName + "." + attribute);
                }

                //Find auto starts where actions are supported
                List<IAutoStartInfo> autoStarts = new List<IAutoStartInfo>();
                foreach (IAutoStartInfo autoStart in infoAudtoStarts)
                {
                    // A definition is kept only if it lists this action and its model and
                    // attribute pair is among the touched attributes.
                    if (!autoStart.Actions.Contains(action) || !attributeSet.Contains($"{autoStart.Model}.{autoStart.Attribute}"))
                        continue;

                    autoStarts.Add(autoStart);
                }

                if (autoStarts.Count > 0){
                    Instantiate(info, desc, userInfo, autoStarts);
                }
            }
            catch (Exception ex){
                CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns true even when starting the thread fails. The work runs asynchronously, so the
        /// caller cannot learn whether any workflow started.
        /// </summary>
        protected bool Instantiate(IDataDrivenInfo ddInfo, IDDInfoDescriptor infoDes, IUserInfo userInfo, List<IAutoStartInfo> autoStarts)
        {
            if (autoStarts.Count == 0) {
                return true;
            }

            try
            {
                // ParameterizedThreadStart takes a single object, so the arguments are packed in
                // this order; ThreadSafeInstantiate unpacks them by the same indexes.
                object startState = new object[] { ddInfo, infoDes, userInfo, autoStarts };
                new Thread(new ParameterizedThreadStart(ThreadSafeInstantiate)).Start(startState);
            }
            catch(Exception ex)
            {
                CMSLogger.Logger.Error(ex.Message);
            }

            return true;
        }

        protected void ThreadSafeInstantiate(object threadState)
        {
            try{
                object[] objs = threadState as object[];

                IDataDrivenInfo ddInfo = objs[0] as IDataDrivenInfo;
                IDDInfoDescriptor infoDes = objs[1] as IDDInfoDescriptor;
                IUserInfo userInfo = objs[2] as IUserInfo;
                List<IAutoStartInfo> autoStarts = objs[3] as List<IAutoStartInfo>;

                // A missing or wrongly typed element ends the thread without logging.
                if (ddInfo == null || infoDes == null || userInfo == null || autoStarts == null || autoStarts.Count == 0){
                    return;
                }

                // The owner falls back to the acting user when no attribute is flagged as instance
                // owner.
                IUserInfo instanceOwner = GetInstanceOwner(ddInfo);
                if (instanceOwner == null){
                    instanceOwner = userInfo;
                }

                foreach (IAutoStartInfo autoStart in autoStarts)
                {
                    // Reset for each definition, so an owner picked for one definition does not
                    // carry over to the next.
                    IUserInfo autoStartOwner = instanceOwner;
                    IInfo info = ConvertUtil.ToInfo(infoDes);
                    //Calculate formula
                    bool result = true;
                    // When CalculateFormula returns false, this definition is skipped with a
                    // warning and the loop moves on.
                    if (!string.IsNullOrEmpty(autoStart.Formula) && !AutoStartHookFormulaHelper.CalculateFormula(autoStart.Formula, info as IDataDrivenInfo, out result))
                    {
                        CMSLogger.Logger.WarnFormat("This workflow '{0}' cannot be AutoStarted for '{1}' due to incompatibility with the following formula: {2}", autoStart.Template.Name, ddInfo.Name, autoStart.Formula);
                        continue;
                    }

                    // Get all users that are required to instanctiate the workflow
                    List<WorkflowInstanceUser> wfInstUsers = WorkflowUtil.Instance.Session.GetInstanceRoles(autoStart.Template);

                    List<WorkflowInstanceUser> instdUsers = new List<WorkflowInstanceUser>();

                    // Lookup the users in the data based on the attributes in the AutoStart
                    foreach (WorkflowInstanceUser wfU in wfInstUsers)
                    {
                        // Each role slot of the template needs a definition user with the same
                        // role and role id, ignoring case; slots without one are left out of the
                        // instance.
                        IAutoStartUser aSU = GetAutoStartUser(autoStart, wfU.UserRole, wfU.UserId);
                        if (aSU == null){
                            continue;
                        }

                        IUserInfo user = GetUserAttribute(aSU.Attribute, ddInfo);
                        // A user is placed only if they actually hold the slot's role.
                        if (user == null || !user.HasRole(wfU.UserRole)){
                            continue;
                        }

                        // If several matched users are flagged as owner, the last one processed
                        // becomes the owner.
                        if (aSU.IsOwner){
                            autoStartOwner = user;
                        }

                        bool isSeen = false;
                        foreach (WorkflowInstanceUser instdU in instdUsers){
                            // Keeps the list free of repeats for the same user, role and role id.
                            if (instdU.User.ID == user.ID && instdU.UserRole == wfU.UserRole && instdU.UserId == aSU.UserRoleId){
                                isSeen = true;
                                break;
                            }
                        }

                        if (!isSeen){
                            instdUsers.Add(new WorkflowInstanceUser(user, wfU.UserRole, wfU.UserId));
                        }
                    }

                    // A null result only logs a warning, and the remaining definitions are still
                    // tried.
                    WorkflowInstanceInfo wrkInstInfo = WorkflowUtil.Instance.Session.InstantiateWorkflow(infoDes, autoStartOwner, instdUsers, autoStart.Template, new List<string>());
                    if (wrkInstInfo == null)
                    {
                        CMSLogger.Logger.WarnFormat("It was not possible to AutoStart the workflow '{0}' at this time for '{1}'.", autoStart.Template.Name, ddInfo.Name);
                    }
                }
            }
            catch (Exception e){
                CMSLogger.Logger.Error($"Failed to autostart worflow due to {e}");
            }
        }

        /// <summary>
        /// Returns the first attribute value that is a user and whose model has instanceowner set
        /// to true (ignoring case), or null when there is none.
        /// </summary>
        public IUserInfo GetInstanceOwner(IDataDrivenInfo info)
        {
            foreach (IDataDrivenAttribute attribute in info.Attributes)
            {
                if (attribute.Model.Attributes.ContainsKey(INSTANCE_OWNER) && string.Compare(Boolean.TrueString, attribute.Model.Attributes[INSTANCE_OWNER].ToString(), true) == 0 &&
                    attribute.Value is IUserInfo)
                {
                    return attribute.Value as IUserInfo;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first definition user whose role and role id both match, ignoring case, or
        /// null.
        /// </summary>
        private IAutoStartUser GetAutoStartUser(IAutoStartInfo autoStartInfo, string userRole, string userRoleId)
        {
            foreach (IAutoStartUser user in autoStartInfo.Users)
            {
                if (String.Compare(user.UserRole, userRole, true) == 0 && String.Compare(user.UserRoleId, userRoleId, true) == 0)
                {
                    return user;
                }
            }

            return null;
        }

        /// <summary>
        /// First looks for an attribute whose model's role entry equals the given name and whose
        /// value is a user. If none is found, it falls back to the record's indexer. Null or empty
        /// input returns null.
        /// </summary>
        public IUserInfo GetUserAttribute(string role, IDataDrivenInfo info)
        {
            if (string.IsNullOrEmpty(role)){
                return null;
            }

            foreach (IDataDrivenAttribute attribute in info.Attributes)
            {
                if (attribute.Model.Attributes.ContainsKey(ROLE) && attribute.Model.Attributes[ROLE].Equals(role) &&
                    attribute.Value != null && attribute.Value is IUserInfo)
                {
                    return attribute.Value as IUserInfo;
                }
            }

            //In case the user attribute is a member, we must probe the getter property if it contains the attribute
            IDataDrivenAttribute attrib = info[role];
            if (attrib != null && attrib.Value != null && attrib.Value is IUserInfo){
                return attrib.Value as IUserInfo;
            }

            return null;
        }
    }
}
