/*
 * Lets a user build an approval condition in a DevExpress filter editor and turns it into two
 * strings: the editor's own filter text, kept for reloading, and a LINQ-style expression that the
 * approvable controller validates. SetCondition builds hidden grid columns from the controller's
 * approvable type, passes them to the filter control, and then restores an earlier filter text. On
 * Save, the criteria tree is translated and validated, its decimal values are rewritten as
 * two-place strings, and both results are stored before the view closes. The caller then copies
 * the stored pair into a stream or step through SetResultConditionString.
 */
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain.DataTypes;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using SelbeRa.SmartClient.Accounting.Interface.Services;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.FilterEditor;
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace LANBEREX.SmartClient.Accounting.Views.ApprovalSetupView;

[Microsoft.Practices.CompositeUI.SmartParts.SmartPartAttribute]
public partial class ApprovalFilterView : BaseView
{
    /// <summary>
    /// Set only by SetCondition. The save handler and the decimal check in GenerateLinqCondition
    /// use it, so SetCondition must run before Save is clicked.
    /// </summary>
    private IApprovableUIController _approvableUIController;

    /// <summary>
    /// Both results are seeded by SetCondition with the incoming values. If Save never succeeds,
    /// SetResultConditionString writes back what was passed in.
    /// </summary>
    string _conditionLinqResult = string.Empty;
    string _rawConditionResult = string.Empty;

    public ApprovalFilterView()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// Only properties marked with ApprovalConditionAttribute become filter columns. The
    /// attribute's DisplayName becomes the caption and its Description the tooltip. If a property
    /// has no attribute instance, the null-conditional leaves the caption null.
    /// </summary>
    public void SetCondition(IApprovableUIController approvableUIController, string rawCondition, string condition)
    {
        _rawConditionResult = rawCondition;
        _conditionLinqResult = condition;
        _approvableUIController = approvableUIController;

        var properties = approvableUIController.ApprovableType.GetProperties().Where(prop => Attribute.IsDefined(prop, typeof(ApprovalConditionAttribute)));
        var datasource = new BindingSource();
        // The BindingSource is given the type, not a list, so the hidden grid has a schema for its
        // columns without any rows.
        datasource.DataSource = approvableUIController.ApprovableType;
        dataSourceGridControl.DataSource = datasource;

        // The columns are cleared first so that repeated calls do not add duplicate columns.
        dataSourceGridView.Columns.Clear();
        foreach (PropertyInfo property in properties)
        {
            var col = new GridColumn();
            col.Name = property.Name;
            col.FieldName = property.Name;
            col.Caption = ((ApprovalConditionAttribute)property.GetCustomAttributes(typeof(ApprovalConditionAttribute), false).FirstOrDefault())?.DisplayName;
            col.ToolTip = ((ApprovalConditionAttribute)property.GetCustomAttributes(typeof(ApprovalConditionAttribute), false).FirstOrDefault())?.Description;
            dataSourceGridView.Columns.Add(col);
        }

        // The filter columns come from the grid view's columns. The editor therefore offers only
        // the attributed properties, under their captions.
        var columns = new ViewFilterColumnCollection(dataSourceGridView);
        conditionFilterControl.SetFilterColumnsCollection(columns);
        // The raw text is applied after the columns are set so its field names can resolve against
        // them.
        conditionFilterControl.FilterString = rawCondition;
    }

