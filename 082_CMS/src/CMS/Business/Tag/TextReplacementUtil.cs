using System;

using CMS.Business.DataDriven;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business.User;
using CMS.Business.Archive.Util;
using CMS.Business.Util;
using CMS.Config;


namespace CMS.Business.Tag
{
	/// <summary>
	/// Utility for handling the access to the TextReplacementManagement 
	/// method
	/// </summary>
	public class TextReplacementUtil
	{
		//Local vars

        private ITextReplacementMgmtSession session = null;

		private ITextReplacementManager manager = null;

		private static TextReplacementUtil instance = new TextReplacementUtil();

		//Constructors

		/// <summary>
		/// Privately protect this Singleton
		/// </summary>
		private TextReplacementUtil()
		{
            // Resolved once when the singleton is created; every static method below goes through
            // this session.
            session = SessionResolver.Resolve(typeof(ITextReplacementMgmtSession), TextReplacementConstants.SESSION) as ITextReplacementMgmtSession; 
        }

        /// <summary>
        /// Global instance of TextReplacementUtil
        /// </summary>
        public static TextReplacementUtil Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Returns a Text replacement session for use in calls external to this singleton
        /// </summary>
        public ITextReplacementMgmtSession Session
        {
            get { return session; }
        }

        /// <summary>
        /// The logic that will handle the parsing of the objects for TextReplacements. By default it is null and a client side considers
        /// this the datasource for the data. The server side sets this when starting up the server to be the default televant data for
        /// the given context. It is accessible on the client side also to determine if a client is running as a server. This is a much
        /// better method than referencing the base mode or registation values.
        /// </summary>
        public ITextReplacementManager TextReplacementManager
        {
            get { return this.manager; }

            set { this.manager = value; }
        }

        #region Functional Methods

        /// <summary>
        /// Returns the object containing the text replacements at a given level. Changes to this object will not update the pass by reference object.
        /// </summary>
        ///<param name="infoDes">Information collection containing the specifics of the object that will allow it to be located within the DB.</param>
        ///<returns>
        /// Inforation about the text replacements requested.<br/>
        /// If an error (like an invalid infoDes) is encountered, null will be returned.
        ///</returns>
        public static TextReplacementObject GetTextReplacementObject(IDDInfoDescriptor infoDes)
        {
            return GetTextReplacementObject(infoDes, null);
        }

        /// <summary>
        /// Returns the object containing the text replacements at a given level. Changes to this object will not update the pass by reference object.<br/>
        /// This method also includes any text replacements provided with the documentTags which relate to this object, following the implicit rules
        /// that text replacements on the client give priority to the server data (so that you can save out changes in the client and have it instantly
        /// reflected in any reports or previews).
        /// </summary>
        ///<param name="infoDes">Information collection containing the specifics of the object that will allow it to be located within the DB.</param>
        ///<param name="documentTagsRaw">Serialized byte stream of the document text replacements that should be applied as well.</param>
        ///<returns>
        /// Inforation about the text replacements requested.<br/>
        /// If an error (like an invalid infoDes) is encountered, null will be returned.
        ///</returns>
        public static TextReplacementObject GetTextReplacementObject(IDDInfoDescriptor infoDes, byte[] documentTagsRaw)
        {
            return GetTextReplacementObject(infoDes, null, documentTagsRaw);
        }

