using System;
using System.Collections.Generic;
using System.Runtime.Caching;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Archive;
using CMS.Business.DataDriven.Case;
using CMS.Business.DataDriven.Persistence;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Notification;
using CMS.Business.Tag;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;

namespace CMS.Business.Workflow
{
    /// <summary>
    /// Defines the instance of the class for interacting with the source object
    /// </summary>
    public class SourceObjectBroker
    {
        #region Private Member Variables

        /// <summary>
        /// Single shared broker. Every caller in the process shares its cache and its change
        /// subscription.
        /// </summary>
        private static SourceObjectBroker broker = new SourceObjectBroker();
        private MemoryCache cache;
        /// <summary>
        /// Sliding expiry read from configuration, 60 seconds by default. An entry that is read at
        /// least once every 60 seconds is never evicted.
        /// </summary>
        private CacheItemPolicy policy = new CacheItemPolicy() { SlidingExpiration = TimeSpan.FromSeconds(CMSConfigurationSettings.GetConfigInt("cms.workflow.source.broker.ttl.seconds", 60)) };

        #endregion

        #region Properties

        /// <summary>
        /// Gets the instance
        /// </summary>
        public static SourceObjectBroker Broker
        {
            get { return broker; }
        }

        #endregion

        #region Private Constructor

        /// <summary>
        /// Default private constructor
        /// </summary>
        private SourceObjectBroker()
        {
            // Keys are the record ID as a string, with no model id. Records of different models
            // that share an ID share one cache slot.
            cache = new MemoryCache( "SourceObjectBrokerCache", null );
            // Subscribes for the lifetime of the process, so cached copies are patched when
            // another part of the system changes a source object.
            SourceObjectRegistry.Instance.SourceObjectChanged += new SourceObjectEventHandler( OnSourceObjectChanged );
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Obtains the source object wrapped by the descriptor using the specified attributes
        /// </summary>
        /// <param name="desc">The descriptor for the source object</param>
        /// <param name="attributes">The attributes to load.  If this is null or contains no attributes all attributes are loaded</param>
        /// <returns>the information structure of the source object</returns>
        public IDataDrivenInfo Obtain( IDDInfoDescriptor desc, List<string> attributes )
        {
            return Broker.Obtain<IDataDrivenInfo>( desc, attributes, false );
        }

        /// <summary>
        /// Obtains the source object wrapped by the descriptor using the specified attributes
        /// </summary>
        /// <param name="desc">The descriptor for the source object</param>
        /// <returns>the information structure of the source object</returns>
        public IDataDrivenInfo Obtain(IDDInfoDescriptor desc)
        {
            return Broker.Obtain<IDataDrivenInfo>( desc, null, false );
        }

        /// <summary>
        /// A change to the source object brokers is necessary (used to update archived entries) so the
        /// following method can be called to allow for that update
        /// </summary>
        /// <param name="info">The info to update in the cache</param>
        public void Set(IDataDrivenInfo info)
        {
            if ( info != null )
            {
                CMSLogger.Logger.Debug( string.Format( "Setting Workflow Source Object:{0}", info.ID ) );
                // Replaces whatever is cached under this ID and restarts its sliding expiry. A
                // null info is ignored.
                cache.Set( info.ID.ToString(), info, policy );
            }
        }

        /// <summary>
        /// Gets the source object wrapped by the descriptor
        /// </summary>
        /// <param name="desc">The descriptor for the source object</param>
        /// <param name="attributes">The attributes to load.  If this is null or contains no attributes all attributes are loaded</param>
        /// <param name="reload">Used to indicate if the source object should be reloaded from the database</param>
        public T Obtain<T>( IDDInfoDescriptor desc, List<string> attributes = null, bool reload = false )
        {
            CMSLogger.Logger.Debug( string.Format( "Obtaining Workflow Source Object:{0}", desc.ID ) );
            // A cache hit is returned whatever attributes were asked for. The cast throws if a
            // different type is cached under the same ID.
            if ( cache.Contains( desc.ID.ToString() ) )
            {
                CMSLogger.Logger.Debug( string.Format( "From Workflow Source Object from Cache {0}", desc.ID ) );
                return ( T )cache.Get( desc.ID.ToString() );
            }
            T t = default( T );
            // The server loads through the persistence layer directly. Anything else loads through
            // the session facades.
            if ( ExecutionSpace.ServerSide )
            {
                t = ( desc is ICaseInfoDescriptor ) ? ( T )( DataDrivenCasePersistenceSession.Instance.FindByPrimaryKey( desc.ID, attributes ) as IDataDrivenInfo ) :
                    ( T )( DataDrivenEntityPersistence.Instance.FindByPrimaryKey( DDMdlCache.Instance.GetModel( desc.ModelId ), desc.ID, attributes ) );
            }
            else
            {
                t = ( desc is ICaseInfoDescriptor ) ? ( T )DDCaseMgmtSession.Session.GetCaseByCaseID( desc.ID, attributes ) : ( T )EntityUtil.Instance.Session.FindByPrimaryKey( desc.ModelId, desc.ID, attributes );
            }
            // Only full loads are cached. A partial record loaded with a named attribute list must
            // never be handed to a later caller as complete.
            if ( t != null && ( attributes == null || attributes.Count == 0 ) )
            {
                cache.Set( ( t as IDataDrivenInfo ).ID.ToString(), t, policy );
            }
            return t;
        }

        /// <summary>
        /// Updates the specified information stucture and raises a broadcast 
        /// </summary>
        /// <param name="t">The information structure to update with</param>
        /// <param name="userInfo">The user who is making the change, this is needed because it boradcasts the change</param>
        /// <param name="recache">true if the source object should be recached after the update</param>
        public void Update<T>( T t, IUserInfo userInfo, bool recache = false )
        {
            // Cases and clients go through their own sessions and notification classes. Everything
            // else is treated as a generic entity and notified under its model id.
            if ( t is ICaseInfo )
            {
                ICaseInfo c = t as ICaseInfo;
                if ( DDCaseMgmtSession.Session.Update( ref c, userInfo ) )
                {
                    // The event is fired only after a successful update, and before the cache is
                    // refreshed.
                    WorkflowInstanceDataManager.Instance.EventSession.Fire(
                        new ObjectEventArgs( NotificationClass.CASE, NotificationType.UPDATE, new CaseInfoDescriptor( c as IDataDrivenCaseInfo ), userInfo.ID ) );
                    // Without recache the cached copy stays as it was until it expires or a change
                    // event patches it.
                    if ( recache )
                    {
                        cache.Set( ( c as IDataDrivenInfo ).ID.ToString(), c, policy );
                    }
                }
            }
            else if ( t is IClientInfo )
            {
                IClientInfo c = t as IClientInfo;
                if ( ClientMgmtSessionSingleton.Session.UpdateClient( ref c, userInfo ) )
                {
                    // The client notification needs the unique id parsed from the updated client,
                    // not the one held by the caller.
                    Guid uniqueId = EntityUtil.ParseClientUniqueId( c );
                    WorkflowInstanceDataManager.Instance.EventSession.Fire(
                        new ObjectEventArgs( NotificationClass.CLIENT, NotificationType.UPDATE, new ClientInfoDescriptor( c, uniqueId ), userInfo.ID ) );
                    if ( recache )
                    {
                        cache.Set( ( c as IDataDrivenInfo ).ID.ToString(), c, policy );
                    }
                }
            }
            else
            {
                IDataDrivenInfo i = t as IDataDrivenInfo;
                if ( EntityUtil.Instance.Session.Update( ref i ) )
                {
                    WorkflowInstanceDataManager.Instance.EventSession.Fire(
                        new ObjectEventArgs( i.ModelId, NotificationType.UPDATE, new DataDrivenEntityInfoDescriptor( i ), userInfo.ID ) );
                    if ( recache )
                    {
                        cache.Set( i.ID.ToString(), i, policy );
                    }
                }
            }
        }

        /// <summary>
        /// Gets the default text replacement object for the supplied descriptor looking at archives if necessary
        /// </summary>
        /// <param name="sourceObject">The descriptor for the source object</param>
        /// <param name="instanceId">The instance id of where the request originated</param>
        /// <returns>the wrapped text replacement list</returns>
        public TextReplacementObject GetTextReplacementObject( IDDInfoDescriptor sourceObject, Guid instanceId )
        {
            return GetTextReplacementObject( Broker.Obtain( sourceObject ), instanceId );
        }

        /// <summary>
        /// Builds replacements against the workflow's root source object. When there is no instance
        /// data, or the root is this same record, only the record itself is used.
        /// </summary>
        public TextReplacementObject GetTextReplacementObject( IDataDrivenInfo info, Guid instanceId )
        {
            // get instance data for passed instanceId
            WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance( instanceId );
            // always want the context to be the top most parent workflow source object
            while ( data != null && data.ParentInstanceId != Guid.Empty )
            {
                data = WorkflowInstanceDataManager.Instance.GetInstance( data.ParentInstanceId );
            }
            // without a different context object the info itself is used
            return data == null || data.SourceObject.ID == info.ID ?
                TextReplacementUtil.GetTextReplacementObject( ConvertUtil.ToDescriptor( info ) ) : 
                TextReplacementUtil.GetTextReplacementObject( data.SourceObject, new DataDrivenEntityInfoDescriptor( info ), null );
        }

        /// <summary>
        /// Obtains the archive object for the applicable object.
        /// </summary>
        /// <param name="sourceObject">The source object to get the archive object with</param>
        /// <param name="instanceId">The id for the current instance.  This is program flow's way of knowing
        /// where the request is originating</param>
        /// <returns>the archive source object</returns>
        public IDDInfoDescriptor ObtainArchiveSourceObject(IDDInfoDescriptor sourceObject, Guid instanceId)
        {
            IDDInfoDescriptor desc = sourceObject;
            // Documents, cases, and clients are archived so we need to change the descriptor accordingly
            // Documents are archived as cases or clients
            if ( sourceObject is DocumentInfoDescriptor )
            {
                // get the associated document
                IDocumentInfo info = Broker.Obtain<IDocumentInfo>( sourceObject, null );

                // If the document cannot be loaded, the document descriptor itself is returned.
                if ( info != null )
                {
                    // if the document is attached to the client then the client archive must be the source object to return
                    if ( info.InfoID == info.FSID && !DocumentLibraryUtil.Instance.LibraryCache.ContainsKey( info.InfoID ) )
                    {
                        desc = new ClientInfoDescriptor( KnownDataDrivenEntities.CLIENT, info.InfoID, string.Empty, InfoBase.INVALID_ID, string.Empty, false );
                    }
                    // else the case archive must be the source object to return
                    else
                    {
                        desc = new CaseInfoDescriptor( KnownDataDrivenEntities.CASE, info.InfoID, info.FSID, string.Empty, string.Empty, false );
                    }
                }
            }
            // cases and clients are their own archive source objects
            else if ( sourceObject is ICaseInfoDescriptor || sourceObject is IClientInfoDescriptor )
            {
                desc = sourceObject;
            }
            else
            {
                // no need to continue if the object to check is the entity or a type of entity
                if ( string.Compare( sourceObject.ModelId, KnownDataDrivenEntities.ENTITY, true ) == 0 )
                {
                    return sourceObject;
                }
                foreach ( IDataDrivenModel model in EntityUtil.AggregateModels( KnownDataDrivenEntities.ENTITY, true ) )
                {
                    if ( string.Compare( model.ID, sourceObject.ModelId, true ) == 0 )
                    {
                        return sourceObject;
                    }
                }

                // since the requests relating to these activities are nested and triggered from foreach items
                // we walk up to the top most parent instance. Its source object gives us the correct descriptor
                // to work with when getting the information from the source object broker
                WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance( instanceId );
                while ( data != null && data.ParentInstanceId != Guid.Empty )
                {
                    data = WorkflowInstanceDataManager.Instance.GetInstance( data.ParentInstanceId );
                }
                // use the archive source object of the top most parent, if there is one
                if ( data != null )
                {
                    desc = ObtainArchiveSourceObject( data.SourceObject, data.InstanceId );
                }
                else
                {
                    desc = null;
                }
            }
            return desc;
        }

        #endregion

        #region Events

        /// <summary>
        /// Updates the specified data driven information by setting the changed attributes from the new one
        /// </summary>
        /// <param name="info">The new copy of the information structure with all attributes set</param>
        /// <param name="changed">The list of attributes to update</param>
        private void OnSourceObjectChanged(IDataDrivenInfo info, List<string> changed)
        {
            // Only a record that is currently cached is patched. Records that are not cached are
            // loaded fresh on their next Obtain.
            IDataDrivenInfo update = cache.Get( info.ID.ToString() ) as IDataDrivenInfo;
            if ( update == null )
            {
                return;
            }
            // Begin and end calls bracket the batch of attribute writes. The two types are checked
            // separately because each has its own update calls.
            if ( update is DataDrivenCaseInfo )
            {
                ( update as DataDrivenCaseInfo ).BeginUpdate();
            }
            else if ( update is ADataDrivenInfo )
            {
                ( update as ADataDrivenInfo ).BeginUpdate();
            }
            foreach ( string key in changed )
            {
                IDataDrivenAttribute src = EntityUtil.GetAttribute( key, info );
                IDataDrivenAttribute target = EntityUtil.GetAttribute( key, update );
                // An attribute that is missing on either copy is skipped silently.
                if ( src != null && target != null )
                {
                    target.Value = src.Value;
                }
            }
            // Each of these EndUpdate calls is passed false.
            if ( update is DataDrivenCaseInfo )
            {
                ( update as DataDrivenCaseInfo ).EndUpdate( false );
            }
            else if ( update is ADataDrivenInfo )
            {
                ( update as ADataDrivenInfo ).EndUpdate( false );
            }
        }

        #endregion
    }
}
