/*
 * Builds the set of text-replacement tags for an info, together with the per-run state those tags
 * depend on. TextReplacementState carries one run's data: a stack of infos being visited,
 * registered context names, ordinal counters, and caches of replacement and impersonate
 * attributes. TextReplacementController is a singleton that loads converter plugins once.
 * GetReplacements deep-copies the info, lets the first plugin that accepts it convert it, and
 * otherwise falls back to the base controller for data-driven infos. It then adds firm branding,
 * current-user tags and date/time tags, calls Finished, and for case infos appends the firm to the
 * family tree.
 */
using CMS.Business.Archive.Util;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.DataDriven.Formatter;
using CMS.Business.Plugin;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Shared;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Dynamic;
using System.Text;
using System.Text.RegularExpressions;

namespace CMS.Business.Tag
{
	/// <summary>
	/// Holds the state of one replacement run, so repeated lookups for the same info within that
	/// run come from its caches instead of being read again.
	/// </summary>
	public class TextReplacementState
	{
		/// <summary>
		/// Keys are compared ignoring case.
		/// </summary>
		public Dictionary<string, List<string>> RuntimeContexts { get { return runtimeContexts; } }

		private Dictionary<string, List<string>> runtimeContexts = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

		public Dictionary<string, List<IDataDrivenAttribute>> ReplacementAttributes { get { return replacementAttributes; } }
		/// <summary>
		/// IDs whose next GetReplacementAttributes call must read fresh attributes and skip the
		/// cache; keyed by ID alone, without the model.
		/// </summary>
		private List<int> replacementAttributesIgnoreNext = new List<int>();
		/// <summary>
		/// Caches HasImpersonateAttributes results per model ID, ignoring case.
		/// </summary>
		private Dictionary<string, bool> impersonateModelState = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

		private IInfo source = null;

		/// <summary>
		/// Infos currently being visited: StartVisit pushes, EndVisit pops, and
		/// CurrentPrefixAncestor reads the top.
		/// </summary>
		private Stack<IInfo> ancestry = new Stack<IInfo>();
		/// <summary>
		/// Context names registered per info; RegisterContext keeps each list free of duplicates
		/// that differ only in case.
		/// </summary>
		private Dictionary<IInfo, List<string>> contexts = new Dictionary<IInfo, List<string>>();

		public IInfo Source { get { return source; } }

		public Stack<IInfo> Ancestry { get { return ancestry; } }

		public Dictionary<IInfo, List<string>> Contexts { get { return contexts; } }

		/// <summary>
		/// These two filters are handed to TextReplacementObject.Finished at the end of
		/// GetReplacements.
		/// </summary>
		private List<string> filterTags = null;
		private List<string> filterContexts = null;

		public List<string> FilterTags { get { return filterTags; } set { filterTags = value; } }
		public List<string> FilterContexts { get { return filterContexts; } set { filterContexts = value; } }

		/// <summary>
		/// Replacement attributes cached under "ID:ModelId"; unlike the other string-keyed caches
		/// here, this one compares keys case-sensitively.
		/// </summary>
		private Dictionary<string, List<IDataDrivenAttribute>> replacementAttributes = new Dictionary<string, List<IDataDrivenAttribute>>();

		private IUserInfo userInfo = null;

		public IUserInfo User { get { return userInfo; } set { userInfo = value; } }

		/// <summary>
		/// Impersonate attributes cached under "ID:ModelId", ignoring case.
		/// </summary>
		private Dictionary<string, List<IDataDrivenAttribute>> impersonateAttributes = new Dictionary<string, List<IDataDrivenAttribute>>(StringComparer.OrdinalIgnoreCase);

		public Dictionary<IDataDrivenAttribute, List<string>> Visited = new Dictionary<IDataDrivenAttribute, List<string>>();

		public TextReplacementState(IInfo source, IUserInfo userInfo)
		{
			this.source = source;
			this.userInfo = userInfo;
		}

		/// <summary>
		/// Each StartVisit must be matched by an EndVisit for the same info, in last-in, first-out
		/// order.
		/// </summary>
		public void StartVisit(IInfo info)
		{
			ancestry.Push(info);
		}

