/*
 * Shows the audit history of one attribute of a data-driven model in a DevExpress grid that is
 * built in code. The caller sets Model and Attribute before Audits, because Attribute decides
 * whether reverting is allowed and each DataDrivenAuditRow formats its value from that attribute.
 * Editing a row's comment raises its CommentChanged event, and the form answers it by storing the
 * audit through the session. Double-clicking a row raises Revert with that audit's value and
 * closes the dialog with OK. Grid preferences are loaded under the form name on load and saved on
 * dispose.
 */
namespace CMS.Ui.Forms {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Text;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using System.ComponentModel;

    using CMS.Business.Util;
    using CMS.Business.DataDriven;
    using CMS.Business.Domain;
    using CMS.Config;
    using CMS.Ui.Preference;

    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.Data;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using DevExpress.XtraEditors.Mask;
    using DevExpress.XtraEditors;

	public class DataDrivenAttributeAuditForm : CMSPreferenceForm {
	    /// <summary>
	    /// Grid row wrapping one audit; its public properties feed the columns added by field name
	    /// in CustomInitializeComponent, and only Comment can be written.
	    /// </summary>
	    public class DataDrivenAuditRow {
	        public DataDrivenAuditRow(IDataDrivenAttributeAudit audit, IDataDrivenAttributeModel attribute) {
	            this.audit = audit;
	            this.attribute = attribute;
				// The display format is fixed once here, so the attribute must be set and not
				// null, because SetFormatting reads its UiControl directly.
				this.SetFormatting(this.attribute);
	        }

	        public DateTime Date {
	            get {
	                DateTime dt = this.audit.Date;
	                dt = dt.Kind == DateTimeKind.Unspecified ? dt.AsLocalDt() : dt.ToLocalDt();
	                return dt;
	            }
	        }

	        public string User {
	            get { return this.audit.User.FriendlyName; }
	        }

	        public string Value {
	            get { return ToText(this.audit.Value); }
	        }
            
			public int Version {
	            get { return this.audit.Version; }
	        }

	        public string Comment {
                get { return this.audit.Comment; }
                // The new comment is written into the wrapped audit before listeners are told, so
                // a handler that saves row.Audit stores the edited text.
                set { 
                    this.audit.Comment = value;
                    if (this.CommentChanged != null) {
                        this.CommentChanged(this, EventArgs.Empty);
                    }
                }
	        }

	        public IDataDrivenAttributeAudit Audit {
	            get { return audit; }
	            set { audit = value; }
	        }

			[field: NonSerialized]
			public event EventHandler CommentChanged;
	        private IDataDrivenAttributeAudit  audit        = null;
	        private IDataDrivenAttributeModel  attribute    = null;

			/// <summary>
			/// A dateformat attribute is taken first. The first one present of decimal places,
			/// money decimal places, dataformat and format then replaces it, or failing those a
			/// class name containing Currency. For example, decimal.places 2 builds ".##" and gives
			/// "##0.## %%;", places 0 gives "##0 %%;", and money.decimal.places 3 gives "c3".
			/// </summary>
			private void SetFormatting(IDataDrivenAttributeModel model) {
			    if (model.UiControl == null || model.UiControl.Attributes == null) {
			        return;
			    }

			    if (model.UiControl.Attributes.Contains(DATEFORMAT)) {
			        formatting = (string) model.UiControl.Attributes[DATEFORMAT];
			    }

			    if (model.UiControl.Attributes.Contains(PERCISION_ATTR)) {
				    int precision = Convert.ToInt32(model.UiControl.Attributes[PERCISION_ATTR]);
					StringBuilder builder = new StringBuilder();
					// add decimals
					if (precision != 0) {
						builder.Append('.');
						for (int i=0; i<precision; i++) {
							builder.Append('#');
						}
					}

			        this.formatting = string.Format("##0{0} %%;", builder.ToString());
			    } else if (model.UiControl.Attributes.Contains(MONEYPERCISION_ATTR)) {
			        this.formatting = string.Format("c{0}", (string) model.UiControl.Attributes[MONEYPERCISION_ATTR]);
			    } else if (model.UiControl.Attributes.Contains("dataformat")) {
			        this.formatting = (string) model.UiControl.Attributes["dataformat"];
			    } else if (model.UiControl.Attributes.Contains(FORMAT)) {
			        this.formatting = (string) model.UiControl.Attributes[FORMAT];
			    } else if (model.UiControl.ClassName.IndexOf("Currency") != -1) {
			        this.formatting = "c2";
			    }
			}

