/*
 * Wraps a DevExpress grid in a user control that lists data-driven infos, with one unbound column
 * per attribute model and one DataDrivenInfoGridRow per info, all held in a BindingList that is
 * the grid's DataSource. Setting AttributeModels builds the columns and the two-way
 * columnModels/modelColumns maps. The grid then pulls every cell through OnCustomUnboundColumnData
 * and GetFieldValue, which asks the optional FieldValue hook first and otherwise uses the row's
 * attribute value or a cached renderer. AddDataDrivenInfos, UpdateDataDrivenInfos and
 * RemoveDataDrivenInfos match rows by info ID, rebuild or refresh the list on the UI thread, and
 * raise Added, Updated or Removed. Custom comparers drive sorting and grouping, mouse handlers
 * turn clicks, drags and right-clicks into row events, drag starts and popup menus, and layout
 * changes set columnsChanged so that Dispose saves preferences.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.Concurrent;

using DevExpress.XtraScheduler;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Data;

using CMS.Ui;
using CMS.Ui.MenuCommands;
using CMS.Ui.Images;
using CMS.Ui.Forms;
using CMS.Ui.Forms.DataDriven;
using CMS.Ui.DataDriven.MenuCommands;
using CMS.Ui.DataDriven.Render;

using CMS.Config;

using CMS.Cache;

using CMS.Business.Util;
using CMS.Business.DataDriven;



using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Filtering;
using static System.Net.Mime.MediaTypeNames;

namespace CMS.Ui.DataDriven.Forms
{
    /// <summary>
    /// User control whose row data lives only in dataDrivenGridControl.DataSource; every public
    /// read or write of rows copies that BindingList, changes the copy and hands it back through
    /// SetDataSource or UpdateDataSource.
    /// </summary>
    public class DataDrivenGridView : UserControl
    {
        /// <summary>
        /// Signature shared by the row click, selection and add/update/remove events; the list
        /// carries the infos concerned.
        /// </summary>
        public delegate void DataDrivenEventHandler(List<IDataDrivenInfo> infos);

        /// <summary>
        /// Key events carry the current selection together with the original key arguments so
        /// handlers can inspect or mark the key handled.
        /// </summary>
        public delegate void DataDrivenKeyDownEventHandler ( List<IDataDrivenInfo> infos, KeyEventArgs e );

        /// <summary>
        /// Raised with the column whose position or visibility changed.
        /// </summary>
        public delegate void DataDrivenColumnEventHandler(GridColumn column);

        /// <summary>
        /// Text editor used for the image column so that its text sits to the left beside the
        /// context icon.
        /// </summary>
        public class NearRepositoryItemTextEdit : RepositoryItemTextEdit
        {
            /// <summary>
            /// Overriding the default keeps near alignment without setting appearance options on
            /// each column.
            /// </summary>
            public override HorzAlignment DefaultAlignment
            {
                get
                {
                    return HorzAlignment.Near;
                }
            }
        }

        /// <summary>
        /// One grid row: wraps an info and keeps a case-insensitive side dictionary for values of
        /// fields that are not attributes of the info, such as columns added by SetFieldValues.
        /// </summary>
        public class DataDrivenInfoGridRow
        {

            public IDataDrivenInfo Info
            {
                get
                {
                    return info;
                }
            }
            /// <summary>
            /// Replaced in place by SetInfo when a refreshed info with the same ID arrives, so the
            /// row object and its side values survive updates.
            /// </summary>
            private IDataDrivenInfo info = null;

            /// <summary>
            /// OrdinalIgnoreCase means "Total" and "total" address the same stored value.
            /// </summary>
            private Dictionary<string, object> nonDataDrivenFieldValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

            public DataDrivenInfoGridRow(IDataDrivenInfo info)
            {
                this.info = info;
            }


            public IDataDrivenInfo GetInfo()
            {
                return info;
            }

            public void SetInfo(IDataDrivenInfo info)
            {
                this.info = info;
            }

            /// <summary>
            /// Reads through the static GetValue, passing this row's side dictionary for fields
            /// with no matching attribute.
            /// </summary>
            public object GetFieldValue(string fieldName)
            {
                return GetValue(fieldName, info, ref nonDataDrivenFieldValues);
            }

            /// <summary>
            /// Resolves a display value: an attribute found on the info goes through a renderer if
            /// one is cached for its model; otherwise its raw value is used, or for unknown names
            /// the side dictionary entry. DateTime values are shifted from UTC to local time and
            /// values at or below DateTimeUtil.MIN_VALUE become an empty string. Any exception is
            /// logged and yields null.
            /// </summary>
            public static object GetValue(string attributeName, IDataDrivenInfo info, ref Dictionary<string, object> nonDataDrivenFieldValues )
            {
                try
                {

                    IDataDrivenAttribute attribute = EntityUtil.GetAttribute(attributeName, info);
                    if (attribute != null )
                    {
                        // RendererCache is static and keyed by the attribute model identifier, so
                        // the first attribute seen for a model decides the cached renderer for
                        // every row and every grid instance.
                        if( !RendererCache.ContainsKey(attribute.Model.Identifier))
                        {
                            IRendererEx renderer = null;
                            // The class name is loaded as given, with no assembly added; a name
                            // Type.GetType cannot resolve leaves the renderer null.
                            if (attribute.Model.UiControl != null && !string.IsNullOrWhiteSpace(attribute.Model.UiControl.ClassName) )
                            {
                                try
                                {
                                    Type type = Type.GetType(attribute.Model.UiControl.ClassName);
                                    // Boolean values never get a renderer; since the result is
                                    // cached, a bool seen first stores null and all later rows of
                                    // that model skip rendering.
                                    if (type != null && !(attribute.Value is bool))
                                    {
                                        renderer = Activator.CreateInstance(type) as IRendererEx;
                                    }
                                }
                                catch (Exception) { }
                            }

                            // Null is cached too, marking the model as having no renderer so later
                            // calls skip the reflection work.
                            RendererCache[attribute.Model.Identifier] = renderer;
                        }

                        if( RendererCache[attribute.Model.Identifier] != null )
                        {
                            return RendererCache[attribute.Model.Identifier].ToDisplayValue(attribute, info);
                        }
                    }

                    // When no attribute matched, fullName is simply the requested name, which is
                    // also the key SetFieldValue uses for side values.
                    string fullName = attribute == null ? attributeName : String.Format("{0}.{1}", info.ModelId, attributeName);
                    // Unknown names with no stored side value give null, which the sort treats as
                    // empty.
                    object value = attribute == null ? (nonDataDrivenFieldValues.ContainsKey(fullName) ? nonDataDrivenFieldValues[fullName] : null) : attribute.Value;
                    if( value is DateTime)
                    {
                        if ( ((DateTime)value).Kind == DateTimeKind.Utc)
                        {
                            value = ((DateTime)value).ToLocalTime();
                        }
                        // Example: a stored minimum placeholder date shows as a blank cell instead
                        // of a very old date.
                        if( (DateTime)value <= DateTimeUtil.MIN_VALUE)
                        {
                            value = string.Empty;
                        }
                    }
                    return value;
                }
                catch (Exception exception)
                {
                    CMSLogger.Logger.Error(exception);
                    return null;
                }
            }

            /// <summary>
            /// Writes to the info's attribute when the name resolves to one; otherwise the value
            /// goes to the side dictionary, where GetValue finds it again by the same name.
            /// </summary>
            public void SetFieldValue( string fieldName, object value )
            {
                IDataDrivenAttribute attribute = EntityUtil.GetAttribute(fieldName, info);
                if( attribute == null)
                {
                    nonDataDrivenFieldValues[fieldName] = value;
                }
                else
                {
                    attribute.Value = value;
                }
            }

            /// <summary>
            /// Falls back to an empty string so a row without an info still renders.
            /// </summary>
            public override string ToString()
            {
                return info == null ? String.Empty : info.Name;
            }
        }

        /// <summary>
        /// Hook that can override any cell value; return true to supply value, false to let the row
        /// compute it. sortValue is true when the value is wanted for ordering rather than display.
        /// </summary>
        public interface IDataDrivenFieldValue
        {
            bool GetFieldValue(string fieldName, DataDrivenGridView.DataDrivenInfoGridRow row, ref object value, bool sortValue = false );
        }

        /// <summary>
        /// The view all columns, sorting, grouping and preferences go through; created in
        /// InitializeComponent.
        /// </summary>
        protected PreferenceGridView dataDrivenGridView;

        /// <summary>
        /// The field: target keeps the backing delegate fields out of serialization, so subscribers
        /// are not serialized with the control.
        /// </summary>
        [field: NonSerialized]
        public event DataDrivenEventHandler RowDoubleClicked;
        [field: NonSerialized]
        public event DataDrivenEventHandler RowSingleClicked;
        [field: NonSerialized]
        public event DataDrivenKeyDownEventHandler RowKeyDown;
        [field: NonSerialized]
        public event DataDrivenEventHandler Updated;
        [field: NonSerialized]
        public event DataDrivenEventHandler Added;
        [field: NonSerialized]
        public event DataDrivenEventHandler Removed;
        [field: NonSerialized]
        public event DataDrivenEventHandler SelectionChanged;
        [field: NonSerialized]
        public event DataDrivenColumnEventHandler ColumnVisibleChanged;

        /// <summary>
        /// Optional override consulted before the row's own value for both display and sorting.
        /// </summary>
        public IDataDrivenFieldValue FieldValue
        {
            get
            {
                return fieldValue;
            }
            set
            {
                fieldValue = value;
            }
        }

        /// <summary>
        /// Must be set before AttributeModels, because the setter only turns the name column into
        /// an image column when a factory is already present.
        /// </summary>
        public IDataDrivenGridViewImageFactory ImageFactory
        {
            get
            {
                return imageFactory;
            }
            set
            {
                imageFactory = value;
                if( imageFactory != null )
                {
                    // Gives the view the shared icon list the factory's image indexes refer to.
                    dataDrivenGridView.Images = CMSImageList.Instance.Icons;
                }
            }
        }

        public IDataDrivenGridViewDragAndDropHandler DragAndDropHandler
        {
            get
            {
                return dragAndDropHandler;
            }
            set
            {
                dragAndDropHandler = value;
            }
        }

        public GridView View
        {
            get
            {
                return dataDrivenGridView;
            }
        }

        /// <summary>
        /// Returns the live binding list, or null before any data is loaded or after Clear.
        /// </summary>
        public BindingList<DataDrivenInfoGridRow> Rows
        {
            get
            {
                return dataDrivenGridControl.DataSource as BindingList<DataDrivenInfoGridRow>;
            }
        }

        /// <summary>
        /// Lists models in on-screen column order, then appends models of grouped columns, which
        /// may be hidden, without duplicates. Columns not created from an attribute model, such as
        /// those added by SetFieldValues, are skipped. Errors are logged and the partial list is
        /// returned.
        /// </summary>
        public List<IDataDrivenAttributeModel> VisibleAttributeModels
        {
            get
            {
                List<IDataDrivenAttributeModel> models = new List<IDataDrivenAttributeModel>();
                try
                {
                    foreach (GridColumn column in dataDrivenGridView.VisibleColumns)
                    {
                        if( !columnModels.ContainsKey(column) )
                        {
                            continue;
                        }
                        models.Add(columnModels[column]); ;
                    }
                    foreach (GridColumn column in dataDrivenGridView.GroupedColumns)
                    {
                        if (!columnModels.ContainsKey(column))
                        {
                            continue;
                        }
                        if (!models.Contains(columnModels[column]))
                        {
                            models.Add(columnModels[column]);
                        }
                    }
                }
                catch (Exception exception)
                {
                    CMSLogger.Logger.Error(exception);
                }
                return models;
            }
        }

        /// <summary>
        /// Picks the model to sort by, scanning columnModels in insertion order. A sorted column
        /// with an SQL class name and SQL name wins at once; otherwise the last sorted or NAME
        /// column seen wins. Example: sorted B then unsorted name column A gives A, and the grid is
        /// re-sorted by A ascending; order A then B gives B, already sorted. With no candidate a
        /// placeholder model with SqlName "id" is returned.
        /// </summary>
        public IDataDrivenAttributeModel SortAttribute
        {
            get
            {
                IDataDrivenAttributeModel attribute = null;
                foreach (GridColumn column in columnModels.Keys)
                {
                    if (dataDrivenGridView.SortedColumns.Contains(column))
                    {
                        IDataDrivenAttributeModel model = columnModels[column];
                        if ( model.SqlClass != null && !string.IsNullOrWhiteSpace(model.SqlClass.ClassName) && !string.IsNullOrWhiteSpace(model.SqlName))
                        {
                            return model;
                        }
                        attribute = columnModels[column];
                    }

                    // A NAME-role column is a candidate even when unsorted, so it can replace an
                    // earlier sorted candidate.
                    if ( EntityUtil.IsAttribute(KnownDocumentAttributeRoles.NAME, columnModels[column], true))
                    {
                        attribute = columnModels[column];
                    }
                }

                // Ensure attribute chosen is sorted.
                if ( attribute != null && !dataDrivenGridView.SortedColumns.Contains(modelColumns[attribute.Identifier]))
                {
                    // Reading this property can change the grid: sorting is cleared and rebuilt on
                    // the chosen column inside a BeginSort/EndSort pair so the view re-sorts once.
                    dataDrivenGridView.BeginSort();
                    dataDrivenGridView.ClearSorting();
                    modelColumns[attribute.Identifier].SortOrder = ColumnSortOrder.Ascending;
                    dataDrivenGridView.EndSort();
                }

                // columnModels is created at construction, so this branch runs whenever no column
                // qualified.
                if( attribute == null && columnModels != null)
                {
                    attribute = new DataDrivenAttributeModel();
                    (attribute as DataDrivenAttributeModel).SqlName = "id";
                }

                return attribute;
            }
        }

        public bool SortAscending
        {
            get
            {
                // Only the first sorted column decides; with no sorting the order counts as
                // ascending.
                return dataDrivenGridView.SortedColumns.Count == 0 ? true : dataDrivenGridView.SortedColumns[0].SortOrder == ColumnSortOrder.Ascending;
            }
        }

        /// <summary>
        /// Setting this rebuilds every column from scratch, clears both maps and the image column,
        /// and resets columnsChanged.
        /// </summary>
        public List<IDataDrivenAttributeModel> AttributeModels
        {
            get
            {
                return attributeModels;
            }
            set
            {
                try
                {
                    attributeModels = value;
                    dataDrivenGridView.Columns.Clear();
                    columnModels.Clear();
                    modelColumns.Clear();
                    imageColumn = null;
                    // Models whose UI control class cannot be loaded, is not an IRenderer, or is
                    // an IVisualisationRenderer get no column.
                    foreach (IDataDrivenAttributeModel attributeModel in attributeModels)
                    {
                        string itemClassName = string.Empty;
                        try
                        {
                            itemClassName = attributeModel.UiControl.ClassName;
                            // A bare class name gets ",CMSUiLibrary" appended so Type.GetType
                            // looks in that assembly; "X.DateRenderer" becomes
                            // "X.DateRenderer,CMSUiLibrary".
                            if (itemClassName.IndexOf(',') == -1) itemClassName = String.Format("{0},CMSUiLibrary", itemClassName);
                            Type attributeType = Type.GetType(itemClassName);
                            if (attributeType == null)
                            {
                                continue;
                            }

                            IRenderer renderer = Activator.CreateInstance(attributeType) as IRenderer;
                            if (renderer == null || renderer is IVisualisationRenderer)
                            {
                                continue;
                            }
                        }
                        catch (Exception exception)
                        {
                            CMSLogger.Logger.Error(exception);
                            continue;
                        }

                        string name = attributeModel.Name;

                        GridColumn column = dataDrivenGridView.Columns.AddField(attributeModel.Name);
                        bool isImageColumn = false;
                        // Only the first NAME-role model becomes the sorted, image-bearing column;
                        // later NAME models are ordinary columns.
                        if (imageColumn == null && EntityUtil.IsAttribute(KnownDocumentAttributeRoles.NAME, attributeModel, true))
                        {
                            column.SortOrder = ColumnSortOrder.Ascending;
                            if (imageFactory != null)
                            {
                                RepositoryItemTextEdit repositoryTextBox = new NearRepositoryItemTextEdit();
                                dataDrivenGridControl.RepositoryItems.Add(repositoryTextBox);
                                column.ColumnEdit = repositoryTextBox;
                                // The placeholder icon is replaced per row in
                                // OnCustomDrawImageCell.
                                repositoryTextBox.ContextImage = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.UNKNOWNDocument];
                                isImageColumn = true;
                                imageColumn = column;
                            }
                        }
                        if (attributeModel.Attributes.ContainsKey("searchName"))
                        {
                            column.ToolTip = attributeModel.Attributes["searchName"];
                        }
                        // Set through each column but applies to the whole view.
                        column.View.OptionsSelection.MultiSelect = true;
                        column.Caption = EntityUtil.GetNameOrTitle(attributeModel);

                        // Starts as Integer for non-image columns; the SQL type factory's default
                        // value then chooses the real unbound type below.
                        column.UnboundType = isImageColumn ? DevExpress.Data.UnboundColumnType.String : DevExpress.Data.UnboundColumnType.Integer;
                        if (!isImageColumn)
                        {
                            ISqlTypeFactoryEx sqlTypeFactory = SqlTypeFactoryCache.Instance[attributeModel] as ISqlTypeFactoryEx;
                            if (sqlTypeFactory != null)
                            {
                                object defaultValue = sqlTypeFactory.ToDefaultValue(attributeModel.DefaultValue);
                                // Class names containing "User" always get a string column,
                                // whatever their default value type.
                                if (itemClassName.Contains("User"))
                                {
                                    column.UnboundType = DevExpress.Data.UnboundColumnType.String;
                                }
                                else if (defaultValue is Int32 || defaultValue is Int64 )
                                {
                                    column.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
                                    column.FilterMode = ColumnFilterMode.DisplayText;
                                }
                                else if (defaultValue is decimal || defaultValue is double || defaultValue is float )
                                {
                                    column.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
                                    column.FilterMode = ColumnFilterMode.DisplayText;
                                }
                                else if (defaultValue is DateTime)
                                {
                                    column.UnboundType = DevExpress.Data.UnboundColumnType.DateTime;
                                    // Grouping by display text with "MMMM yyyy" puts all dates of
                                    // one month in one group, matching OnCustomColumnGroup's month
                                    // comparison.
                                    column.GroupInterval = ColumnGroupInterval.DisplayText;
                                    column.GroupFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
                                    column.GroupFormat.FormatString = "MMMM yyyy";
                                    column.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;

                                    string formatString = "G";
                                    bool setTimeOverride = false;

                                    if (attributeModel.UiControl.Attributes.ContainsKey(DateTypeRenderer.TIME_FORMAT) && attributeModel.UiControl.Attributes.ContainsKey(DateTypeRenderer.DATE_FORMAT))
                                    {
                                        setTimeOverride = true;
                                        // Both formats present are joined date first: "dd/MM/yyyy"
                                        // and "HH:mm" give "dd/MM/yyyy HH:mm"; with neither, the
                                        // general "G" pattern is used.
                                        formatString = String.Format("{0} {1}", attributeModel.UiControl.Attributes[DateTypeRenderer.DATE_FORMAT].ToString(), attributeModel.UiControl.Attributes[DateTypeRenderer.TIME_FORMAT].ToString() ).Trim();
                                    }
                                    else if (attributeModel.UiControl.Attributes.ContainsKey(DateTypeRenderer.TIME_FORMAT))
                                    {
                                        setTimeOverride = true;
                                        formatString = String.Format(attributeModel.UiControl.Attributes[DateTypeRenderer.TIME_FORMAT].ToString()).Trim();
                                    }
                                    else if (attributeModel.UiControl.Attributes.ContainsKey(DateTypeRenderer.DATE_FORMAT))
                                    {
                                        formatString = attributeModel.UiControl.Attributes[DateTypeRenderer.DATE_FORMAT].ToString();
                                        setTimeOverride = (formatString.IndexOf("hh",StringComparison.CurrentCultureIgnoreCase) != -1 ||
                                            formatString.IndexOf("mm") != -1 ||
                                            formatString.IndexOf("ss") != -1 ||
                                            formatString.IndexOf("tt") != -1);
                                    }

                                    column.DisplayFormat.FormatString = formatString;
                                }
                                else if( defaultValue is bool )
                                {
                                    column.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
                                }
                                else if ( defaultValue is String ) 
                                {
                                    column.UnboundType = DevExpress.Data.UnboundColumnType.String;
                                    column.FilterMode = ColumnFilterMode.DisplayText;
                                }
                                else
                                {
                                    column.UnboundType = DevExpress.Data.UnboundColumnType.Object;
                                }
                            }
                            else
                            {
                                // Without a type factory the column is treated as text for sorting
                                // and filtering, and the Excel filter popup handler is attached to
                                // the view.
                                column.UnboundType = DevExpress.Data.UnboundColumnType.String;
                                column.SortMode = ColumnSortMode.DisplayText;
                                column.FilterMode = ColumnFilterMode.DisplayText;
                                column.View.FilterPopupExcelData += View_FilterPopupExcelData;
                            }
                        }
                        column.OptionsColumn.AllowEdit = false;
                        column.OptionsColumn.AllowGroup = DefaultBoolean.True;
                        column.OptionsColumn.AllowSort = DefaultBoolean.True;
                        // Custom mode replaces any DisplayText sort mode chosen above, so every
                        // column's ordering goes through OnCustomColumnSort.
                        column.SortMode = ColumnSortMode.Custom;
                        column.Visible = true;
                        // Both maps are written only for columns that were created, keeping them
                        // in step with the grid's columns.
                        columnModels[column] = attributeModel;
                        modelColumns[attributeModel.Identifier] = column;
                    }

                    columnsChanged = false;
                }
                catch (Exception exception)
                {
                    // A failure part way through leaves the columns built so far and shows the
                    // message to the user.
                    System.Windows.Forms.MessageBox.Show(exception.Message);
                }
            }
        }

        /// <summary>
        /// Cleans the Excel-style filter list of the column named "colExtension" only: items are
        /// kept in order, dropping any whose lower-cased text was already seen, so "PDF" after
        /// "pdf" is removed. Entries that are not ExcelFilterDataItem are dropped too.
        /// </summary>
        private void View_FilterPopupExcelData(object sender, DevExpress.XtraGrid.Views.Grid.FilterPopupExcelDataEventArgs e)
        {
            if ( e.Column.Name != "colExtension" )
            {
                return;
            }

            List<ExcelFilterDataItem> filterDataItems = new List<ExcelFilterDataItem>();
            List<string> seenItem = new List<string>();

            for (int i = 0; i < e.DataItems.Count; i++)
            {
                object dataItem = e.DataItems[i];
                if(dataItem is ExcelFilterDataItem && !seenItem.Contains( (dataItem as ExcelFilterDataItem).Text.ToLower()))
                {
                    seenItem.Add((dataItem as ExcelFilterDataItem).Text.ToLower());
                    filterDataItems.Add(dataItem as ExcelFilterDataItem);
                }
            }

            e.DataItems.Clear();
            e.DataItems.AddRange(filterDataItems.ToArray());
        }

        /// <summary>
        /// Names of attributes that bulk editing copies to every selected info; when empty it is
        /// filled lazily from the current attribute models. Once filled it is not rebuilt when
        /// AttributeModels changes, unless it is set again or emptied.
        /// </summary>
        public List<string> CommonAttributeModelNames
        {
            get
            {
                if (commonAttributeModelNames == null)
                {
                    commonAttributeModelNames = new List<string>();
                }
                if (commonAttributeModelNames == null || commonAttributeModelNames.Count == 0)
                {
                    foreach (IDataDrivenAttributeModel attribute in attributeModels)
                    {
                        commonAttributeModelNames.Add(attribute.Name);
                    }
                }

                return commonAttributeModelNames;
            }
            set
            {
                commonAttributeModelNames = value;
            }
        }

        /// <summary>
        /// When true, column layout is loaded on OnLoad and saved on Dispose under the control's
        /// Name.
        /// </summary>
        public bool UsePreferences
        {
            get
            {
                return usePreferences;
            }
            set
            {
                usePreferences = value;
            }
        }
        protected List<IDataDrivenAttributeModel> attributeModels = new List<IDataDrivenAttributeModel>();
        protected List<string> commonAttributeModelNames = new List<string>();
        protected bool usePreferences = true;

        /// <summary>
        /// Getter returns the infos of all rows in list order, or an empty list when no binding
        /// list is attached.
        /// </summary>
        public virtual List<IDataDrivenInfo> DataDrivenInfos
        {
            get
            {
                List<IDataDrivenInfo> infos = new List<IDataDrivenInfo>();

                if (!(dataDrivenGridControl.DataSource is BindingList<DataDrivenInfoGridRow>))
                {
                    return infos;
                }
                List<DataDrivenInfoGridRow> rows = new List<DataDrivenInfoGridRow>(dataDrivenGridControl.DataSource as BindingList<DataDrivenInfoGridRow>);
                foreach (DataDrivenInfoGridRow row in rows)
                {
                    infos.Add(row.GetInfo());
                }

                return infos;
            }
            set
            {
                // With no data source the list is added as new rows; otherwise only infos whose
                // IDs already have rows are updated and unknown IDs are ignored.
                if (dataDrivenGridControl.DataSource == null)
                {
                    AddDataDrivenInfos ( value );
                }
                else
                {
                    UpdateDataDrivenInfos ( value );
                }
            }
        }

        /// <summary>
        /// Maps each selected row handle to its data source index and returns those rows' infos;
        /// handles that yield no row, such as group rows, are skipped.
        /// </summary>
        public List<IDataDrivenInfo> SelectedDataDrivenInfos
        {
            get
            {
                List<IDataDrivenInfo> infos = new List<IDataDrivenInfo>();
                foreach (int rowHandle in dataDrivenGridView.GetSelectedRows())
                {
                    int index = dataDrivenGridView.GetDataSourceRowIndex(rowHandle);
                    DataDrivenInfoGridRow row = GetGridRowInfo ( index );
                    if ( row != null)
                    {
                        infos.Add(row.GetInfo());
                    }
                }
                return infos;
            }
            set
            {
                // Selection is cleared first, so a null or empty value leaves nothing selected.
                dataDrivenGridView.ClearSelection();
                BindingList<DataDrivenInfoGridRow> list = View.DataSource as BindingList<DataDrivenInfoGridRow>;
                if ( list != null && list.Count > 0 && value != null && value.Count > 0)
                {
                    Dictionary<int, int> idRowHandleMap = new Dictionary<int, int>();
                    // Loop positions are used as row handles; the map goes from info ID to the
                    // handle whose row holds it, and with duplicate IDs the last handle wins.
                    for ( int i = 0; i < list.Count; i++ )
                    {
                        int index = dataDrivenGridView.GetDataSourceRowIndex(i);
                        DataDrivenInfoGridRow row = GetGridRowInfo(index);
                        if ( row != null )
                        {
                            idRowHandleMap[row.GetInfo().ID] = i;
                        }
                    }

                    foreach( IDataDrivenInfo item in value)
                    {
                        if ( idRowHandleMap.ContainsKey(item.ID))
                        {
                            // Each matched row is selected and scrolled into view, so the view
                            // ends at the last match.
                            dataDrivenGridView.SelectRow(idRowHandleMap[item.ID]);
                            dataDrivenGridView.MakeRowVisible(idRowHandleMap[item.ID]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Two-way link between grid columns and attribute models, rebuilt together by the
        /// AttributeModels setter; modelColumns is keyed by model identifier.
        /// </summary>
        protected Dictionary<GridColumn, IDataDrivenAttributeModel> columnModels = new Dictionary<GridColumn, IDataDrivenAttributeModel>();
        protected Dictionary<string, GridColumn> modelColumns = new Dictionary<string, GridColumn>();

        /// <summary>
        /// Only WrapperMenuCommand items of this menu are shown on right-click; other item types
        /// are ignored.
        /// </summary>
        protected ContextMenu rightClickOptions = null;
        public ContextMenu RightClickOptions
        {
            get => rightClickOptions;
            set => rightClickOptions = value;
        }

        protected IDataDrivenGridViewImageFactory imageFactory = null;
        protected IDataDrivenGridViewDragAndDropHandler dragAndDropHandler = null;

        /// <summary>
        /// Row of the last single click; the double-click handler reports this row.
        /// </summary>
        protected DataDrivenInfoGridRow focusedRow = null;
        /// <summary>
        /// Mouse-down position in a data row; Point.Empty means no drag pending, so a press at
        /// exactly (0,0) never starts a drag.
        /// </summary>
        protected Point dragging = Point.Empty;
        protected IDataDrivenFieldValue fieldValue = null;

        protected GridColumn fixedFirstColumn = null;
        /// <summary>
        /// Columns currently grouped, tracked so their sorting can be turned back on when they are
        /// ungrouped.
        /// </summary>
        protected List<GridColumn> groupedColumns = new List<GridColumn>();

        /// <summary>
        /// Layout dirty flag set by width, position and header clicks; cleared on column rebuild
        /// and preference load; read by Dispose.
        /// </summary>
        public bool columnsChanged = false;
        /// <summary>
        /// The NAME column given the image editor, or null; also compared by reference in
        /// OnCustomColumnSort.
        /// </summary>
        protected GridColumn imageColumn = null;
        /// <summary>
        /// Protected switch allowing the right-click menu outside data rows; nothing in this class
        /// sets it to true.
        /// </summary>
        protected bool enableEmptyRowMenus = false;

        /// <summary>
        /// Shared by all instances and all threads; see GetValue for how entries are filled.
        /// </summary>
        private static ConcurrentDictionary<string, IRendererEx> RendererCache = new ConcurrentDictionary<string, IRendererEx>();

        public DataDrivenGridView()
        {
            // Must run first: CustomInitializeComponent dereferences the grid control and view
            // created here.
            InitializeComponent();
            CustomInitializeComponent();
        }

        private static int PreferenceVersion = 2;

        private void CustomInitializeComponent()
        {
            dataDrivenGridControl.LookAndFeel.SkinName = LookAndFeel.SkinName;
            dataDrivenGridControl.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            dataDrivenGridControl.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;

            dataDrivenGridView.OptionsView.ColumnAutoWidth = false;
            dataDrivenGridView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
            dataDrivenGridView.SelectionChanged += new SelectionChangedEventHandler(OnGridViewSelectionChanged);
            dataDrivenGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            dataDrivenGridView.MouseDown += new MouseEventHandler(OnDataDrivenGridViewMouseDown);
            dataDrivenGridView.MouseMove += new MouseEventHandler(OnDataDrivenGridViewMouseMove);
            dataDrivenGridView.MouseUp += new MouseEventHandler(OnDataDrivenGridViewMouseUp);
            dataDrivenGridView.KeyDown += new KeyEventHandler(OnDataDrivenGridViewKeyDown);
            dataDrivenGridView.StartGrouping += new EventHandler(OnStartColumnGrouping);
            dataDrivenGridView.CustomColumnGroup += new CustomColumnSortEventHandler(OnCustomColumnGroup);
            dataDrivenGridView.CustomColumnSort += new CustomColumnSortEventHandler(OnCustomColumnSort);
            dataDrivenGridView.ColumnPositionChanged += new EventHandler(OnColumnPositionChanged);
            dataDrivenGridView.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(OnColumnWidthChanged);
        }

        /// <summary>
        /// With a null data source the next DataDrivenInfos assignment adds rows rather than
        /// updating them.
        /// </summary>
        public void Clear()
        {
            dataDrivenGridControl.DataSource = null;
        }

        /// <summary>
        /// Appends the model's name attribute first, then every attribute that has an attribute
        /// group and a UI control class, to the existing attributeModels list and rebuilds the
        /// columns. Nothing is cleared first, so calling it twice adds the models again. An unknown
        /// model ID changes nothing.
        /// </summary>
        public void InitializeStandardColumns(string modelId)
        {
            IDataDrivenModel model = DDMdlCache.Instance.GetModel(modelId);
            if (model == null)
            {
                return;
            }

            IDataDrivenAttributeModel nameAttribute = EntityUtil.GetAttribute(KnownEntityAttributeRoles.NAME, model, false);
            if ( nameAttribute != null )
            {
                attributeModels.Add(nameAttribute);
            }
            foreach (IDataDrivenAttributeModel attribute in model.AttributeModels)
            {
                if (attribute == nameAttribute)
                {
                    continue;
                }
                if (string.IsNullOrEmpty(attribute.AttributeGroup) || attribute.UiControl == null || string.IsNullOrEmpty(attribute.UiControl.ClassName))
                {
                    continue;
                }

                attributeModels.Add(attribute);
            }
            AttributeModels = attributeModels;
        }

        /// <summary>
        /// Case-insensitive match on field name; returns the first match or null.
        /// </summary>
        public GridColumn GetColumn(string fieldName)
        {
            foreach (GridColumn col in dataDrivenGridView.Columns)
            {
                if (String.Compare(fieldName, col.FieldName, true) == 0)
                {
                    return col;
                }
            }

            return null;
        }

        #region Overrides

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            if (usePreferences)
            {
                // Restoring the saved layout may fire the width and position handlers, so the flag
                // is reset to keep that from counting as a user change to save.
                dataDrivenGridView.LoadPreferences(this.Name);
                columnsChanged = false;
            }
        }

        /// <summary>
        /// Group comparer: dates compare by the start of their month, so 3 March and 28 March fall
        /// in one group; strings and the fallback ignore case; null becomes an empty string. Mixed
        /// types such as an int and a long use the string fallback.
        /// </summary>
        private void OnCustomColumnGroup(object sender, CustomColumnSortEventArgs e)
        {
            if( e.Value1 is DateTime && e.Value2 is DateTime )
            {
                e.Result = DateTimeUtil.StartOfMonth(((DateTime)e.Value1)).Date.CompareTo(DateTimeUtil.StartOfMonth(((DateTime)e.Value2)).Date);
            }
            else if (e.Value1 is string && e.Value2 is string)
            {
                e.Result = (e.Value1 as string).ToLower().CompareTo((e.Value2 as string).ToLower());
            }
            else if ( e.Value1 is bool && e.Value2 is bool )
            {
                e.Result = ((bool)e.Value1).CompareTo((bool)e.Value2);

            }
            else if (e.Value1 is int && e.Value2 is int)
            {
                e.Result = ((int)e.Value1).CompareTo((int)e.Value2);
            }
            else
            {
                string value1 = e.Value1 == null ? String.Empty : e.Value1.ToString();
                string value2 = e.Value2 == null ? String.Empty : e.Value2.ToString();
                e.Result = String.Compare(value1, value2, true);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Keeps groupedColumns in step with the view: newly grouped columns lose sorting, columns
        /// no longer grouped get it back.
        /// </summary>
        private void OnStartColumnGrouping(object sender, EventArgs e)
        {
            List<GridColumn> oldColumns = new List<GridColumn>();
            foreach ( GridColumn column in groupedColumns)
            {
                if (!dataDrivenGridView.GroupedColumns.Contains(column))
                {
                    column.OptionsColumn.AllowSort = DefaultBoolean.True;
                    oldColumns.Add(column);
                }
            }

            foreach (GridColumn column in dataDrivenGridView.GroupedColumns)
            {
                if( !groupedColumns.Contains(column))
                {
                    column.OptionsColumn.AllowSort = DefaultBoolean.False;
                    groupedColumns.Add(column);
                }
            }

            // Removal happens after the loops because groupedColumns is being enumerated above.
            foreach( GridColumn column in oldColumns )
            {
                groupedColumns.Remove(column);
            }

        }

        private void OnColumnPositionChanged(object sender, EventArgs e)
        {
            columnsChanged = true;
            // The event is raised only when the sender is a column.
            if ( ColumnVisibleChanged != null && sender is GridColumn )
            {
                ColumnVisibleChanged(sender as GridColumn);
            }
        }
        private void OnColumnWidthChanged(object sender, DevExpress.XtraGrid.Views.Base.ColumnEventArgs e)
        {
            columnsChanged = true;
        }

        private void OnDataDrivenGridViewKeyDown(object sender, KeyEventArgs e)
        {
            // Key presses with nothing selected are not forwarded.
            List<IDataDrivenInfo> infos = SelectedDataDrivenInfos;
            if (infos.Count == 0)
            {
                return;
            }

            if ( RowKeyDown != null )
            {
                RowKeyDown(infos, e);
            }
        }
        /// <summary>
        /// Empty hook called just before the right-click menu is built, letting a subclass update
        /// commands for the current selection.
        /// </summary>
        protected virtual void BeforeMenuPopup()
        {

        }

        private void OnDataDrivenGridViewMouseUp(object sender, MouseEventArgs e)
        {
            // Uses the cursor position relative to this control rather than e.Location; a position
            // of exactly (0,0) is treated as invalid and ignored.
            Point pt = this.PointToClient(Cursor.Position);
            if (pt == Point.Empty)
            {
                return;
            }
            GridHitInfo hitInfo = dataDrivenGridView.CalcHitInfo(pt);
            // A mouse-up on a column header, such as after a drag or a sort click, marks the
            // layout as changed.
            if (hitInfo.InColumn)
            {
                columnsChanged = true;
            }

            // Any pending drag ends on release, before the menu checks below.
            dragging = Point.Empty;
            DateTime start = DateTime.Now;
            if (rightClickOptions == null)
            {
                return;
            }
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            if (!enableEmptyRowMenus && !hitInfo.InRow)
            {
                // Only allow in rows
                return;
            }

            BeforeMenuPopup();

            PopupMenu popupMenu = new PopupMenu();
            // Only WrapperMenuCommand entries are unwrapped into the popup; if none exist no menu
            // appears.
            foreach (System.Windows.Forms.MenuItem item in rightClickOptions.MenuItems)
            {
                if (item is WrapperMenuCommand)
                {
                    popupMenu.MenuCommands.Add((item as WrapperMenuCommand).MenuCommand);
                }
            }

            if (popupMenu.MenuCommands.Count != 0)
            {
                // The menu opens 5 pixels right and below the cursor, in screen coordinates.
                popupMenu.TrackPopup(this, this.PointToScreen(new System.Drawing.Point(pt.X+5, pt.Y+5)));
            }
        }

        /// <summary>
        /// Starts a drag once the pointer leaves a ±5 pixel box around the press point: from
        /// (100,50), moving to (106,50) starts it, while (105,55) does not.
        /// </summary>
        private void OnDataDrivenGridViewMouseMove(object sender, MouseEventArgs e)
        {
            if (dragging == Point.Empty)
            {
                return;
            }

            if (!(e.X <= dragging.X + 5 && e.X >= dragging.X - 5 && e.Y <= dragging.Y + 5 && e.Y >= dragging.Y - 5))
            {
                // Cleared before calling the handler so one press starts at most one drag.
                dragging = Point.Empty;
                if( dragAndDropHandler != null )
                {
                    try
                    {
                        dragAndDropHandler.BeginDrag(SelectedDataDrivenInfos);
                    }
                    catch (Exception) { }
                }
            }
        }

        private void OnDataDrivenGridViewMouseDown(object sender, MouseEventArgs e)
        {
            GridHitInfo hitInfo = dataDrivenGridView.CalcHitInfo(e.Location);
            // Presses outside data rows, such as on headers, never arm a drag.
            dragging = hitInfo.InRow ? e.Location : Point.Empty;
        }

        private void OnGridViewSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // Reads the selection at raise time, so subscribers get the infos currently selected.
            if (SelectionChanged != null)
            {
                SelectionChanged(SelectedDataDrivenInfos);
            }
        }

        /// <summary>
        /// The FieldValue hook wins whenever it returns true, even with a null value; otherwise the
        /// row computes the value itself.
        /// </summary>
        private object GetFieldValue(string fieldName, DataDrivenInfoGridRow row, bool sortValue=false )
        {
            object toReturn = null;
            if (fieldValue != null)
            {
                if (fieldValue.GetFieldValue(fieldName, row, ref toReturn, sortValue ))
                {
                    return toReturn;
                }
            }

            return row.GetFieldValue(fieldName);
        }

        /// <summary>
        /// Compares two rows by the string form of their sort values. Two empty values are equal,
        /// and a single empty value ranks after any non-empty one. Otherwise the column's unbound
        /// type chooses the comparison. If parsing throws, the error is logged and Handled is false
        /// so the grid orders that pair itself.
        /// </summary>
        protected void OnCustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            try
            {
                string value1 = string.Empty;
                string value2 = string.Empty;
                // Sort arguments give list source indexes, which index the binding list directly.
                DataDrivenInfoGridRow row = GetGridRowInfo(e.ListSourceRowIndex1);
                if (row != null)
                {
                    value1 = Convert.ToString(GetFieldValue(e.Column.FieldName, row, true));
                }

                row = GetGridRowInfo(e.ListSourceRowIndex2);
                if (row != null)
                {
                    value2 = Convert.ToString(GetFieldValue(e.Column.FieldName, row, true));
                }


                if (String.IsNullOrEmpty(value1) && String.IsNullOrEmpty(value2))
                {
                    e.Result = 0;
                }
                else if (!String.IsNullOrEmpty(value1) && !String.IsNullOrEmpty(value2))
                {
                    if (e.Column == imageColumn)
                    {
                        e.Result = string.Compare(value1, value2, true);
                    }
                    else if (e.Column.UnboundType == DevExpress.Data.UnboundColumnType.DateTime)
                    {
                        // Dates were turned into strings by Convert.ToString and are parsed back
                        // with the current culture.
                        e.Result = DateTime.Parse(value1).CompareTo(DateTime.Parse(value2));
                    }
                    else if (e.Column.UnboundType == DevExpress.Data.UnboundColumnType.Decimal)
                    {
                        e.Result = StringToDecimal(value1).CompareTo(StringToDecimal(value2));
                    }
                    else if (e.Column.UnboundType == DevExpress.Data.UnboundColumnType.Integer)
                    {
                        e.Result = StringToLong(value1).CompareTo(StringToLong(value2));
                    }
                    else
                    {
                        // Lower-casing plus an ignore-case compare makes "apple" and "Apple"
                        // equal.
                        e.Result = String.Compare(value1.ToLower(), value2.ToLower(), true);
                    }
                }
                else
                {
                    e.Result = String.IsNullOrEmpty(value1) ? 1 : -1;
                }

                e.Handled = true;
            }
            catch( Exception exception )
            {
                CMSLogger.Logger.Error(exception);
                e.Result = 0;
                e.Handled = false;
            }
        }

        /// <summary>
        /// Keeps only numeric characters and parses the rest, so signs and separators vanish:
        /// "-1,234" gives 1234, "abc" gives 0, and a digit run beyond long's range gives 0.
        /// </summary>
        public long StringToLong( string value)
        {
            StringBuilder numberBuilder = new StringBuilder();
            foreach( char c in value)
            {
                if (Char.IsNumber(c))
                {
                    numberBuilder.Append(c);
                }
            }

            if (numberBuilder.Length == 0)
            {
                return 0;
            }

            long longValue = 0;
            return long.TryParse(numberBuilder.ToString(), out longValue) ? longValue : 0;
        }

        /// <summary>
        /// Keeps numeric characters and dots only: "-12.50 EUR" gives 12.50, while "1.2.3" fails to
        /// parse and gives 0.
        /// </summary>
        public decimal StringToDecimal( string value )
        {
            StringBuilder numberBuilder = new StringBuilder();
            foreach (char c in value)
            {
                if (Char.IsNumber(c) || c == '.')
                {
                    numberBuilder.Append(c);
                }
            }

            if (numberBuilder.Length == 0)
            {
                return decimal.Zero;
            }

            decimal decimalValue = 0;
            return decimal.TryParse(numberBuilder.ToString(), out decimalValue) ? decimalValue : decimal.Zero;

        }

        /// <summary>
        /// Supplies every unbound cell; a row index that resolves to no row leaves the cell value
        /// unset.
        /// </summary>
        private void OnCustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            DataDrivenInfoGridRow row = GetGridRowInfo(e.ListSourceRowIndex);
            if (row != null)
            {
                e.Value = GetFieldValue(e.Column.FieldName, row, false);
            }
        }

        private void OnCustomDrawImageCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Runs only for NAME-role columns when an image factory exists, swapping the
            // placeholder icon for the factory's per-row image.
            if( imageFactory != null && columnModels.ContainsKey(e.Column) && EntityUtil.IsAttribute ( KnownDocumentAttributeRoles.NAME, columnModels[e.Column], false))
            {        
                BindingList<DataDrivenInfoGridRow> list = dataDrivenGridControl.DataSource as BindingList<DataDrivenInfoGridRow>;
                if (list == null )
                {
                    return;
                }
                GridCellInfo cellObject = e.Cell as GridCellInfo;
                // Converts the visible row handle to the binding list index before looking up the
                // row.
                int index = dataDrivenGridView.GetDataSourceRowIndex(e.RowHandle);
                DataDrivenInfoGridRow row = GetGridRowInfo(index);
                if ( row != null && cellObject != null && cellObject.ViewInfo is TextEditViewInfo )
                {
                    (cellObject.ViewInfo as TextEditViewInfo).ContextImage = CMSImageList.Instance.Icons.Images[imageFactory.ImageIndex(row.GetInfo())];
                }
            }
        }

        private void OnRowClicked(object sender, RowClickEventArgs e)
        {
            Point pt = this.PointToClient(Cursor.Position);
            if (pt == Point.Empty)
            {
                return;
            }

            GridHitInfo hitInfo = dataDrivenGridView.CalcHitInfo(pt);
            // Clicks on group rows, outside rows or on an invalid handle are ignored.
            if ( ! ( hitInfo.InRow && !hitInfo.InGroupRow ) || hitInfo.RowHandle == -1)
            {
                return;
            }

            // Stored for the double-click handler, which has no row argument of its own.
            focusedRow = (sender as GridView).GetRow(e.RowHandle) as DataDrivenInfoGridRow;
            if (focusedRow == null)
            {
                return;
            }

            try
            {
                // The wait cursor covers the subscriber's work and is restored in finally even if
                // it throws.
                Cursor.Current = Cursors.WaitCursor;
                if (RowSingleClicked != null)
                {
                    RowSingleClicked(new List<IDataDrivenInfo>() { focusedRow.GetInfo() });
                }
            }
            catch ( Exception exception ) 
            {
                CMSLogger.Logger.Error(exception);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Relies on focusedRow set by the RowClick of the same double-click; the hit test only
        /// checks that the cursor is on a data row.
        /// </summary>
        private void OnFocusedRowDoubleClicked(object sender, EventArgs e)
        {
            Point pt = this.PointToClient(Cursor.Position);
            if (pt == Point.Empty)
            {
                return;
            }

            GridHitInfo hitInfo = dataDrivenGridView.CalcHitInfo(pt);
            if (!(hitInfo.InRow && !hitInfo.InGroupRow) || hitInfo.RowHandle == -1)
            {
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (RowDoubleClicked != null)
                {
                    RowDoubleClicked(new List<IDataDrivenInfo>() { focusedRow.GetInfo() });
                }
            }
            catch (Exception exception )
            {
                CMSLogger.Logger.Error(exception);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Clears all sorting and applies the order to the first column whose field name matches
        /// case-insensitively; with no match the grid ends unsorted.
        /// </summary>
        public virtual void Sort(string fieldName, ColumnSortOrder sortOrder)
        {
            dataDrivenGridView.BeginSort();
            dataDrivenGridView.ClearSorting();
            foreach (GridColumn col in dataDrivenGridView.Columns)
            {
                if (String.Compare(col.FieldName, fieldName, true) == 0)
                {
                    col.SortOrder = sortOrder;
                    break;
                }
            }
            dataDrivenGridView.EndSort();
        }

        /// <summary>
        /// Finds or adds a column for field and stores values keyed by info ID into the matching
        /// rows; rows whose IDs are absent are left alone. A data source must already be attached.
        /// </summary>
        public virtual GridColumn SetFieldValues(string field, string caption, DevExpress.Data.UnboundColumnType type, Dictionary<int, object> values)
        {
            GridColumn colVal = null;
            foreach (GridColumn col in dataDrivenGridView.Columns)
            {
                if (String.Compare(col.FieldName, field, true) == 0)
                {
                    colVal = col;
                    break;
                }
            }

            if (colVal == null)
            {
                colVal = dataDrivenGridView.Columns.AddField(field);
                colVal.Caption = caption;
                colVal.UnboundType = type;
                colVal.Visible = true;
                // Adding a column clears any existing sort.
                dataDrivenGridView.ClearSorting();
            }

            List<DataDrivenInfoGridRow> rows = new List<DataDrivenInfoGridRow>(dataDrivenGridControl.DataSource as BindingList<DataDrivenInfoGridRow>);
            foreach (DataDrivenInfoGridRow row in rows)
            {
                IDataDrivenInfo info = row.GetInfo();
                if (!values.ContainsKey(info.ID))
                {
                    continue;
                }

                // Names that are not attributes of the info land in the row's side dictionary,
                // where GetValue reads them back.
                row.SetFieldValue(field, values[info.ID]);
            }

            return colVal;
        }

        /// <summary>
        /// Edits a copy of the first selected info in a dialog and then copies each changed
        /// attribute named in CommonAttributeModelNames to every selected info other than the
        /// dialog's own object. Cancel or an empty selection changes nothing.
        /// </summary>
        public virtual void EditSelectedDataDrivenInfos(List<string> attributeSubset)
        {
            List<IDataDrivenInfo> infos = SelectedDataDrivenInfos;
            if (infos.Count == 0)
            {
                return;
            }

            DataDrivenForm dialog = new DataDrivenForm();
            dialog.AttributeSubset = attributeSubset;
            // The dialog works on a deep copy so cancelling leaves the selected info untouched.
            dialog.DataDrivenInfo = EntityUtil.DeepCopy<IDataDrivenInfo>(infos[0]);
            dialog.StartPosition = FormStartPosition.CenterScreen;
            dialog.WarnOnClose = CMSConfigurationSettings.GetConfigBoolean("cms.ddform.warnonclose", false);
            dialog.AcceptText = "OK";
            if (dialog.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            IDataDrivenInfo editDataDrivenInfo = dialog.DataDrivenInfo;

            foreach (IDataDrivenAttribute attribute in editDataDrivenInfo.Attributes)
            {
                // Only attributes that are both shared and marked dirty are copied.
                if (!EntityUtil.IsAttribute(CommonAttributeModelNames, attribute, false) || !attribute.IsDirty)
                {
                    continue;
                }

                foreach( IDataDrivenInfo info in infos )
                {
                    if ( info == editDataDrivenInfo)
                    {
                        continue;
                    }

                    IDataDrivenAttribute attr = EntityUtil.GetAttribute(attribute.Model.Name, info);
                    if ( attr != null )
                    {
                        attr.Value = attribute.Value;
                    }
                }
            }

            // A data source is attached whenever rows were selected, so this goes through
            // UpdateDataDrivenInfos and raises Updated.
            DataDrivenInfos = infos;
        }

        /// <summary>
        /// Merges infos into the rows by ID: existing rows get the new info in place, keeping their
        /// position and side values; unknown IDs are appended in input order. Returns true only
        /// when at least one row was added.
        /// </summary>
        public virtual bool AddDataDrivenInfos(List<IDataDrivenInfo> infos)
        {
            // Saved and restored at the end so that reloading data is not counted as a layout
            // change to save.
            bool columnOrderChanged = columnsChanged;
            Dictionary<int, DataDrivenInfoGridRow> dict = new Dictionary<int, DataDrivenInfoGridRow>();

            List<DataDrivenInfoGridRow> rows = new List<DataDrivenInfoGridRow>();
            if ( dataDrivenGridControl.DataSource != null )
            {
                rows = new List<DataDrivenInfoGridRow>(dataDrivenGridControl.DataSource as BindingList<DataDrivenInfoGridRow>);
            }
            foreach ( DataDrivenInfoGridRow row in rows )
            {
                dict[row.GetInfo().ID] = row;
            }
            bool firstRow = rows.Count == 0;

            List<IDataDrivenInfo> addedInfos = new List<IDataDrivenInfo>();
            foreach (IDataDrivenInfo info in infos)
            {
                // dict is not updated in this loop, so two new infos sharing an ID both become
                // rows.
                if ( dict.ContainsKey(info.ID))
                {
                    dict[info.ID].SetInfo(info);
                }
                else
                {
                    addedInfos.Add(info);
                }
            }

            for (int i=0; i<addedInfos.Count; i++ )
            {
                rows.Add( new DataDrivenInfoGridRow(addedInfos[i]));
            }

            SetDataSource(rows,true);

            if (addedInfos.Count > 0 && Added != null )
            {
                // Added receives the whole input list, including infos that only updated existing
                // rows.
                Added(infos);
            }
            // Groups are collapsed only when a grouped grid is filled for the first time, so later
            // additions keep the user's expanded state.
            if ( dataDrivenGridView.GroupCount > 0 && rows.Count > 0 && firstRow )
            {
                dataDrivenGridView.CollapseAllGroups();
            }
            columnsChanged = columnOrderChanged;
            return addedInfos.Count > 0;
        }

        /// <summary>
        /// Replaces the info of the first row with each incoming ID and ignores unknown IDs;
        /// Updated gets only the infos that matched. Returns false with no data source or no match.
        /// </summary>
        public virtual bool UpdateDataDrivenInfos(List<IDataDrivenInfo> infos)
        {
            if (dataDrivenGridControl.DataSource == null)
            {
                return false;
            }

            List<DataDrivenInfoGridRow> rows = new List<DataDrivenInfoGridRow>(dataDrivenGridControl.DataSource as BindingList<DataDrivenInfoGridRow>);
            List<IDataDrivenInfo> updatedInfos = new List<IDataDrivenInfo>();
            foreach (IDataDrivenInfo info in infos)
            {
                for ( int i=0; i<rows.Count; i++)
                {
                    DataDrivenInfoGridRow row = rows[i];
                    IDataDrivenInfo rowInfo = row.GetInfo();
                    if ( rowInfo.ID == info.ID)
                    {
                        row.SetInfo(info);
                        updatedInfos.Add(info);
                        break;
                    }
                }
            }

            if (updatedInfos.Count > 0)
            {
                UpdateDataSource(rows, true);
                if (Updated != null)
                {
                    Updated(updatedInfos);
                }
            }

            return updatedInfos.Count > 0;
        }

        /// <summary>
        /// Runs on the UI thread either way: from another thread it invokes _UpdateDataSource,
        /// which only refreshes the view, and on the UI thread it rebuilds the binding list through
        /// _SetDataSource.
        /// </summary>
        private void UpdateDataSource ( List<DataDrivenInfoGridRow> rows, bool maintainSelection )
        {
            if ( dataDrivenGridControl.InvokeRequired )
            {
                dataDrivenGridControl.Invoke(new ThreadSafeSetDataSource(_UpdateDataSource), rows, maintainSelection);
            }
            else
            {
                _SetDataSource(rows, maintainSelection);
            }
        }

        /// <summary>
        /// Ignores its arguments; rows were changed in place, so refreshing makes the grid re-read
        /// their unbound values.
        /// </summary>
        private void _UpdateDataSource(List<DataDrivenInfoGridRow> dataSource, bool v)
        {
            dataDrivenGridView.BeginUpdate();
            dataDrivenGridView.RefreshData();
            dataDrivenGridView.EndUpdate();
        }

        private delegate void ThreadSafeSetDataSource(List<DataDrivenInfoGridRow> rows, bool maintainSelection);
        /// <summary>
        /// Control.Invoke waits for the UI thread, so the new data source is in place when this
        /// returns.
        /// </summary>
        protected void SetDataSource(List<DataDrivenInfoGridRow> rows, bool maintainSelection)
        {
            if (dataDrivenGridControl.InvokeRequired)
            {
                dataDrivenGridControl.Invoke(new ThreadSafeSetDataSource(_SetDataSource), rows, maintainSelection);
            }
            else
            {
                _SetDataSource(rows, maintainSelection);
            }
        }

        /// <summary>
        /// Replaces the data source with a new BindingList over rows and, when asked, reselects the
        /// previously selected row handles. Handles are positions, so after rows are added or
        /// removed the same handle can select a different row; handles at or beyond rows.Count are
        /// skipped, and focus goes to the first old handle.
        /// </summary>
        private void _SetDataSource(List<DataDrivenInfoGridRow> rows, bool maintainSelection)
        {
            try
            {
                // Locks on the view object; EndUpdate runs in finally so the view resumes painting
                // even after an error.
                lock (dataDrivenGridView)
                {
                    dataDrivenGridView.BeginUpdate();
                    int[] orginalSelection = dataDrivenGridView.GetSelectedRows();
                    dataDrivenGridControl.DataSource = new BindingList<DataDrivenInfoGridRow>(rows);
                    if (maintainSelection && orginalSelection.Length > 0)
                    {
                        dataDrivenGridView.ClearSelection();
                        foreach (int handle in orginalSelection)
                        {
                            if (rows.Count <= handle)
                            {
                                continue;
                            }

                            dataDrivenGridView.SelectRow(handle);
                            dataDrivenGridView.MakeRowVisible(handle);
                        }
                        dataDrivenGridView.FocusedRowHandle = orginalSelection[0];
                    }
                }
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);
            }
            finally
            {
                dataDrivenGridView.EndUpdate();
            }
        }

        /// <summary>
        /// Removes every row whose ID matches any given info, rebuilds the list and raises Removed
        /// with the input list. Returns false with no data source or no match.
        /// </summary>
        public virtual bool RemoveDataDrivenInfos(List<IDataDrivenInfo> infos)
        {
            if (dataDrivenGridControl.DataSource == null)
            {
                return false;
            }

            List<DataDrivenInfoGridRow> rows = new List<DataDrivenInfoGridRow>(dataDrivenGridControl.DataSource as BindingList<DataDrivenInfoGridRow>);
            List<DataDrivenInfoGridRow> removedRows = new List<DataDrivenInfoGridRow>();
            foreach (DataDrivenInfoGridRow gridRow in rows)
            {
                foreach (IDataDrivenInfo info in infos)
                {
                    if (gridRow.GetInfo().ID == info.ID)
                    {
                        removedRows.Add(gridRow);
                        break;
                    }
                }
            }

            if (removedRows.Count > 0)
            {
                foreach (DataDrivenInfoGridRow row in removedRows)
                {
                    rows.Remove(row);
                }

                // Selection is restored by handle, so after removal it may land on the rows that
                // moved up.
                SetDataSource(rows, true);
                if (Removed != null)
                {
                    Removed(infos);
                }
            }

            return removedRows.Count > 0;
        }

        /// <summary>
        /// Drops all rows without raising Removed.
        /// </summary>
        public virtual void RemoveDataDrivenInfos()
        {
            dataDrivenGridControl.DataSource = null;
        }

        #endregion

        /// <summary>
        /// Despite the parameter name, callers pass binding list indexes. Negative values or no
        /// data source give null, and indexes past the end yield null, either directly or through
        /// the logged exception. Each call copies the whole list.
        /// </summary>
        protected DataDrivenInfoGridRow GetGridRowInfo(int rowHandle)
        {
            if (rowHandle < 0)
            {
                return null;
            }

            if (dataDrivenGridControl.DataSource == null)
            {
                return null;
            }

            List<DataDrivenInfoGridRow> list = new List<DataDrivenInfoGridRow>(dataDrivenGridControl.DataSource as BindingList<DataDrivenInfoGridRow>);
            try
            {
                return rowHandle > list.Count ? null : list[rowHandle];
            }
            catch (Exception exception)
            {
                CMSLogger.Logger.Error(exception);
                return null;
            }
        }

        /// <summary>
        /// Saves the column layout only when preferences are enabled and the layout was changed
        /// since loading or the last column rebuild.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if ( usePreferences && columnsChanged )
            {
                dataDrivenGridView.SavePreferences(this.Name);
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The grid whose DataSource binding list is the single store of rows that every method
        /// reads and replaces.
        /// </summary>
        protected GridControl dataDrivenGridControl = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dataDrivenGridControl = new DevExpress.XtraGrid.GridControl();
            this.dataDrivenGridView = new CMS.Ui.Forms.DataDriven.PreferenceGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataDrivenGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataDrivenGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // dataDrivenGridControl
            // 
            this.dataDrivenGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataDrivenGridControl.Location = new System.Drawing.Point(0, 0);
            this.dataDrivenGridControl.MainView = this.dataDrivenGridView;
            this.dataDrivenGridControl.Name = "dataDrivenGridControl";
            this.dataDrivenGridControl.Size = new System.Drawing.Size(575, 377);
            this.dataDrivenGridControl.TabIndex = 0;
            this.dataDrivenGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.dataDrivenGridView});
            // 
            // dataDrivenGridView
            // 
            this.dataDrivenGridView.GridControl = this.dataDrivenGridControl;
            this.dataDrivenGridView.Name = "dataDrivenGridView";
            this.dataDrivenGridView.OptionsDetail.EnableDetailToolTip = true;
            this.dataDrivenGridView.RowClick += new RowClickEventHandler(OnRowClicked);
            this.dataDrivenGridView.DoubleClick += new EventHandler(OnFocusedRowDoubleClicked);
            this.dataDrivenGridView.CustomUnboundColumnData += new CustomColumnDataEventHandler(OnCustomUnboundColumnData);
            this.dataDrivenGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(OnCustomDrawImageCell);
            this.dataDrivenGridView.CustomColumnSort += new CustomColumnSortEventHandler(OnCustomColumnSort);
            // 
            // EntityContextControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataDrivenGridControl);
            this.Name = "EntityContextControl";
            this.Size = new System.Drawing.Size(575, 377);
            ((System.ComponentModel.ISupportInitialize)(this.dataDrivenGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataDrivenGridView)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
