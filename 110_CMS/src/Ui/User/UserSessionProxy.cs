/*
 * Keeps a client-side cache of users, user roles and user groups in front of a remote
 * user-management session, and forwards the remaining calls to that session. The constructor fills
 * all three caches from the server and then registers for USER, USER_ROLE and USER_GROUP
 * notifications. Those notifications come back through OnUiEvent, which adds, replaces or removes
 * cached entries as records change elsewhere. Create, update and delete calls go to the server
 * first, and user and role calls change the cache only when the server reports success. Lookups by
 * ID, name, email, role and active flag are answered from the cache alone. The logon methods store
 * the session ID, set the thread principal and authentication state, and register again; Logoff
 * clears the ID once the server has ended the session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Business.Notification;
using CMS.Business.Process;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Desktop;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Security.Shared;
using CMS.Util;

namespace CMS.Ui.User
{
  /// <summary>
  /// One shared instance is handed out through Instance. The SynchronizationContext it is built
  /// with is passed to the UiEventSink base class.
  /// </summary>
  public class UserSessionProxy : UiEventSink, IUserMgmtSession
  {
    /// <summary>
    /// The server-side session that uncached calls are forwarded to. It is set once in the
    /// constructor.
    /// </summary>
    private IUserMgmtSession remoteSession = null;
    /// <summary>
    /// Caches keyed by record ID, so writing an existing ID replaces its entry instead of adding a
    /// second one. They are written by successful server calls and by OnUiEvent.
    /// </summary>
    private ConcurrentDictionary<int, IUserInfo> users = new ConcurrentDictionary<int, IUserInfo>( );
    private ConcurrentDictionary<int, IUserGroupInfo> userGroups = new ConcurrentDictionary<int, IUserGroupInfo>( );
    private ConcurrentDictionary<int, IUserRoleInfo> roles = new ConcurrentDictionary<int, IUserRoleInfo>( );
    /// <summary>
    /// Null until a logon method stores the server's session ID. Logoff and the finalizer read it
    /// to decide whether there is a session to end.
    /// </summary>
    private string sessionID = null;
    /// <summary>
    /// Created lazily by the Instance getter.
    /// </summary>
    private static UserSessionProxy instance;
    /// <summary>
    /// The logon catch blocks both log these texts and show them to the user. NOT_LOGGED_ON is a
    /// format string that takes the user name as {0}.
    /// </summary>
    private const string SERVER_NOT_INIT = "The server is starting up and is not ready to accept logons at this time. Please try again shortly.";
    private const string NO_LICENSE = "No license is available for you to log in at this time.";
    private const string NOT_LOGGED_ON = "The user '{0}' is currently not logged on the server. The application has to exit.";
    /// <summary>
    /// Shown whenever the server rejects a logon with InvalidLogonException.
    /// </summary>
    private const string DUPLICATE_USER_LOGON = "It was not possible to log you on at this time. The user could be invalid or another user could be logged on with the same user name on another machine.";

    /// <summary>
    /// Private, so the only way to get one is through Instance, which supplies the resolved remote
    /// session.
    /// </summary>
    private UserSessionProxy( IUserMgmtSession remoteSession, SynchronizationContext context ) : base( context )
    {
      this.remoteSession = remoteSession;

      // add the user and user role
      List<IUserInfo> userList = IteratorUtil.GetAllAndRelease<IUserInfo>( remoteSession.GetAllActiveUsers( ) );
      // Inactive users are appended so the cache holds every user, and Users(bool) later filters
      // them on the Active flag.
      userList.AddRange(IteratorUtil.GetAllAndRelease<IUserInfo>(remoteSession.GetAllInactiveUsers()));
      // Assigning through the indexer means that if an ID appeared in both lists, the later
      // (inactive) entry wins.
      foreach ( IUserInfo info in userList ) users[info.ID] = info;

      // The roles are collected into a list first, then cached by role ID.
      foreach(IUserRoleInfo info in IteratorUtil.GetAllAndRelease<IUserRoleInfo>(remoteSession.GetAllUserRoles()))
        roles[info.ID] = info;

      // GetAllUserGroups on the remote session already yields the group objects, so they are
      // enumerated directly into the cache.
      foreach ( IUserGroupInfo info in remoteSession.GetAllUserGroups( ) )
        userGroups[info.ID] = info;

      // Each notification class is identified by the description of its enum value. Matching
      // events arrive later through OnUiEvent.
      CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Register( this,
        EnumUtil.GetDescription( CMS.Business.Notification.NotificationClass.USER ),
        CMS.Business.Notification.NotificationType.SENT_TO_UI );
      CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Register( this,
        EnumUtil.GetDescription( CMS.Business.Notification.NotificationClass.USER_ROLE ),
        CMS.Business.Notification.NotificationType.SENT_TO_UI );
      CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Register( this,
        EnumUtil.GetDescription( CMS.Business.Notification.NotificationClass.USER_GROUP ),
        CMS.Business.Notification.NotificationType.SENT_TO_UI );
    }

    /// <summary>
    /// The first read resolves the remote session and builds the instance. It captures
    /// SynchronizationContext.Current of the calling thread, which is null on a thread that has no
    /// context.
    /// </summary>
    public static UserSessionProxy Instance
    {
      get
      {
        if ( instance == null )
        {
          // The "as" cast yields null if the resolved object does not implement IUserMgmtSession.
          IUserMgmtSession remoteSession = SessionResolver.Resolve( typeof( IUserMgmtSession ), "UserMgmtSession" ) as IUserMgmtSession;
          instance = new UserSessionProxy( remoteSession, SynchronizationContext.Current );
        }
        return instance;
      }
    }

    /// <summary>
    /// The setter replaces the ID that Logoff and the finalizer will send to the server.
    /// </summary>
    public string SessionId
    {
      get { return sessionID; }
      set { sessionID = value; }
    }

    public IUserMgmtSession RemoteSession => remoteSession;

    /// <summary>
    /// Ends a session that is still open when the object is collected. Logoff catches and logs its
    /// own exceptions, so a failing server call does not escape the finalizer.
    /// </summary>
    ~UserSessionProxy( )
    {
      if ( !String.IsNullOrEmpty( sessionID ) ) this.Logoff( null );
    }

    #region IUserMgmtSession Members

    /// <summary>
    /// Retieving server time.
    /// </summary>
    public DateTime ServerTime => this.remoteSession.ServerTime;

    /// <summary>
    /// Gets all user groups from server cached.
    /// </summary>
    public List<IUserGroupInfo> GetAllUserGroups( ) => userGroups.Values.ToList( );

    /// <summary>
    /// For user group
    /// </summary>
    /// <param name="userGroup"></param>
    public IUserGroupInfo CreateUserGroup( IUserGroupInfo userGroup )
    {
      // The group calls pass straight through and leave userGroups untouched. The group cache
      // changes only when a USER_GROUP notification reaches OnUserGroupEvent.
      return remoteSession.CreateUserGroup( userGroup );
    }

    public IUserGroupInfo UpdateUserGroup( IUserGroupInfo userGroup )
    {
      return remoteSession.UpdateUserGroup( userGroup );
    }

    public void DeleteUserGroup( IUserGroupInfo userGroupInfo )
    {
      remoteSession.DeleteUserGroup( userGroupInfo );
    }

    /// <summary>
    /// Answered by the server each time, because user-to-group membership is not cached.
    /// </summary>
    public List<int> FindAllGroupsForUser( int userId ) => remoteSession.FindAllGroupsForUser( userId );

    /// <summary>
    /// Creating user.
    /// </summary>
    /// <param name="userInfo">User information</param>
    /// <returns>True if created, otherwise false.</returns>
    public bool CreateUser( ref IUserInfo userInfo )
    {
      // A null entityInfo means the user is created without personal data.
      IDataDrivenInfo entityInfo = null;
      return CreateUserEx( ref userInfo, ref entityInfo );
    }

    /// <summary>
    /// Creating user.
    /// </summary>
    /// <param name="userInfo">User information</param>
    /// <param name="entityInfo">User personal information</param>
    /// <returns>True if created, otherwise false.</returns>
    public bool CreateUserEx( ref IUserInfo userInfo, ref IDataDrivenInfo entityInfo )
    {
      // userInfo is read after the call because the ref parameter lets the server hand back a
      // different object, for example one carrying its assigned ID. That returned object is what
      // gets cached.
      bool created = remoteSession.CreateUserEx( ref userInfo, ref entityInfo );
      if ( created ) users[userInfo.ID] = userInfo;
      return created;
    }

    /// <summary>
    /// Update an existing user.
    /// </summary>
    /// <param name="userInfo">User information.</param>
    /// <returns>True if updated, otherwise false.</returns>
    public bool UpdateUser( IUserInfo userInfo )
    {
      // Delegates with no personal data, so only the user record is sent.
      return this.UpdateUserEx( userInfo, null );
    }

    public bool UpdateUserEx( IUserInfo userInfo, IDataDrivenInfo entityInfo )
    {
      bool updated = remoteSession.UpdateUserEx( userInfo, entityInfo );
      // On success the caller's object itself becomes the cached entry for its ID.
      if ( updated ) users[userInfo.ID] = userInfo;
      return updated;
    }

    public bool UpdateUserRole( IUserRoleInfo userRoleInfo )
    {
      bool updated = remoteSession.UpdateUserRole( userRoleInfo );
      // The role cache is updated only after the server confirms the change.
      if ( updated ) roles[userRoleInfo.ID] = userRoleInfo;
      return updated;
    }

    /// <summary>
    /// Delete a user.
    /// </summary>
    /// <param name="userInfo">User information.</param>
    /// <returns>True if no error was encountered.</returns>
    public bool DeleteUser( IUserInfo userInfo )
    {
      bool deleted = remoteSession.DeleteUser( userInfo );
      // The cache entry is dropped only when the server reports the delete as done.
      if ( deleted ) users.TryRemove( userInfo.ID, out _ );
      return deleted;
    }

    /// <summary>
    /// Filters the cache, keeping users that both have the named role and are active. If none
    /// match, the iterator is empty.
    /// </summary>
    public UserIterator GetAllActiveUsers( string userRole )
    {
      ArrayList list = new ArrayList( );
      foreach (IUserInfo info in users.Values )
      {
        if ( info.HasRole( userRole ) && info.Active ) list.Add( info );
      }
      return new UserIterator( list );
    }

    /// <summary>
    /// Changes only the local cache and makes no server call. IDs not in the cache are skipped by
    /// TryRemove; the parameter hides the field, hence this.users.
    /// </summary>
    public void Remove( List<IUserInfo> users )
    {
      foreach ( IUserInfo user in users )
      {
        IUserInfo removedUser = null;
        this.users.TryRemove( user.ID, out removedUser );
      }
    }

    /// <summary>
    /// Returns a new snapshot list, so later cache changes do not affect it. Its order follows
    /// dictionary enumeration.
    /// </summary>
    public List<IUserInfo> Users( bool active )
    {
      List<IUserInfo> result = new List<IUserInfo>( );
      foreach ( IUserInfo info in users.Values )
      {
        if ( info.Active == active ) result.Add( info );
      }
      return result;
    }

    public List<IUserInfo> ActiveUsers => Users( true );
    public List<IUserInfo> InactiveUsers => Users( false );

    /// <summary>
    /// Retrieving all active users.
    /// </summary>
    /// <returns>IIterator type[UserInfo].</returns>
    public UserIterator GetAllActiveUsers( ) => new UserIterator( new ArrayList( this.ActiveUsers ) );

    /// <summary>
    /// Retrieving all inactive users.
    /// </summary>
    /// <returns>IIterator type[UserInfo].</returns>
    public UserIterator GetAllInactiveUsers( ) => new UserIterator( new ArrayList( this.InactiveUsers ) );

    public IUserInfo GetUserByEmailID( string emailID )
    {
      foreach ( IUserInfo user in users.Values )
      {
        if ( String.Compare( user.EmailID, emailID, true ) == 0 )
        {
          return user;
        }
      }
      return null;
    }

    /// <summary>
    /// Retrieving a user by user name.
    /// </summary>
    /// <param name="userName">Name of Login user.</param>
    /// <returns>IUserInfo</returns>
    public IUserInfo GetUserByName( string userName )
    {
      // Matches names the same way, ignoring case and returning the first match or null.
      foreach ( IUserInfo user in users.Values )
      {
        if ( String.Compare( user.Name, userName, true ) == 0 )
        {
          return user;
        }
      }
      return null;
    }

    /// <summary>
    /// Retrieving a user by user id.
    /// </summary>
    /// <param name="userId">Id of Login user.</param>
    /// <returns>IUserInfo</returns>
    public IUserInfo GetUserByID( int userId ) => users.ContainsKey( userId ) ? users[userId] : null;

    /// <summary>
    /// Returns null for an unknown ID rather than throwing.
    /// </summary>
    public IUserGroupInfo GetUserGroupByID( int userGroupId ) => userGroups.ContainsKey( userGroupId ) ? userGroups[userGroupId] : null;

    /// <summary>
    /// Creating user role.
    /// </summary>
    /// <param name="userRoleInfo">User role information</param>
    /// <returns>True if no error was encountered.</returns>
    public bool CreateUserRole( ref IUserRoleInfo userRoleInfo )
    {
      // Uses the role returned through ref for the cache key, so an ID assigned by the server is
      // used.
      bool created = remoteSession.CreateUserRole( ref userRoleInfo );
      if ( created ) roles[userRoleInfo.ID] = userRoleInfo;
      return created;
    }

    /// <summary>
    /// Delete a user role.
    /// </summary>
    /// <param name="userRoleInfo">User information.</param>
    /// <returns>True if no error was encountered.</returns>
    public bool DeleteUserRole( IUserRoleInfo userRoleInfo )
    {
      // The cached role is removed only when the server reports success.
      bool deleted = remoteSession.DeleteUserRole( userRoleInfo );
      if ( deleted )
      {
        IUserRoleInfo removedRole = null;
        roles.TryRemove( userRoleInfo.ID, out removedRole );
      }
      return deleted;
    }
    /// <summary>
    /// Retrieving all user roles.
    /// </summary>
    /// <returns>IIterator type[UserRoleInfo].</returns>
    public UserRoleIterator GetAllUserRoles( )
    {
      // Copies the cached roles into a new ArrayList for the iterator.
      ArrayList list = new ArrayList( );
      foreach ( IUserRoleInfo role in roles.Values ) list.Add( role );
      return new UserRoleIterator( list );
    }

    /// <summary>
    /// Distinct runs before the blank filter and compares case-sensitively. For example, "Sales",
    /// "sales", "Sales" and "" give ["Sales", "sales"].
    /// </summary>
    public List<string> GetAllUserDepartments( ) => users.Values.Select( u => u.DepartmentName ).Distinct( ).Where( s => !string.IsNullOrWhiteSpace( s ) ).ToList( );

    /// <summary>
    /// Gets users by associated role id
    /// </summary>
    /// <param name="userRoleId">The role the users are associated to.</param>
    /// <returns>The list of users who have the role associated</returns>
    public List<int> GetUsersForRole( int userRoleId )
    {
      // Null role entries are skipped. The break stops after the first match, so a user whose role
      // list holds the role twice is added once.
      List<int> ids = new List<int>( );
      foreach ( IUserInfo user in users.Values )
      {
        foreach ( IUserRoleInfo role in user.UserRoles )
        {
          if ( role != null && role.ID == userRoleId )
          {
            ids.Add( user.ID );
            break;
          }
        }
      }
      return ids;
    }

    public ILogonContext LogonByJWTToken( string emailID, string machineName, string applicationName )
    {
      ILogonContext logonContext = null;
      try
      {
        // The machine and application names sent are Environment.MachineName and
        // Application.ProductName. After success the method stores the session ID, installs a
        // principal, records the logged-on user, initialises Authentication and registers for
        // notifications.
        logonContext = this.remoteSession.LogonByJWTToken( emailID, Environment.MachineName, Application.ProductName );

        this.sessionID = logonContext.SessionId;
        // Sets the principal that threads in this application domain receive when they bind to
        // one. The identity is built from the server's user name and ID, and the role list is
        // empty.
        AppDomain.CurrentDomain.SetThreadPrincipal( new UserLogonContext( new UserLogonIdentity( logonContext.UserInfo.Name, this.sessionID, logonContext.UserInfo.ID ),
          new string[0]/*set roles to empty here*/, Application.ProductName ) );
        // The chained assignment gives ExecutionSpace and Authentication the same UserInfo object.
        ExecutionSpace.ClientSideLoggedOnUser = Authentication.Instance.LoggedOnUser = logonContext.UserInfo;
        Authentication.Instance.Initialise( );

        //re-register with id of the logged on identity
        CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Register( this,
                EnumUtil.GetDescription( CMS.Business.Notification.NotificationClass.USER ),
                CMS.Business.Notification.NotificationType.SENT_TO_UI );
        CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Register( this,
          EnumUtil.GetDescription( CMS.Business.Notification.NotificationClass.USER_ROLE ),
          CMS.Business.Notification.NotificationType.SENT_TO_UI );
        CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Register( this,
          EnumUtil.GetDescription( CMS.Business.Notification.NotificationClass.USER_GROUP ),
          CMS.Business.Notification.NotificationType.SENT_TO_UI );

      }
      catch ( NoLicenseLogonException noLicenseEx )
      {
        // Each catch clause logs a warning, shows a message titled with the domain name, and asks
        // the application to exit. Application.Exit returns here, so the method still returns,
        // with logonContext null when the server call threw. Other exception types propagate to
        // the caller.
        CMSLogger.Logger.Warn( NO_LICENSE, noLicenseEx );
        MessageBox.Show( NO_LICENSE, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Hand );
        Application.Exit( );
      }
      catch ( NotInitialisedException notInitEx )
      {
        CMSLogger.Logger.Warn( SERVER_NOT_INIT, notInitEx );
        MessageBox.Show( SERVER_NOT_INIT, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Hand );
        Application.Exit( );
      }
      catch ( InvalidLogonException invalidLogonEx )
      {
        CMSLogger.Logger.Warn( DUPLICATE_USER_LOGON, invalidLogonEx );
        MessageBox.Show( DUPLICATE_USER_LOGON, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Hand );
        Application.Exit( );
      }
      return logonContext;
    }

    /// <summary>
    /// Follows the same steps as LogonByJWTToken but authenticates with a password. The identity
    /// name comes from the userName argument rather than from the returned UserInfo.
    /// </summary>
    public ILogonContext Logon( string userName, string password, string machineName, string applicationName )
    {
      ILogonContext logonContext = null;
      try
      {
        // The machine and application names sent are Environment.MachineName and
        // Application.ProductName.
        logonContext = remoteSession.Logon( userName, password, Environment.MachineName, Application.ProductName );

        sessionID = logonContext.SessionId;
        AppDomain.CurrentDomain.SetThreadPrincipal( new UserLogonContext( new UserLogonIdentity( userName, sessionID, logonContext.UserInfo.ID ),
          new string[0]/*set roles to empty here*/, Application.ProductName ) );
        ExecutionSpace.ClientSideLoggedOnUser = Authentication.Instance.LoggedOnUser = logonContext.UserInfo;
        Authentication.Instance.Initialise( );

        //re-register with id of the logged on identity
        CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Register( this,
                EnumUtil.GetDescription( CMS.Business.Notification.NotificationClass.USER ),
                CMS.Business.Notification.NotificationType.SENT_TO_UI );
        CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Register( this,
          EnumUtil.GetDescription( CMS.Business.Notification.NotificationClass.USER_ROLE ),
          CMS.Business.Notification.NotificationType.SENT_TO_UI );
        CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Register( this,
          EnumUtil.GetDescription( CMS.Business.Notification.NotificationClass.USER_GROUP ),
          CMS.Business.Notification.NotificationType.SENT_TO_UI );

      }
      catch ( NoLicenseLogonException noLicenseEx )
      {
        // As in LogonByJWTToken, the caller receives null after any of these handled failures.
        CMSLogger.Logger.Warn( NO_LICENSE, noLicenseEx );
        MessageBox.Show( NO_LICENSE, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Hand );
        Application.Exit( );
      }
      catch ( NotInitialisedException notInitEx )
      {
        CMSLogger.Logger.Warn( SERVER_NOT_INIT, notInitEx );
        MessageBox.Show( SERVER_NOT_INIT, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Hand );
        Application.Exit( );
      }
      catch ( InvalidLogonException invalidLogonEx )
      {
        CMSLogger.Logger.Warn( DUPLICATE_USER_LOGON, invalidLogonEx );
        MessageBox.Show( DUPLICATE_USER_LOGON, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Hand );
        Application.Exit( );
      }
      return logonContext;
    }

    /// <summary>
    /// Makes no server logon call. It adopts the given session ID and looks up the user through
    /// UserMgmtSessionSingleton before installing the principal and Authentication state.
    /// </summary>
    public ILogonContext LogonExistingSession( string userName, string sessionId )
    {
      IUserInfo userInfo = null;
      try
      {
        userInfo = UserMgmtSessionSingleton.Session.GetUserByName( userName );
        sessionID = sessionId;

        AppDomain.CurrentDomain.SetThreadPrincipal( new UserLogonContext( new UserLogonIdentity( userName, sessionID, userInfo.ID ),
          new string[0]/*set roles to empty here*/, Application.ProductName ) );
        Authentication.Instance.LoggedOnUser = userInfo;
        Authentication.Instance.Initialise( );

        //re-register with id of the logged on identity
        CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Register( this,
                EnumUtil.GetDescription( CMS.Business.Notification.NotificationClass.USER ),
                CMS.Business.Notification.NotificationType.SENT_TO_UI );
        CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Register( this,
          EnumUtil.GetDescription( CMS.Business.Notification.NotificationClass.USER_ROLE ),
          CMS.Business.Notification.NotificationType.SENT_TO_UI );
      }
      catch ( NoLicenseLogonException noLicenseEx )
      {
        CMSLogger.Logger.Warn( NO_LICENSE, noLicenseEx );
        MessageBox.Show( NO_LICENSE, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Hand );
        Application.Exit( );
      }
      catch ( NotInitialisedException notInitEx )
      {
        CMSLogger.Logger.Warn( SERVER_NOT_INIT, notInitEx );
        MessageBox.Show( SERVER_NOT_INIT, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Hand );
        Application.Exit( );
      }
      catch ( InvalidLogonException invalidLogonEx )
      {
        CMSLogger.Logger.Warn( DUPLICATE_USER_LOGON, invalidLogonEx );
        MessageBox.Show( DUPLICATE_USER_LOGON, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Hand );
        Application.Exit( );
      }
      // A LogonContext is returned even after a handled exception, built from whatever userInfo
      // and sessionID hold at that point.
      return new LogonContext( userInfo, sessionID );
    }

    /// <summary>
    /// Asked of the server, since logged-on state is not cached.
    /// </summary>
    public bool IsLoggedOn( string userName, string applicationName ) => this.remoteSession.IsLoggedOn( userName, applicationName );

    /// <summary>
    /// Logs off the current session.
    /// </summary>
    /// <param name="notused"></param>
    public void Logoff( string notused )
    {
      // Does nothing when no session is open, and the argument is never read. The ID is cleared
      // only after the server call returns, so a failed logoff keeps it for a later attempt;
      // failures are logged, not rethrown.
      try
      {
        if ( null == sessionID ) return;
        remoteSession.Logoff( sessionID );
        sessionID = null;
      }
      catch ( System.Exception e )
      {
        CMSLogger.Logger.Warn( "Failed to logoff user", e );
      }
    }

    /// <summary>
    /// Ping, GetLoggedOnUsers and SendUserMessage are forwarded to the server without caching.
    /// </summary>
    public ServerStatus Ping( ) => remoteSession.Ping( );

    public Dictionary<string, UserLogonSession> GetLoggedOnUsers( )
    {
      return remoteSession.GetLoggedOnUsers();
    }

    public void SendUserMessage( UserMessage message, List<string> sessionIds )
    {
      remoteSession.SendUserMessage( message, sessionIds );
    }

    /// <summary>
    /// Routes on the runtime type of the event object; objects of other types are ignored. An
    /// object implementing more than one of these interfaces goes to the first matching branch.
    /// </summary>
    public override void OnUiEvent( ObjectEventArgs e )
    {
      if ( e.EventObject is IUserInfo ) OnUserUiEvent( e );
      else if ( e.EventObject is IUserRoleInfo ) OnUserRoleUiEvent( e );
      else if ( e.EventObject is IUserGroupInfo ) OnUserGroupEvent( e );
    }

    private void OnUserUiEvent( ObjectEventArgs e )
    {
      if ( !( e.EventObject is IUserInfo info ) ) return;
      // CREATE and UPDATE insert or replace the entry by ID. Every other event type removes that
      // ID from the cache.
      switch ( e.EventType )
      {
        case CMS.Business.Notification.NotificationType.CREATE:
        case CMS.Business.Notification.NotificationType.UPDATE: users[info.ID] = info; break;
        default: IUserInfo inforead; users.TryRemove( info.ID, out inforead ); break;
      }
    }

    private void OnUserRoleUiEvent( ObjectEventArgs e )
    {
      if ( !( e.EventObject is IUserRoleInfo info ) ) return;
      // Uses the same rule for roles: upsert on CREATE or UPDATE, remove on anything else.
      switch ( e.EventType )
      {
        case CMS.Business.Notification.NotificationType.CREATE:
        case CMS.Business.Notification.NotificationType.UPDATE: roles[info.ID] = info; break;
        default: IUserRoleInfo inforead; roles.TryRemove( info.ID, out inforead ); break;
      }
    }

    private void OnUserGroupEvent( ObjectEventArgs e )
    {
      if ( !( e.EventObject is IUserGroupInfo info ) ) return;
      // The group cache changes only through this handler.
      switch ( e.EventType )
      {
        case CMS.Business.Notification.NotificationType.CREATE:
        case CMS.Business.Notification.NotificationType.UPDATE: userGroups[info.ID] = info; break;
        default: IUserGroupInfo infoRead; userGroups.TryRemove( info.ID, out infoRead ); break;
      }
    }

    public void SetUserSession( UserLogonSession session )
    {
      // Forwarded to the server unchanged.
      remoteSession.SetUserSession( session );
    }

    public UserLogonSession SetIntegratedUserSession( )
    {
      // Always throws on this side.
      throw new NotImplementedException( "Don't call this method from the client" );
    }

    #endregion

    /// <summary>
    /// Holds a message text with its button and icon choices so that DisplayMessage can show them
    /// later.
    /// </summary>
    class MessageThreadContainer
    {
      String message;
      MessageBoxButtons msgBoxButtons;
      MessageBoxIcon msgBoxIcon;

      public MessageThreadContainer( String message, MessageBoxButtons msgBoxButtons, MessageBoxIcon msgBoxIcon )
      {
        this.message = message;
        this.msgBoxButtons = msgBoxButtons;
        this.msgBoxIcon = msgBoxIcon;
      }

      public void DisplayMessage( )
      {
        IWin32Window win32Wrapper = null;
        // Uses the MDI parent's Parent as the owner window when it is set. Otherwise the box is
        // shown without an explicit owner.
        if ( MdiParent.Instance.Parent != null )
        {
          win32Wrapper = MdiParent.Instance.Parent;
        }

        MessageBox.Show( win32Wrapper, message, DomainManager.Instance.Domain, msgBoxButtons, msgBoxIcon );
      }
    }
  }
}