		public void EndVisit(IInfo info)
		{
			// Pops only when the info is on top; an empty stack or a different top info is logged
			// and the stack is left unchanged.
			if (ancestry.Count == 0)
			{
				CMSLogger.Logger.ErrorFormat("ERROROROROR: Can't End Visit of {0} as there is nothing in the ancestry.", info.Name);
			}
			else if (ancestry.Peek() != info)
			{
				CMSLogger.Logger.ErrorFormat("ERROROROROR: {0} is not the last info visited {1} is", info.Name, ancestry.Peek().Name);
			}
			else
			{
				ancestry.Pop();
			}
		}

		public void RegisterContext(IInfo info, string[] contexts)
		{
			foreach (var context in contexts)
			{
				RegisterContext(info, context);
			}
		}

		public void RegisterContext(IInfo info, List<string> contexts)
		{
			foreach (var context in contexts)
			{
				RegisterContext(info, context);
			}
		}

		/// <summary>
		/// Creates the list on first registration and adds the context only if no existing entry
		/// matches ignoring case, so registering "Client" and then "client" keeps only "Client".
		/// </summary>
		public void RegisterContext(IInfo info, string context)
		{
			if (!this.contexts.ContainsKey(info))
			{
				this.contexts[info] = new List<string>();
			}

			var existingContexts = this.contexts[info];
			bool found = false;
			foreach (var existing in existingContexts)
			{
				if (string.Compare(context, existing, true) == 0)
				{
					found = true;
					break;
				}
			}

			if (!found)
			{
				existingContexts.Add(context);
			}
		}

		public void UnregisterContext(IInfo info, string context)
		{
			if (!this.contexts.ContainsKey(info))
			{
				return;
			}

			var existingContexts = this.contexts[info];
			// List.Remove uses ordinary string equality, so unlike RegisterContext this is
			// case-sensitive and removes only the first match.
			existingContexts.Remove(context);
		}

		public List<string> GetContexts(IInfo info)
		{
			// For an info with no registrations this returns a new empty list, and adding to that
			// list registers nothing.
			return contexts.ContainsKey(info) ? contexts[info] : new List<string>();
		}


		public IInfo CurrentPrefixAncestor
		{
			get
			{
				return ancestry.Count == 0 ? null : ancestry.Peek();
			}
		}

		/// <summary>
		/// Ordinal counters keyed by "model:&lt;ModelId&gt;:&lt;context&gt;", ignoring case, each
		/// mapping an info ID to its assigned ordinal.
		/// </summary>
		private Dictionary<string, Dictionary<int, int>> ordinals = new Dictionary<string, Dictionary<int, int>>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Gives each info a stable ordinal within its model and context. The first info gets
		/// ordinalStartAt, or 1 when that is empty; a later new info gets at least the start value
		/// and one more than the highest ordinal already assigned. With start "1": info 10 gets 1,
		/// info 11 gets 2, and info 10 asked again still gets 1. A non-numeric start makes
		/// Convert.ToInt32 throw.
		/// </summary>
		public int GetNextOrdinal(IInfo info, string context, string ordinalStartAt)
		{
			context = string.Format("model:{0}:{1}", info.ModelId, context);
			if (string.IsNullOrEmpty(context))
			{
				return !string.IsNullOrEmpty(ordinalStartAt) ? Convert.ToInt32(ordinalStartAt) : 1;
			}

			if (!ordinals.ContainsKey(context))
			{
				ordinals[context] = new Dictionary<int, int>()
				{
					{info.ID, !string.IsNullOrEmpty(ordinalStartAt) ? Convert.ToInt32(ordinalStartAt) : 1}
				};

			}
			else
			{
				var map = ordinals[context];
				if (!map.ContainsKey(info.ID))
				{
					int next = !string.IsNullOrEmpty(ordinalStartAt) ? Convert.ToInt32(ordinalStartAt) : 1;
					// Raises next past every existing ordinal: with the map {10:1, 11:2} and start
					// 1, next becomes 2 and then 3.
					foreach (var key in map.Keys)
					{
						if (map[key] >= next)
						{
							next = map[key] + 1;
						}
					}
					map[info.ID] = next;
				}
			}

			return ordinals[context][info.ID];
		}