			private static readonly string DATEFORMAT			= "dateformat";
			private static readonly string FORMAT				= "format";
			private string        formatting = null;
			private static readonly string PERCISION_ATTR		= "decimal.places";
			private static readonly string MONEYPERCISION_ATTR	= "money.decimal.places";	        

	        /// <summary>
	        /// Without a format, the value's own ToString is used, or empty text for null. Dates
	        /// are passed through AsLocalDt or ToLocalDt depending on their Kind. They are then
	        /// shown with the format only when strictly between DateTimeUtil.MIN_VALUE and
	        /// MAX_VALUE, and as empty text otherwise.
	        /// </summary>
	        private string ToText(object value) {
	            string text = string.Empty;
				if (this.formatting != null) {
				    if (value is DateTime) {
				        DateTime dt = (DateTime) value;
				        dt = dt.Kind == DateTimeKind.Unspecified ? dt.AsLocalDt() : dt.ToLocalDt();
				        text = dt > DateTimeUtil.MIN_VALUE && dt < DateTimeUtil.MAX_VALUE ? dt.ToString(this.formatting) : string.Empty;
				    } else if (value is bool) {
						// For a bool, the format holds bracketed choices. With "[1:Yes][0:No]",
						// true matches "[1:Yes]", and stripping the brackets and "1:" leaves
						// "Yes". A missing choice gives empty text.
						Regex regex = new Regex(String.Format("\\[{0}:.*?\\]", (bool) value ? "1" : "0"), RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.ExplicitCapture, CMSConfigurationSettings.RegexTimeout);
						Match match = regex.Match(this.formatting);
						text = match.Value.Trim(new char[] {'[' , ']'}).Replace(String.Format("{0}:", (bool) value ? "1" : "0"), string.Empty);
				    } else {
				        // Other values are rendered through a throwaway TextEdit whose mask serves
				        // as the display format. Numeric types get a numeric mask, and the rest
				        // keep the editor's default mask type.
				        TextEdit edit = new TextEdit();
						edit.EditValue = value;
				        edit.Properties.Mask.EditMask = this.formatting;
						if ((value is double) || (value is decimal) || (value is short) || (value is int) || (value is long) ||  (value is float) || (value is ushort) || (value is uint) || (value is ulong)) {
							edit.Properties.Mask.MaskType = MaskType.Numeric;
						} else if (value is DateTime) {
							edit.Properties.Mask.MaskType = MaskType.DateTime;
						}

						edit.Properties.Mask.UseMaskAsDisplayFormat = true;
						text = edit.Text;
				    }
				} else {
					text = value == null ? string.Empty : value.ToString();
				}

	            return text;
	        }
	    }

		public DataDrivenAttributeAuditForm() {
			this.InitializeComponent();
			this.CustomInitializeComponent();
		}

		/// <summary>
		/// Columns are bound by field name to DataDrivenAuditRow properties. All but Comment are
		/// read-only, and Comment is edited with a memo editor.
		/// </summary>
		private void CustomInitializeComponent() {
		    this.control = new GridControl();
		    this.view = new GridView();
		    this.control.Dock = DockStyle.Fill;
		    this.control.MainView = this.view;
		    this.control.Name = "control";
		    this.control.Size = new System.Drawing.Size(575, 377);
		    this.control.TabIndex = 0;
		    this.control.ViewCollection.AddRange(new BaseView[] { this.view });
		    this.view.GridControl = this.control;
		    this.view.Name = "view";
			this.view.DoubleClick += new EventHandler(this.OnCellDoubleClick);

		    RepositoryItemMemoEdit repositoryItem = new RepositoryItemMemoEdit();
		    repositoryItem.EditValueChanged += new EventHandler(this.OnCommentChanged);
		    
            this.control.RepositoryItems.Add(repositoryItem);

		    GridColumn column = this.view.Columns.AddField("Date");
            column.Visible = true;
            column.OptionsColumn.AllowEdit = false;
            column.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            column.UnboundType = UnboundColumnType.DateTime;

		    column = this.view.Columns.AddField("Version");
		    column.Visible = true;
            column.OptionsColumn.AllowEdit = false;
            column.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            column.UnboundType = UnboundColumnType.Integer;

		    column = this.view.Columns.AddField("User");
            column.Visible = true;
            column.OptionsColumn.AllowEdit = false;
            column.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            column.UnboundType = UnboundColumnType.String;

		    column = this.view.Columns.AddField("Value");
            column.Visible = true;
            column.OptionsColumn.AllowEdit = false;
            column.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            column.UnboundType = UnboundColumnType.Object;

		    column = this.view.Columns.AddField("Comment");
		    column.Visible = true;
            column.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            column.UnboundType = UnboundColumnType.String;
		    column.ColumnEdit = repositoryItem;
            
            this.fillPanel.Controls.Add(this.control);
            this.FormBorderStyle = FormBorderStyle.Sizable;
		}
        
