using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Exceptions;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Cache;
using CMS.Data.Case;
using CMS.Data.Relations;
using CMS.DD.Case.Report.Shared;
using CMS.Security;

namespace CMS.Business.Case
{
    /// <summary>
    /// Manages cases.
    /// A case has one or more documents which have one or more pages.
    /// A case can have one or more clients.
    /// Provides methods for creating, updating and deleting cases.
    /// Provides methods for retrieving single cases by case id.
    /// Provides methods for retrieving collections of CaseIterator by client id, by name, by reference number, by searching for cases modified after 
    /// or before a certain date and for retrieving all the cases.
    /// </summary>
    public class CaseMgmtSession : AMgmtSession, IParentCaseMgmtSession, ICaseMgmtSession
    {
        //Data management classes for case records
        private CaseDataSession caseDataSession = null;
        //Data management class for mapping case and client records
        private CaseClientDataSession caseClientDataSession = null;
        //Data Driven case management object
        private IDataDrivenCaseMgmtSession _ddCaseMgmtSession = null;

        /// <summary>
        /// Constructor for CaseMgmtSession, resolves the data driven
        /// case management session.
        /// </summary>
        public CaseMgmtSession()
        {
            // The resolved object must also implement ICaseMgmtSession, because every delegating
            // method casts to that interface. A null result is stored as null and only fails when
            // a delegating method is first called.
            _ddCaseMgmtSession = (IDataDrivenCaseMgmtSession)SessionResolver.Resolve(typeof(IDataDrivenCaseMgmtSession), "DataDrivenMgmtSession"); 
        }

        #region IDomainManagerSession

        /// <summary>
        /// Returns the name of the CaseMgmtSession.
        /// </summary>
        public override string Name 
        {
            get { return "CaseMgmtSession"; }
        }

        /// <summary>
        /// startup service
        /// </summary>
        /// <returns>true</returns>
        public override bool ComponentStartupPhase1()
        {
            // caseDataSession is null until this phase runs. Methods that use the field fail
            // before then, and their catch blocks turn that into null or false. Create is the
            // exception, because it reads CaseDataSession.Instance directly.
            caseDataSession = CaseDataSession.Instance;
            return true;
        }

        /// <returns>true</returns>
        public override bool ComponentStartupPhase2()
        {
            // caseClientDataSession is only needed by GetCaseCount, so that method must not be
            // called before phase 2.
            caseClientDataSession = CaseClientDataSession.Instance;
            return true;
        }

        #endregion

        #region ICaseMgmtSession

        /// <summary>
        /// Adds a case and the client id it belongs to to the database.
        /// </summary>
        /// <param name="caseInfo">The case information.</param>
        /// <param name="userInfo">The user.</param>
        /// <returns>true if case added otherwise false.</returns>
        public bool Create(ref ICaseInfo caseInfo, IUserInfo userInfo)
        {
            // NotAuthorizedException is always rethrown unchanged, so callers can tell a missing
            // role from other failures. Those other failures are logged and reported as false.
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                // The permission check uses the logged-on user from the logon context, not the
                // userInfo argument. userInfo is only passed on to the data layer.
                RoleController.Instance.Check("Cases", new string[] { "CREATE" }, context.UserId);

                // Both stamps take one UTC reading, so a new case starts with CreatedDate equal to
                // ModifiedDate.
                DateTime now = DateTime.UtcNow;
                caseInfo.CreatedDate = now;
                caseInfo.ModifiedDate = now;

                // The ref argument is replaced by the object the data layer returns. If a later
                // step fails, the caller keeps the instance whose dates were set above.
                caseInfo = CaseDataSession.Instance.Create(caseInfo, userInfo);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to create case - " + caseInfo.Name, e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Updates an existing case in the database with the modified 
        /// information.
        /// </summary>
        /// <param name="caseInfo">A reference to the updated case information.</param>
        /// <param name="userInfo">The user.</param>
        /// <returns>true if case updated otherwise false.</returns>
        public bool Update(ref ICaseInfo caseInfo, IUserInfo userInfo)
        {
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "UPDATE" }, context.UserId);

