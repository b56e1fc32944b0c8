// Stand-in for DevExpress (DevExpress.Data): data kinds shared by editors and grids, master-detail list
// interfaces and the server-mode list interface.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Data.Filtering;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }

    public class DataController
    {
        readonly Func<IList> list;
        internal DataController(Func<IList> list) { this.list = list; }

        /// <summary>The row at a data source index; null past the list's end.</summary>
        public object GetListSourceRow(int listSourceRow)
        {
            var rows = list();
            return rows != null && listSourceRow >= 0 && listSourceRow < rows.Count ? rows[listSourceRow] : null;
        }
    }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs() : this(CollectionChangeAction.Refresh, int.MinValue) { }
        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow) { Action = action; ControllerRow = controllerRow; }
        public CollectionChangeAction Action { get; private set; }
        public int ControllerRow { get; private set; }
    }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    /// <summary>A list whose rows have detail lists (master-detail).</summary>
    public interface IRelationList
    {
        int RelationCount { get; }
        IList GetDetailList(int index, int relationIndex);
        string GetRelationName(int index, int relationIndex);
        bool IsMasterRowEmpty(int index, int relationIndex);
    }

    public interface IRelationListEx : IRelationList
    {
        int GetRelationCount(int index);
        string GetRelationDisplayName(int index, int relationIndex);
    }

    /// <summary>Stands for a row an asynchronous source has not loaded yet.</summary>
    public sealed class NotLoadedObject
    {
        NotLoadedObject() { }
        public static readonly NotLoadedObject Instance = new NotLoadedObject();
    }

    public class ServerModeOrderDescriptor
    {
        public ServerModeOrderDescriptor(CriteriaOperator sortExpression, bool isDesc) { SortExpression = sortExpression; IsDesc = isDesc; }
        public CriteriaOperator SortExpression { get; private set; }
        public bool IsDesc { get; private set; }
    }

    public class ServerModeSummaryDescriptor
    {
        public ServerModeSummaryDescriptor(CriteriaOperator summaryExpression, SummaryItemType summaryType) { SummaryExpression = summaryExpression; SummaryType = summaryType; }
        public CriteriaOperator SummaryExpression { get; private set; }
        public SummaryItemType SummaryType { get; private set; }
    }

    public class ListSourceGroupInfo { }

    public class ServerModeExceptionThrownEventArgs : EventArgs
    {
        public ServerModeExceptionThrownEventArgs(Exception exception) { Exception = exception; }
        public Exception Exception { get; private set; }
    }

    public class ServerModeInconsistencyDetectedEventArgs : EventArgs
    {
        public bool Handled { get; set; }
        public string Message { get; set; }
    }

    /// <summary>A list that filters, sorts and pages itself on its server; grids read it through a proxy.</summary>
    public interface IListServer : IList
    {
        event EventHandler<ServerModeExceptionThrownEventArgs> ExceptionThrown;
        event EventHandler<ServerModeInconsistencyDetectedEventArgs> InconsistencyDetected;
        void Apply(CriteriaOperator filterCriteria, ICollection<ServerModeOrderDescriptor[]> sortInfo, int groupCount,
            ICollection<ServerModeSummaryDescriptor> groupSummaryInfo, ICollection<ServerModeSummaryDescriptor> totalSummaryInfo);
        int FindIncremental(CriteriaOperator expression, string value, int startIndex, bool searchUp, bool ignoreStartRow, bool allowLoop);
        IList GetAllFilteredAndSortedRows();
        List<ListSourceGroupInfo> GetGroupInfo(ListSourceGroupInfo parentGroup);
        int GetRowIndexByKey(object key);
        object GetRowKey(int index);
        List<object> GetTotalSummary();
        object[] GetUniqueColumnValues(CriteriaOperator valuesExpression, int maxCount, CriteriaOperator filterExpression, bool ignoreAppliedFilter);
        int LocateByValue(CriteriaOperator expression, object value, int startIndex, bool searchUp);
        void Refresh();
    }
}

