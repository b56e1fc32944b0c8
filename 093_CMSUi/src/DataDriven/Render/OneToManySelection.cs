/*
 * Renders a one-to-many reference as a combo box listing the records reached from the current
 * record through a dotted target attribute path. The item list pairs each record ID with its
 * display text, and the combo rows are added in the same order, so a selected index maps straight
 * to an ID. Row 0 is a blank entry with ID -1. The list is built in Initialise and rebuilt before
 * the drop-down opens whenever the bound record's name has changed. Display text can carry a
 * preferred marker and have its first character replaced from a configured translation table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.Security;

using DevExpress.XtraEditors;

using CMS.Ui.Forms;

namespace CMS.Ui.DataDriven.Render
{
    /// <summary>
    /// Pairs a listed record's ID with the text shown for it in the combo.
    /// </summary>
    internal class OneToManyItem
    {
        internal int Id { get; set; }
        internal string Value { get; set; }
    }

    public partial class OneToManySelectionTypeRenderer : ComboTypeRenderer
    {
        #region static

        /// <summary>
        /// Configuration keys read by Initialise and CustomInitialise, plus the marker text
        /// appended to preferred records.
        /// </summary>
        private static string TARGET_ATTRIBUTE = "targetattribute";
        private static string NOCOLLECTION = "nocollection";
        private static string PREFERRED_ATTRIBUTE = "preferredattribute";
        private static string PREFERRED_LITERAL = " (Preferred)";
        private static string TRANSLATEFIRSTCHARACTER_ATTRIBUTE = "translatefirstchar";
        #endregion

        #region member fields 
        private string[] targetAttributes;
        private string preferredAttribute = string.Empty;
        private Boolean translateValue = false;
        private Dictionary<string, string> translations;
        private List<OneToManyItem> oneToManyItems = new List<OneToManyItem>();
        private string currentName = string.Empty;
        /// <summary>
        /// Holds the selected record's ID: int.MinValue until a selection or a known ID is set, and
        /// -1 for the blank row or no selection.
        /// </summary>
        protected int currentValue = int.MinValue;
        private int currentClient = -1;
        #endregion

        public override bool Initialise(Hashtable configAttributes)
        {
           if (!base.Initialise(configAttributes))
             return false;

           comboBox.BeforePopup += new EventHandler(comboxBox_BeforePopup);

           comboBox.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);

           // Names a boolean attribute on each listed record; when it is true, the " (Preferred)"
           // marker is appended.
           if (configAttributes.ContainsKey(PREFERRED_ATTRIBUTE))
              preferredAttribute = configAttributes[PREFERRED_ATTRIBUTE].ToString();

           // The presence of translatefirstchar alone turns translation on; its value is parsed
           // before CustomInitialise formats any items.
           if (configAttributes.ContainsKey(TRANSLATEFIRSTCHARACTER_ATTRIBUTE))
           {
               translateValue = true;

               if (translateValue)
                 LoadTranslations(configAttributes[TRANSLATEFIRSTCHARACTER_ATTRIBUTE].ToString());
           }

           // done
           this.CustomInitialise(configAttributes, true);
           return true;
        }

        private void CustomInitialise(Hashtable configAttributes, Boolean calledFromInitialise = false)
        {
            if (!calledFromInitialise && currentName != this.entity.Name)
            {
                comboBox.Properties.Items.Clear();
                comboBox.Refresh();
            }

            // Recorded so that later BeforePopup calls can tell whether the bound record has
            // changed.
            currentName = this.entity.Name;

            comboBox.Properties.Items.Clear();

            this.oneToManyItems.Clear();
            // The blank placeholder keeps the combo's row indices equal to this list's indices
            // once the rows are added below.
            this.oneToManyItems.Add(new OneToManyItem { Id = (-1), Value = string.Empty });
            if (configAttributes.ContainsKey(TARGET_ATTRIBUTE))
            {
                // GetCollection also sets targetAttributes, which the loop body reads, so it must
                // run before the inner collections are listed.
                foreach (var item in this.GetCollection())
                {
                    // With nocollection the records the path reaches are listed directly;
                    // otherwise each record's last-attribute collection is expanded into the list.
                    if (configAttributes.ContainsKey(NOCOLLECTION))
                    {
                        this.oneToManyItems.Add(new OneToManyItem { Id = item.ID, Value = FormatValue(item) });
                    }
                    else
                    {
                        var collection = (OneToManyCollection)EntityUtil.GetAttribute(this.targetAttributes.Last(), item).Value;
                        foreach (var inner in collection)
                        {
                            this.oneToManyItems.Add(new OneToManyItem { Id = inner.ID, Value = FormatValue(inner) });
                        }
                    }
                }

                comboBox.Properties.Items.AddRange(oneToManyItems.Select(a => a.Value).ToList());
            }
        }

        /// <summary>The record this field belongs to; its target attributes lead to the listed items.</summary>
        private IDataDrivenInfo entity
        {
            get { return this.info; }
        }

        /// <summary>
        /// The records that the target attribute path ("a.b") reaches from the record: each attribute
        /// leads to the one-to-many records under it. Without "nocollection" the path stops before
        /// its last attribute, whose collection CustomInitialise lists itself.
        /// </summary>
        private IEnumerable<IDataDrivenOneToManyInfo> GetCollection()
        {
            this.targetAttributes = configAttributes[TARGET_ATTRIBUTE].ToString().Split('.');
            // Example: "contacts.phones" without nocollection walks only "contacts" and returns
            // the contact records, and CustomInitialise then lists each contact's phones; with
            // nocollection both steps are walked and the phone records are returned.
            int depth = configAttributes.ContainsKey(NOCOLLECTION) ? targetAttributes.Length : targetAttributes.Length - 1;
            IEnumerable<IDataDrivenInfo> level = new[] { this.entity };
            for (int i = 0; i < depth; i++)
            {
                string name = targetAttributes[i];
                // A missing attribute, or one whose value is not a one-to-many collection,
                // contributes no records. ToList fixes each level before the next step reads it.
                level = level.SelectMany(info => (EntityUtil.GetAttribute(name, info) == null ? null : EntityUtil.GetAttribute(name, info).Value as OneToManyCollection)
                    ?? Enumerable.Empty<IDataDrivenOneToManyInfo>()).ToList();
            }
            // If no step is walked, the current record itself is returned only when it is a
            // one-to-many record.
            return level.OfType<IDataDrivenOneToManyInfo>();
        }

        private void comboxBox_BeforePopup(object sender, EventArgs e)
        {
            if (currentName != this.entity.Name)
            {
                this.CustomInitialise(configAttributes);

                // After a rebuild the blank row is selected, which sets currentValue to -1 through
                // OnSelectedIndexChanged.
                comboBox.SelectedIndex = 0;

                comboBox.Refresh();
            }
        }

        public override void SetValue(object value, bool notifyChanges)
        {
            if (value is int)
            {
                // An int is treated as a record ID and turned into its display text. An ID not in
                // the list leaves the value an int, so the call changes nothing.
                int index = this.oneToManyItems.FindIndex(a => a.Id == (int)value);
                if (index > -1)
                {
                    value = this.oneToManyItems[index].Value;
                    this.currentValue = this.oneToManyItems[index].Id;
                }
            }

            // A string sets the combo text directly without changing currentValue here.
            if (!(value is string))
                return;

            // store the current notification flag
            bool oldValue = this.notifyingChanges;
            this.notifyingChanges = notifyChanges;

            // update dropdown
            this.comboBox.Text = value as string;

            // set notification flag back to previous value
            this.notifyingChanges = oldValue;
        }

        public override object Value
        {
            get
            {
                return currentValue;
            }
            set
            {
                this.SetValue(value, true);
            }
        }

        // event sync interface
        public override event EventHandler ValueChanged;

        /// <summary>
        /// Invoked when the selection is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSelectedIndexChanged( object sender, EventArgs e )
		{
            // Maps the row index to its record ID; no selection gives -1.
            currentValue = comboBox.SelectedIndex < 0 ? -1 : this.oneToManyItems[comboBox.SelectedIndex].Id;

            // validation        
            this.RunValidation();
            
            // event sink for value changed
            if ( this.notifyingChanges && !this.DisplayOnly && ValueChanged != null )
            {
				ValueChanged( this, e );
			}
        }

        private string FormatValue(CMS.Business.DataDriven.IDataDrivenOneToManyInfo item)
        {
            var result = item.Name;

            if (!string.IsNullOrEmpty(this.preferredAttribute))
            {
                if (EntityUtil.GetAttributeValue<bool>(this.preferredAttribute, item, false))
                    result += PREFERRED_LITERAL;
            }

            // Example: the name "Main" with the preferred flag set becomes "Main (Preferred)";
            // with a translation "M:X" it becomes "Xain (Preferred)". An empty translation leaves
            // the text unchanged.
            if ((this.translateValue) && (result.Length > 0) && (this.translations.ContainsKey(result.Substring(0, 1))))
            {
                string translatedValue = string.Empty;
                this.translations.TryGetValue(result.Substring(0, 1), out translatedValue);
                if (!String.IsNullOrEmpty(translatedValue))
                    result = result.Remove(0, 1).Insert(0, translatedValue);
            }

            return result;
        }

        private void LoadTranslations(string input)
        {
            translations = new Dictionary<string, string>();

            // "a:b;c:d;" yields a→b and c→d, with the trailing separator removed first. Only the
            // part after the first colon is kept; an entry without a colon throws
            // IndexOutOfRangeException, and a repeated key throws ArgumentException from
            // Dictionary.Add.
            string[] elements = input.TrimEnd(';').Split(';');

            foreach (string item in elements)
            {
                translations.Add(item.Split(':')[0], item.Split(':')[1]);
            }
        }
    }

}
