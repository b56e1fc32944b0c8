/*
 * Builds the menu commands offered on prospects. Each prospect command keeps the descriptors it
 * was made with. On click it loads the current stored records through LoadProspects, so a prospect
 * deleted meanwhile is quietly skipped. Changes are written through Save, which tells other views
 * only when the store accepts the update. The stage and matter-kind commands fill their submenus
 * in the constructor, and each submenu item calls back into its owner with its choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.DataDriven.Prospects;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Reports;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.DataDriven;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.DataDriven.MenuCommands;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;

namespace CMS.Ui.Forms.DataDriven.BDM
{
    /// <summary>
    /// The base of the prospect list's and the client tree's prospect commands: the prospects they
    /// act on, each read afresh from the store when the command runs.
    /// </summary>
    public abstract class ProspectMenuCommand : CMSMenuCommand
    {
        /// <summary>
        /// Never null: a null list passed in becomes an empty one.
        /// </summary>
        protected readonly List<IDDInfoDescriptor> prospects;

        protected ProspectMenuCommand(string text, List<IDDInfoDescriptor> prospects)
        {
            Text = text;
            this.prospects = prospects ?? new List<IDDInfoDescriptor>();
        }

        /// <summary>The prospects that still exist, as stored now.</summary>
        protected List<IDataDrivenInfo> LoadProspects()
        {
            // One store lookup per descriptor, by model and ID. Lookups that return null are
            // dropped, so the result can be shorter than prospects, or empty.
            return prospects.Select(p => EntityUtil.Instance.Session.FindByPrimaryKey(p.ModelId, p.ID)).Where(i => i != null).ToList();
        }

        /// <summary>Saves a changed prospect and tells the open lists and trees.</summary>
        protected static void Save(IDataDrivenInfo info)
        {
            // Update takes info by ref and may replace it, so the notification carries the object
            // the store handed back. An update that returns false sends no notification.
            if (EntityUtil.Instance.Session.Update(ref info))
            {
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(info.Model.ModelName, NotificationType.UPDATE, info));
            }
        }
    }

    /// <summary>Opens each prospect in its form.</summary>
    public class OpenMenuCommand : ProspectMenuCommand
    {
        public OpenMenuCommand(IDDInfoDescriptor prospect) : this(new List<IDDInfoDescriptor> { prospect }) { }

        public OpenMenuCommand(List<IDDInfoDescriptor> prospects) : base("Open...", prospects) { }

        protected override void OnClick(EventArgs e)
        {
            foreach (IDataDrivenInfo info in LoadProspects())
            {
                DataDrivenUiUtil.OpenInfo(info, string.Empty);
            }
        }
    }

    /// <summary>Deletes the prospects once the user confirms.</summary>
    public class DeleteMenuCommand : ProspectMenuCommand
    {
        public DeleteMenuCommand(IDDInfoDescriptor prospect) : this(new List<IDDInfoDescriptor> { prospect }) { }

        public DeleteMenuCommand(List<IDDInfoDescriptor> prospects) : base("Delete", prospects) { }

        protected override void OnClick(EventArgs e)
        {
            // A single prospect is named in the question; several are counted, so three gives
            // "these 3 prospects".
            string question = prospects.Count == 1 ? string.Format("Are you sure you wish to delete '{0}'?", prospects[0].Name)
                : string.Format("Are you sure you wish to delete these {0} prospects?", prospects.Count);
            if (MessageBox.Show(question, DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            // Works from the descriptors rather than LoadProspects, so no records are read before
            // deleting. Each deletion is announced right after its call, with the descriptor and
            // its ModelId as the model name.
            foreach (IDDInfoDescriptor prospect in prospects)
            {
                EntityUtil.Instance.Session.Delete(prospect.ModelId, prospect.ID);
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(prospect.ModelId, NotificationType.DELETE, prospect));
            }
        }
    }

    /// <summary>Opens a new prospect's form.</summary>
    public class NewMenuCommand : CMSMenuCommand
    {
        public NewMenuCommand()
        {
            Text = "New...";
        }

        protected override void OnClick(EventArgs e)
        {
            // When the prospect model is not in the cache, the click does nothing.
            IDataDrivenModel model = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.PROSPECT);
            if (model != null)
            {
                EntityActions.NewAction(model, "Save");
            }
        }
    }

    /// <summary>
    /// Moves the prospects to another stage: one item for each stage the Stage field lists.
    /// </summary>
    public class SetStageMenuCommand : ProspectMenuCommand
    {
        public SetStageMenuCommand(IDDInfoDescriptor prospect) : this(new List<IDDInfoDescriptor> { prospect }) { }

        public SetStageMenuCommand(List<IDDInfoDescriptor> prospects) : base("Set Stage", prospects)
        {
            IDataDrivenModel model = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.PROSPECT);
            IDataDrivenAttributeModel stage = model == null ? null : StageModel(model);
            // The command is disabled, with no submenu, when the prospect model, its stage field,
            // that field's control or its elements attribute is missing.
            if (stage == null || stage.UiControl == null || !stage.UiControl.Attributes.ContainsKey("elements"))
            {
                Enabled = false;
                return;
            }
            // elements is a semicolon list with empty parts dropped, so "Lead;;Won;" gives two
            // items, Lead and Won.
            foreach (string name in stage.UiControl.Attributes["elements"].ToString().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                MenuCommands.Add(new StageCommand(this, name));
            }
        }

        /// <summary>The Stage field, else the field with the stage role.</summary>
        public static IDataDrivenAttributeModel StageModel(IDataDrivenModel model)
        {
            // The role name is configurable and defaults to stage. Roles are compared ignoring
            // case, and a field named Stage wins over any role match.
            string role = CMSConfigurationSettings.GetConfigString("cms.prospect.stagerole", "stage");
            return EntityUtil.GetAttribute("Stage", model)
                ?? model.AttributeModels.FirstOrDefault(a => EntityUtil.GetRoles(a).Contains(role, StringComparer.OrdinalIgnoreCase));
        }

        /// <summary>Gives each prospect the stage and saves it.</summary>
        public void SetStage(string stage)
        {
            foreach (IDataDrivenInfo info in LoadProspects())
            {
                // The stage field is looked up in each prospect's own model. Prospects whose model
                // has no stage field, or whose record lacks that attribute, are skipped without
                // notice and not saved.
                IDataDrivenAttributeModel model = StageModel(info.Model);
                IDataDrivenAttribute attribute = model == null ? null : EntityUtil.GetAttribute(model.Name, info);
                if (attribute != null)
                {
                    attribute.Value = stage;
                    Save(info);
                }
            }
        }

        class StageCommand : CMSMenuCommand
        {
            readonly SetStageMenuCommand owner;

            public StageCommand(SetStageMenuCommand owner, string stage)
            {
                this.owner = owner;
                // The item's text is the stage value that gets stored, so the menu text and the
                // stored value are the same string.
                Text = stage;
            }

            protected override void OnClick(EventArgs e)
            {
                owner.SetStage(Text);
            }
        }
    }

    /// <summary>
    /// Turns a prospect into a matter: one item for each kind of matter; the prospect's entity
    /// becomes a client (or its client is found) and the new matter's form opens for it.
    /// </summary>
    public class ConvertToMatterMenuCommand : ProspectMenuCommand
    {
        public ConvertToMatterMenuCommand(IDDInfoDescriptor prospect) : this(new List<IDDInfoDescriptor> { prospect }) { }

        public ConvertToMatterMenuCommand(List<IDDInfoDescriptor> prospects) : base("Convert to " + DomainManager.Instance.CaseSingular, prospects)
        {
            // Converting works on one prospect only. With several selected, the whole command,
            // submenu included, is disabled.
            Enabled = prospects.Count == 1;
            // One submenu item per case model in the cache, titled with the model's Instance.
            foreach (IDataDrivenCaseModel model in DDMdlCache.Instance.GetModels(true).Values.OfType<IDataDrivenCaseModel>())
            {
                MenuCommands.Add(new MatterKindCommand(this, model));
            }
        }

        public void Convert(IDataDrivenCaseModel model)
        {
            // A prospect removed since the menu opened yields no record and so gets the same
            // no-entity message.
            IDataDrivenInfo prospect = LoadProspects().FirstOrDefault();
            IDataDrivenInfo entity = prospect == null ? null : EntityUtil.GetAggregatedEntity(prospect);
            if (entity == null)
            {
                MessageBox.Show("The prospect has no entity to make a client of.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            IDataDrivenInfo client = ProspectUtil.GetOrCreateClientForEntity(entity);
            // The new matter is made for the client's ID, with the chosen model's Category and
            // Instance as its kind.
            new CreateMatterAction().Execute(client.ID, model.Category, model.Instance, null);
        }

        class MatterKindCommand : CMSMenuCommand
        {
            readonly ConvertToMatterMenuCommand owner;
            readonly IDataDrivenCaseModel model;

            public MatterKindCommand(ConvertToMatterMenuCommand owner, IDataDrivenCaseModel model)
            {
                this.owner = owner;
                this.model = model;
                Text = model.Instance;
            }

            protected override void OnClick(EventArgs e)
            {
                owner.Convert(model);
            }
        }
    }

    /// <summary>Runs one of the reports over prospects and shows it.</summary>
    public class ReportMenuCommand : CMSMenuCommand
    {
        public ReportMenuCommand()
        {
            Text = "Reports...";
        }

        protected override void OnClick(EventArgs e)
        {
            IDataDrivenModel prospect = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.PROSPECT);
            // Keeps the reports whose model IDs include the prospect model's ID, compared ignoring
            // case. With no prospect model, no report passes and the message below shows.
            List<IReportInfo> reports = ReportsUtil.Instance.Session.GetAll()
                .Where(r => prospect != null && r.ModelIds.Any(id => string.Compare(id, prospect.ID, true) == 0)).ToList();
            if (reports.Count == 0)
            {
                MessageBox.Show("There are no prospect reports.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            KeyValuePair<DialogResult, IReportInfo> chosen = ReportsUtil.Instance.SelectReportAndDialogResult(reports);
            // Cancel, or OK with nothing picked, runs nothing.
            if (chosen.Key != DialogResult.OK || chosen.Value == null)
            {
                return;
            }
            // The report is run first and its result handed to the viewer, titled with the
            // report's name.
            ReportsUtil.Instance.ReportUiFactory.ShowReport(chosen.Value, ReportsUtil.Instance.RunReport(chosen.Value), chosen.Value.Name);
        }
    }
}
