/*
 * Server-side tag service that passes tag and tag-template work through to TagDataTier. Each
 * public method logs any failure from the data tier and rethrows it as a CMSException. Startup
 * runs in two phases: phase one loads the data tier and makes sure a General template category
 * exists, and phase two resolves the notification session. Saving tags applies additions, changes
 * and deletions in that order and then queues the record for reindexing.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Util;
using CMS.Business.Diary;
using CMS.Business.Exceptions;
using CMS.Business.Notification;
using CMS.Business.Search;
using CMS.Business;

namespace CMS.Tag
{
    public class TagRemoteMgmtSession : AMgmtSession, ITagMgmtSession
    {
        private const string MODELID = "oe.doc";


        NotificationMgmtSession _notificationSession = null;


        public TagRemoteMgmtSession() : base() { }

        #region ITagMgmtSession Members

        public override string Name
        {
            get
            {
                // The same name that TagMgmtSession.Session passes to SessionResolver.
                return "TagMgmtSession";
            }
        }

        override public bool ComponentStartupPhase1()
        {
            //make sure db gets loaded before cache is made
            TagDataTier d = TagDataTier.Instance; 

            //check if we have any saved templates
            //if *not* create a "General" category and template where users can save their diary templates
            ITagTemplateCategory cat = GetTemplateCategoryByName("General");
            // The category is created only when the lookup returns null, so repeated startups do
            // not add a second General category.
            if (cat == null)
            {
                CreateTemplateCategory(new TagTemplateCategory("General"));
            }

            return true;
        }

        public override bool ComponentStartupPhase2()
        {
            // Resolved in phase two, so the field is still null during phase one.
            _notificationSession = CMS.Business.Util.SessionResolver.Resolve(typeof(CMS.Business.Notification.NotificationMgmtSession), "NotificationMgmtSession") as NotificationMgmtSession;

            return true;
        }

        #region Tags
        public List<InfoTagsWrapper> GetInfoTags(Dictionary<string, List<string>> tagParams, int templateId, string modelId)
        {
            try
            {
                return TagDataTier.Instance.GetInfoTags(tagParams, templateId, modelId);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("Failed to retrieve info tags", e);
            }
        }

        public ITagTemplate CreateTemplate(ITagTemplate template)
        {
            try
            {   
                // A new ID is always assigned before saving, replacing any ID the caller set, and
                // the same object is returned carrying that ID.
                template.ID = UidGenerater.Instance.Next;
                TagDataTier.Instance.CreateTagTemplate(template);

                return template;
            }
            catch (Exception e)
            {
                string message = "Failed to create Tag Template";
                CMSLogger.Logger.Error(message, e);
                throw new CMSException(message, e);
            }
        }

        public ITagTemplateCategory CreateTemplateCategory(ITagTemplateCategory tagTemplateCategory)
        {
            try 
            {
                // As with templates, the category gets a fresh ID from UidGenerater before it is
                // stored.
                tagTemplateCategory.ID = UidGenerater.Instance.Next;
                TagDataTier.Instance.CreateTagTemplateCategory(tagTemplateCategory);

                return tagTemplateCategory;
            }
            catch (Exception e) 
            {
                string message = "Failed to create Tag Template Category";
                CMSLogger.Logger.Error(message, e);
                throw new CMSException(message, e);
            }           
        }

        public ITagTemplateCategory GetTemplateCategoryByName(string categoryName)
        {
            try
            {
                return TagDataTier.Instance.GetTemplateCategoryByName(categoryName);
            }
            catch(Exception e)
            {
                string message = string.Format("Failed to get Template Category for name {0}", categoryName);
                CMSLogger.Logger.Error(message, e);
                throw new CMSException(message, e);
            }
        }
        
        /// <summary>
        /// Returns a list of tags belonging to the tagTemplate
        /// </summary>
        /// <param name="tagTemplate"></param>
        /// <returns>A list of tags belonging to the tagTemplate</returns>
        public List<ITag> GetTags(ITagTemplate tagTemplate)
        {
            // A null template is rejected before the try, so it reaches the caller as
            // ArgumentNullException rather than CMSException.
            if (tagTemplate == null)
            {
                throw new ArgumentNullException();
            }
            try
            {                
                return TagDataTier.Instance.GetTags(tagTemplate);
            }
            catch (Exception e)
            {
                string message = string.Format("Failed to get tags for template {0}", tagTemplate.ID);
                CMSLogger.Logger.Error(e);
                // The thrown exception has an empty message and no inner exception, so the cause
                // can be found only in the log.
                throw new CMSException(string.Empty);
            }
        }

        public List<ITag> GetTags(int infoId)
        {
            // The invalid ID marker is rejected up front with ArgumentException, before any data
            // tier call.
            if (infoId == InfoBase.INVALID_ID)
            {
                throw new ArgumentException();
            }

            try
            {
                return TagDataTier.Instance.GetTags(infoId);                
            }
            catch (Exception e)
            {
                string message = string.Format("Failed to get tags for '{0}'", infoId);
                CMSLogger.Logger.Error(message, e);
                throw new CMSException(message);
            }
        }

        public void SaveTags(List<ITag> newTags, List<ITag> modifiedTags, List<ITag> deletedTags, int infoId, int userId)
        {
            try
            {
                // Null or empty lists are skipped. The steps run as add, modify, delete, and a
                // failure part way stops the later steps; this method does nothing to undo the
                // steps already done.
                if (newTags != null && newTags.Count != 0)
                {
                    AddTags(newTags, infoId);
                }
                if (modifiedTags != null && modifiedTags.Count != 0)
                {
                    ModifyTags(modifiedTags, infoId);
                }
                if (deletedTags != null && deletedTags.Count != 0)
                {
                    DeleteTags(deletedTags, infoId);
                }

                List<ITag> lists = new List<ITag>();
                if (newTags != null)
                    lists.AddRange(newTags);
                if (modifiedTags != null)
                    lists.AddRange(modifiedTags);

                // Queues the record for reindexing under oe.infotags as an update; when tags were
                // deleted, DeleteTags has already queued it once.
                CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(infoId, "oe.infotags", string.Empty, NotificationType.UPDATE.ToString(), null);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                // The caller gets a generic message without the inner exception, whichever step
                // failed.
                throw new CMSException("Failed to save tags");
            }
        }

        private void AddTags(List<ITag> tags, int infoId)
        {
            // AddTags is called only from SaveTags, with a non-empty list, so these guards do not
            // trigger there.
            if (tags == null)
            {
                throw new ArgumentNullException();
            }

            if (tags.Count == 0)
            {
                return;
            }

            try
            {                
                TagDataTier.Instance.AddTags(tags, infoId);        
            }
            catch (Exception e)
            {
                string message = string.Format("Failed to add tag for model '{0}'", infoId);
                CMSLogger.Logger.Error(message, e);
                throw new CMSException(message);
            }
        }

        /// <summary>
        /// Public, so tags can be changed without SaveTags; unlike DeleteTags, it does not queue a
        /// reindex.
        /// </summary>
        public void ModifyTags(List<ITag> tags, int infoId)
        {
            if (tags == null)
            {
                throw new ArgumentNullException();
            }

            if (tags.Count == 0)
            {
                return;
            }

            try
            {                
                TagDataTier.Instance.ModifyTags(tags, infoId);            
            }
            catch (Exception e)
            {
                string message = string.Format("Failed to modify tags for '{0}'", infoId);
                CMSLogger.Logger.Error(message, e);
                throw new CMSException(message);
            }
        }

        public void DeleteTags(List<ITag> tags, int infoId)
        {
            if (tags == null)
            {
                throw new ArgumentNullException();
            }

            if (tags.Count == 0)
            {
                return;
            }

            try
            {   
                TagDataTier.Instance.DeleteTags(tags, infoId);

                // The record is queued for reindexing after a successful delete, including when
                // this method is called directly rather than through SaveTags.
                CMSIndexQueueUtility.Instance.AsyncAddToIndexQueue(infoId, "oe.infotags", string.Empty, NotificationType.UPDATE.ToString(), null);
            }
            catch (Exception e)
            {
                string message = string.Format("Failed to delete tags for '{0}'", infoId);
                CMSLogger.Logger.Error(message, e);
                throw new CMSException(message);
            }
        }

        #endregion

        #region Template Public Methods

        /// <summary>
        /// Gets a list of ITagTemplate with Template Category Id matching the one passed in.
        /// </summary>
        /// <param name="templateCategoryId"></param>
        /// <returns></returns>
        public List<ITagTemplate> GetTagTemplates(int templateCategoryId)
        {
            try
            {                
                return TagDataTier.Instance.GetTagTemplates(templateCategoryId);
            }
            catch (Exception e)
            {
                string message = string.Format("Failed to get tag templates");
                CMSLogger.Logger.Error(message, e);
                throw new CMSException(message);
            }
        }

        /// <summary>
        /// Gets a list of ITagTemplateCategory.
        /// </summary>
        /// <returns></returns>
        public List<ITagTemplateCategory> GetTagTemplateCategories()
        {
            try
            {
                return TagDataTier.Instance.GetTagTemplateCategories();                
            }
            catch (Exception e)
            {
                string message = string.Format("Failed to get tag template categories");
                CMSLogger.Logger.Error(message, e);
                throw new CMSException(message);
            }
        }

        #endregion

        #region External Events Handling

        public void RemoveRateTags(List<int> feeEarnersIds)
        {
            try
            {
                // Clears the rate tags for all the given fee earner IDs in one data tier call.
                TagDataTier.Instance.ClearRateTags(feeEarnersIds);
            }
            catch (Exception e)
            {
                string message = string.Format("Failed to remove rate tags");
                CMSLogger.Logger.Error(message, e);
                throw new CMSException(message);
            }
        }


        public void RemoveTagTemplate(int tagTemplateId)
        {
            try
            {
                // The template's tags are removed before the template itself, and if removing the
                // tags fails, the template is kept.
                TagDataTier.Instance.RemoveTagsForTemplate(tagTemplateId);
                TagDataTier.Instance.RemoveTagTemplate(tagTemplateId);
            }
            catch (Exception e)
            {
                string message = string.Format("Failed to remove templates");
                CMSLogger.Logger.Error(message, e);
                throw new CMSException(message);
            }
        }

        #endregion
        #endregion

    }
}