    private void saveSimpleButton_Click(object sender, EventArgs e)
    {
        // The LINQ text is generated before the decimals are converted at 205, so it sees the
        // decimal values rather than their string form.
        var linqCondition = GenerateLinqCondition(conditionFilterControl.FilterCriteria);
        // An empty filter gives an empty string. It skips validation and is saved as an empty
        // condition.
        if(!string.IsNullOrWhiteSpace(linqCondition))
        {
            if(!_approvableUIController.ValidateCondition(linqCondition, out var validationMessage))
            {
                // On failure the method returns before the results are touched, and the view stays
                // open.
                MessageBox.Show($"Invalid condition. Review the filters and try again.", "Invalid Condition", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
        }

        ConvertDecimalRightHandOperatorsToString(conditionFilterControl.FilterCriteria);
        _rawConditionResult = conditionFilterControl.FilterString;
        _conditionLinqResult = linqCondition;
        CloseView();
    }

    /// <summary>
    /// Handles one level of grouping only. A single clause is wrapped in a group, and a null
    /// criteria gives an empty string. Each operand is emitted followed by the group's joiner, and
    /// the trailing joiner is trimmed at the end. For example, Amount &gt; 100 And Name = 'X'
    /// becomes Amount &gt; 100 &amp;&amp; Name == "x".
    /// </summary>
    string GenerateLinqCondition(CriteriaOperator filterCriteria)
    {
        GroupOperator group = null;
        if (filterCriteria is BinaryOperator || filterCriteria is FunctionOperator || filterCriteria is UnaryOperator)
        {
            group = new GroupOperator(filterCriteria);
        }
        else
        {
            group = (GroupOperator)filterCriteria;
        }


        var condition = "";
        if (group.ReferenceEqualsNull()) { return condition; }

        // Only the top-level group's type picks the joiner. Or becomes ||, and every other group
        // type becomes &&.
        var linqOperator = group.OperatorType == GroupOperatorType.Or ? "||" : "&&";

        Func<Object, Object> formatString = o =>
        {
            if (o is string)
            {
                // The quotes and the value are lower-cased together, so 'Smith' becomes "smith".
                return $"\"{o}\"".ToLower();
            }
            else if(o is decimal)
            {
                return $"{o}";
            }
            else
            {
                return o;
            }

        };
        foreach (CriteriaOperator op in group.Operands)
        {
            String propertyName;
            String linqOperation;
            Object rightSide;

            if (op is BinaryOperator)
            {
                var bop = op as BinaryOperator;
                propertyName = (bop.LeftOperand as OperandProperty).PropertyName;
                linqOperation = GetLinqBinaryOperator(bop.OperatorType);
                rightSide = formatString((bop.RightOperand as OperandValue).Value);
                // The converted decimals come back as strings, for example "100.00" after a
                // reload. When the property is not itself a string and the text parses, the value
                // is emitted unquoted: Amount == 100.00 instead of Amount == "100.00".
                if((bop.RightOperand as OperandValue).Value is string 
                    && _approvableUIController.ApprovableType.GetProperty(propertyName)?.PropertyType != typeof(string)
                    && decimal.TryParse((string)(bop.RightOperand as OperandValue).Value, out var decimalRightHand))
                {
                    rightSide = formatString(decimalRightHand);
                }
                condition += $"{propertyName} {linqOperation} {rightSide} {linqOperator} ";
            }
            else if (op is UnaryOperator)
            {
                var uop = op as UnaryOperator;
                var unaryOperator = GetLinqUnaryOperator(uop.OperatorType);

                // The negated operand is reparsed and used only if it is a function. For example,
                // Not Contains([Name], 'a') gives !Name.Contains("a"). A non-function operand adds
                // nothing.
                var uopFunction = CriteriaOperator.Parse(uop.Operand.ToString()) as FunctionOperator;
                if (uopFunction != null)
                {
                    propertyName = ((OperandProperty)(uopFunction.Operands.OfType<OperandProperty>().First())).PropertyName;
                    // The enum name becomes the method name, so Contains or StartsWith maps
                    // directly to the string method of that name.
                    linqOperation = uopFunction.OperatorType.ToString();
                    rightSide = formatString((uopFunction.Operands.OfType<OperandValue>().First()).Value);
                    condition += $"{unaryOperator}{propertyName}.{linqOperation}({rightSide}) {linqOperator} ";
                }
            }
            else if (op is FunctionOperator)
            {
                var fop = op as FunctionOperator;
                propertyName = ((OperandProperty)(fop.Operands.OfType<OperandProperty>().First())).PropertyName;
                linqOperation = fop.OperatorType.ToString();
                rightSide = formatString((fop.Operands.OfType<OperandValue>().First()).Value);
                condition += $"{propertyName}.{linqOperation}({rightSide}) {linqOperator} ";
            }
            else
            {
                // Any other operand kind, including a nested group, throws.
                throw new NotImplementedException();
            }
        }

        // After Trim, the text ends with the joiner. TrimEnd strips those characters, so "A == 1
        // && " becomes "A == 1 ".
        return condition.Trim().TrimEnd(linqOperator.ToCharArray());
    }

    /// <summary>
    /// Rewrites the decimal right-hand values of top-level binary clauses as strings with two
    /// decimal places, for example 12.5 becomes "12.50". Save calls it before reading FilterString.
    /// </summary>
    void ConvertDecimalRightHandOperatorsToString(CriteriaOperator filterCriteria)
    {
        GroupOperator group = null;
        if (filterCriteria is BinaryOperator || filterCriteria is FunctionOperator || filterCriteria is UnaryOperator)
        {
            group = new GroupOperator(filterCriteria);
        }
        else
        {
            group = (GroupOperator)filterCriteria;
        }

        if (group?.Operands != null)
        {
            foreach (CriteriaOperator op in group.Operands)
            {
                if (op is BinaryOperator)
                {
                    var bop = op as BinaryOperator;
                    if((bop.RightOperand as OperandValue).Value is decimal)
                    {
                        var decimalRightHand = (decimal)(bop.RightOperand as OperandValue).Value;
                        (bop.RightOperand as OperandValue).Value = decimalRightHand.ToString("0.00"); //.00 because linq and guis decimal calculations on floats have rounding issues
                    }
                }

                
            }
        }


    }
    /// <summary>
    /// Only Not is mapped. Every other unary type throws.
    /// </summary>
    string GetLinqUnaryOperator(UnaryOperatorType operatorType)
    {
        switch (operatorType)
        {
            case UnaryOperatorType.Not:
                return "!";

            default:
                break;
        }

        throw new NotImplementedException();
    }

    /// <summary>
    /// Maps the six comparison operators. Any other binary type, such as Like, throws.
    /// </summary>
    string GetLinqBinaryOperator(BinaryOperatorType operatorType)
    {
        switch (operatorType)
        {
            case BinaryOperatorType.Equal:
                return "==";

            case BinaryOperatorType.NotEqual:
                return "!=";

            case BinaryOperatorType.Greater:
                return ">";

            case BinaryOperatorType.GreaterOrEqual:
                return ">=";

            case BinaryOperatorType.Less:
                return "<";

            case BinaryOperatorType.LessOrEqual:
                return "<=";

            default:
                break;
        }

        throw new NotImplementedException();
    }

    /// <summary>
    /// Called after the view closes to copy the stored LINQ and raw strings onto the selected
    /// stream. The overload below does the same for a step.
    /// </summary>
    internal void SetResultConditionString(UIApprovalStream selected)
    {
        selected.Condition = _conditionLinqResult;
        selected.RawCondition = _rawConditionResult;
    }
    internal void SetResultConditionString(UIApprovalStep selected)
    {
        selected.Condition = _conditionLinqResult;
        selected.RawCondition = _rawConditionResult;
    }

    private void conditionFilterControl_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
    {
        // A condition can name only the approvable type's condition columns.
        foreach (var item in e.Menu.Items.Cast<DevExpress.Utils.Menu.DXMenuItem>()
                     .Where(i => !conditionFilterControl.FilterColumns.Any(c => c.ColumnCaption == i.Caption || c.FieldName == i.Caption)).ToList())
        {
            // The items to drop are gathered with ToList first, so the menu collection is not
            // changed while it is being enumerated. A menu item is kept if its caption matches a
            // column's caption or field name.
            e.Menu.Items.Remove(item);
        }
    }

    private void conditionFilterControl_FilterChanged(object sender, FilterChangedEventArgs e)
    {
        // Only clause nodes are handled; group nodes are ignored.
        if(e.CurrentNode is ClauseNode node)
        {
            //when changing a fields value, switch the operator to contains for role membership content
            //  and to equals for other string content; a user can override the operator if they choose
            if (e.Action == FilterChangedAction.NodeChangedAndValidate || e.Action == FilterChangedAction.OperandChangedAndValidate)
            {
                // The match is on the caption text, so a change to these attribute display names
                // stops the switch to Contains.
                if (conditionFilterControl.FilterColumns[node.FirstOperand.PropertyName].ColumnCaption == "Acting Person Role Membership" 
                    || conditionFilterControl.FilterColumns[node.FirstOperand.PropertyName].ColumnCaption == "Edited by Role Membership (edited the invoice)")
                {
                    node.Operation = ClauseType.Contains;
                }
                else if (conditionFilterControl.FilterColumns[node.FirstOperand.PropertyName].ColumnType == typeof(string))
                {
                    node.Operation = ClauseType.Equals;
                }
            }
        }
    }
}
