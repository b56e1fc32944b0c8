// Stand-in for DevExpress (DevExpress.XtraEditors, DevExpress.XtraEditors.Filtering,
// DevExpress.Data.Filtering.Helpers): the filter editor. It holds a filter (FilterCriteria, or as text
// FilterString) over its columns; the user edits the filter as criteria text, and each edit that reads
// as criteria becomes the filter and raises FilterChanged. (The tree-of-conditions editor is not
// rebuilt.)
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.Data.Filtering.Helpers
{
    public enum ClauseType { Equals, DoesNotEqual, Greater, GreaterOrEqual, Less, LessOrEqual, Between, NotBetween, Contains, DoesNotContain, BeginsWith, EndsWith, Like, NotLike, IsNull, IsNotNull, AnyOf, NoneOf, IsNullOrEmpty, IsNotNullOrEmpty }
}

namespace DevExpress.XtraEditors.Filtering
{
    public class FilterColumn
    {
        public FilterColumn() { }
        public FilterColumn(string fieldName, string caption, Type columnType)
        {
            FieldName = fieldName; ColumnCaption = caption; ColumnType = columnType;
        }
        public string FieldName { get; set; }
        public string ColumnCaption { get; set; }
        public Type ColumnType { get; set; }
    }

    public class FilterColumnCollection : Collection<FilterColumn>
    {
        /// <summary>The column of a field, or null.</summary>
        public FilterColumn this[string fieldName] { get { return this.FirstOrDefault(c => c.FieldName == fieldName); } }
    }

    public abstract class Node { }

    /// <summary>One condition of the filter: a column, a comparison and its values.</summary>
    public class ClauseNode : Node
    {
        public OperandProperty FirstOperand { get; set; }
        public ClauseType Operation { get; set; }
        public Collection<CriteriaOperator> AdditionalOperands { get; } = new Collection<CriteriaOperator>();
    }

    public enum FilterChangedAction { RebuildWholeTree, AddNode, RemoveNode, FieldNameChange, OperationChange, ValueChanged, NodeChangedAndValidate, OperandChangedAndValidate }

    public class FilterChangedEventArgs : EventArgs
    {
        public FilterChangedEventArgs(FilterChangedAction action, Node currentNode) { Action = action; CurrentNode = currentNode; }
        public FilterChangedAction Action { get; private set; }
        public Node CurrentNode { get; private set; }
    }

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(DXPopupMenu menu, Node currentNode) { Menu = menu; CurrentNode = currentNode; }
        public DXPopupMenu Menu { get; private set; }
        public Node CurrentNode { get; private set; }
        public bool Cancel { get; set; }
    }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
}

namespace DevExpress.XtraEditors
{
    public delegate void FilterChangedEventHandler(object sender, FilterChangedEventArgs e);

