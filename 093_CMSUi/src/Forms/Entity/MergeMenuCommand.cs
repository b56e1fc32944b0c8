/*
 * Offers a "Merge..." menu item for the rows selected in an EntityContextControl grid, enabled by
 * the user's permissions. On click, the first selected row is the primary entity, and the other
 * distinct selected entities are loaded as duplicates. MergeAlternatives pairs the entities and,
 * for each aggregate model, the entities' involvement records; the user resolves them in a
 * DataDrivenMergeForm. After confirmation, the chosen primary's row is the only selected row left
 * in the grid, and it is refreshed and focused. Errors show a message box and are logged.
 */
using System;
using System.Windows.Forms;
using System.Text;
using CMS.Business.DataDriven;
using CMS.Ui.Util;
using CMS.Ui.DataDriven.Forms;
using CMS.Business.Util;
using CMS.Business.Domain;
using System.Collections.Generic;
using CMS.Ui.Reporting;
using CMS.Business.Security.Shared;

namespace CMS.Ui.Forms.Entity
{
	public class MergeMenuCommand : MenuItem
	{
		EntityContextControl control = null;
		
		public MergeMenuCommand(EntityContextControl control)
		{
			Text = "Merge...";
			this.control = control;

			// The item is enabled once, at construction, only if the logged-on user has update and
			// delete on Clients and update on both Cases and Cases- Move.
			Enabled = RoleController.Instance.HasPermission("Clients",
										new string[] { "UPDATE", "DELETE" },
										Authentication.Instance.LoggedOnUser.ID)
										&& RoleController.Instance.HasPermission("Cases", new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID)
										&& RoleController.Instance.HasPermission("Cases- Move", new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID);
		}

