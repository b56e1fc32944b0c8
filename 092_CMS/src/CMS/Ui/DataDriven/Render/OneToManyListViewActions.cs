using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.DataDriven.Render.Forms;

namespace CMS.Ui.DataDriven.Render
{
    /// <summary>
    /// What the one-to-many list field's buttons, keys and menu commands do: add, copy, open,
    /// delete, find and select entries, each edited in a data-driven form. The entries live in the
    /// field's value and are saved with the record that holds the field. Opening a record's
    /// entries puts that record into the cache by id, so the forms opened from it reach it
    /// through the ids of their dependency chain. The plain entity open and auto-populate come
    /// from EntityActions.
    /// </summary>
    public class OneToManyListViewActions : EntityActions
    {
        private static readonly string AUTOPOPULATE = "autopopulate";

        /// <summary>
        /// Records whose entries were opened, by id.
        /// </summary>
        public static readonly Dictionary<int, IDataDrivenInfo> cache = new Dictionary<int, IDataDrivenInfo>();

        /// <summary>
        /// Copies into info the parent values its attributes' "autopopulate" settings name; with
        /// overwrite false only attributes still without a value take them. The parent is cached.
        /// </summary>
        public static IDataDrivenInfo AutoPopulate(IDataDrivenInfo info, IDataDrivenInfo parent, bool overwrite)
        {
            if (info == null || parent == null)
            {
                return info;
            }
            if (parent.ID != InfoBase.INVALID_ID)
            {
                cache[parent.ID] = parent;
            }
            foreach (IDataDrivenAttribute attribute in info.Attributes)
            {
                IDataDrivenAttribute source = PopulatedFrom(attribute, parent);
                if (source != null && (overwrite || attribute.Value == null || Convert.ToString(attribute.Value) == string.Empty))
                {
                    attribute.Value = source.Value;
                }
            }
            return info;
        }

        /// <summary>
        /// Takes out of info the values it holds from the parent through "autopopulate".
        /// </summary>
        public static void DePopulate(IDataDrivenInfo info, IDataDrivenInfo parent)
        {
            if (info == null || parent == null)
            {
                return;
            }
            foreach (IDataDrivenAttribute attribute in info.Attributes)
            {
                IDataDrivenAttribute source = PopulatedFrom(attribute, parent);
                if (source != null && object.Equals(attribute.Value, source.Value))
                {
                    attribute.Value = null;
                }
            }
        }

        private static IDataDrivenAttribute PopulatedFrom(IDataDrivenAttribute attribute, IDataDrivenInfo parent)
        {
            if (!attribute.Model.Attributes.ContainsKey(AUTOPOPULATE) || string.IsNullOrEmpty(Convert.ToString(attribute.Model.Attributes[AUTOPOPULATE])))
            {
                return null;
            }
            return EntityUtil.GetAttribute(Convert.ToString(attribute.Model.Attributes[AUTOPOPULATE]), parent);
        }

        /// <summary>
        /// A new entry of the field's model, auto-populated from the record, added when the form
        /// is accepted.
        /// </summary>
        public static void AddAction(OneToManyListViewTypeRenderer renderer, string title)
        {
            IDataDrivenInfo info = DDMdlCache.Instance.MakeInstance(renderer.Model, true);
            if (info == null)
            {
                return;
            }
            AddEntry(renderer, AutoPopulate(info, renderer.ParentInfo, false), title);
        }

        /// <summary>
        /// A copy of the entry that links the same sub-entities, added when its form is accepted.
        /// </summary>
        public static void CopyAction(OneToManyListViewTypeRenderer renderer, IDataDrivenOneToManyInfo info)
        {
            AddEntry(renderer, OneToManyHelper.Clone(info), string.Format("{0} - Copy '{1}'", DomainManager.Instance.Domain, renderer.Label));
        }

        /// <summary>
        /// A copy of the entry with copies of its sub-entities, added when its form is accepted.
        /// </summary>
        public static void CopyAllAction(OneToManyListViewTypeRenderer renderer, IDataDrivenOneToManyInfo info)
        {
            AddEntry(renderer, OneToManyHelper.CloneAll(info), string.Format("{0} - Copy All '{1}'", DomainManager.Instance.Domain, renderer.Label));
        }

        private static void AddEntry(OneToManyListViewTypeRenderer renderer, IDataDrivenInfo info, string title)
        {
            IDataDrivenInfo parent = renderer.ParentInfo;
            if (parent != null)
            {
                info.DependencyChain = EntityUtil.AddToDependencyChain(parent.DependencyChain, parent);
            }
            if (info is IDataDrivenOneToManyInfo)
            {
                (info as IDataDrivenOneToManyInfo).FKID = renderer.FKID;
            }
            DataDrivenForm form = NewForm(renderer, info, "OK", title);
            if (form.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }
            IDataDrivenInfo added = renderer.View.Add(form.DataDrivenInfo);
            renderer.View.SelectedValues = new List<IDataDrivenInfo>() { added };
            renderer.InvokeValueChanged(added);
        }