		/// <summary>
		/// Returns the info's attributes that carry a "replacement" property, cached per ID and
		/// model. When the info is a contact whose "entity" attribute refers to another info, that
		/// info's ID is flagged so that its next call reads fresh attributes and does not store
		/// them.
		/// </summary>
		public List<IDataDrivenAttribute> GetReplacementAttributes(IInfo info)
		{
			string key = string.Format("{0}:{1}", info.ID, info.ModelId);
			bool switchingToTagSubstituteF4 = false;
			List<IDataDrivenAttribute> oneOffReplacementAttributes = null;
			if (!replacementAttributesIgnoreNext.Contains(info.ID) && string.Compare(info.ModelId, KnownDataDrivenEntities.CONTACT, true) == 0)
			{
				// Reads the info's "entity" attribute; when it refers to another info, that info's
				// ID is flagged below.
				var previousAttribute = EntityUtil.GetAttributeValue<IDataDrivenInfo>("entity", info as IDataDrivenInfo, null);
				if (previousAttribute != null)
				{
					replacementAttributesIgnoreNext.Add(previousAttribute.ID);
					switchingToTagSubstituteF4 = true;
				}
			}

			// A flagged ID always reads fresh and leaves the cache alone; an unflagged ID reads
			// only on a cache miss and stores the result.
			if (replacementAttributesIgnoreNext.Contains(info.ID) || !replacementAttributes.ContainsKey(key))
			{
				oneOffReplacementAttributes = EntityUtil.GetAttributesByProperty("replacement", info as IDataDrivenInfo, "");
				if (!replacementAttributesIgnoreNext.Contains(info.ID))
				{
					replacementAttributes[key] = oneOffReplacementAttributes;
				}
			}

			// Clears the flag once it has been used, but keeps a flag set during this same call,
			// which matters when the entity attribute refers back to the info itself.
			if (!switchingToTagSubstituteF4 && replacementAttributesIgnoreNext.Contains(info.ID))
			{
				replacementAttributesIgnoreNext.Remove(info.ID);
			}

			return oneOffReplacementAttributes ?? (replacementAttributes.ContainsKey(key) ? replacementAttributes[key] :
				new List<IDataDrivenAttribute>());
		}

		/// <summary>
		/// Works out once per model whether any attribute model sets the impersonate-entity flag
		/// (default false), then answers from the cache.
		/// </summary>
		public bool HasImpersonateAttributes(IDataDrivenModel model)
		{
			if (!impersonateModelState.ContainsKey(model.ID))
			{
				bool impersonate = false;
				foreach (var am in model.AttributeModels)
				{
					if (am.Attributes.GetBoolean(OneToManyConstants.IMPERSONATE_ENTITY_ATTRIBUTE, false))
					{
						impersonate = true;
						break;
					}
				}
				impersonateModelState[model.ID] = impersonate;
			}

			return impersonateModelState[model.ID];
		}

		/// <summary>
		/// Collects the info's attributes whose model sets the impersonate flag; because the list
		/// is cached per "ID:ModelId", later changes to the info's attributes are not seen by the
		/// same state.
		/// </summary>
		public List<IDataDrivenAttribute> GetImpersonateAttributes(IDataDrivenInfo info)
		{
			string key = string.Format("{0}:{1}", info.ID, info.ModelId);
			if (!impersonateAttributes.ContainsKey(key))
			{
				List<IDataDrivenAttribute> list = new List<IDataDrivenAttribute>();
				foreach (var a in info.Attributes)
				{
					if (a.Model.Attributes.GetBoolean(OneToManyConstants.IMPERSONATE_ENTITY_ATTRIBUTE, false))
					{
						list.Add(a);
					}
				}
				impersonateAttributes[key] = list;
			}

			return impersonateAttributes[key];
		}
	}

	/// <summary>
	/// Singleton whose plugin list is built once, when the static instance is created.
	/// </summary>
	public class TextReplacementController
	{
		public static TextReplacementController Instance
		{
			get
			{
				return instance;
			}
		}

		/// <summary>
		/// Kept in the order GetPlugins returned them, which matters because
		/// GetContextualisedReplacements stops at the first converter that accepts an info.
		/// </summary>
		private List<ITextReplacementController> controllers = null;

