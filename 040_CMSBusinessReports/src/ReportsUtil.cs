/*
 * Central helper for reports, reached through one eagerly created instance. Its constructor
 * resolves the reports, report data and timesheet sessions. It also fills a map from model name to
 * template instance for the client, timesheet and case models, which GetAttribute uses to step
 * from a case into related records. Creating, selecting and running reports are handed to an
 * optional IReportUiFactory. The other methods work on report definitions directly: listing
 * reportable models, copying reports, building query parameters from criteria, resolving
 * separator-joined attribute paths, caching templates by model name, and rendering comparisons and
 * operators as text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Business.Client;
using CMS.Business.Security;
using CMS.Config;
using CMS.Business.DataDriven.Case;
using CMS.Business.DataDriven.Timesheet;

namespace CMS.Business.Reports
{
	public class ReportsUtil
	{
		/// <summary>
		/// This is a mutable static field, so assigning it changes how every role path in this
		/// class is split and what GenericMatterModelPrefix ends with.
		/// </summary>
		public static char	AttributeSeparator		= (char)8658;

		/// <summary>
		/// Key of the model attribute that gives an attribute an alternative role name;
		/// GetAttribute matches it ignoring letter case.
		/// </summary>
		private static readonly string ROLE = "role";

		#region Variables
		/// <summary>
		/// Built by the static initializer, so the constructor runs on first use of the class. An
		/// exception there surfaces as a TypeInitializationException.
		/// </summary>
		private static ReportsUtil					instance				= new ReportsUtil();
		private IReportsMgmtSession					session					= null;
		private IReportsDataMgmtSession				ddmSession				= null;
		private IDataDrivenTimesheetMgmtSession		timesheetMgmtSession	= null;
		/// <summary>
		/// Templates keyed by model name. MakeTemplate fills this and it is never cleared, so the
		/// first template made for a name is reused for every later user.
		/// </summary>
		private Dictionary<string, IDataDrivenInfo>	templateCache			= new Dictionary<string, IDataDrivenInfo>();
		/// <summary>
		/// Maps a model name to a template instance for records related to a case. It is consulted
		/// only when the path lookup starts from a case info.
		/// </summary>
		private Dictionary<string, IDataDrivenInfo> caseRelations			= new Dictionary<string, IDataDrivenInfo>();
		/// <summary>
		/// Static cache of the reportable models. It is filled on the first call to GetModels that
		/// completes, and the user's blacklist is applied to it on every call.
		/// </summary>
		private static List<IDataDrivenModel>		clearedModels			= null;
		/// <summary>
		/// Null until assigned from outside; NewReport, SelectReport and RunReport return null
		/// while it is unset.
		/// </summary>
		private IReportUiFactory					reportUiFactory			= null;
		#endregion
		#region Constructor

		private ReportsUtil()
		{ 
			this.session					= SessionResolver.Resolve(typeof(IReportsMgmtSession), "ReportsMgmtSessionInterim") as IReportsMgmtSession;
			this.ddmSession					= SessionResolver.Resolve(typeof(IReportsDataMgmtSession), ReportConstants.DATAMANAGEMENT_SESSION) as IReportsDataMgmtSession;
			this.timesheetMgmtSession		= (IDataDrivenTimesheetMgmtSession)SessionResolver.Resolve(typeof(IDataDrivenTimesheetMgmtSession), "TimesheetDataDrivenMgmtSession");

			// Setup case relationship context.
			IClientInfo		client			= ClientMgmtSessionSingleton.Session.MakeClientInstance();
			// Each related model is stored under its own model name, and that is the segment text
			// a role path must use to reach it.
			caseRelations[client.Model.ModelName] = client;

			ITimesheetInfo	timesheet			= timesheetMgmtSession.MakeTimesheetInstance();
			caseRelations[timesheet.Model.ModelName] = timesheet;

			IUserMgmtSession	session = SessionResolver.Resolve(typeof(IUserMgmtSession), "UserMgmtSession") as IUserMgmtSession;
			// The case model is looked up with the rights of the user named Admin. If that user is
			// missing, no case entry is added.
			IUserInfo userInfo		= session.GetUserByName("Admin");
			if(userInfo != null)
			{
				// The case model name comes from configuration and defaults to the known case
				// entity name.
				IDataDrivenModel caseModel = this.session.GetModel(CMSConfigurationSettings.GetConfigString("cms.generic.case.model.name", KnownDataDrivenEntities.CASE), userInfo.ID);
				if(caseModel != null)
				{
					caseRelations[caseModel.ModelName] = DDMdlCache.Instance.MakeInstance(caseModel, false);
					if(string.Compare(caseModel.ModelName, "Case", true) != 0)
					{
						// Support a fixed case model name without the all the custom date.
						caseRelations["Case"] = caseRelations[caseModel.ModelName];
					}
				}
			}
		}
		#endregion
		#region Properties

		public static ReportsUtil Instance
		{
			get
			{
				return instance;
			}
		}
		public IReportsMgmtSession Session
		{
			get
			{
				return this.session;
			}
		}
		public IReportsDataMgmtSession DataManagement
		{
			get
			{
				return this.ddmSession;
			}
		}
		public IDataDrivenTimesheetMgmtSession TimesheetSession
		{
			get
			{
				return this.timesheetMgmtSession;
			}
		}
		public IReportUiFactory ReportUiFactory
		{
			get
			{
				return this.reportUiFactory;
			}
			set
			{
				this.reportUiFactory = value;
			}
		}
		public string GenericMatterModelPrefix
		{
			get
			{
				// Joins the singular case name and AttributeSeparator, the same segment form that
				// GetAttribute splits on.
				return string.Format("{0}{1}", DomainManager.Instance.CaseSingular, AttributeSeparator);
			}
		}
		#endregion
		#region Methods

		public IReportInfo NewReport(string category)
		{
			if(this.reportUiFactory == null)	return null;
			return this.reportUiFactory.NewReport(category);
		}
		public IReportInfo SelectReport(List<IReportInfo> reports)
		{
			if(this.reportUiFactory == null)	return null;
			return this.reportUiFactory.SelectReport(reports);
		}
        public KeyValuePair<DialogResult, IReportInfo> SelectReportAndDialogResult(List<IReportInfo> reports)
        {
            // Passes the factory's key and value through unchanged in a new pair.
            KeyValuePair<DialogResult, IReportInfo> result = this.reportUiFactory.SelectReportAndDialogResult(reports);
            return new KeyValuePair<DialogResult, IReportInfo>(
                result.Key,
                result.Value
                );
        }
		public List<IReportRow> RunReport(IReportInfo reportInfo, bool includeDeleted = false)
		{
			if(this.reportUiFactory == null)	return null;
			return this.reportUiFactory.RunReport(reportInfo, includeDeleted);
		}
		/// <summary>
		/// The reportable models are cached; the blacklist for the given user is applied on every
		/// call. Models marked not reportable, or blacklisted for that user, are skipped.
		/// </summary>
		public List<IDataDrivenModel> GetModels(IUserInfo userInfo)
		{
			// The static cache is read once into a local, so this call iterates one list even if
			// the cache is filled meanwhile.
			List<IDataDrivenModel> reportable	= clearedModels;

			// The cache is assigned only after it is filled, so an exception in the loop leaves
			// it unset and a later call fills it again.
			List<IDataDrivenModel> models		= new List<IDataDrivenModel>();

			try
			{
				if(reportable == null)
				{
					reportable = new List<IDataDrivenModel>();
					foreach(IDataDrivenModel model in DDMdlCache.Instance.GetModels(true).Values)
					{
						// Only an explicit reportable value of false, in any letter case, excludes
						// a model. False or FALSE skips it; a missing key or any other value keeps
						// it.
						if(model.Attributes.ContainsKey(ReportConstants.REPORTABLE) && string.Compare(model.Attributes[ReportConstants.REPORTABLE].ToString(), "false", true) == 0)
						{
							continue;	// Skipping.
						}
						reportable.Add(model);
					}
					clearedModels = reportable;
				}
				foreach(IDataDrivenModel model in reportable)
				{
					if(SecurityListManager.Instance.Blacklisted(model, userInfo))
					{
						continue;	// Black listed, skip.
					}
					models.Add(model);
				}

				return models;
			}
			catch(NotAuthorizedException)
			{
				// Authorization failures pass through without logging; any other exception is
				// logged and then rethrown.
				throw;
			}
			catch(Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				throw ex;
			}
		}
		public IReportInfo CopyReport(IReportInfo reportInfo)
		{
			// The copy takes over the name, category, description and the role and model id lists.
			// Those two lists are shared by reference, so editing one report's roles or model ids
			// changes the other's. Landscape is not assigned, so the copy has the default value.
			IReportInfo copy = new ReportInfo();

			copy.Name			= reportInfo.Name;
			copy.Category		= reportInfo.Category;
			copy.Description	= reportInfo.Description;
			copy.UserRoles		= reportInfo.UserRoles;
			copy.ModelIds		= reportInfo.ModelIds;

			// Criteria, columns and charts get new lists of new objects, so they can be edited on
			// the copy without touching the source.
			copy.Criteria		= new List<IReportCriteria>();
			foreach(IReportCriteria criteria in reportInfo.Criteria)
			{
				copy.Criteria.Add(CopyCriteria(criteria));
			}

			copy.Columns		= new List<IReportColumn>();
			foreach(IReportColumn column in reportInfo.Columns)
			{
				copy.Columns.Add(CopyColumn(column));
			}

			copy.Charts			= new List<IReportChart>();
			foreach(IReportChart chart in reportInfo.Charts)
			{
				copy.Charts.Add(CopyChart(chart));
			}

			return copy;
		}
		public IReportCriteria CopyCriteria(IReportCriteria criteria)
		{
			// Id and ReportId are not copied and stay -1; CopyColumn follows the same rule.
			IReportCriteria copy			= new ReportCriteria();

			copy.Title				= criteria.Title;
			copy.Attribute			= criteria.Attribute;
			copy.Comparison			= criteria.Comparison;
			copy.DefaultValue		= criteria.DefaultValue;
			copy.IsPrivate			= criteria.IsPrivate;
			copy.Operator			= criteria.Operator;

			return copy;
		}
		public IReportColumn CopyColumn(IReportColumn column)
		{
			IReportColumn copy			= new ReportColumn();

            copy.Attribute				= column.Attribute;
		    copy.Formula				= column.Formula;
		    copy.Format					= column.Format;
		    copy.Index                  = column.Index;
		    copy.IsHidden               = column.IsHidden;
		    copy.IsOrderByAscending     = column.IsOrderByAscending;
		    copy.IsOrderByColumn        = column.IsOrderByColumn;
		    copy.IsRequired				= column.IsRequired;
		    copy.IsTotalled				= column.IsTotalled;
		    copy.Title                  = column.Title;
		    copy.Width                  = column.Width;

			return copy;
		}
		public IReportChart CopyChart(IReportChart chart)
		{
			// Chart columns are copied one at a time through CopyColumn; the chart's Id and
			// ReportId stay -1.
			IReportChart copy				= new ReportChart();
			copy.Title						= chart.Title;
			copy.Format						= chart.Format;
			copy.Columns					= new List<IReportColumn>();
			foreach(IReportColumn column in chart.Columns)
			{
				copy.Columns.Add(CopyColumn(column));
			}

			return copy;
		}
		public List<DDQueryParameter> ToQueryParameters(IReportInfo reportInfo, IUserInfo userInfo)
		{
			// Returns null when there is nothing to query: no report, no model ids, or no template
			// for the first model id.
			if(reportInfo == null || reportInfo.ModelIds == null || reportInfo.ModelIds.Count == 0)
			{
				return null;
			}

			// Only the first model id is used, and the template comes straight from the session,
			// not from the MakeTemplate cache. userInfo must be non-null here.
			IDataDrivenInfo		info					= this.Session.MakeTemplate(reportInfo.ModelIds[0], userInfo.ID);
			if(info == null)
			{
				return null;
			}

			List<DDQueryParameter>		parameters		= new List<DDQueryParameter>();
			
			foreach(IReportCriteria criteria in reportInfo.Criteria)
			{
				// Criteria whose attribute cannot be resolved, or has no SQL name, are skipped, so
				// the result can be shorter than the criteria list or empty.
				IDataDrivenAttribute ddAttribute = GetAttribute(criteria.Attribute, info, userInfo);
				if(ddAttribute == null || string.IsNullOrEmpty(ddAttribute.Model.SqlName))
				{
					continue;
				}

				// Each parameter carries a null value and the padded operator texts. For example,
				// Operator Or with Comparison LessThan yields " OR " and " < ".
				parameters.Add(new DDQueryParameter(ddAttribute.Model.SqlName, null, this.ToString(criteria.Operator), this.ToString(criteria.Comparison)));
			}
			return parameters;
		}
		public IDataDrivenAttribute GetAttribute(string role, IDataDrivenInfo info, IUserInfo userInfo)
		{
			IDataDrivenAttribute attribute = null;
			IDataDrivenModel	model		 = null;
			// Discards the model output and returns the attribute only when resolution reports
			// success.
			return this.GetAttribute(role, info, ref attribute, ref model, userInfo) ? attribute : null;
		}
        public bool Nested(string role, IDataDrivenInfo info)
        {
            // A role Client<sep>Name counts as nested only when Client resolves on info through
            // EntityUtil. A role without the separator is never nested.
            string[] roles = role.Split(AttributeSeparator);
            return roles.Length > 1 &&  EntityUtil.GetAttribute(roles[0], info) != null;
        }
		/// <summary>
		/// Resolves an attribute by role, following nested roles separated by the attribute separator.
		/// </summary>
        /// <param name="attribute">returned attribute</param>
        /// <param name="model">returned model</param>
		/// <param name="userInfo">user Info</param>
        public bool GetAttribute(string role, IDataDrivenInfo info, ref IDataDrivenAttribute attribute, ref IDataDrivenModel model, IUserInfo userInfo)
        {
            // Test the case where record is nested.
            if(role.IndexOf(AttributeSeparator) != -1)
            {
                // The walk keeps the current context in iDataDrivenInfo; every segment except the
                // last must move that context on.
                string[]			roles					= role.Split(AttributeSeparator);
                IDataDrivenAttribute iAttribute				= null;
                IDataDrivenInfo   iDataDrivenInfo			= info;

                for(int i = 0; i < roles.Length - 1; i++)
                {
                    // Each segment contains no separator, so this recursive call goes straight to
                    // the flat role and key lookup below.
                    iAttribute = GetAttribute(roles[i], iDataDrivenInfo, userInfo);

                    // The case model is dynamic, so models related to a case are resolved through the case relationship context.
                    if (iAttribute == null && info is IDataDrivenCaseInfo && this.caseRelations.ContainsKey(roles[i]))
                    {
                        // For a case info, a segment naming a model in caseRelations switches to
                        // that model's template, provided the next segment exists there. If it
                        // does not, the whole lookup fails.
                        IDataDrivenInfo dataDriven	= this.caseRelations[roles[i]];
                        iAttribute					= GetAttribute(roles[i+1], dataDriven, userInfo);
                        if(iAttribute != null)
                        {
                            iDataDrivenInfo = dataDriven;
                        }
                        else
                        {
                            return false;
                        }
                    }
					else if(iAttribute != null)
					{
						// A segment that is one-to-many or one-to-one, or whose UI control names a
						// model, moves the context to that model's template through the cached
						// MakeTemplate.
						if(iAttribute.Model.Attributes.GetBoolean(OneToManyConstants.ONE_TO_MANY) || iAttribute.Model.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE) || (iAttribute.Model.UiControl != null && iAttribute.Model.UiControl.Attributes.ContainsKey(OneToManyConstants.MODEL)))
						{
							iDataDrivenInfo		= MakeTemplate((string)iAttribute.Model.UiControl.Attributes[OneToManyConstants.MODEL], userInfo);
						}
						else
						{
							// Any other attribute ends the walk. The null context makes the whole
							// role string fall through to the flat lookup.
							iDataDrivenInfo = null;
							break;
						}
					} 
                }

                // For X<sep>Y<sep>Z, both X and Y must lead on to a context. Z is then looked up
                // in the last context: attribute takes its result and model that context's model.
                if(iAttribute != null && iDataDrivenInfo != null)
                {
                    attribute				= GetAttribute(roles[roles.Length-1], iDataDrivenInfo, userInfo);
                    model					= iDataDrivenInfo.Model;
                    return true;
                }
            }

            // Flat lookup: first any attribute whose model declares a matching role name, ignoring
            // letter case, then the AttributePairs key. On success, model is the info's own model.
            foreach (IDataDrivenAttribute attr in info.Attributes)
            {
                if (attr.Model.Attributes.ContainsKey(ReportsUtil.ROLE) && string.Compare(role, Convert.ToString(attr.Model.Attributes[ReportsUtil.ROLE]), true) == 0)
                {
                    attribute		= attr;
                    model			= info.Model;
                    return true;
                }
            }

            attribute = info.AttributePairs.ContainsKey(role) ? info.AttributePairs[role] : null;
            // If neither lookup matches, both outputs are set to null.
            model = attribute == null ? null : info.Model;
            return attribute != null;
        }
		public IDataDrivenInfo MakeTemplate(string model, IUserInfo userInfo)
		{
			if(this.templateCache.ContainsKey(model))
			{
				return this.templateCache[model];
			}

			// The session is tried first. Only when it yields null is the name treated as a raw
			// model and built through DDMdlCache.
			IDataDrivenInfo template = Session.MakeTemplate(model, userInfo.ID);
			if(template != null)
			{
				this.templateCache[model] = template;
			}

			if(template == null)
			{
				// Might be raw domain entity, try and get directly.
				template = DDMdlCache.Instance.MakeInstance(model, false);
				if(template != null)
				{
					this.templateCache[model] = template;
				}
			}

			// Null results are not cached, so a failing name is retried on every call.
			return template;
		}
		public string ToString(AttributeComparison comparison)
		{
			string			op				= string.Empty;
			// Each operator is padded with spaces so it can be joined straight into query text. A
			// value outside the enum gives an empty string.
			switch(comparison)
			{
				case AttributeComparison.EqualTo:				op = " = ";			break;
				case AttributeComparison.NotEqualTo:			op = " != ";		break;
				case AttributeComparison.LessThan:				op = " < ";			break;
				case AttributeComparison.LessThanOrEqualTo:		op = " <= ";		break;
				case AttributeComparison.GreaterThan:			op = " > ";			break;
				case AttributeComparison.GreaterThanOrEqualTo:	op = " >= ";		break;
				case AttributeComparison.Like:					op = " like ";		break;
				case AttributeComparison.NotLike:				op = " not like ";	break;
			}
			return op;
		}
		public string ToString(AttributeOperator op)
		{
			string			bools				= string.Empty;
			// Same padding rule; values other than And and Or give an empty string.
			switch(op)
			{
				case AttributeOperator.And:				bools = " AND ";		break;
				case AttributeOperator.Or:				bools = " OR ";			break;
			}
			return bools;
		}
		#endregion

	}
}