		protected override void OnClick(System.EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				// The first row in selection order becomes the primary entity.
				int[] selection = control.OrderedRowsSelection.ToArray();

				if (selection == null || selection.Length < 2) return;

				IDataDrivenEntityInfoDescriptor firstEntity = ((control.View.GetRow(selection[0])) as EntityGridRow).Entity;
				Dictionary<int, object> duplicates = new Dictionary<int, object>();

				for (int i = 1; i < selection.Length; i++)
				{
					IDataDrivenEntityInfoDescriptor entity = ((control.View.GetRow(selection[i])) as IEntityGridRow).Entity;

					// Selected IDs 5, 8, 5, 8, 11 give primary 5 and duplicates 8 and 11; rows
					// without an entity are skipped.
					if (entity == null || entity.ID == firstEntity.ID || duplicates.ContainsKey(entity.ID)) continue;
					duplicates.Add(entity.ID, entity);
				}

				// Selecting only rows of the same entity leaves nothing to merge.
				if (duplicates.Count == 0)
				{
					MessageBox.Show("Nothing to Merge");
					return;
				}

				IDataDrivenInfo primaryInfo = EntityUtil.Instance.Session.FindByPrimaryKey(firstEntity.ModelId, firstEntity.ID);
				if (primaryInfo == null)
				{
					MessageBox.Show(string.Format("Failed to find {0}", firstEntity.Name), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}

				List<IDataDrivenInfo> duplicateInfos = new List<IDataDrivenInfo>();
				foreach (IDataDrivenEntityInfoDescriptor entity in duplicates.Values)
				{
					IDataDrivenInfo info = EntityUtil.Instance.Session.FindByPrimaryKey(entity.ModelId, entity.ID);
					// Duplicates that can no longer be loaded are dropped without notice.
					if (info == null) continue;

					duplicateInfos.Add(info);
				}

				List<MergeAlternatives> alternatives = MergeAlternatives(primaryInfo, duplicateInfos);

				if (alternatives.Count == 0) return;
				DataDrivenMergeForm mergeForm = new DataDrivenMergeForm();
				mergeForm.StartPosition = FormStartPosition.CenterParent;
				mergeForm.Alternatives = alternatives;

				StringBuilder sb = new StringBuilder();

				// The dialog title puts the domain first, then each alternative's primary model
				// name joined by commas, so three alternatives give three names.
				foreach (MergeAlternatives alternative in alternatives)
				{
					if (sb.Length != 0) sb.Append(", ");
					sb.Append(alternative.Primary.Model.ModelName);
				}

				mergeForm.Text = string.Format("{0} - {1}", DomainManager.Instance.Domain, sb);

				if (mergeForm.ShowDialog() == DialogResult.Cancel)
				{
					return;
				}

				// The primary for the entity model is taken from the form, so it may be any of the
				// selected entities, not only the first row.
				primaryInfo = mergeForm.Primary(KnownDataDrivenEntities.ENTITY);

				List<IEntityGridRow> rows = this.control.DataSource;
				EntityGridRow firstRow = null;

				// Every selected row except the one holding the chosen primary is removed from the
				// grid's data; if the form returns no primary, all selected rows are removed and
				// none is refocused.
				for (int i = 0; i < selection.Length; i++)
				{
					EntityGridRow row = (control.View.GetRow(selection[i])) as EntityGridRow;
					if (primaryInfo != null && row.Entity.ID == primaryInfo.ID)
					{
						firstRow = row;
						continue;
					}
					rows.Remove(row);
				}
				this.control.DataSource = rows;

				if (firstRow != null)
				{
					// The kept row gets a descriptor built from the merged primary, so the grid
					// shows the merged values, and the row receives focus.
					firstRow.Entity = new DataDrivenEntityInfoDescriptor(primaryInfo);
					this.control.FocusedRow = firstRow;
				}
			}
			catch (Exception merr)
			{
				MessageBox.Show("Failed to merge", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				CMSLogger.Logger.Error(merr);
			}
			finally
			{
				// The wait cursor is reset on every path, including the early returns.
				Cursor.Current = Cursors.Default;
			}
		}

		protected List<MergeAlternatives> MergeAlternatives(IDataDrivenInfo primaryInfo, List<IDataDrivenInfo> redundants)
		{
			try
			{
				List<MergeAlternatives> alternatives = new List<MergeAlternatives>();
				// The first alternative always covers the selected entities themselves; the loop
				// below appends one alternative per qualifying aggregate model.
				alternatives.Add(new MergeAlternatives(primaryInfo, redundants));

				Dictionary<string, List<EntityInvolvement>> involvements = new Dictionary<string, List<EntityInvolvement>>(StringComparer.OrdinalIgnoreCase);

				// The primary comes first, so its involvements lead each model's list.
				List<IDataDrivenInfo> infos = new List<IDataDrivenInfo>();
				infos.Add(primaryInfo);
				infos.AddRange(redundants);

				foreach (IDataDrivenInfo info in infos)
				{
					foreach (EntityInvolvement involvement in EntityUtil.Instance.FindEntityInvolvement(new DataDrivenEntityInfoDescriptor(info)))
					{
						if (!involvements.ContainsKey(involvement.ModelName))
						{
							involvements[involvement.ModelName] = new List<EntityInvolvement>();
						}
						involvements[involvement.ModelName].Add(involvement);
					}
				}

				// Only aggregate models of the entity with two or more involvements across all the
				// entities are considered.
				foreach (IDataDrivenModel model in EntityUtil.AggregateModels(KnownDataDrivenEntities.ENTITY, true))
				{
					if (!involvements.ContainsKey(model.ID)) continue;

					List<EntityInvolvement> entityInvolvement = involvements[model.ID];
					if (entityInvolvement.Count < 2) continue;

					List<IDataDrivenInfo> metaInfoList = new List<IDataDrivenInfo>();

					foreach (EntityInvolvement involvement in entityInvolvement)
					{
						// Records that cannot be loaded, or whose aggregated entity no longer has
						// the involvement's EntityId, are left out.
						IDataDrivenInfo meta = EntityUtil.Instance.FindByPrimaryKey(model.ID, involvement.Id, null);
						if (meta == null) continue;
						IDataDrivenInfo entity = EntityUtil.GetAggregatedEntity(meta);

						if (entity == null || entity.ID != involvement.EntityId) continue;

						metaInfoList.Add(meta);
					}

					if (metaInfoList.Count == 0) continue;

					// The first remaining record becomes this model's primary; it belongs to the
					// primary entity when that entity's record passed the checks above.
					IDataDrivenInfo metaInfo = metaInfoList[0];
					Dictionary<int, object> hash = new Dictionary<int, object>();

					List<IDataDrivenInfo> excess = new List<IDataDrivenInfo>();
					foreach (IDataDrivenInfo value in metaInfoList)
					{
						// The primary itself and repeated IDs are skipped, so excess holds each
						// other record once.
						if (value == null || value == metaInfo || metaInfo.ID == value.ID || hash.ContainsKey(value.ID)) continue;
						hash.Add(value.ID, value);
						excess.Add(value);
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
	}
}