		private TextReplacementController()
		{
			PluginManager pm = new PluginManager();
			pm.InterfacePlugin = true;
			pm.PluginType = typeof(ITextReplacementController);
			ICollection col = pm.GetPlugins();
			controllers = new List<ITextReplacementController>();

			foreach (ITextReplacementController c in col)
			{
				controllers.Add(c);
			}
		}

		/// <summary>
		/// Built by the static initializer, so an exception during plugin loading appears as a
		/// TypeInitializationException on first use of the class.
		/// </summary>
		private static TextReplacementController instance = new TextReplacementController();

		#region depreciated
		public bool UseDepreciated(IDDInfoDescriptor infoDes)
		{
			return (UseDepreciated(DDMdlCache.Instance.GetModel(infoDes.ModelId)));
		}

		/// <summary>
		/// True only for a case model in which no attribute model has any tagging tag property
		/// equal to "True" (ignoring case); a null or non-case model gives false.
		/// </summary>
		public bool UseDepreciated(IDataDrivenModel model)
		{
			if (model == null || ! (model is IDataDrivenCaseModel))
			{
				return false;
			}


			foreach (IDataDrivenAttributeModel am in model.AttributeModels)
			{
				foreach (string tag in OneToManyConstants.TAGGING_TAG_PROPERTIES)
				{
					string val = OneToManyHelper.GetModelAttribute(am, tag);
					if (!string.IsNullOrEmpty(val) && string.Compare(val, Boolean.TrueString, true) == 0)
					{
						return false;
					}
				}
			}

			return true;
		}
		#endregion

		#region tag processing

