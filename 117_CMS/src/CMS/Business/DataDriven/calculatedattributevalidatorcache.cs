/*
 * Caches two per-model results used by data-driven infos: the order in which calculated attributes
 * are evaluated, and a map from each attribute to the attributes whose text formatters read it.
 * Both static caches are keyed, ignoring case, by model ID, or by "Category:Instance" for case
 * models, and are filled on the first request for a model. Reset replaces both caches, so later
 * requests rebuild them. Preview requests for the dependency map build a fresh map each time and
 * do not store it.
 */
namespace CMS.Business.DataDriven
{
	using CMS.Business.DataDriven.Case;
	using CMS.Business.Util;
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;

	public class CalculatedAttributeValidatorCache
	{
		protected static readonly string FORMULA = "formula";

		private static ConcurrentDictionary<string, List<string>> formattedcache = new ConcurrentDictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
		private static ConcurrentDictionary<string, ConcurrentDictionary<string, List<string>>> formatteddependencycache = new ConcurrentDictionary<string, ConcurrentDictionary<string, List<string>>>(StringComparer.OrdinalIgnoreCase);

		public static void Reset()
		{
			formattedcache = new ConcurrentDictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
			formatteddependencycache = new ConcurrentDictionary<string, ConcurrentDictionary<string, List<string>>>(StringComparer.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Builds one formula per calculated attribute from its resolvable inputs and orders them
		/// with CalculationChain.
		/// </summary>
		public static List<string> CalculatedAttributes(IDataDrivenInfo info)
		{
			try
			{
				string modelId = info.Model is IDataDrivenCaseModel ? string.Format("{0}:{1}", (info.Model as IDataDrivenCaseModel).Category, (info.Model as IDataDrivenCaseModel).Instance) : info.Model.ID;
				

				if (!formattedcache.ContainsKey(modelId))
				{
					// The list is built locally and stored only once complete; after a cycle
					// error the stored list stays empty.
					List<string> calculated = new List<string>();
					var calculationFormatters = new Dictionary<string, IDataDrivenAttributeModel>(StringComparer.OrdinalIgnoreCase);

					foreach (IDataDrivenAttributeModel attribute in info.Model.AttributeModels)
					{
						if (attribute.AttributeFormatter is IAttributeCalculationFormatter)
						{
							calculationFormatters[attribute.Name] = attribute;
						}
					}

					if (calculationFormatters.Count != 0)
					{ // we have at least one formula that needs ordering
						List<CMS.Business.Util.CalculationChain.Formula> formulas = new List<CMS.Business.Util.CalculationChain.Formula>();

						foreach (IDataDrivenAttributeModel item in calculationFormatters.Values)
						{
							IAttributeCalculationFormatter calcFormatter = item.AttributeFormatter as IAttributeCalculationFormatter;
							// The formula entry names an input. When that input resolves to the
							// calculated attribute itself, it is left out, so an attribute is not
							// listed as its own input.
							string formulaAttributeName = calcFormatter.Attributes.ContainsKey(FORMULA) ? calcFormatter.Attributes[FORMULA].ToString() : string.Empty;

							List<string> validInputs = new List<string>();
							foreach (string attrName in calcFormatter.AttributeModelNames)
							{
								IDataDrivenAttribute ddattr = EntityUtil.GetAttribute(attrName, info);
								if (ddattr == null) continue;
								if (string.Compare(attrName, formulaAttributeName, true) == 0 && string.Compare(ddattr.Model.Name, item.Name, true) == 0) continue;
								validInputs.Add(ddattr.Model.Name);
							}

							formulas.Add(new CMS.Business.Util.CalculationChain.Formula(item.Name, validInputs));
						}

						try
						{
							CMS.Business.Util.CalculationChain chainOrder = new CMS.Business.Util.CalculationChain();
							List<string> ordered = chainOrder.Order(formulas);

							foreach (string attrName in ordered)
							{
								// Names in the ordered list that are not calculated attributes are
								// dropped.
								if (calculationFormatters.ContainsKey(attrName))
								{
									calculated.Add(calculationFormatters[attrName].Name);
								}
							}
						}
						catch (CalculationChain.CircularDependencyException ex)
						{
							CMSLogger.Logger.Error(ex.Message, ex);
						}
					}
					formattedcache[modelId] = calculated;
					return calculated;
				}
				return formattedcache[modelId];
			}
			catch (Exception ex)
			{
				// Other failures return an empty list that is not cached, so the next call tries
				// again.
				CMSLogger.Logger.Error(ex);
				return new List<string>();
			}

		}

		public static List<string> DependencyAttributes(IDataDrivenInfo info, IDataDrivenAttribute attribute, bool isPreview=false)
		{
			if (info == null || attribute == null)
			{
				return new List<string>();
			}

			return DependencyAttributes(info.Model, attribute.Model, isPreview);
		}

		/// <summary>
		/// With isPreview true this always returns an empty list, after building a fresh map.
		/// </summary>
		public static List<string> DependencyAttributes(IDataDrivenModel model, IDataDrivenAttributeModel attributeModel, bool isPreview = false)
		{
			if (model == null || attributeModel == null)
			{
				return new List<string>();
			}

			ConcurrentDictionary<string, List<string>> dependencyAttributes = DependencyAttributes(model);

			return dependencyAttributes.ContainsKey(attributeModel.Name) && !isPreview ? dependencyAttributes[attributeModel.Name] : new List<string>();
		}

		public static ConcurrentDictionary<string, List<string>> DependencyAttributes(IDataDrivenInfo info, bool isPreview = false)
		{
			return DependencyAttributes(info.Model, isPreview);
		}

		public static ConcurrentDictionary<string, List<string>> DependencyAttributes(IDataDrivenModel model, bool isPreview = false)
		{
			string modelId = model is IDataDrivenCaseModel ? string.Format("{0}:{1}", (model as IDataDrivenCaseModel).Category, (model as IDataDrivenCaseModel).Instance) : model.ID;

			// Preview always rebuilds. Otherwise the cached map is returned as the same instance
			// each time, shared by every caller.
			if (!formatteddependencycache.ContainsKey(modelId) | isPreview)
			{
				ConcurrentDictionary<string, List<string>> d = new ConcurrentDictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
				// An empty map is stored first and replaced by the finished one at the end.
				if(!isPreview) formatteddependencycache[modelId] = new ConcurrentDictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

				foreach (IDataDrivenAttributeModel attributeModel in model.AttributeModels)
				{
					IAttributeTextFormatter textFormatter = attributeModel.AttributeFormatter as IAttributeTextFormatter;
					if (textFormatter == null) continue;

					foreach (string attrName in textFormatter.AttributeModelNames)
					{
						// Each input that resolves to an attribute of the model gets this
						// attribute added as a dependant. A Total formatter reading Price and Qty
						// gives Price → [Total] and Qty → [Total]. Names that do not resolve are
						// skipped.
						IDataDrivenAttributeModel dependency = EntityUtil.GetAttribute(attrName, model, false);
						if (dependency == null) continue;

						if (!d.ContainsKey(dependency.Name))
						{
							d[dependency.Name] = new List<string>();
						}

						d[dependency.Name].Add(attributeModel.Name);
					}
				}
				if(!isPreview) formatteddependencycache[modelId] = d;
				else return d;
			}

			return formatteddependencycache[modelId];
		}
	}
}
