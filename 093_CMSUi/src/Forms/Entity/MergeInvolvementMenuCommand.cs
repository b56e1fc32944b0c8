/*
 * Offers a "Merge..." menu item over the involvements shown in an EntityInvolvementControl. On
 * click it groups the involvements by model name. For each aggregate model of the entity that has
 * two or more involvements, it loads the first record as primary plus the other distinct records,
 * and packs them as MergeAlternatives for a DataDrivenMergeForm. Once the user confirms, the
 * control keeps one involvement per model. Failures are reported in a message box and logged. A
 * private helper collects, per attribute, the distinct values that redundant records hold beyond
 * the primary's value.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Ui.Util;
using CMS.Ui.DataDriven.Forms;
using CMS.Business.Util;
using CMS.Business.Domain;
using System.Collections.Generic;
using CMS.Ui.Reporting;

namespace CMS.Ui.Forms.Entity
{
	public class MergeInvolvementMenuCommand : MenuItem
	{
		EntityInvolvementControl control = null;
		List<EntityInvolvement> involvements = null;
		
		public MergeInvolvementMenuCommand(EntityInvolvementControl control, List<EntityInvolvement> involvements)
		{
			Text = "Merge...";
			this.control = control;
			this.involvements = involvements;
		}

		protected override void OnClick(System.EventArgs e)
		{
			try
			{
				List<MergeAlternatives> alternatives = MergeAlternatives(involvements);

				// Nothing is shown when no model has a second distinct record to merge.
				if (alternatives.Count == 0) return;
				DataDrivenMergeForm mergeForm = new DataDrivenMergeForm();
				mergeForm.StartPosition = FormStartPosition.CenterParent;
				mergeForm.Alternatives = alternatives;

				if (mergeForm.ShowDialog() == DialogResult.Cancel)
				{
					return;
				}

				List<EntityInvolvement> filteredInvolvement = control.Involvement;
				// The first involvement of each model is kept in the list, and the later ones of
				// that model are removed from the control after a confirmed merge.
				for (int i=1; i<involvements.Count; i++)
				{
					// Take(i) looks only at entries before index i and compares names without
					// regard to case, so for model names A, B, a the third entry is removed and
					// the first two stay.
					if (involvements.Take(i).Any(x => string.Equals(x.ModelName, involvements[i].ModelName, StringComparison.OrdinalIgnoreCase)))
						filteredInvolvement.Remove(involvements[i]);
				}
				control.Involvement = filteredInvolvement;
			}
			catch (Exception merr)
			{
				MessageBox.Show("Failed to merge Involvements", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				CMSLogger.Logger.Error(merr);
			}
		}


		protected List<MergeAlternatives> MergeAlternatives(List<EntityInvolvement> involvements)
		{
			try
			{
				List<MergeAlternatives> alternatives = new List<MergeAlternatives>();

				// Grouping ignores case, so involvements named X and x share one list; the lookup
				// below uses model.ID as the key, so it has to match the involvements' ModelName.
				Dictionary<string, List<EntityInvolvement>> groupedInvolvements = new Dictionary<string, List<EntityInvolvement>>(StringComparer.OrdinalIgnoreCase);

				foreach (EntityInvolvement involvement in involvements)
				{
					if (!groupedInvolvements.ContainsKey(involvement.ModelName))
					{
						groupedInvolvements[involvement.ModelName] = new List<EntityInvolvement>();
					}
					groupedInvolvements[involvement.ModelName].Add(involvement);
				}

				// Only aggregate models of the entity, in the order AggregateModels returns them,
				// can yield alternatives; involvements of any other model are ignored.
				foreach (IDataDrivenModel model in EntityUtil.AggregateModels(KnownDataDrivenEntities.ENTITY, true))
				{
					if (!groupedInvolvements.ContainsKey(model.ID)) continue;

					List<EntityInvolvement> entityInvolvement = groupedInvolvements[model.ID];
					// A single involvement of a model has nothing to merge with.
					if (entityInvolvement.Count < 2) continue;

					// The first involvement's record becomes the primary that the others are
					// compared against.
					IDataDrivenInfo metaInfo = EntityUtil.Instance.FindByPrimaryKey(model.ID, entityInvolvement[0].Id, null);

					Dictionary<int, object> hash = new Dictionary<int, object>();

					List<IDataDrivenInfo> excess = new List<IDataDrivenInfo>();
					for (int i=1; i<entityInvolvement.Count; i++)
					{
					    // Records with the primary's ID and repeated IDs are skipped: for IDs 7,
					    // 7, 9, 9, 12 the primary is 7 and the extras are 9 and 12.
					    if (metaInfo.ID == entityInvolvement[i].Id || hash.ContainsKey(entityInvolvement[i].Id)) continue;
						hash.Add(entityInvolvement[i].Id, EntityUtil.Instance.FindByPrimaryKey(model.ID, entityInvolvement[i].Id, null));
					    excess.Add(hash[entityInvolvement[i].Id] as IDataDrivenInfo);
					}

					bool isAggregated = false;
					List<string> attributes = new List<string>();
					foreach (IDataDrivenAttribute attribute in metaInfo.Attributes)
					{
					    if (!isAggregated && attribute.Model.UiControl != null && attribute.Model.UiControl.Attributes.ContainsKey("model")
					        && string.Compare(attribute.Model.UiControl.Attributes["model"] as string, KnownDataDrivenEntities.ENTITY, true) == 0)
					    {
					        //aggregated
					        isAggregated = true;
					    }
					    else 
					    {
					        attributes.Add(attribute.Model.Name);
					    }
					}

					// A model whose other involvements all repeat the primary contributes no
					// alternative.
					if (excess.Count != 0) alternatives.Add(new MergeAlternatives(metaInfo, excess));
				}
				return alternatives;
			}
			catch (Exception ex)
			{
				MessageBox.Show("Failed to merge Involvements", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				CMSLogger.Logger.Error(ex);
				// Callers receive null after the failure message is shown.
				return null;
			}
		}

		private Dictionary<string, List<object>> Alternatives(IDataDrivenInfo primaryInfo, List<IDataDrivenInfo> redundants)
		{
			Dictionary<string, List<object>> AttributeValueArrayList = new Dictionary<string, List<object>>(StringComparer.OrdinalIgnoreCase);

			// The fixed key and timestamp names are always ignored; the setting cms.merge.ignore
			// can add more as a semicolon-separated list.
			List<string> ignoreAttributes = new List<string>() { "id", "fkid", "pkid", "timestamp", "oe.timestamp" };
			foreach (string ignore in Config.CMSConfigurationSettings.GetConfigString("cms.merge.ignore", string.Empty).Split(';'))
			{
				// Blank entries and names already listed, compared without case, are not added
				// twice.
				if (string.IsNullOrWhiteSpace(ignore) || ignoreAttributes.Contains(ignore, StringComparer.CurrentCultureIgnoreCase)) continue;
				ignoreAttributes.Add(ignore);
			}

			foreach (IDataDrivenInfo redundant in redundants)
			{
				foreach (IDataDrivenAttribute redundantAttribute in redundant.Attributes)
				{
					if (EntityUtil.IsAttribute(ignoreAttributes, redundantAttribute, false)) continue;

					if (!AttributeValueArrayList.ContainsKey(redundantAttribute.Model.Name))
					{
						AttributeValueArrayList[redundantAttribute.Model.Name] = new List<object>();
					}

					bool found = false;

					// One-to-many collections are not compared value by value: an empty one is
					// dropped, and a non-empty one is kept as an alternative.
					if (redundantAttribute.Value is OneToManyCollection)
					{
						found = (redundantAttribute.Value as OneToManyCollection).Count == 0;
					}
					else
					{
						IDataDrivenAttribute primaryAttribute = EntityUtil.GetAttribute(redundantAttribute.Model.Name, primaryInfo);

						// A scratch attribute is loaded with the primary's value and marked clean,
						// then given the redundant value. The code treats IsDirty staying false as
						// the two values being equal, so values matching the primary are skipped.
						DataDrivenAttribute tempAttribute = new DataDrivenAttribute(primaryInfo.ModelId, redundantAttribute.Model);
						tempAttribute.Value = primaryAttribute.Value;
						tempAttribute.IsDirty = false;
						tempAttribute.Value = redundantAttribute.Value;
						
						if (!tempAttribute.IsDirty) continue;

						// The same clean-then-assign test is repeated against values already
						// collected, so each distinct value is stored once per attribute.
						foreach (object alt in AttributeValueArrayList[redundantAttribute.Model.Name])
						{
							tempAttribute.Value = redundantAttribute.Value;
							tempAttribute.IsDirty = false;
							tempAttribute.Value = alt;
							if (!tempAttribute.IsDirty)
							{
								found = true;
								break;
							}
						}
					}

					if (!found)
					{
						AttributeValueArrayList[redundantAttribute.Model.Name].Add(redundantAttribute.Value);
					}
				}
			}

			// remove all attributes with no alternative values
			List<string> removeKeys = new List<string>();
			foreach (string key in AttributeValueArrayList.Keys)
			{
				if (AttributeValueArrayList[key].Count == 0)
				{
					removeKeys.Add(key);
				}
			}
			foreach (string key in removeKeys)
			{
				AttributeValueArrayList.Remove(key);
			}

			return AttributeValueArrayList;
		}
	}
}
