/*
 * Declares tag management operations together with the string constants they use. Tag templates
 * are grouped into categories, and tags are read per info id or per template. Saving is done in a
 * single call that takes separate new, modified and deleted lists.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Diary;
using CMS.Data.Case;
using CMS.Business.DataDriven;
using CMS.Business.Case;
using CMS.Business.Client;
using CMS.Business;
using CMS.Business.User;

namespace CMS.Tag
{
	public interface ITagMgmtSession
	{
		/// <summary>
		/// Takes a name-to-values dictionary, a template id and a model id string, and returns
		/// wrapped info tags.
		/// </summary>
		List<InfoTagsWrapper> GetInfoTags(Dictionary<string, List<string>> nameValues, int templateId, string modelId);
		ITagTemplateCategory CreateTemplateCategory(ITagTemplateCategory templateCategory);
		ITagTemplate CreateTemplate(ITagTemplate template);
		List<ITagTemplate> GetTagTemplates(int templateCategoryId);
		void RemoveTagTemplate(int tagTemplateId);
		void RemoveRateTags(List<Int32> feeEarnersIds);
		List<ITag> GetTags(int infoId);
		List<ITag> GetTags(ITagTemplate tagTemplate);
		/// <summary>
		/// The three change lists arrive together with the info id and user id, so one call carries
		/// every change to an item's tags.
		/// </summary>
		void SaveTags(List<ITag> newTags, List<ITag> modifiedTags, List<ITag> deletedTags, int infoId, int userId);
		List<ITagTemplateCategory> GetTagTemplateCategories();
	}

	public static class TagConstants
	{
		public const string INFO_TAGS_MODEL_ID = "oe.infotags";

		/// <summary>
		/// The context the current user's tags are filed under.
		/// </summary>
		public const string CURRENT_TAG_BUCKET_KEY = "Current";
	}
}