        /// <summary>
        /// The title reads Model and the attribute, so both must be set before the form is shown.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            this.Text = string.Format("{0} - {1} {2} Audit", DomainManager.Instance.Domain, this.Model.ModelName, EntityUtil.GetNameOrTitle(this.attribute));
            this.LoadPreferences(this.Name);
        }

        private void OnCellDoubleClick(object sender, EventArgs e) {
            // Nothing happens when the attribute cannot be reverted or nobody listens to Revert.
            // The hit test ignores double-clicks outside rows, such as on column headers.
            if (!this.canRevert || this.Revert == null) { return; }
            
            Point pt = this.control.PointToClient(Control.MousePosition);
            GridHitInfo hitInfo = this.view.CalcHitInfo(pt);
            
            if (!hitInfo.InRow && !hitInfo.InRowCell) { return; }
            
            DataDrivenAuditRow row = this.view.GetFocusedRow() as DataDrivenAuditRow;
            if (row == null) { return; }

            // The listener receives the raw audit value, not the formatted text shown in the grid.
            this.Revert(row.Audit.Value, EventArgs.Empty);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void OnCancelClicked(object sender, EventArgs e){
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void OnCommentChanged(object sender, EventArgs e) {
            // Only a DataDrivenAuditRow sender is saved, as raised by a row's CommentChanged; any
            // other sender is ignored. Failures are logged rather than thrown, and the finally
            // block always restores the cursor.
            try {
                Cursor.Current = Cursors.WaitCursor;
                DataDrivenAuditRow row = sender as DataDrivenAuditRow;
                if (row != null) {
                    EntityUtil.Instance.Session.UpdateAudit(row.Audit); 
                }
            } catch (Exception ex) {
                CMSLogger.Logger.Error(ex);
            } finally {
                Cursor.Current = Cursors.Default;
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
            // Preferences are saved under the same name that OnLoad read them from.
            this.SavePreferences(this.Name);
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.fillPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // fillPanel
            // 
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(492, 373);
            this.fillPanel.TabIndex = 1;
            // 
            // DataDrivenAttributeAuditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 409);
            this.Controls.Add(this.fillPanel);
            this.Name = "DataDrivenAttributeAuditForm";
            this.Text = "{0} - {1} Audit";
            this.ResumeLayout(false);

		}
		#endregion
		[field: NonSerialized]
		public event EventHandler Revert;

		public IDataDrivenModel Model {
		    get { return this.model; }
		    set { this.model = value; }
		}

		public IDataDrivenAttributeModel Attribute {
		    get { return this.attribute; }
		    set { this.attribute = value;
                // Reverting is disabled when the attribute has no ISqlTypeFactoryEx, or when its
                // default value for empty text is a OneToManyCollection.
                ISqlTypeFactoryEx factory = CMS.Cache.SqlTypeFactoryCache.Instance[this.attribute] as ISqlTypeFactoryEx;
                this.canRevert = factory != null && !(factory.ToDefaultValue(string.Empty) is OneToManyCollection);
            }
		}
		
		public List<IDataDrivenAttributeAudit> Audits {
		    set {
                // Each set replaces the grid's data source. Rows take the attribute current at
                // this moment, and every row's CommentChanged is wired to the save handler.
                BindingList<DataDrivenAuditRow> dataSource = new BindingList<DataDrivenAuditRow>();
				foreach (IDataDrivenAttributeAudit audit in value) {
				    DataDrivenAuditRow row = new DataDrivenAuditRow(audit, this.attribute);
					row.CommentChanged += new EventHandler(this.OnCommentChanged);
				    dataSource.Add(row);
				}

		        this.control.DataSource = dataSource;
		    }
		}

		private GridControl    control   = null;
	    private GridView       view      = null;

		private IDataDrivenModel     model         = null;
		private IDataDrivenAttributeModel   attribute     = null;
	    /// <summary>
	    /// Stays true until the Attribute setter recomputes it.
	    /// </summary>
	    private bool                 canRevert     = true;
        private System.Windows.Forms.Panel fillPanel;
		private System.ComponentModel.IContainer components = null;
	}
}