    public class FilterControl : Control
    {
        readonly Label columnsLabel = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 34 };
        readonly TextBox criteriaBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical };
        FilterColumnCollection filterColumns = new FilterColumnCollection();
        CriteriaOperator filterCriteria;
        bool updating;

        public event FilterChangedEventHandler FilterChanged;
        public event PopupMenuShowingEventHandler PopupMenuShowing;

        public FilterControl()
        {
            Controls.Add(criteriaBox);
            Controls.Add(columnsLabel);
            criteriaBox.TextChanged += (s, e) => OnCriteriaTextChanged();
            criteriaBox.MouseUp += (s, e) => { if (e.Button == MouseButtons.Right) ShowColumnMenu(e.Location); };
        }

        public FilterColumnCollection FilterColumns { get { return filterColumns; } }
        /// <summary>
        /// This is only stored: with no tree of nodes here, it changes nothing shown, unlike
        /// DevExpress, where it sets the space between nodes.
        /// </summary>
        public int NodeSeparatorHeight { get; set; }

        public void SetFilterColumnsCollection(FilterColumnCollection columns)
        {
            filterColumns = columns ?? new FilterColumnCollection();
            columnsLabel.Text = string.Join(", ", filterColumns.Select(c => "[" + c.FieldName + "] " + c.ColumnCaption));
        }

        /// <summary>The filter; setting it shows it as text.</summary>
        public CriteriaOperator FilterCriteria
        {
            get { return filterCriteria; }
            set { filterCriteria = value; ShowCriteria(); OnFilterChanged(FilterChangedAction.RebuildWholeTree, null); }
        }

        /// <summary>The filter as criteria text.</summary>
        public string FilterString
        {
            get { return CriteriaOperator.ToString(filterCriteria); }
            set { FilterCriteria = CriteriaOperator.Parse(value); }
        }

        void ShowCriteria()
        {
            updating = true;
            criteriaBox.Text = CriteriaOperator.ToString(filterCriteria);
            criteriaBox.BackColor = SystemColors.Window;
            updating = false;
        }

        void OnCriteriaTextChanged()
        {
            if (updating) return;
            CriteriaOperator criteria;
            try { criteria = CriteriaOperator.Parse(criteriaBox.Text); }
            catch (FormatException) { criteriaBox.BackColor = Color.MistyRose; return; }
            criteriaBox.BackColor = SystemColors.Window;
            filterCriteria = criteria;
            // The node passed is a new ClauseNode for the first condition only and belongs to no
            // tree, so changing it alters nothing in the filter. DevExpress events pass nodes of
            // the control's own tree.
            var clause = FindClause(criteria);
            OnFilterChanged(clause != null ? FilterChangedAction.NodeChangedAndValidate : FilterChangedAction.RebuildWholeTree, clause);
        }

        /// <summary>The first condition of the filter, as a clause node (column, comparison, values).</summary>
        static ClauseNode FindClause(CriteriaOperator criteria)
        {
            var group = criteria as GroupOperator;
            if (group != null) return group.Operands.Select(FindClause).FirstOrDefault(c => c != null);
            var binary = criteria as BinaryOperator;
            if (binary != null && binary.LeftOperand is OperandProperty)
            {
                var node = new ClauseNode { FirstOperand = (OperandProperty)binary.LeftOperand, Operation = ToClause(binary.OperatorType) };
                node.AdditionalOperands.Add(binary.RightOperand);
                return node;
            }
            var function = criteria as FunctionOperator;
            if (function != null && function.Operands.Count > 0 && function.Operands[0] is OperandProperty)
            {
                var node = new ClauseNode { FirstOperand = (OperandProperty)function.Operands[0] };
                // Every function other than StartsWith and EndsWith, IsNullOrEmpty among them, is
                // reported as Contains here, whereas DevExpress gives it its own clause type.
                node.Operation = function.OperatorType == FunctionOperatorType.StartsWith ? ClauseType.BeginsWith
                    : function.OperatorType == FunctionOperatorType.EndsWith ? ClauseType.EndsWith : ClauseType.Contains;
                foreach (var operand in function.Operands.Skip(1)) node.AdditionalOperands.Add(operand);
                return node;
            }
            return null;
        }

        static ClauseType ToClause(BinaryOperatorType type)
        {
            switch (type)
            {
                case BinaryOperatorType.NotEqual: return ClauseType.DoesNotEqual;
                case BinaryOperatorType.Greater: return ClauseType.Greater;
                case BinaryOperatorType.GreaterOrEqual: return ClauseType.GreaterOrEqual;
                case BinaryOperatorType.Less: return ClauseType.Less;
                case BinaryOperatorType.LessOrEqual: return ClauseType.LessOrEqual;
                case BinaryOperatorType.Like: return ClauseType.Like;
                // Binary operators not listed, Equal among them, become Equals. Between and In
                // criteria give no clause at all in this stub, because FindClause reads only
                // binary and function operators, though DevExpress has Between and AnyOf clause
                // types.
                default: return ClauseType.Equals;
            }
        }

        protected virtual void OnFilterChanged(FilterChangedAction action, Node node)
        {
            FilterChanged?.Invoke(this, new FilterChangedEventArgs(action, node));
        }

        /// <summary>A right click offers the columns, inserting the chosen one's name into the text.</summary>
        void ShowColumnMenu(Point location)
        {
            var menu = new DXPopupMenu();
            foreach (var column in filterColumns)
            {
                var field = column.FieldName;
                menu.Items.Add(new DXMenuItem(column.ColumnCaption ?? field, (s, e) => criteriaBox.SelectedText = "[" + field + "]"));
            }
            var args = new PopupMenuShowingEventArgs(menu, FindClause(filterCriteria));
            PopupMenuShowing?.Invoke(this, args);
            if (!args.Cancel && menu.Items.Count > 0) menu.ShowPopup(criteriaBox, location);
        }
    }
}