                caseInfo.ModifiedDate = DateTime.UtcNow;
                // The update is saved before the notification is built. If the descriptor lookup
                // or Fire throws, the method returns false even though the change has already been
                // written.
                caseDataSession.Update(ref caseInfo);

                ICaseInfoDescriptor updatedInfo = DDCaseMgmtSession.Session.GetCaseDescriptorById(caseInfo.ID);
                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(NotificationClass.CASE, NotificationType.UPDATE, updatedInfo, userInfo.ID));

                return true;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Updates the closed case details (name, reference, client, category and instance)
        /// </summary>
        /// <param name="caseInfo">case info</param>
        /// <param name="userInfo">user info</param>
        /// <returns>true if successful, otherwise false</returns>
        public bool UpdateClosedCase(ref ICaseInfo caseInfo, IUserInfo userInfo)
        {
            try
            {
                return _ddCaseMgmtSession.UpdateClosedCase(ref caseInfo, userInfo);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }


        /// <summary>
        /// Update whether a case has an undertaking held
        /// </summary>
        /// <param name="caseInfo">case info</param>
        /// <param name="undertaking">undertaking state</param>
        /// <returns>true if successful, otherwise false</returns>
        public bool UpdateUndertaking(ICaseInfo caseInfo, Undertakings undertaking)
        {
            return _ddCaseMgmtSession.UpdateUndertaking(caseInfo, undertaking);
        }

        /// <summary>
        /// Checks the delete permission; deletion is not performed by this session.
        /// </summary>
        /// <param name="caseInfo">The CaseInfo.</param>
        /// <returns>false</returns>
        public bool Delete(ICaseInfo caseInfo, IUserInfo userInfo, bool deletion = false)
        {
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "DELETE" }, context.UserId);
                return false;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
        }

        public bool PermanentlyDeleteMatter(ICaseInfo caseInfo, IUserInfo userInfo)
        {
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "DELETE" }, context.UserId);

                return false;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
        }

        /// <summary>
        /// Closes a case 
        /// </summary>
        /// <param name="caseInfo">case information</param>
        /// <param name="updatedCaseInfo">updated case information</param>
        /// <param name="userInfo">user information</param>
        public void CloseCase(IDataDrivenCaseInfo caseInfo, out IDataDrivenCaseInfo updatedCaseInfo, IUserInfo userInfo)
        {
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "UPDATE" }, context.UserId);

                _ddCaseMgmtSession.CloseCase(caseInfo, out updatedCaseInfo, userInfo);
            }
            catch (ArchiveCaseUnderatkingHeldException)
            {
                throw;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch(Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Finds all the closed cases
        /// </summary>
        /// <returns>list of closed case descriptors</returns>
        public List<ICaseInfoDescriptor> GetClosedCases(IUserInfo userInfo)
        {
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "READ" }, context.UserId);

                return _ddCaseMgmtSession.GetClosedCases(userInfo);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Reopens a closed case if the user has permission
        /// </summary>
        /// <param name="closedCaseInfo">case information</param>
        /// <param name="userInfo">user information</param>
        /// <returns>true if successful, otherwise false</returns>
        public bool ReopenCase(ICaseInfoDescriptor closedCaseInfo, IUserInfo userInfo)
        {
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "UPDATE" }, context.UserId);

                return _ddCaseMgmtSession.ReopenCase(closedCaseInfo, userInfo);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Returns case descriptor for specified case reference.
        /// </summary>
        /// <param name="caseReference">caseReference</param>
        /// <returns>casedescriptor object or null</returns>
        public ICaseInfoDescriptor GetCaseByReference(string caseReference)
        {
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "READ" }, context.UserId);

                return _ddCaseMgmtSession.GetCaseByReference(caseReference);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Finds all the clients of closed cases
        /// </summary>
        /// <param name="category">category</param>
        /// <returns>list of clients</returns>
        public List<IClientInfoDescriptor> GetClientsOfClosedCases(string category)
        {
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "READ" }, context.UserId);

                return _ddCaseMgmtSession.GetClientsOfClosedCases(category);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Upgrades the case of a case descriptor to a higher version
        /// </summary>
        /// <param name="caseDes">case descriptor</param>
        /// <param name="newDdModel">new model</param>
        /// <param name="userInfo">user information</param>
        /// <returns>true if successful, otherwise false</returns>
        public bool Upgrade(ICaseInfoDescriptor caseDes, IDataDrivenCaseModel newDdModel, out ICaseInfoDescriptor newCaseDes, IUserInfo userInfo)
        {
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "UPDATE" }, context.UserId);

                newCaseDes = null;
                return false;;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns true if the case model is upgradable, otherwise false
        /// </summary>
        /// <param name="caseModel">case model</param>
        /// <returns>true or false if upgradable</returns>
        public bool Upgradable(IDataDrivenCaseModel caseModel)
        {
            return false;
        }


        /// <summary>
        /// Returns a list of transitions for which the case is eligible to upgrade to
        /// </summary>
        /// <param name="caseModel">case model</param>
        /// <returns>list of transitions</returns>
        public ArrayList GetUpgradeTransitions(IDataDrivenCaseModel caseModel)
        {
            return new ArrayList();
        }


        /// <summary>
        /// Retrieves the information for a case by its ID.
        /// </summary>
        /// <param name="caseID">The case Id</param>
        /// <returns>CaseInfo object if found else null.</returns>
        public ICaseInfo GetCaseByCaseID(int caseID)
        {
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "READ" }, context.UserId);

                return caseDataSession.FindByPrimaryKey(caseID, false);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Return the list of cases related to a specific client.
        /// </summary>
        /// <param name="clientID">The client id.</param>
        /// <returns>CaseIterator</returns>
        public CaseIterator GetCasesByClientID(int clientID)
        {
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "READ" }, context.UserId);

                return new CaseIterator(caseDataSession.FindByClientID(clientID));
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Creates a case report implementing the interface ICaseReport.
        /// </summary>
        /// <param name="query">Report query</param>
        /// <returns>Report</returns>
        public ICaseReport CreateCaseReport(ICaseReportQuery query)
        {
            throw new NotSupportedException("CreateCaseReport for CaseMgmtSession not supported");
        }

        /// <summary>
        /// Return the list of cases related to a specific client.
        /// </summary>
        /// <param name="clientID">The client id.</param>
        /// <returns>list of case descriptors</returns>
        public List<ICaseInfoDescriptor> GetCaseDescriptorsByClientID(int clientID)
        {
            throw new NotSupportedException("Return case descriptors for CaseMgmtSession not supported");
        }

        /// <summary>
        /// Does a lookup for the case descriptor
        /// </summary>
        /// <param name="caseID">case id</param>
        /// <returns>case descriptor</returns>
        public ICaseInfoDescriptor GetCaseDescriptorById(int caseID)
        {
            throw new NotSupportedException("Return case descriptors for CaseMgmtSession not supported");
        }

        /// <summary>
        /// Returns all case descriptors for the logged in user.
        /// </summary>
        /// <returns>list of case descriptors</returns>
        public List<ICaseInfoDescriptor> GetAllCaseDescriptors()
        {
            throw new NotSupportedException("Return all case descriptors for CaseMgmtSession not supported");
        }

        /// <summary>
        /// Returns a list of open cases created before specified date 
        /// </summary>
        /// <param name="beforeDate">date</param>
        /// <returns>list of case descriptors</returns>
        public List<ICaseInfoDescriptor> GetCasesBefore(DateTime beforeDate)
        {
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "READ" }, context.UserId);

                return caseDataSession.FindCasesBefore(beforeDate);
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }


        /// <summary>
        /// Returns a list of cases created after specified date 
        /// </summary>
        /// <param name="afterDate">date</param>
        /// <returns>list of case descriptors</returns>
        public List<ICaseInfoDescriptor> GetCasesAfter(DateTime afterDate)
        {
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "READ" }, context.UserId);

                // Only CREATED history entries after the date are considered. A case with more
                // than one such entry is added once per entry, because nothing removes repeats.
                ArrayList histories = CaseHistoryDataSession.Instance.FindOperationAfterDate(afterDate, CaseHistoryInfo.Operations.CREATED);
                List<ICaseInfoDescriptor> cases = new List<ICaseInfoDescriptor>();

                foreach (CaseHistoryInfo history in histories)
                {
                    CaseInfo info = caseDataSession.FindByPrimaryKey(history.CaseId, false);
                    // History rows whose case can no longer be loaded are skipped rather than
                    // returned as null entries.
                    if (info != null)
                    {
                        cases.Add(DDCaseMgmtSession.Session.GetCaseDescriptorById(info.ID));
                    }
                }

                return cases;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }


        /// <summary>
        /// Returns a list of all the cases.
        /// </summary>
        /// <returns>An interator</returns>
        public CaseIterator GetAllCases()
        {
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "READ" }, context.UserId);

                return new CaseIterator(caseDataSession.FindAll());
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Returns the case count for the specified client.
        /// </summary>
        /// <param name="clientID">clientID</param>
        /// <returns>case count</returns>
        public int GetCaseCount(int clientID)
        {
            try
            {
                // The result is the total of both sources, for example 3 from the case table and 2
                // from the case–client mapping give 5. No role check is made here.
                int count = caseDataSession.GetCaseCount(clientID);
                int countClientCase = caseClientDataSession.GetCaseCount(clientID);

                return count + countClientCase;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                // The original exception reaches only the log, because the thrown CMSException
                // carries just the message.
                throw new CMSException("Failed to get case count");
            }
        }

        /// <summary> 
        /// Finds cases by name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>A list of case descriptors which match the specified name.</returns>
        public List<ICaseInfoDescriptor> GetCasesByName(string name)
        {
            // The role check sits outside the try. NotAuthorizedException, or a failure reading
            // the logon context, reaches the caller directly instead of becoming a null result.
            UserLogonContext context = UserLogonContextHelper.LogonContext;
            RoleController.Instance.Check("Cases", new string[] { "READ" }, context.UserId);

            try
            {
                Dictionary<int, CasePermissions> permissions = ACLAuthorisationDataSession.Instance.FindByUserId(context.UserId);
                ArrayList cases = caseDataSession.FindByName(name);
                List<ICaseInfoDescriptor> caseDescriptors = new List<ICaseInfoDescriptor>();
                foreach (CaseInfo info in cases)
                {
                    // A case with no ACL entry for this user is visible. A case with an entry is
                    // visible only if HasPermission grants it.
                    if (!permissions.ContainsKey(info.ID) || (permissions.ContainsKey(info.ID) && permissions[info.ID].HasPermission(context.UserId)))
                    {
                        caseDescriptors.Add(new CaseInfoDescriptor(info.ModelId, info.ID, info.ClientId, info.Name, info.Reference, info.Closed));
                    }
                }

                return caseDescriptors;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }

        /// <summary> 
        /// Finds cases by reference.
        /// </summary>
        /// <param name="reference">The reference.</param>
        /// <returns>A list of case descriptors which match the specified reference.</returns>
        public List<ICaseInfoDescriptor> GetCasesByReference(string reference)
        {
            UserLogonContext context = UserLogonContextHelper.LogonContext;
            RoleController.Instance.Check("Cases", new string[] { "READ" }, context.UserId);

            try
            {
                Dictionary<int, CasePermissions> permissions = ACLAuthorisationDataSession.Instance.FindByUserId(context.UserId);

                List<ICaseInfoDescriptor> descriptors = new List<ICaseInfoDescriptor>();

                using (SqlConnection connection = ConnectionManager.NewConnection)
                using (SqlCommand command = new SqlCommand(string.Empty, connection))
                {
                    command.CommandText = "select * from cases where reference=@reference and [deleted]=0";
                    // The parameter is sized to 250 characters, so ADO.NET sends only the first
                    // 250 characters of a longer reference.
                    command.Parameters.Add("@reference", System.Data.SqlDbType.NVarChar, 250).Value = reference;
                    command.Connection.Open();

                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        // Rows whose category and instance have no cached model are left out even
                        // when the user may see them. A NULL in category, instance, name,
                        // reference or closed makes a cast throw, and the whole search then
                        // returns null.
                        IDataDrivenModel model = DDMdlCache.Instance.GetModelByCategoryAndInstance((string)reader["category"], (string)reader["instance"]);
                        if (model == null)
                        {
                            continue;
                        }

                        int caseId = (int) reader["id"];
                        if (!permissions.ContainsKey(caseId) || (permissions.ContainsKey(caseId) && permissions[caseId].HasPermission(context.UserId)))
                        {
                            descriptors.Add(new CaseInfoDescriptor(model.ID, caseId, (int)reader["clientid"], (string)reader["name"], (string)reader["reference"], (bool)reader["closed"]));
                        }
                    }
                    // The reader must be closed before the connection, and the using blocks close
                    // the connection if reading throws.
                    reader.Close();
                    command.Connection.Close();
                }

                return descriptors;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }

        /// <summary> 
        /// Finds cases by date.
        /// This is across ALL Data Driven Models.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns>A list of case descriptors which match the specified date.</returns>
        public List<ICaseInfoDescriptor> GetCasesByDate(DateTime date)
        {
            UserLogonContext context = UserLogonContextHelper.LogonContext;
            RoleController.Instance.Check("Cases", new string[] { "READ" }, context.UserId);

            try
            {
                Dictionary<int, CasePermissions> permissions = ACLAuthorisationDataSession.Instance.FindByUserId(context.UserId);

                List<ICaseInfoDescriptor> descriptors = new List<ICaseInfoDescriptor>();

                using (SqlConnection connection = ConnectionManager.NewConnection)
                using (SqlCommand command = new SqlCommand(string.Empty, connection))
                {
                    // The window is half-open, from the start of the given day up to the next
                    // midnight. For example, a value at 14:20 on day D selects D 00:00 up to, but
                    // not including, D+1 00:00.
                    command.CommandText = "select * from cases where casedate>=@start and casedate<@end and [deleted]=0";
                    // SmallDateTime is rounded to the minute and covers a limited range. A date
                    // outside that range makes the command fail, and the method returns null.
                    command.Parameters.Add("@start", System.Data.SqlDbType.SmallDateTime).Value = CMS.Business.Util.DateTimeUtil.StartOfDay(date);
                    command.Parameters.Add("@end", System.Data.SqlDbType.SmallDateTime).Value = date.AddDays(1).Date;
                    command.Connection.Open();

                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        IDataDrivenModel model = DDMdlCache.Instance.GetModelByCategoryAndInstance((string)reader["category"], (string)reader["instance"]);
                        if (model == null)
                        {
                            continue;
                        }

                        int caseId = (int)reader["id"];
                        if (!permissions.ContainsKey(caseId) || (permissions.ContainsKey(caseId) && permissions[caseId].HasPermission(context.UserId)))
                        {
                            descriptors.Add(new CaseInfoDescriptor(model.ID, caseId, (int)reader["clientid"], (string)reader["name"], (string)reader["reference"], (bool)reader["closed"]));
                        }
                    }
                    reader.Close();
                    command.Connection.Close();
                }

                return descriptors;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }


        /// <summary> 
        /// Finds cases by last activity date.
        /// </summary>
        /// <param name="lastActivityDate">The last activity date.</param>
        /// <param name="clientID">The client id.</param>
        /// <param name="includeClosedCases">Whether closed cases are included.</param>
        /// <returns>A list of case descriptors which match the specified last activity date.</returns>
        public List<ICaseInfoDescriptor> GetCasesByLastActivity(DateTime lastActivityDate, int? clientID, bool includeClosedCases)
        {
            try
            {
                UserLogonContext context = UserLogonContextHelper.LogonContext;
                RoleController.Instance.Check("Cases", new string[] { "READ" }, context.UserId);

                // The cut-off is normalised once here. The SQL filter and the document date
                // comparison below then use the same value.
                lastActivityDate = CMS.Business.Util.DateTimeUtil.StartOfUtcDay(lastActivityDate);
                // This ACL map is used twice: while reading the direct query and again in the
                // filter loop. The second use covers results from the FindCasesBefore path, which
                // are not filtered when read.
                Dictionary<int, CasePermissions> permissions = ACLAuthorisationDataSession.Instance.FindByUserId(context.UserId); ;

                List<ICaseInfoDescriptor> cases = null;

                IDataDrivenModel model = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CASE);
                // The direct query is only possible when the case model has a "modified date"
                // attribute with an SQL name and a type factory. Otherwise the cases come from
                // FindCasesBefore with the same cut-off.
                IDataDrivenAttributeModel modifiedDateAttr = model != null ? EntityUtil.GetAttribute("modified date", model, false) : null;
                ISqlTypeFactory sqlTypeFactory = modifiedDateAttr != null ? SqlTypeFactoryCache.Instance[modifiedDateAttr] : null;

                if (sqlTypeFactory != null && modifiedDateAttr != null && !string.IsNullOrWhiteSpace(modifiedDateAttr.SqlName))
                {
                    cases = new List<ICaseInfoDescriptor>();

                    using (SqlConnection connection = ConnectionManager.NewConnection)
                    using (SqlCommand command = new SqlCommand(string.Empty, connection))
                    {
                        DataDrivenAttribute attr = new DataDrivenAttribute(model.ID, modifiedDateAttr);
                        attr.Value = lastActivityDate;

                        // The column name and the placeholder both come from the attribute's
                        // SqlName, so the generated parameter must carry exactly that name. The
                        // query returns only rows with closed=0.
                        command.CommandText = string.Format("select * from cases where [deleted]=0 and [closed]=0 and [{0}]<=@{0}", modifiedDateAttr.SqlName);
                        command.Parameters.Add(sqlTypeFactory.ToSqlParameter(attr));
                        // 360 seconds is twelve times the 30-second ADO.NET default command
                        // timeout.
                        command.CommandTimeout = 360;
                        command.Connection.Open();

                        SqlDataReader reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            // model is reassigned for each row, so the case model looked up
                            // earlier is no longer held after the loop.
                            model = DDMdlCache.Instance.GetModelByCategoryAndInstance((string)reader["category"], (string)reader["instance"]);
                            if (model == null)
                            {
                                continue;
                            }

                            int caseId = (int)reader["id"];
                            if (!permissions.ContainsKey(caseId) || (permissions.ContainsKey(caseId) && permissions[caseId].HasPermission(context.UserId)))
                            {
                                cases.Add(new CaseInfoDescriptor(model.ID, caseId, (int)reader["clientid"], (string)reader["name"], (string)reader["reference"], (bool)reader["closed"]));
                            }
                        }
                        reader.Close();
                        command.Connection.Close();
                    }
                }
                else
                {
                    cases = CaseDataSession.Instance.FindCasesBefore(lastActivityDate);
                }

                List<ICaseInfoDescriptor> filteredCases = new List<ICaseInfoDescriptor>();
                
                foreach (ICaseInfoDescriptor info in cases)
                {
                    // Null descriptors, and cases the ACL denies to this user, are dropped before
                    // any per-case query is run.
                    if (info != null)
                    {
                        if (permissions.ContainsKey(info.ID) && !permissions[info.ID].HasPermission(context.UserId))
                        {
                            continue;
                        }
                    }
                    else
                    {
                        continue;
                    }
                    // A closed case can only reach this point through the FindCasesBefore path,
                    // since the direct query selects open cases only.
                    if (!includeClosedCases && info.Closed)
                    {
                        continue;	// Skip
                    }
                    // Client ID can be:
                    // * null (we are just looking up by activity date
                    // * -1 for allCases
                    // * Actual ID in which case we do a client case lookup as well!
                    if ((clientID != null) && (clientID != -1))
                    {
                        if (info.ClientId != (int) clientID)
                        {
                            continue;
                        }
                    }
                    // maxDate defaults to the current time. A case with no documents, or one
                    // checked while the document model has no modified attribute, is therefore
                    // kept only if the cut-off is later than now.
                    DateTime maxDate = DateTime.Now;
                    // model and modifiedDateAttr are reused for the document entity. Their
                    // case-level values are not needed past this point.
                    model = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.DOCUMENT);
                    modifiedDateAttr = model != null ? EntityUtil.GetAttribute(KnownDocumentAttributeRoles.MODIFIED, model, false) : null;
                    if ((modifiedDateAttr != null) && !string.IsNullOrWhiteSpace(modifiedDateAttr.SqlName))
                    {
                        using (SqlConnection connection = ConnectionManager.NewConnection)
                        using (SqlCommand command = new SqlCommand(string.Empty, connection))
                        {
                            // This runs one query on its own connection for each case that passed
                            // the filters above. For example, 500 candidate cases mean 500 extra
                            // round trips. The case id is an int formatted into the text, and the
                            // table and column names come from the document model.
                            command.CommandText = string.Format("SELECT MAX([{0}]) FROM [{1}] WHERE info_id_fk={2}", modifiedDateAttr.SqlName, model.SqlName, info.ID);
                            command.Connection.Open();

                            SqlDataReader reader = command.ExecuteReader();
                            if (reader.Read())
                            {
                                object objectValue = reader[0];

                                // The modified value may be stored as a decimal or as a datetime.
                                // Any other type, including DBNull when a case has no documents,
                                // leaves maxDate unchanged.
                                if (objectValue is decimal)
                                {
                                    maxDate = CMS.Business.Util.DateTimeUtil.ToDateTime((decimal)objectValue);
                                }
                                else if (objectValue is DateTime)
                                {
                                    maxDate = (DateTime)objectValue;
                                }
                            }

                            reader.Close();
                            command.Connection.Close();
                        }
                    }

                    // A case is kept only when its latest document change is at or before the
                    // cut-off. Equal ticks count as inactive.
                    if (maxDate.Ticks > lastActivityDate.Ticks)
                    {
                        continue;
                    }

                    filteredCases.Add(info);
                }

                return filteredCases;
            }
            catch (NotAuthorizedException)
            {
                throw;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Does a lookup for the case descriptors
        /// </summary>
        /// <param name="caseIds">case ids</param>
        /// <returns>case descriptor for the case</returns>
        public List<ICaseInfoDescriptor> GetCaseDescriptors(List<int> caseIds)
        {
            return _ddCaseMgmtSession.GetCaseDescriptors(caseIds);
        }

        #endregion

        #region IParentCaseMgmtSession

        /// <summary>
        /// Performs a move child matter operation by removing the old link between child and parent entity
        /// associates a new parent with this child
        /// </summary>
        /// <param name="parentId"></param>
        /// <param name="childCaseInfo"></param>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        public bool MoveChildMatter(int parentId, ref ICaseInfo childCaseInfo, IUserInfo userInfo)
        {
            return _ddCaseMgmtSession.MoveChildMatter(parentId, ref childCaseInfo, userInfo);
        }
        
        #endregion
    }
}
