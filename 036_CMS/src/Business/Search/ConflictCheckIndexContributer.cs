/*
 * Puts conflict check records into the Lucene search index through IIndexContributer. During
 * indexing, ResolveInfo turns an event payload into an entity. ConstructLuceneDocument then
 * reloads that entity from the database and turns its attributes into fields, and
 * ConstructAbstract renders its display properties as text. At query time, BuildSearchResults
 * turns matched ids back into descriptors, and GetAbstract and GetIndexedFields read stored values
 * from hit documents. The only state kept between calls is the search field list, built on first
 * use.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using CMS.Config;
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Util;
using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Search.Highlight;
using System.Linq;
using CMS.Shared;

namespace CMS.Business.Search
{
	public class ConflictCheckIndexContributer : IIndexContributer
	{
		#region Private members
		/// <summary>
		/// Built the first time SearchFields is read and reused after that, so later changes to the
		/// cached model are not picked up.
		/// </summary>
		private List<string> searchFields = null;
		private ISearchMgmtSession _searchMgmtSession = null;
		private IDataDrivenModel model = null;

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="ConflictCheckIndexContributer"/> class.
		/// </summary>
		public ConflictCheckIndexContributer() { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ConflictCheckIndexContributer"/> class.
		/// </summary>
		/// <param name="model">The model.</param>
		public ConflictCheckIndexContributer(IDataDrivenModel model)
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
				// InfoType and ModelId both return the lowercased entity constant, and ResolveInfo
				// looks the model up by this lowercased value. SearchFields and BuildSearchResults
				// use the constant unchanged.
				return KnownDataDrivenEntities.CONFLICTCHECK.ToLower();
			}
		}

		/// <seealso cref="IIndexContributer.ModelId"/>
		public string ModelId
		{
			get
			{
				return KnownDataDrivenEntities.CONFLICTCHECK.ToLower();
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

					var allModels = DDMdlCache.Instance.GetModels(true);
					IDataDrivenModel model = allModels[KnownDataDrivenEntities.CONFLICTCHECK];
					// If the lookup yields null, the field list is built from no models and holds
					// only the id field added below.
					if (model != null)
						models.Add(model);

					searchFields = LuceneHelper.GetDDSearchFields(models);
					searchFields.Add(LuceneHelper.ID);
				}
				return this.searchFields;
			}
		}

		/// <seealso cref="IIndexContributer.RequiredIndexing"/>
		public RequiresIndexResult RequiredIndexing(IInfo info)
		{
			return RequiresIndexResult.REQUIRED;
		}

		/// <seealso cref="IIndexContributer.ConstructAbstract"/>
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

				var displayProps = ddi.DisplayProperties;
				// Each display property becomes one "key: value" line. For example, {Status: Open,
				// Stage: 2} gives "Status: Open" and "Stage: 2", each followed by
				// Environment.NewLine. A null value throws in ToString, and the catch below
				// returns an empty abstract.
				foreach (var key in displayProps.Keys)
				{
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
				CMSLogger.Logger.Error("Failed to construct search abstract for Conflict Check with id " + ddi.ID, ex);
				return string.Empty;
			}
		}

		/// <seealso cref="IIndexContributer.GetAbstract"/>
		public string GetAbstract(Document luceneDocument, Analyzer analyzer, Highlighter highlighter)
		{
			// Reads the abstract stored at index time. The analyzer and highlighter are not used.
			var abstractString = luceneDocument.Get(LuceneHelper.ABSTRACT);
			return (String.IsNullOrEmpty(abstractString) ? string.Empty : abstractString);
		}

		/// <seealso cref="IIndexContributer.ConstructLuceneDocument(IInfo, String)"/>
		public Document ConstructLuceneDocument(IInfo info, string content)
		{
			// The content argument is ignored; the document is built from entity attributes alone.
			return ConstructLuceneDocument(info);
		}

		/// <seealso cref="IIndexContributer.ConstructLuceneDocument(IInfo)"/>
		public Document ConstructLuceneDocument(IInfo info)
		{
			try
			{
				var doc = new Document();

				// Reloads the record by id so the fields come from the stored copy. If no row is
				// found, the info that was passed in is indexed instead.
				var infoInDatabase = EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.CONFLICTCHECK, info.ID);
				if (infoInDatabase != null)
				{
					var infoMerged = infoInDatabase;
					// Skips values that are null or whitespace, and values that parse as a date
					// equal to DateTimeUtil.MIN_VALUE. A value is added under its model name only
					// when no attribute with that name is already present.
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
				// Any failure, including the database lookup, is logged, and the caller gets null
				// instead of an exception.
				CMSLogger.Logger.Error("Error constructing lucene for conflictcheck id=" + info.ID, ex);
				return null;
			}
		}

		/// <seealso cref="IIndexContributer.NotifyClass"/>
		public string NotifyClass
		{
			get
			{
				return NotificationClass.CONFLICTCHECK.ToString();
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
			// Accepts a loaded entity as it is, an int primary key, or a descriptor whose ID is
			// reloaded. Any other payload yields null.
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
					// Adds one "id = n" parameter per hit, each with the " OR " connector. For
					// example, ids [3, 7] give id = 3 OR id = 7.
					qParams.Add(new DDQueryParameter("id", resultId, " OR ", " = "));
				}
				var infoResults = CMS.Business.DataDriven.DataDrivenEntityPersistence.Instance.FindAllDescriptors(DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CONFLICTCHECK), qParams);

				foreach (IDDInfoDescriptor infoDescriptor in infoResults)
				{
					var result = new SearchResult();
					result.InfoDes = infoDescriptor;

					// Results are keyed by descriptor ID, so a repeated id keeps one entry, and
					// ids with no matching row get no entry.
					resultsInfo[infoDescriptor.ID] = result;
				}
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				// On failure the method returns null, not an empty dictionary.
				return null;
			}

			return resultsInfo;
		}

		/// <seealso cref="IIndexContributer.GetIndexedFields"/>
		public Dictionary<string, string> GetIndexedFields(Document document)
		{
			List<string> fields = new List<string> { "searchtext", "user.name", "notes", "date" };
			Dictionary<string, string> results = new Dictionary<string, string>();
			foreach (string field in fields)
			{
				if (document.GetField(field) != null)
				{
					// Guards against a field name that is listed twice. GetField reads only the
					// first stored value of each field.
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