        /// <summary>
        /// Opens the entry in a form on a copy; an accepted form replaces the entry. A read-only
        /// field shows the entry only.
        /// </summary>
        public static IDataDrivenInfo OpenAction(OneToManyListViewTypeRenderer renderer, IDataDrivenInfo info, string acceptText)
        {
            if (info == null)
            {
                return null;
            }
            IDataDrivenInfo parent = renderer.ParentInfo;
            if (parent != null && parent.ID != InfoBase.INVALID_ID)
            {
                cache[parent.ID] = parent;
            }
            DataDrivenForm form = NewForm(renderer, EntityUtil.DeepCopy<IDataDrivenInfo>(info), acceptText,
                string.Format("{0} - Open '{1}'", DomainManager.Instance.Domain, renderer.Label));
            form.DisplayOnly = renderer.ReadOnly || renderer.View.IsReadOnly(info);
            if (form.ShowDialog() == DialogResult.Cancel || form.DisplayOnly)
            {
                return info;
            }
            IDataDrivenInfo updated = renderer.View.Update(info, form.DataDrivenInfo);
            renderer.InvokeValueChanged(updated);
            return updated;
        }

        private static DataDrivenForm NewForm(OneToManyListViewTypeRenderer renderer, IDataDrivenInfo info, string acceptText, string title)
        {
            DataDrivenForm form = new DataDrivenForm();
            form.ConfigSessionKey = renderer.ConfigSessionKey;
            form.DataDrivenInfo = info;
            form.AcceptText = acceptText;
            form.Text = title;
            form.StartPosition = FormStartPosition.CenterParent;
            form.WarnOnClose = CMSConfigurationSettings.GetConfigBoolean("cms.ddform.warnonclose", false);
            return form;
        }

        /// <summary>
        /// Removes the entry from the field, after asking when prompt is set.
        /// </summary>
        public static void DeleteAction(OneToManyListViewTypeRenderer renderer, IDataDrivenInfo info, bool prompt)
        {
            if (info == null || renderer.View.IsReadOnly(info))
            {
                return;
            }
            if (prompt && MessageBox.Show(string.Format("Are you sure you want to delete '{0}'?", info.Name),
                    string.Format("{0} - Delete", DomainManager.Instance.Domain), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }
            renderer.View.Remove(info);
            renderer.InvokeValueChanged(info);
        }

        /// <summary>
        /// Removes every entry that is not read-only from the field, after asking.
        /// </summary>
        public static void DeleteAllAction(OneToManyListViewTypeRenderer renderer, IDataDrivenOneToManyInfo info)
        {
            if (MessageBox.Show(string.Format("Are you sure you want to delete all of '{0}'?", renderer.Label),
                    string.Format("{0} - Delete All", DomainManager.Instance.Domain), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }
            foreach (IDataDrivenInfo entry in renderer.View.Values)
            {
                if (!renderer.View.IsReadOnly(entry))
                {
                    renderer.View.Remove(entry);
                }
            }
            renderer.InvokeValueChanged(info);
        }

        /// <summary>
        /// Many-to-many: finds a record of the field's model and links it.
        /// </summary>
        public static void LookupAction(OneToManyListViewTypeRenderer renderer)
        {
            ShowSelectForm(renderer, null);
        }

        /// <summary>
        /// Picks one entry of the master collection and adds it.
        /// </summary>
        public static void SelectAction(OneToManyListViewTypeRenderer renderer, string modelId, OneToManyCollection masterCollection)
        {
            ShowSelectForm(renderer, masterCollection);
        }

        private static void ShowSelectForm(OneToManyListViewTypeRenderer renderer, OneToManyCollection selections)
        {
            OneToManySelectForm form = new OneToManySelectForm();
            form.Attribute = renderer.Attribute;
            if (selections != null)
            {
                form.Selections = selections;
            }
            form.Model = renderer.Model;
            form.ParentInfo = renderer.ParentInfo;
            if (renderer.ParentInfo != null)
            {
                form.DependencyChain = EntityUtil.AddToDependencyChain(renderer.ParentInfo.DependencyChain, renderer.ParentInfo);
            }
            form.StartPosition = FormStartPosition.CenterParent;
            if (form.ShowDialog() != DialogResult.OK || form.Selection == null || renderer.View.Contains(form.Selection))
            {
                return;
            }
            IDataDrivenInfo added = renderer.View.Add(form.Selection);
            renderer.InvokeValueChanged(added);
        }
    }
}