        /// <summary>
        /// Returns the object containing the text replacements at a given level. Changes to this object will not update the pass by reference object.<br/>
        /// This method also includes any text replacements provided with the documentTags which relate to this object, following the implicit rules
        /// that text replacements on the client give priority to the server data (so that you can save out changes in the client and have it instantly
        /// reflected in any reports or previews). The difference between this method and the previous(and parent) is that this method will use <paramref name="subInfoDes"/>
        /// to provide an extra set of data (possibly useful for corresponding text replacements about a user's permissions for the passed in object - but in that context
        /// as there might be multiple different users with permission, each user could have their own "subInfoDes" so long as requesting for each user is sufficiently faster
        /// than seeding TextReplacements for each user)
        /// </summary>
        ///<param name="infoDes">Information collection containing the specifics of the object that will allow it to be located within the DB.</param>
        ///<param name="subInfoDes">Information collection containing the secondary specifics of the object that will allow it to be located within the DB.<br/>
        /// These secondary fields are expected to be related to the main ones. In the case of user-related replacements, <paramref name="infoDes"/> would describe the object
        /// which has a reference to those replacements, and <paramref name="subInfoDes"/> would describe the user whose specifics might differ.
        ///</param>
        ///<param name="documentTagsRaw">Serialized byte stream of the document text replacements that should be applied as well.</param>
        ///<returns>
        /// Inforation about the text replacements requested.<br/>
        /// If an error (like an invalid infoDes) is encountered, null will be returned.
        ///</returns>
        public static TextReplacementObject GetTextReplacementObject(IDDInfoDescriptor infoDes, IDDInfoDescriptor subInfoDes, byte[] documentTagsRaw)
        {
            // check to see if we are at a server (manager is only populated when member variable TextReplacementManager is set).
            // servers need to use the native TextReplacement objects and not deserialized byte objects
            if (Instance.TextReplacementManager != null 
                && CMSConfigurationSettings.GetConfigBoolean("cms.document.assembly.locally", true))
            {
                // infoDes must not be null here, while subInfoDes may be, because
                // FindInfoByDescriptor returns null for it.
                return Instance.TextReplacementManager.GetTextReplacements(FindInfoByDescriptor(infoDes), FindInfoByDescriptor(subInfoDes), null, documentTagsRaw, Instance.Session.LoadAnswers(InfoLite.Instance(infoDes.ID, infoDes.ModelId, infoDes.Name)));
            }
            // otherwise assume that we are a client and need to pull from the server
            else
            {
                byte[] buffer = Instance.Session.GetTextReplacementObjectSubsetRaw(infoDes, subInfoDes, documentTagsRaw);
                if (buffer == null)
                {
                    // A null buffer from the session is passed back as null and is not treated as
                    // an error.
                    return null;
                }
                else
                {
                    try
                    {
                        // Decompress the byte objects
                        return ZipUtil.DecompressSerialisedBytes<TextReplacementObject>(buffer);
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error(e);

                        // To allow for backward compatibility
                        return Instance.Session.GetTextReplacementObject(infoDes);
                    }
                }
            }
        }

        ///<summary>
        /// Uses the local TextReplacementManager when one is set, otherwise
        /// obtains the text replacement object through the session.
        ///</summary>
        ///<param name="info">
        /// Information collection containing the specifics of the object which we want replacements for.
        ///</param>
        ///<returns>
        /// Inforation about the text replacements requested.<br/>
        /// If an error (like an invalid info) is encountered, null will be returned.
        ///</returns>
        public static TextReplacementObject GetTextReplacementObject(IInfo info)
        {
            // Unlike the descriptor overload, this ignores the "cms.document.assembly.locally"
            // setting.
            if (Instance.TextReplacementManager != null)
            {
                // info must not be null, because InfoLite.Instance(info) reads its members.
                return Instance.TextReplacementManager.GetTextReplacements(info as IDataDrivenInfo, null, null, null, Instance.Session.LoadAnswers(InfoLite.Instance(info)));
            }
            else
            {
                byte[] buffer = Instance.Session.GetTextReplacementObjectRaw(info);
                if (buffer == null)
                {
                    return null;
                }
                else
                {
                    try
                    {
                        // Decompress the byte objects
                        return ZipUtil.DecompressSerialisedBytes<TextReplacementObject>(buffer);
                    }
                    catch (Exception e)
                    {
                        CMSLogger.Logger.Error(e);

                        // To allow for backward compatibility
                        return Instance.Session.GetTextReplacementObject(info);
                    }
                }
            }
        }

        /// <summary>
        /// Retrieves the info object given a descriptor.
        /// </summary>
        ///<param name="desc">
        /// Information collection containing the primary keys for the object which should be retreived.
        ///</param>
        ///<return>
        /// The object represented by the given descriptor (or a partial primaryentity) if it exists, Null for empty descriptors.
        ///</return>
        private static IDataDrivenInfo FindInfoByDescriptor(IDDInfoDescriptor desc)
        {
            IDataDrivenInfo info = null;
            if (desc == null)
            {
                return null;
            }
            else if (desc is ICaseInfoDescriptor)
            {
                // The type checks run in order, so a descriptor that is both a case and a client
                // descriptor is looked up as a case.
                info = DDCaseMgmtSession.Session.GetCaseByCaseID(desc.ID) as IDataDrivenInfo;
            }
            else if (desc is IClientInfoDescriptor)
            {
                info = ClientMgmtSessionSingleton.Session.GetClientByID(desc.ID);
            }
            else
            {
                info = EntityUtil.Instance.Session.FindByPrimaryKey(desc.ModelId, desc.ID);
            }

            if (info != null)
            {
                // Only found objects are registered for changes; a lookup miss returns null
                // without error.
                info.RegisterForChanges();
            }
            return info;
        }
        #endregion
    }
}
