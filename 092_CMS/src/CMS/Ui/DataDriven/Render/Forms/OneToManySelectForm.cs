/*
 * Modal dialog for searching the records of one data-driven model and choosing exactly one of
 * them. The caller sets Attribute, then optionally Selections, then Model, which initialises the
 * embedded list renderer and passes the model id to the search control; ParentInfo and
 * DependencyChain can also be set. After ShowDialog returns OK, the caller reads Selection. A
 * search from the top panel turns the typed terms and the bottom filters into nested query groups,
 * sends them to the session and replaces the list's contents. Selecting exactly one row enables
 * Select, and accepting refuses any row whose ID is in the dependency chain.
 */
namespace CMS.Ui.DataDriven.Render.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using CMS.Business.DataDriven;
    using CMS.Business.DataDriven.Case;
    using CMS.Business.Util;
    using CMS.Ui.Forms.Entity;
    using CMS.Ui.Preference;
 
    using System.Text.RegularExpressions;
using CMS.Business.Domain;
    using CMS.Config;
    using System.Collections;
    using CMS.Business.Archive.Util;
    using CMS.Cache;
    using System.Linq;
    ///<summary>
	///Provides a form to display details in a list view.
	///</summary>
    public class OneToManySelectForm : CMSPreferenceForm
    {
        #region Properties

        ///<summary>
        ///Returns the Selection Made from the dialog
        ///</summary>
        public IDataDrivenOneToManyInfo Selection
        {
            // Stays null until OnAcceptClicked stores a row, so after Cancel or closing the window
            // it is still null.
            get { return this.info; }
        }

        ///<summary>
        ///Sets the selections shown in the dialog
        ///</summary>
        public OneToManyCollection Selections
        {
            set 
            { 
                // Supplying a fixed set turns the dialog into a chooser over that set only, which
                // is why the search panel is hidden below.
                this.inner_renderer.Value = value;
                // The Model setter reads this flag, so Selections must be assigned before Model
                // for the renderer to be initialised read-only.
                this.selectionSet = true;
                // A set with a single row has that row preselected, so the user can accept without
                // clicking it first.
                if (this.inner_renderer.View.Values.Count == 1)
                {
                    this.inner_renderer.View.SelectedValues = new List<IDataDrivenInfo>(new IDataDrivenInfo[] { this.inner_renderer.View.Values[0] });
                }
                this.topPanel.Visible = false;
            }
        }

        /// <summary>
        /// Set the model on the contact
        /// </summary>
        public string Model
        {
            set 
            {
                this.model = value;
                
                // Options passed to the renderer's Initialise. INFO_ATTRIBUTE_MODEL takes whatever
                // Attribute holds at this moment, so Attribute has to be set before Model.
                Hashtable optionHashTable = new Hashtable();
                optionHashTable[OneToManyConstants.MODEL] = this.model;
                optionHashTable[OneToManyConstants.SESSION_NAME] = OneToManyConstants.DEFAULT_SESSION_NAME;
                optionHashTable[ADefaultRenderer.INFO_ATTRIBUTE_MODEL] = this.attribute;
                if (this.selectionSet == true)
                {
                    optionHashTable[ADefaultRenderer.READONLY] = "true";
                }
                // The renderer's title and label are both set to empty strings before
                // initialisation.
                optionHashTable[ADefaultRenderer.LABEL_TITLE] = string.Empty;
                this.inner_renderer.Label = string.Empty;
                this.inner_renderer.Initialise(optionHashTable);
                // OnSearchClicked later resolves this same model id through DDMdlCache and reads
                // the attributes the search control offers in ShowModels.
                this.searchControl.ModelId = this.model;
            }
        }

        ///<summary>
        ///Sets the parent info on the contact
        ///</summary>
        public IDataDrivenInfo ParentInfo
        {
            set { this.inner_renderer.ParentInfo = value; }
        }

        ///<summary>
        ///Sets the attribute model
        ///</summary>
        public IDataDrivenAttributeModel Attribute
        {
            set { this.attribute = value; }
        }
      
        public string DependencyChain
        {
            get
            {
                return this.dependencyChain;
            }
            set
            {
                this.dependencyChain = value;
            }
        }

        #endregion

        #region Fields
        /// <summary>
        /// The accepted row, exposed through Selection and written only by OnAcceptClicked.
        /// </summary>
        protected IDataDrivenOneToManyInfo info = null;        
        protected string model = string.Empty;
     
        protected IDataDrivenAttributeModel attribute = null;
        protected string dependencyChain = string.Empty;

        /// <summary>
        /// Created in CustomInitializeComponent and hosted in fillPanel. A selection change in its
        /// view toggles Select, and a double-click goes through the same checks as the Select
        /// button.
        /// </summary>
        protected OneToManyListViewTypeRenderer inner_renderer = null;

        protected bool promptResults = true;
        protected EntitySearchParameterControl searchControl = null;
        /// <summary>
        /// True once Selections has been assigned; it makes the next Model assignment add the
        /// READONLY option.
        /// </summary>
        private bool selectionSet = false;


        protected System.Windows.Forms.Button acceptButton;
        protected System.Windows.Forms.Panel bottomPanel;
        protected System.Windows.Forms.Button cancelButton;
        protected System.Windows.Forms.Panel fillPanel;
        private System.Windows.Forms.Panel topPanel;
        #endregion

        #region Design
        private IContainer components = null;

        ///<summary>
        ///Constructor
        ///</summary>
        public OneToManySelectForm()
        {
            // The designer code must run first, because CustomInitializeComponent adds the
            // renderer and search control into the panels created here.
            InitializeComponent();

            CustomInitializeComponent();
        }       
        #endregion

        #region Event Handlers
        /// <summary>
        /// Fills the caption template "{0} - Select" with the domain name, leaving for example
        /// "Acme - Select". Select starts disabled until OnSelectedItemChanged sees exactly one row
        /// selected.
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.Text = string.Format(this.Text, DomainManager.Instance.Domain);

            this.acceptButton.Enabled = false;

            this.inner_renderer = new OneToManyListViewTypeRenderer();
            this.inner_renderer.Dock = DockStyle.Fill;
            this.inner_renderer.View.DoubleClick += new EventHandler(this.OnAcceptClicked);
            
            this.inner_renderer.ValueControl.Dock = DockStyle.Fill;
            this.inner_renderer.View.SelectionChanged += new EventHandler(this.OnSelectedItemChanged);
            this.fillPanel.Controls.Add(this.inner_renderer);


            this.searchControl = new EntitySearchParameterControl();
            this.searchControl.Dock = DockStyle.Fill;
            this.searchControl.SearchClicked += new EntitySearchParameterControl.EntitySearchHandler(this.OnSearchClicked);
            this.searchControl.SearchCleared += new EventHandler(this.OnSearchCleared);
            this.topPanel.Controls.Add(this.searchControl);      
        }

        /// <summary>
        /// Clearing the search empties the list by assigning a new collection whose owner id is
        /// InfoBase.INVALID_ID.
        /// </summary>
        private void OnSearchCleared(object sender, EventArgs e)
        {
            this.inner_renderer.Value = new OneToManyCollection(InfoBase.INVALID_ID);
        }

        /// <summary>
        /// Builds an outer query group with one group for the typed terms, one extra group per date
        /// term when more than one attribute is shown, and one group for the filters. It runs the
        /// query through the session and shows the results. If the model is not in the cache, or a
        /// term cannot be searched on the only attribute, it returns early and the list stays as it
        /// was.
        /// </summary>
        private void OnSearchClicked(object sender, string searchText, List<string> filters, List<string> decorators, string orderOn, bool orderAscending)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                IDataDrivenModel model = DDMdlCache.Instance.GetModel(this.model);

                if (model == null)
                {
                    return;
                }                             

                // Terms in first-seen order, with duplicates and empty strings removed; quoted
                // phrases come before single words.
                List<string> parameters = new List<string>();

                string text = searchText.Trim();

                // Allow search in such s"double quotes for exact match"
                Regex regEx = new Regex("\".*?\"", RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout);

                // Find matches
                MatchCollection matches = regEx.Matches(text);

                // For each exact match 
                foreach (Match match in matches)
                {
                    // Each quoted phrase is cut out of the text so its words are not added again
                    // one by one. For example, 'red car" +blue -old' with red car in quotes gives
                    // the terms "red car", "+blue" and "-old".
                    text = text.Replace(match.Value, string.Empty);
                    // A pair of empty quotes becomes an empty string and is dropped by the check
                    // below.
                    string parameter = match.Value.Trim(new char[] { '"' }).Trim();
                    if (!parameters.Contains(parameter) && !string.IsNullOrEmpty(parameter))
                    {
                        parameters.Add(parameter);
                    }
                }
                                
                // Splitting on single spaces yields empty pieces where spaces repeat, and those
                // pieces are skipped.
                foreach (string ele in text.Split(new char[] { ' ' }))
                {
                    string parameter = ele.Trim();
                    if (!parameters.Contains(parameter) && !string.IsNullOrEmpty(parameter))
                    {
                        parameters.Add(parameter);
                    }
                }

                DDQueryGroup outerquerygroup = new DDQueryGroup();

                if (parameters.Count != 0)
                {
                    // Group that receives the term parameters for every eligible attribute.
                    DDQueryGroup ddQueryGroup = new DDQueryGroup();
                    outerquerygroup.QueryGroups.Add(ddQueryGroup);
                    // Get all the local attributes
                    List<IDataDrivenAttributeModel> attributes = this.searchControl.ShowModels;
                    foreach (IDataDrivenAttributeModel attribute in attributes)
                    {
                        // are matching attributes set, i.e get all summaryDisplay attributes
                        if (string.IsNullOrEmpty(attribute.Attributes.GetString("summarydisplay", string.Empty)) || attribute.SqlClass == null || string.IsNullOrEmpty(attribute.SqlClass.ClassName))
                        {
                            continue;
                        }

                        IDataDrivenAttributeModel clone = EntityUtil.DeepCopy<IDataDrivenAttributeModel>(attribute);

                        string field = clone.Attributes.GetString("role", string.Empty);

                        if (string.IsNullOrEmpty(field))
                        {
                            field = attribute.Name;
                        }

                        // The field is the first ';'-separated part of the role setting, or the
                        // attribute name if there is no role; for example, a role of "Surname;X"
                        // gives "Surname".
                        field = field.Split(';')[0];

                        foreach (string param in parameters)
                        {
                            if (string.IsNullOrEmpty(param))
                            {
                                continue;
                            }

                            // Convert the string to a dataType
                            ISqlTypeFactoryEx constructor = SqlTypeFactoryCache.Instance[attribute] as ISqlTypeFactoryEx;

                            // If no ISqlTypeFactory constructor then skip
                            if (constructor == null)
                            {
                                continue;
                            }
                            object value = param;

                            try
                            {
                                value = constructor.ToDefaultValue(param);
                                // Cannot perform a query on these attributes
                                if (value is OneToManyCollection || (value is DateTime && (DateTime)value == DateTimeUtil.MIN_VALUE))
                                {
                                    // When only one attribute is shown, such a term ends the whole
                                    // search and leaves the list untouched; otherwise only this
                                    // term is skipped for this attribute.
                                    if (attributes.Count == 1)
                                    {
                                        return;
                                    }
                                    continue;
                                }
                            }
                            catch(Exception)
                            {
                                // Incorrect values are searched as entered
                            }

                            // Defaults: the parameter is joined with OR and compared with like.
                            string op = " OR ";
                            string compare = " like ";

                            // Some type checks 
                            if (value is string)
                            {
                                // A "+" prefix is stripped and the rest wrapped in wildcards, so
                                // "+blue" becomes "%blue%". The join becomes AND unless the term
                                // is at index 1 of the parameter list.
                                if ((value as string).StartsWith("+"))
                                {
                                    value = (value as string).Substring(1, (value as string).Length - 1);

                                    // Add wildcard for %search%
                                    value = value is string ? string.Format("%{0}%", value) : value;
                                    // If not the first param than add to the query as and, this will be work for ALL fields
                                    if (parameters.IndexOf(param) != 1)
                                    {
                                        op = " AND ";
                                    }
                                }
                                else if ((value as string).StartsWith("-"))
                                {
                                    // A "-" prefix is stripped and the term is compared with " !=
                                    // " and no wildcards, so "-old" matches fields that are not
                                    // exactly "old". The join stays OR.
                                    value = (value as string).Substring(1, (value as string).Length - 1);
                                    compare = " != ";
                                }   
                                else
                                {
                                    // Add wildcard for %search%
                                    value = value is string ? string.Format("%{0}%", value) : value;
                                }                             
                            }
                            // A date term becomes a whole-day range: the field must be at least
                            // the day's start and at most its end, with both bounds joined by AND.
                            if (value is DateTime)
                            {
                                // With one attribute the range goes into the shared term group.
                                // Otherwise each date term gets its own group in the outer group,
                                // which keeps its two bounds together.
                                DDQueryGroup qroup = attributes.Count == 1?ddQueryGroup:new DDQueryGroup();
                                if (attributes.Count != 1)
                                {
                                    outerquerygroup.QueryGroups.Add(qroup);
                                }
                               
                                DateTime time = DateTimeUtil.StartOfDay((DateTime)value);
                                qroup.Parameters.Add(new DDQueryParameter(field, time, " AND ", " >= "));
                                time = DateTimeUtil.EndOfDay((DateTime)value);
                                qroup.Parameters.Add(new DDQueryParameter(field, time, " AND ", " <= "));
                            }
                            else
                            {
                                // Non-date values that converted to something other than a string
                                // are added with the default like comparison and OR join.
                                ddQueryGroup.Parameters.Add(new DDQueryParameter(field, value, op, compare));
                            }
                        }
                    }
                }

                // Do we have selected columns to and the filters
                if (filters != null && filters.Count != 0)
                {
                    // Filters on bottom of screen
                    DDQueryGroup ddQueryGroup = new DDQueryGroup();
                    outerquerygroup.QueryGroups.Add(ddQueryGroup);
                    ddQueryGroup.Op = " AND ";
                    // Get all the local attributes
                    List<IDataDrivenAttributeModel> attributes = this.searchControl.ShowModels;
                    foreach (IDataDrivenAttributeModel attribute in attributes)
                    {
                        // are matching attributes set, i.e get all summaryDisplay attributes
                        if (string.IsNullOrEmpty(attribute.Attributes.GetString("summarydisplay", string.Empty)) || attribute.SqlClass == null || string.IsNullOrEmpty(attribute.SqlClass.ClassName))
                        {
                            continue;
                        }

                        // The first filter alone decides the mode. For example, ["!a","b"] gives
                        // AND with "not like" for both filters, while ["a","!b"] gives OR with
                        // "like" for both.
                        string op = filters.Count > 1 && filters[0].StartsWith("!") ? " AND " : " OR ";

                        string compare = !filters[0].StartsWith("!") ? " like " : " not like ";

                        string value = string.Empty;

                        string field = attribute.Attributes.GetString("role", string.Empty);

                        if (string.IsNullOrEmpty(field))
                        {
                            field = attribute.Name;
                        }

                        field = field.Split(';')[0];

                        ISqlTypeFactoryEx constructor = SqlTypeFactoryCache.Instance[attribute] as ISqlTypeFactoryEx;

                        if (constructor != null)
                        {
                            foreach (string filter in filters)
                            {
                                string param = filter;
                                if (param.StartsWith("!"))
                                {
                                    // The "!" marker is removed before conversion.
                                    param = param.Substring(1, param.Length - 1);
                                }
                                try
                                {
                                    // A filter whose conversion returns something other than a
                                    // string is skipped. If conversion throws, the filter is used
                                    // as typed, minus the "!".
                                    param = constructor.ToDefaultValue(param) as string;
                                    if (param == null)
                                    {
                                        continue;
                                    }
                                }
                                catch (Exception)
                                {
                                    // Incorrect values are filtered as entered
                                }
                                // Filters are prefix matches, so "abc" becomes "abc%".
                                ddQueryGroup.Parameters.Add(new DDQueryParameter(field, string.Format("{0}%", param), op, compare));
                            }
                        }
                    }
                }

                Cursor.Current = Cursors.WaitCursor;

                // The session returns compressed serialised bytes, which are decompressed here
                // into the list of matching records.
                List<IDataDrivenInfo> infos = ZipUtil.DecompressSerialisedBytes<List<IDataDrivenInfo>>(EntityUtil.Instance.Session.FindInfo(this.model, outerquerygroup, null));

                // The results replace anything shown before, wrapped in a collection owned by
                // InfoBase.INVALID_ID.
                OneToManyCollection onetomanyCollection = new OneToManyCollection(InfoBase.INVALID_ID);
                onetomanyCollection.AddRange(infos);
                this.inner_renderer.Value = onetomanyCollection;

                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                // A failure in any step is shown to the user, and the list keeps its previous
                // contents.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            } 
        }

        #endregion

        #region Events
        #region Events

        ///<summary>
        ///Load the preferences
        ///</summary>
        ///<param name="e">the args</param>
        protected override void OnLoad( EventArgs e )
        {
            base.OnLoad( e );

            // Preferences are loaded and saved under the form's Name, "OneToManySelectForm".
            this.LoadPreferences( this.Name );
        }

        ///<summary>
        ///Save the Preferences
        ///</summary>
        ///<param name="e"></param>
        protected override void OnClosing( CancelEventArgs e )
        {
            base.OnClosing( e );

            this.SavePreferences( this.Name );
        }

        private void OnSelectedItemChanged( object sender, EventArgs e )
        {
            // Both zero and multiple selected rows disable Select.
            this.acceptButton.Enabled = this.inner_renderer.View.SelectedValues.Count == 1;
        }

        private void OnCancelClicked( object sender, EventArgs e )
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Wired to both the Select button and a double-click on the list, so both paths apply the
        /// same checks.
        /// </summary>
        private void OnAcceptClicked( object sender, EventArgs e )
        {
            // Only permit single selections
            if (this.inner_renderer.View.SelectedValues.Count != 1)
            {
                MessageBox.Show("Please select from the list", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // A selected row that is not a one-to-many info is refused with the same message.
            IDataDrivenOneToManyInfo info = this.inner_renderer.View.SelectedValues[0] as IDataDrivenOneToManyInfo;
            if (info == null)
            {
                MessageBox.Show("Please select from the list", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Stop circular record being selected
            // Prevent setting of parentInfo and value to itself
            if (EntityUtil.IsInDependencyChain(this.DependencyChain, info.ID))
            {
                MessageBox.Show(string.Format("It not possible to link {0} to itself.", info.Name), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }            

            this.info = info;
            // The cast keeps the same object, so resetting FKID to INVALID_ID changes the row held
            // in the list as well as the one returned through Selection.
            this.info.FKID = InfoBase.INVALID_ID;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        ///<summary>
        ///Clean up any resources being used.
        ///</summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.acceptButton = new System.Windows.Forms.Button();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.topPanel = new System.Windows.Forms.Panel();
            this.bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.Location = new System.Drawing.Point(393, 3);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 23);
            this.acceptButton.TabIndex = 1;
            this.acceptButton.Text = "Select";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.OnAcceptClicked);
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.cancelButton);
            this.bottomPanel.Controls.Add(this.acceptButton);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 216);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(561, 40);
            this.bottomPanel.TabIndex = 2;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(474, 3);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
            // 
            // fillPanel
            // 
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 83);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(561, 133);
            this.fillPanel.TabIndex = 1;
            // 
            // topPanel
            // 
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(561, 83);
            this.topPanel.TabIndex = 3;
            // 
            // OneToManySelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(561, 256);
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.topPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "OneToManySelectForm";
            this.Text = "{0} - Select";
            this.bottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
