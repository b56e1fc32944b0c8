/*
 * Puts prospect records into the Lucene search index through IIndexContributer. It follows the
 * same path as the conflict check contributor. ResolveInfo finds the entity,
 * ConstructLuceneDocument reloads it and turns its attributes into fields, ConstructAbstract
 * renders its display properties, and BuildSearchResults and GetIndexedFields serve queries. The
 * difference is the search field list. Besides the prospect model's fields, it includes the client
 * name field. When cms.search.case.includeclientfields is true, it also includes fields from the
 * client model referenced by the "Client Name" attribute.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using CMS.Config;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Util;
using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Search.Highlight;
using System.Text;

namespace CMS.Business.Search
{
	public class ProspectIndexContributer : IIndexContributer
	{
		#region Private members
		/// <summary>
		/// Built the first time SearchFields is read and reused after that. The configuration
		/// setting is read only on that first build.
		/// </summary>
		private List<string> searchFields = null;
		private ISearchMgmtSession _searchMgmtSession = null;
		private IDataDrivenModel model = null;

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="ProspectIndexContributer"/> class.
		/// </summary>
		public ProspectIndexContributer() { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ProspectIndexContributer"/> class.
		/// </summary>
		/// <param name="model">The model.</param>
		public ProspectIndexContributer(IDataDrivenModel model)
		{
			this.model = model;
		}

		#region IIndexContributer Members

		/// <seealso cref="P:IIndexContributer.SearchMgmtSession"/>
		public ISearchMgmtSession SearchMgmtSession
		{
			set
			{
				this._searchMgmtSession = value;
			}
		}

		/// <seealso cref="IIndexContributer.InfoType"/>
		public string InfoType
		{
			get
			{
				// Returned as it is, not lowercased. ResolveInfo uses this value to look up the
				// model.
				return KnownDataDrivenEntities.PROSPECT;
			}
		}

		/// <seealso cref="IIndexContributer.ModelId"/>
		public string ModelId
		{
			get
			{
				return KnownDataDrivenEntities.PROSPECT;
			}
		}

		/// <seealso cref="IIndexContributer.ModelVersion"/>
		public string ModelVersion
		{
			get
			{
				return "1.0";
			}
		}

		/// <seealso cref="IIndexContributer.SearchFields"/>
		public List<string> SearchFields
		{
			get
			{
				if (searchFields == null)
				{
					List<IDataDrivenModel> models = new List<IDataDrivenModel>();

					// This version adds the model without checking it for null first.
					IDataDrivenModel model = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.PROSPECT);
					models.Add(model);

					searchFields = LuceneHelper.GetDDSearchFields(models);
					// The id field is always appended after the fields taken from the model.
					searchFields.Add(LuceneHelper.ID);

					// add client name - used in the client namme display of search results
					searchFields.Add(CasesSearchFields.CLIENT_NAME);

					// Add client searchFields if required - this is configurable as it was created by JIRA CMS-3234, and could cause
					// a lot of OutOfMemory errors by generating so many fields in the lucene search index (too many fields in the lucene index
					// seems to cause OOM), hence it can be configured.
					if (CMSConfigurationSettings.GetConfigBoolean("cms.search.case.includeclientfields", false))
					{
						searchFields.AddRange(GetClientSearchFields());
					}
				}
				return this.searchFields;
			}
		}

		/// <summary>
		/// Creates a List<string> of client search field names in the format to be used in case search fields
		/// i.e. client.name rather than client:name etc..
		/// </summary>
		/// <returns></returns>
		private List<string> GetClientSearchFields()
		{
			try
			{
				List<string> clientSearchFields = new List<string>();
				IDataDrivenModel clientModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT);
				if (clientModel == null)
				{
					clientModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CLIENT);
				}
				if (clientModel == null)
				{
					return new List<string>();
				}
				// The "Client Name" attribute points, through the "model" entry of its SqlClass,
				// to the model that holds the client fields. Without that entry the returned list
				// stays empty.
				IDataDrivenAttributeModel clientReferenceAttributeModel = EntityUtil.GetAttribute("Client Name", clientModel, false);
				if (clientReferenceAttributeModel != null && clientReferenceAttributeModel.SqlClass != null && clientReferenceAttributeModel.SqlClass.Attributes.ContainsKey("model"))
				{
					clientModel = DDMdlCache.Instance.GetModel(clientReferenceAttributeModel.SqlClass.Attributes["model"] as string);
					// Only these three attributes are checked, and each one counts only if it has
					// a "searchName". For example, a Name attribute with searchName "name" yields
					// "client.name".
					string[] fieldNames = new string[] { "Name", "DisplayAddresses", "DisplayNumbers" };
					foreach (string fieldName in fieldNames)
					{
						IDataDrivenAttributeModel attributeModel = EntityUtil.GetAttribute(fieldName, clientModel, false);
						if (attributeModel != null && attributeModel.Attributes.ContainsKey("searchName"))
						{
							clientSearchFields.Add(string.Format("client.{0}", attributeModel.Attributes["searchName"]));
						}
					}
				}
				return clientSearchFields;
			}
			catch (Exception ex)
			{
				// Errors are logged and an empty list is returned, so SearchFields still builds,
				// just without client fields.
				CMSLogger.Logger.Error(ex);
				return new List<string>();
			}
		}

		/// <seealso cref="IIndexContributer.RequiredIndexing"/>
		public RequiresIndexResult RequiredIndexing(IInfo info)
		{
			return RequiresIndexResult.REQUIRED;
		}


		/// <summary>
		/// Constructs the abstract.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <returns></returns>
		public string ConstructAbstract(IInfo info)
		{
			var ddi = info as IDataDrivenInfo;
			if (ddi == null)
			{
				return string.Empty;
			}
			try
			{
				List<string> abstractList = new List<string>();

				Dictionary<string, string> displayProps = ddi.DisplayProperties;
				foreach (var key in displayProps.Keys)
				{
					// Each display property becomes one "key: value" line followed by
					// Environment.NewLine. For example, {Stage: 2} gives "Stage: 2". A null value
					// throws here, and the catch returns an empty abstract.
					abstractList.Add(string.Format("{0}: {1}", key, displayProps[key].ToString()));
				}

				StringBuilder sb = new StringBuilder();
				foreach (var field in abstractList)
				{
					sb.Append(field);
					sb.Append(Environment.NewLine);
				}
				return sb.ToString();
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error("Failed to construct search abstract for prospect with id " + ddi.ID, ex);
				return string.Empty;
			}
		}

		/// <seealso cref="IIndexContributer.GetAbstract"/>
		public string GetAbstract(Document luceneDocument, Analyzer analyzer, Highlighter highlighter)
		{
			// Returns the abstract stored at index time. The analyzer and highlighter arguments
			// are not used.
			var abstractString = luceneDocument.Get(LuceneHelper.ABSTRACT);
			return (String.IsNullOrEmpty(abstractString) ? string.Empty : abstractString);
		}

		/// <seealso cref="IIndexContributer.ConstructLuceneDocument(IInfo, String)"/>
		public Document ConstructLuceneDocument(IInfo info, string content)
		{
			// The content argument is ignored.
			return ConstructLuceneDocument(info);
		}

		/// <seealso cref="IIndexContributer.ConstructLuceneDocument(IInfo)"/>
		public Document ConstructLuceneDocument(IInfo info)
		{
			try
			{
				var doc = new Document();

				// Reloads the prospect by id so the indexed fields come from the stored row. If
				// nothing is found, the info that was passed in is indexed unchanged.
				var infoInDatabase = EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.PROSPECT, info.ID);
                if (infoInDatabase != null)
                {
					var infoMerged = infoInDatabase;
					// Skips null or whitespace values, and values that parse as a date equal to
					// DateTimeUtil.MIN_VALUE. A value is added only when no attribute with the
					// same model name is already present.
					foreach (var attribute in infoInDatabase.Attributes.Where(x => x.Value != null && !string.IsNullOrWhiteSpace(x.Value.ToString())))
					{
						DateTime dateValue = DateTime.MinValue;
						if (DateTime.TryParse(attribute.Value.ToString(), out dateValue))
						{
							if (dateValue == DateTimeUtil.MIN_VALUE)
							{
								continue;
							}
						}
						if (!infoMerged.Attributes.Any(x => x.Model.Name == attribute.Model.Name))
						{
							infoMerged.AttributePairs.Add(attribute.Model.Name, attribute);
						}
					}
					info = infoMerged;
				}

				// Info that is not data-driven cannot go through LuceneHelper.AddDDFields, so no
				// document is returned.
				IDataDrivenInfo ddi = info as IDataDrivenInfo;
				if (ddi == null)
				{
					return null;
				}

				doc = LuceneHelper.AddDDFields(doc, ddi);
				return doc;
			}
			catch (Exception ex)
			{
				// Errors are logged, and null is returned instead of an exception.
				CMSLogger.Logger.Error("Error constructing lucene for prospect id=" + info.ID, ex);
				return null;
			}
		}

		/// <seealso cref="IIndexContributer.NotifyClass"/>
		public string NotifyClass
		{
			get
			{
				return NotificationClass.PROSPECT.ToString();
			}
		}

		/// <seealso cref="IIndexContributer.NotifyType"/>
		public NotificationType NotifyType
		{
			get
			{
				return NotificationType.CREATE;
			}
		}

		/// <seealso cref="IIndexContributer.ResolveInfo(object)"/>
		public IInfo ResolveInfo(object eventObject)
		{
			// Accepts an entity as it is, an int primary key, or a descriptor's ID. The ModelId is
			// used to find the model, and any other payload gives null.
			if (eventObject is IDataDrivenInfo)
			{
				return eventObject as IInfo;
			}
			else if (eventObject is int)
			{
				return DataDrivenEntityPersistence.Instance.FindByPrimaryKey(DDMdlCache.Instance.GetModel(this.ModelId), (int)eventObject, null);
			}
			else if (eventObject is IDDInfoDescriptor)
			{
				return DataDrivenEntityPersistence.Instance.FindByPrimaryKey(DDMdlCache.Instance.GetModel(this.ModelId), (eventObject as IDDInfoDescriptor).ID, null);
			}
			return null;
		}

		/// <seealso cref="IIndexContributer.BuildSearchResults"/>
		public ConcurrentDictionary<int, ISearchResult> BuildSearchResults(List<int> resultIds,
				ISearchDetails searchDetails,
				IUserInfo userInfo)
		{
			ConcurrentDictionary<int, ISearchResult> resultsInfo = new ConcurrentDictionary<int, ISearchResult>();

			try
			{
				List<DDQueryParameter> qParams = new List<DDQueryParameter>();
				foreach (int resultId in resultIds)
				{
					// One " OR "-connected "id = n" parameter is added per hit. For example, ids
					// [4, 9] give id = 4 OR id = 9, so one query fetches every descriptor.
					qParams.Add(new DDQueryParameter("id", resultId, " OR ", " = "));
				}
				var infoResults = CMS.Business.DataDriven.DataDrivenEntityPersistence.Instance.FindAllDescriptors(DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.PROSPECT), qParams);

				foreach (IDDInfoDescriptor infoDescriptor in infoResults)
				{
					var result = new SearchResult();
					result.InfoDes = infoDescriptor;

					// Results are keyed by descriptor ID, so duplicate ids collapse to one entry,
					// and missing rows are absent.
					resultsInfo[infoDescriptor.ID] = result;
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				// On failure the method returns null, not an empty dictionary, so callers must
				// check for it.
				return null;
			}

			return resultsInfo;
		}

		/// <seealso cref="IIndexContributer.GetIndexedFields"/>
		public Dictionary<string, string> GetIndexedFields(Document document)
		{
			// Lists client.name and client.displayaddress directly, whatever the configuration
			// setting. Each field is returned only if the document stores it.
			List<string> fields = new List<string> { "matter", "fileNumber", "matterReference", "client.name", "client.displayaddress" };
			Dictionary<string, string> results = new Dictionary<string, string>();
			foreach (string field in fields)
			{
				if (document.GetField(field) != null)
				{
					if (!results.ContainsKey(field))
					{
						results.Add(field, document.GetField(field).GetStringValue());
					}
				}
			}
			return results;
		}
		#endregion

	}
}