		/// <summary>
		/// Keeps each character that the allowable pattern matches, testing one character at a time
		/// and ignoring case; "[a-z0-9]" turns "Client Name-1" into "ClientName1". A pattern that
		/// needs more than one character matches nothing.
		/// </summary>
		public string FormatTagText(string text, string allowable)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in text)
			{
				Match match = Regex.Match(c.ToString(), allowable, RegexOptions.IgnoreCase);
				if (match.Success)
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		public TextReplacementObject GetReplacements(IDDInfoDescriptor infoDes, IUserInfo userInfo)
		{
			IInfo info = ConvertUtil.ToInfo(infoDes);
			return info == null ? new TextReplacementObject(InfoLite.Instance(info)) : GetReplacements(info, userInfo);
		}

		/// <summary>
		/// The child's replacements take priority: a parent context is copied in only when the
		/// child has no entries at all under that context name. The child's state starts with the
		/// child already on its ancestry stack.
		/// </summary>
		public TextReplacementObject GetReplacements(IInfo parentInfo, IInfo childInfo, IUserInfo userInfo)
		{
			TextReplacementObject top = GetReplacements(parentInfo, userInfo);
			TextReplacementState state = new TextReplacementState(childInfo, userInfo);
			state.StartVisit(childInfo);
			TextReplacementObject bottom = GetReplacements(childInfo, userInfo, state);
			foreach (string context in top.Values.Keys)
			{
				if (!bottom.Values.ContainsKey(context))
				{
					foreach (TextReplacement tr in top.Values[context])
					{
						bottom.Add(tr);
					}
				}
			}
			return bottom;
		}

		public TextReplacementObject GetReplacements(IInfo info, IUserInfo userInfo)
		{
			return GetReplacements(info, userInfo, new TextReplacementState(info, userInfo));
		}

		/// <summary>
		/// Steps run in a fixed order: copy, main conversion, firm, user, fixed date tags, and then
		/// Finished, which must come after every Add.
		/// </summary>
		public TextReplacementObject GetReplacements(IInfo info, IUserInfo userInfo, TextReplacementState state)
		{
			//make a deep copy of the info - we will only ever be reading, but this guarantees that the further steps don't modify the info prior to us looking at it
			info = EntityUtil.DeepCopy<IInfo>(info);

			if (info is IDataDrivenInfo)
			{
				(info as IDataDrivenInfo).RegisterForChanges();
			}

			// An empty context is passed with the default ordinal alignment, so the top-level
			// info's tags are not prefixed by any context.
			TextReplacementObject startingTags = GetContextualisedReplacements(state, string.Empty, OneToManyConstants.DEFAULT_ORDINAL_ALIGNMENT, info);

			//add in branding
			IDataDrivenModel firmModel = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.FIRM);
			IDataDrivenInfo firm = null;

			if (firmModel != null)
			{
				// Server side queries persistence directly; client side fetches a compressed
				// serialized list through the session. Only the first firm returned is used.
				List<IDataDrivenInfo> firms = ExecutionSpace.ServerSide ? DataDrivenEntityPersistence.Instance.FindAll(firmModel, new List<DDQueryParameter>(), new ConcurrentDictionary<int, IInfo>()) : 
					ZipUtil.DecompressSerialisedBytes<List<IDataDrivenInfo>>(EntityUtil.Instance.Session.FindAllInfo(KnownDataDrivenEntities.FIRM));
				if (firms != null && firms.Count > 0)
				{
					firm = firms[0];
					FirmTextReplacementController firmController = new FirmTextReplacementController();
					firmController.Convert(state, firm, string.Empty, OneToManyConstants.DEFAULT_ORDINAL_ALIGNMENT, ref startingTags);
				}
			}

			// Any exception from the user conversion is discarded; tags it added before failing
			// stay, and the date tags below are still added.
			try
			{
				if (userInfo != null)
				{
					UserTextReplacementController userController = new UserTextReplacementController();
					userController.Convert(state, userInfo, "Current", OneToManyConstants.DEFAULT_ORDINAL_ALIGNMENT, ref startingTags);
				}
			}
			catch (Exception)
			{
			}

			// Each tag reads DateTime.Now on its own, and the name formats ("dddd", "MMMM", "MMM")
			// follow the current culture; for day 7 of month 3, "dd" gives "07" and "MM" gives
			// "03".
			startingTags.Add(new TextReplacement(InfoLite.Empty, string.Empty, TextReplacementControllerBase.CURRENT_DATE_WITH_SUFFIX, DateTimeUtil.LongDateWithSuffix, false, DateTime.Now, typeof(DateTime)));
			startingTags.Add(new TextReplacement(InfoLite.Empty, string.Empty, TextReplacementControllerBase.CURRENT_DATE_WITHOUT_SUFFIX, DateTimeUtil.LongDateWithoutSuffix, false, DateTime.Now, typeof(DateTime)));
			startingTags.Add(new TextReplacement(InfoLite.Empty, string.Empty, TextReplacementControllerBase.CURRENT_DAY_OF_WEEK, Convert.ToString((int)DateTime.Now.DayOfWeek), false, (int)DateTime.Now.DayOfWeek, typeof(Int32)));
			startingTags.Add(new TextReplacement(InfoLite.Empty, string.Empty, TextReplacementControllerBase.CURRENT_MONTH_OF_YEAR, Convert.ToString(DateTime.Now.Month), false, DateTime.Now.Month, typeof(Int32)));
			startingTags.Add(new TextReplacement(InfoLite.Empty, string.Empty, TextReplacementControllerBase.CURRENT_DATE, DateTimeUtil.LongDate, false, DateTime.Now, typeof(DateTime)));
			startingTags.Add(new TextReplacement(InfoLite.Empty, string.Empty, TextReplacementControllerBase.CURRENT_TIME, DateTime.Now.ToString("HH:mm"), false, DateTime.Now, typeof(DateTime)));
			startingTags.Add(new TextReplacement(InfoLite.Empty, string.Empty, TextReplacementControllerBase.CURRENT_DAY, DateTime.Now.ToString("dddd"), false, DateTime.Now.DayOfWeek, typeof(Int32)));
			startingTags.Add(new TextReplacement(InfoLite.Empty, string.Empty, TextReplacementControllerBase.CURRENT_DAYDD, DateTime.Now.ToString("dd"), false, DateTime.Now.DayOfWeek, typeof(Int32)));
			startingTags.Add(new TextReplacement(InfoLite.Empty, string.Empty, TextReplacementControllerBase.CURRENT_MONTH, DateTime.Now.ToString("MMMM"), false, DateTime.Now.Month, typeof(Int32)));
			startingTags.Add(new TextReplacement(InfoLite.Empty, string.Empty, TextReplacementControllerBase.CURRENT_MONTHMM, DateTime.Now.ToString("MM"), false, DateTime.Now.Month, typeof(Int32)));
			startingTags.Add(new TextReplacement(InfoLite.Empty, string.Empty, TextReplacementControllerBase.CURRENT_MONTHMMM, DateTime.Now.ToString("MMM"), false, DateTime.Now.Month, typeof(Int32)));
			startingTags.Add(new TextReplacement(InfoLite.Empty, string.Empty, TextReplacementControllerBase.CURRENT_YEAR, DateTime.Now.ToString("yyyy"), false, DateTime.Now.Year, typeof(Int32)));
			startingTags.Add(new TextReplacement(InfoLite.Empty, string.Empty, TextReplacementControllerBase.CURRENT_YEARYY, DateTime.Now.ToString("yy"), false, DateTime.Now.Year, typeof(Int32)));
			// The year is spelled out in words by the currency formatter, with " " or " and " as
			// the joining text.
			startingTags.Add(new TextReplacement(InfoLite.Empty, string.Empty, TextReplacementControllerBase.CURRENT_YEAR_TEXT, new CurrencyTextTagFormatter().SpellCurrency(DateTime.Now.ToString("yyyy"), String.Empty, String.Empty, " ", true), false, DateTime.Now.Year, typeof(Int32)));
			startingTags.Add(new TextReplacement(InfoLite.Empty, string.Empty, TextReplacementControllerBase.CURRENT_YEAR_TEXT_AND, new CurrencyTextTagFormatter().SpellCurrency(DateTime.Now.ToString("yyyy"), String.Empty, String.Empty, " and ", true), false, DateTime.Now.Year, typeof(Int32)));
			startingTags.Add(new TextReplacement(InfoLite.Empty, string.Empty, TextReplacementControllerBase.CURRENT_YEARYY_TEXT, new CurrencyTextTagFormatter().SpellCurrency(DateTime.Now.ToString("yy"), String.Empty, String.Empty, " ", true), false, DateTime.Now.Year, typeof(Int32)));
			startingTags.Add(new TextReplacement(InfoLite.Empty, string.Empty, TextReplacementControllerBase.CURRENT_YEAR_MONTH_MM_DAY_DD, DateTime.Now.ToString("yyyyMMdd"), false, DateTime.Now.Day, typeof(Int32)));
			// A new GUID is generated on every call, so each run yields a different value for this
			// tag.
			startingTags.Add(new TextReplacement(InfoLite.Empty, string.Empty, TextReplacementControllerBase.EMAIL_ID, Guid.NewGuid().ToString(), false, Guid.Empty, typeof(String)));

			startingTags.Finished(info, state.FilterTags, state.FilterContexts);

			//Scan Family Tree for Firm Doc Building
			if (info is ICaseInfo && firm != null)
			{
				Dependency ft = startingTags.RootFamilyTree;
				startingTags.AppendFamilyTree(firm, ref ft);
				startingTags.RootFamilyTree = ft;
			}

			return startingTags;
		}

		/// <summary>
		/// A null info gives an empty object. Otherwise plugins are tried in order and the first
		/// that returns true ends the search. If none accepts the info, a data-driven info falls
		/// back to the base controller using the state's cached replacement attributes, and any
		/// other info gets an object holding only its InfoLite.
		/// </summary>
		public TextReplacementObject GetContextualisedReplacements(TextReplacementState state, string context, OneToManyReplacementAlignment alignment, IInfo info)
		{
			if (info == null)
			{
				return new TextReplacementObject();
			}

			TextReplacementObject result = new TextReplacementObject(InfoLite.Instance(info));

			bool useOld = true;
			foreach (ITextReplacementController c in controllers)
			{
				if (c.Convert(state, info, context, alignment, ref result))
				{
					useOld = false;
					break;
				}
			}

			if (useOld && info is IDataDrivenInfo)
			{
				TextReplacementControllerBase c = new TextReplacementControllerBase();
				c.GetAttributesTextReplacements(state, context, alignment, info, state.GetReplacementAttributes(info), result);
			}

			return result;
		}
		#endregion
	}
}
