/*
 * Provides a search-term editor built on a DevExpress combo box. The dropdown items come from the
 * attribute's "elements" UI setting, optionally narrowed by the model's category and instance,
 * plus a list held in the session. The constructor builds the child controls and attaches a
 * context menu whose items insert wildcard tokens at the caret. It then fills the dropdown and
 * decides once, through textValue, whether SearchText sends words or the selected index.
 * SearchText turns the current entry into a query string for the chosen match mode, and pressing
 * Enter raises SearchTextChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Search;
using CMS.Cache;
using CMS.Business.Util;
using CMS.Business.Elements;
using CMS.Config;
using CMS.Security;
using CMS.Ui.Forms;
using CMS.Util;

namespace CMS.Ui.Search
{
    public class ComboBoxSearchTermText : UserControl, ISearchTermText
    {
        /// <summary>
        /// Uses the nested subclass below, which ignores mouse-wheel input unless EnableMouseWheel
        /// is set, so wheel movement over the field does not cycle through items.
        /// </summary>
        private ComboBoxEditNoMouseWheel comboBoxEdit;
        /// <summary>
        /// Stays true unless the attribute's SQL type factory produces a non-string default; when
        /// false, SearchText sends the selected item index instead of the typed words.
        /// </summary>
        private bool textValue = true;

        private System.ComponentModel.IContainer components = null; // Required designer variable.

        /// <summary>
        /// InitializeComponent must run first because both later calls use comboBoxEdit.
        /// </summary>
        public ComboBoxSearchTermText(IDataDrivenModel model, IDataDrivenAttributeModel attribute)
        {
            InitializeComponent();
            this.CustomInitializeComponent();

            SetComboBoxElements(model, attribute);
        }

        /// <summary>
        /// Each menu caption maps to the token stored in the item's Tag, which OnItemClicked
        /// inserts at the caret.
        /// </summary>
        private void CustomInitializeComponent()
        {
            ContextMenu popup = new ContextMenu();
            comboBoxEdit.ContextMenu = popup;

            Dictionary<string, string> specialWildcards = new Dictionary<string, string>();
            specialWildcards["Any Characters"] = "*";
            specialWildcards["Any Single Character"] = "?";
            specialWildcards["Similar Words"] = "~";
            specialWildcards["Proximity"] = "~10";   // 10 is the default distance.
            specialWildcards["Boost"] = "^4";        // 4 is the default value.

            foreach (string wildcardName in specialWildcards.Keys)
            {
                MenuItem item = popup.MenuItems.Add(wildcardName);
                item.Tag = specialWildcards[wildcardName];
                item.Click += new System.EventHandler(this.OnItemClicked);
            }
        }

        /// <summary>
        /// ELEMENT_SEPARATER splits an item list, and CATEGORY_SEPARATER splits a bracketed group
        /// into key and items.
        /// </summary>
        public static readonly char ELEMENT_SEPARATER = ';';

        public static readonly char CATEGORY_SEPARATER = '~';

        /// <summary>
        /// The "datasource" value "true" or "false" (any case) derives a list ID from the model;
        /// any other value is the list ID itself.
        /// </summary>
        public static readonly string DATASOURCE = "datasource";

        /// <summary>
        /// Builds the dropdown from the static elements string and the session list, in that order,
        /// and skips duplicates.
        /// </summary>
        private void SetComboBoxElements(IDataDrivenModel model, IDataDrivenAttributeModel attribute)
        {
            // Set the search type
            ISqlTypeFactoryEx typefactory = SqlTypeFactoryCache.Instance[attribute] as ISqlTypeFactoryEx;
            // Probes the type with an empty string; a missing factory leaves textValue true.
            if (typefactory != null && !(typefactory.ToDefaultValue(String.Empty) is string))
            {
                textValue = false;
            }

            string elements = null;
            if (attribute.UiControl.Attributes.ContainsKey("elements"))
            {
                elements = attribute.UiControl.Attributes["elements"].ToString();

                // The string is treated as a category map only when it contains '~'; otherwise it
                // is used as-is and split on ';'.
                if (elements.IndexOf(ComboBoxSearchTermText.CATEGORY_SEPARATER) != -1)
                {
                    string schemaCateogry = model.Attributes.GetString("category", String.Empty);
                    string instance = model.Attributes.GetString("instance", String.Empty);
                    string compositeValue = string.Format("{0}{1}", schemaCateogry, instance);

                    Dictionary<string, string> mappedElements = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    // The lazy pattern makes each [...] group its own match, ending at the first
                    // ']'.
                    foreach (Match match in new Regex(@"\[.*?\]", RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Matches(elements))
                    {
                        // Must strip brackets.
                        string element = match.Value.Substring(1, match.Value.Length - 2);

                        string key = string.Empty;
                        int sepIndex = element.IndexOf(ComboBoxSearchTermText.CATEGORY_SEPARATER);
                        // A group without '~' is stored under the empty key and acts as the
                        // default. For "[cat~a;b][c]", "cat" maps to "a;b" and "" maps to "c".
                        if (sepIndex != -1)
                        {
                            key = element.Substring(0, sepIndex);
                            element = element.Substring(sepIndex + 1, element.Length - (sepIndex + 1));
                        }

                        // Keys ignore case, and a later group with the same key replaces an
                        // earlier one.
                        mappedElements[key] = element;
                    }

                    // The lookup order is category+instance joined, then category, then instance,
                    // then the default. For category "cat" and instance "" the joined key is
                    // "cat", which gives "a;b". With no match at all, no static items are added.
                    if (mappedElements.ContainsKey(compositeValue))
                    {
                        elements = mappedElements[compositeValue];
                    }
                    else if (mappedElements.ContainsKey(schemaCateogry))
                    {
                        elements = mappedElements[schemaCateogry];
                    }
                    else if (mappedElements.ContainsKey(instance))
                    {
                        elements = mappedElements[instance];
                    }
                    else if (mappedElements.ContainsKey(string.Empty))
                    {
                        elements = mappedElements[string.Empty];
                    }
                    else
                    {
                        elements = string.Empty;
                    }
                }
            }

            // Retreve session based element list associated with model/attribute/category/instance.
            string elementListID = string.Empty;
            string elementList = string.Empty;

            if (attribute.UiControl.Attributes.ContainsKey(DATASOURCE))
            {
                if (string.Compare((string)attribute.UiControl.Attributes[DATASOURCE], Boolean.TrueString, true) != 0 &&
                    string.Compare((string)attribute.UiControl.Attributes[DATASOURCE], Boolean.FalseString, true) != 0)
                {
                    elementListID = (string)attribute.UiControl.Attributes[DATASOURCE];
                }
                else
                {
                    string schemaCateogry = model.Attributes.GetString("category", String.Empty);
                    string instance = model.Attributes.GetString("instance", String.Empty);
                    // Derived ID has the form modelID.attributeName.category.instance.
                    elementListID = string.Format("{0}.{1}.{2}.{3}", model.ID, attribute.Name, schemaCateogry, instance);
                }
                elementList = ElementDataSourceMgmtSessionSingleton.Instance.Get(elementListID);
            }

            string items = elements ?? string.Empty;
            // The separator is added only when static items exist. For example, "a;b" plus session
            // list "c" gives "a;b;c", and an empty static list gives "c".
            if (!string.IsNullOrWhiteSpace(elementList))
            {
                string append = !string.IsNullOrWhiteSpace(items)
                    ? ELEMENT_SEPARATER.ToString()
                    : string.Empty;
                items = string.Format("{0}{1}{2}", items, append, elementList).Trim();
            }

            if (!String.IsNullOrEmpty(items))
            {
                // Only add a new item if it wasn't already found in the list.
                foreach (string elementName in items.Split(ComboBoxSearchTermText.ELEMENT_SEPARATER).ToList())
                {
                    // For example, "a;b;a" adds only two items.
                    if (!comboBoxEdit.Properties.Items.Contains(elementName))
                    {
                        comboBoxEdit.Properties.Items.Add(elementName);
                    }
                }
            }
        }

        public event EventHandler SearchTextChanged;

        /// <summary>
        /// Reports "String" even when textValue is false.
        /// </summary>
        public string SearchType
        {
            get
            {
                return "String";
            }
        }
        
        public bool IsEmpty
        {
            get
            {
                return String.IsNullOrEmpty(comboBoxEdit.Text);
            }
        }
        
        /// <summary>
        /// True because SearchText varies its output by the how argument.
        /// </summary>
        public bool SupportsHow
        {
            get { return true; }
        }
        
        public string SearchValue
        {
            get 
            { 
                return comboBoxEdit.Text; 
            }
            set
            {
                comboBoxEdit.Text = value;
            }
        }

        /// <summary>
        /// Compares how case-insensitively with the SearchFieldsAppendType descriptions. An
        /// unmatched value returns an empty string.
        /// </summary>
        public string SearchText(string type, string field, string how)
        {
            StringBuilder searchText = new StringBuilder();

            List<string> elements;
            // StringUtil.ToWords splits the text. In non-text mode there is a single element: the
            // selected index, or the raw text when nothing is selected.
            if (textValue)
                elements = StringUtil.ToWords(comboBoxEdit.Text);
            else
            {
                elements = new List<string>();
                elements.Add(comboBoxEdit.SelectedIndex >= 0 ? comboBoxEdit.SelectedIndex.ToString() : comboBoxEdit.Text);
            }

            // Negates each element separately. For words "a b", field "f" and type "t" the result
            // is "((TYPE:t AND !(f:a)) AND (TYPE:t AND !(f:b)))".
            if (string.Compare(how, EnumUtil.GetDescription(SearchFieldsAppendType.NO_WORDS), true) == 0)
            {
                foreach (string element in elements)
                {
                    if (searchText.Length != 0)
                    {
                        searchText.Append(" AND ");
                    }

                    if (!String.IsNullOrEmpty(type))
                    {
                        searchText.AppendFormat("(TYPE:{0} AND ", type);
                    }

                    searchText.Append("!(");
                    if (!String.IsNullOrWhiteSpace(field))
                    {
                        searchText.AppendFormat("{0}:", field);
                    }

                    searchText.Append(element);
                    searchText.Append(")");
                    if (!String.IsNullOrEmpty(type))
                    {
                        searchText.Append(")");
                    }
                }

                if (searchText.Length != 0)
                {
                    searchText.Insert(0, "(");
                    searchText.Append(")");
                }
            }
            else if (string.Compare(how, EnumUtil.GetDescription(SearchFieldsAppendType.ANY_WORDS), true) == 0 || string.Compare(how, EnumUtil.GetDescription((SearchFieldsAppendType.ALL_WORDS)), true) == 0)
            {
                // ANY_WORDS joins the words with OR and ALL_WORDS joins them with AND.
                string append = string.Compare(how, EnumUtil.GetDescription((SearchFieldsAppendType.ANY_WORDS)), true) == 0
                    ? "OR "
                    : "AND ";

                if (string.Compare(how, EnumUtil.GetDescription(SearchFieldsAppendType.ANY_WORDS), true) == 0)
                {
                    append = "OR ";
                }
                else if (string.Compare(how, EnumUtil.GetDescription((SearchFieldsAppendType.ALL_WORDS)), true) == 0)
                {
                    append = "AND ";
                }
                else
                {
                    append = "AND ";
                }

                if (!String.IsNullOrEmpty(type))
                {
                    searchText.AppendFormat("(TYPE:{0} AND ", type);
                }

                searchText.Append("(");

                // Because append always ends with a space, the joiner goes before every element
                // after index 0. With words "a -b", field "f", ANY and no type, the result is
                // "(f:a OR NOT f:b)".
                for (int i = 0; i < elements.Count; ++i)
                {
                    string element = elements[i];

                    // An empty word adds nothing, not even a joiner.
                    if (String.IsNullOrEmpty(element))
                        continue;

                    if (i != 0 || !append.EndsWith(" "))
                    {
                        searchText.AppendFormat(" {0}", append);
                    }

                    // Negation markers count only when a field is given, and every '!' and '-' in
                    // the word is removed, so "x-y" becomes "NOT f:xy".
                    if (!String.IsNullOrEmpty(field) && element.IndexOfAny(new char[] { '!', '-' }) != -1)
                    {
                        searchText.Append("NOT ");
                        element = element.Replace("!", String.Empty).Replace("-", String.Empty);
                    }

                    if (!String.IsNullOrEmpty(field))
                    {
                        searchText.AppendFormat("{0}:", field);
                    }

                    searchText.Append(element);
                }

                searchText.Append(")");

                if (!String.IsNullOrEmpty(type))
                {
                    searchText.AppendFormat(")", type);
                }
            }
            else if (string.Compare(how, EnumUtil.GetDescription(SearchFieldsAppendType.EXACT_PHRASE), true) == 0)
            {
                // Quotes the whole text rather than the words and ignores type. For example, say
                // "hi" with field "f" becomes f:"say hi".
                if (!String.IsNullOrEmpty(field))
                {
                    searchText.AppendFormat("{0}:", field);
                }

                searchText.Append(String.Format("\"{0}\"", comboBoxEdit.Text.Replace("\"", String.Empty)));
            }

            return searchText.ToString();
        }

        /// <summary>
        /// For text "abc" with the caret at 1 and token "~10", the text becomes "a~10bc" and the
        /// caret moves to 4, just after the token.
        /// </summary>
        private void OnItemClicked(object sender, EventArgs e)
        {
            // Insert the character sequence at current caret location.
            int start = comboBoxEdit.SelectionStart;
            string prefix = comboBoxEdit.Text.Substring(0, start);
            string suffix = comboBoxEdit.Text.Substring(start, comboBoxEdit.Text.Length - start);
            comboBoxEdit.Text = string.Format("{0}{1}{2}", prefix, Convert.ToString((sender as MenuItem).Tag), suffix);
            comboBoxEdit.SelectionStart = start + Convert.ToString((sender as MenuItem).Tag).Length;
        }

        private void OnKeyPressed(object sender, KeyPressEventArgs e)
        {
            // Enter on an empty field raises nothing.
            if (e.KeyChar == '\r' && !String.IsNullOrEmpty(comboBoxEdit.Text) && SearchTextChanged != null)
            {
                SearchTextChanged(this, EventArgs.Empty);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxEdit = new ComboBoxSearchTermText.ComboBoxEditNoMouseWheel();

            this.SuspendLayout();

            this.comboBoxEdit.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)) ;

            this.comboBoxEdit.Location = new System.Drawing.Point(4, 3);
            this.comboBoxEdit.Name = "comboBoxEdit";
            this.comboBoxEdit.Size = new System.Drawing.Size(92, 20);
            this.comboBoxEdit.TabIndex = 0;
            this.comboBoxEdit.EditValue = String.Empty;
            this.comboBoxEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.comboBoxEdit.KeyPress += new KeyPressEventHandler(OnKeyPressed);
            this.comboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.comboBoxEdit.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.comboBoxEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.comboBoxEdit.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
           
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.comboBoxEdit);
            this.Name = "ComboBoxSearchTermText";
            this.Size = new System.Drawing.Size(100, 30);

            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Combo box whose mouse-wheel handling is off by default.
        /// </summary>
        public class ComboBoxEditNoMouseWheel : DevExpress.XtraEditors.ComboBoxEdit
        {
            public bool EnableMouseWheel
            {
                get { return enablemousewheel; }
                set { enablemousewheel = value; }
            }

            protected override void OnMouseWheel(MouseEventArgs e)
            {
                if (enablemousewheel)
                    base.OnMouseWheel(e);
            }

            // By default, disable mouse wheel.
            private bool enablemousewheel = false;
        }

    }
}
