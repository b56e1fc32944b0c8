using System;
using System.Collections.Generic;
using CMS.Business.Util;
using System.Collections;
using CMS.Business.Exceptions;
using CMS.Business.DataDriven;
using CMS.Business.Plugin;

namespace CMS.Business.Id.Generation
{
    /// <summary>
    /// Manager that allows clients to manage id generation on 
    /// infos and defined fields.
    /// </summary>
    public class IDGenerationRemoteMgmtSession : AMgmtSession, IIdGenerationMgmtSession
    {
        #region Ctor
        /// <summary>
        /// Constructor
        /// </summary>
        public IDGenerationRemoteMgmtSession()
        { }
        #endregion

        #region Member Variables

        /// <summary>
        /// A dictionary of genId to IIdGenerator reference.
        /// </summary>
        private Dictionary<string, IIdGenerator> _genList =
            new Dictionary<string, IIdGenerator>();

        #endregion

        #region Public Properties

        /// <summary>
        /// This name must equal the one IDGenerationMgmtSession passes to SessionResolver, or the
        /// proxy cannot find this session.
        /// </summary>
        public override string Name
        {
            get { return "IDGenerationMgmtSession"; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// ComponentStartupPhase1 implementation.
        /// </summary>
        public override bool ComponentStartupPhase1()
        {
            #region Load all ID generator plugins

            // Create a new plugin manager
            PluginManager mgr = new PluginManager();
            // Plugins are discovered by the IIdGenerator interface, not a base class, so
            // AIdGenerator is optional for a plugin.
            mgr.PluginType = typeof(IIdGenerator);
            mgr.InterfacePlugin = true;

            // Retrieve all the plugins
            ArrayList plugins = mgr.GetPlugins();

            // The foreach casts each plugin to IIdGenerator. Null entries are skipped.
            foreach (IIdGenerator generator in plugins)
            {
                if (generator == null)
                    continue;

                CMSLogger.Logger.Info(string.Format("Adding ID Generation Plugins '{0}'", generator.ID));
                // Dictionary.Add throws on a duplicate or null ID, which aborts phase 1. Keys use
                // the default case-sensitive comparer.
                _genList.Add(generator.ID, generator);
            }


            // The count logged is after skips, not the number of plugins returned.
            CMSLogger.Logger.Info(string.Format("Found {0} ID Generation Plugins", _genList.Count));
            #endregion

            return true;
        }


        public override Dictionary<string, string> GetComponentInfo()
        {
            // Callers may read these keys in any letter case.
            Dictionary<string, string> info = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            info.Add("ID Generator count", this._genList.Count.ToString());

            return info;
        }

        #endregion

        #region Public Properties

        public Dictionary<string, string> GeneratorList
        {
            get
            {
                try
                {
                    // A fresh dictionary of ID to Name is built on every read, so callers cannot
                    // change the registry through it.
                    Dictionary<string, string> result = new Dictionary<string, string>();

                    foreach (IIdGenerator gen in _genList.Values)
                    {
                        result.Add(gen.ID, gen.Name);
                    }

                    return result;
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                    throw new CMSException("IDGenerationRemoteMgmtSession: Failed to get GeneratorList");
                }
            }
        }

        #endregion

        #region Operations

        /// <summary>
        /// Get the next Id. This operation does not change underlying data.
        /// </summary>
        /// <param name="genId">Id Gen id</param>
        /// <param name="tag">Tag associated to the Gen Id</param>
        public int PeekNextId(string genId, string tag)
        {
            try
            {
                // An unknown genId raises ArgumentException in GetIdGenerator. It is logged here
                // and replaced by a CMSException without the inner exception.
                IIdGenerator gen = GetIdGenerator(genId);

                return gen.PeekNextId(tag);
            }
            catch (Exception ex)
            {
                string msg = string.Format("Failed to peek next id for genId='{0}'", genId);
                CMSLogger.Logger.Error(msg, ex);
                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// Get the next Id.
        /// </summary>
        /// <param name="genId">Id Gen id</param>
        /// <param name="tag">Tag associated to the Gen Id</param>
        public int GetNextId(string genId, string tag)
        {
            try
            {
                IIdGenerator gen = GetIdGenerator(genId);

                return gen.GetNextId(tag);
            }
            catch (Exception ex)
            {
                string msg = string.Format("Failed to get next id for genId='{0}'", genId);
                CMSLogger.Logger.Error(msg, ex);
                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// Format the Id using the given tag dictionary.
        /// </summary>
        /// <param name="genId">Id Gen id</param>
        /// <param name="ddDes">Associated DDDDInfoDescriptor</param>
        /// <param name="tagToValueDict">Dictionary of tags and their associated value.</param>
        public string Format(string genId, IDDInfoDescriptor ddDes, Dictionary<string, string> tagToValueDict)
        {
            try
            {
                IIdGenerator gen = GetIdGenerator(genId);

                return gen.Format(ddDes, tagToValueDict);
            }
            catch (Exception ex)
            {
                // The descriptor appears in the message through its ToString.
                string msg = string.Format("Failed to format id for genId='{0}' and oid='{1}'", genId, ddDes);
                CMSLogger.Logger.Error(msg, ex);
                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// Does this generator support the object and typ of object.
        /// </summary>
        /// <param name="genId">Id Gen id</param>
        /// <param name="associatedDes">Associated DDDDInfoDescriptor</param>
        /// <param name="namedType">Type of object.</param>
        public bool Supports(string genId, IDDInfoDescriptor associatedDes, Type namedType)
        {
            try
            {
                IIdGenerator gen = GetIdGenerator(genId);

                return gen.Supports(associatedDes, namedType);
            }
            catch (Exception ex)
            {
                string msg = string.Format("Failed to verify support for genId='{0}' and oid='{1}'", genId, associatedDes);
                CMSLogger.Logger.Error(msg, ex);
                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// Format the Id using the given tag dictionary and any variables in pending state.
        /// </summary>
        /// <param name="genId">Id Gen id</param>
        /// <param name="ddDes">Associated DDDDInfoDescriptor</param>
        /// <param name="tagToValueDict">Dictionary of tags and their associated value.</param>
        public string CommitFormat(string genId, IDDInfoDescriptor ddDes, Dictionary<string, string> tagToValueDict)
        {
            try
            {
                IIdGenerator gen = GetIdGenerator(genId);

                return gen.CommitFormat(ddDes, tagToValueDict);
            }
            catch (Exception ex)
            {
                string msg = string.Format("Failed to format id for genId='{0}' and oid='{1}'", genId, ddDes);
                CMSLogger.Logger.Error(msg, ex);
                throw new CMSException(msg);
            }
        }

        public void PostCommit(string genId, IDDInfoDescriptor namedInfoDes)
        {
            try
            {
                IIdGenerator gen = GetIdGenerator(genId);

                gen.PostCommit(namedInfoDes);
            }
            catch (Exception ex)
            {
                string msg = string.Format("Failed to post commit id for genId='{0}' and oid='{1}'", genId, namedInfoDes);
                CMSLogger.Logger.Error(msg, ex);
                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// Get a list of user defined tags.
        /// </summary>
        public List<string> GetUserDefinedTags(string genId)
        {
            try
            {
                IIdGenerator gen = GetIdGenerator(genId);

                return gen.GetUserDefinedTags();
            }
            catch (Exception ex)
            {
                string msg = string.Format("Failed to GetUserDefinedTags for genId='{0}'", genId);
                CMSLogger.Logger.Error(msg, ex);
                throw new CMSException(msg);
            }
        }

        #endregion

        #region Private Helper Methods
        /// <summary>
        /// Find the IIdGenerator specified by <paramref name="genId" />
        /// </summary>
        private IIdGenerator GetIdGenerator(string genId)
        {
            // The lookup is an exact, case-sensitive match. A null genId throws from ContainsKey,
            // and the public callers wrap that too.
            if (!this._genList.ContainsKey(genId))
            {
                throw new ArgumentException(string.Format("ID Generator '{0}' not found.", genId));
            }
            return this._genList[genId];
        }
        #endregion
    }
}
