namespace IxmeVex.Infrastructure.Client.Interface.Dashboard
{
    /// <summary>
    /// An interface for a Dashboard Widget, which can be placed into a Dashboard Module.
    /// </summary>
    public interface IDashboardWidget
    {
        /// <summary>
        /// The Data Provider assigned to this Widget. If none are assigned, this property will always be null.
        /// </summary>
        IDashboardDataProvider DataProvider { get; set; }

        /// <summary>
        /// The Dashboard Module that is the widget's direct parent.
        /// </summary>
        IDashboardModule ParentModule { get; set; }

        /// <summary>
        /// A unique Id of this specific widget instance, as several instances of the same widget type can exist at the same time.
        /// This Id will NOT be present in the name of the widget if that matches.
        /// </summary>
        string Id { get; set; }

        /// <summary>
        /// The name of this specific instantiation of the widget type, should match what is in the name of the widget.
        /// </summary>
        string WidgetId { get; set; }

        /// <summary>
        /// Accepts data that should be presented by the widget.
        /// </summary>
        /// <param name="data">The data to display.</param>
        void SetData(object data);

        /// <summary>
        /// If set to true, widget should show a user that data is loading.
        /// </summary>
        bool IsLoading { get; set; }

        /// <summary>
        /// The caption that should be displayed when the widget is added to a module.
        /// </summary>
        string Caption { get; set; }

        /// <summary>
        /// Retrieves the saved data about this widget, so that it can be restored upon loading.
        /// </summary>
        /// <returns></returns>
        string GetConfig();

        /// <summary>
        /// Restores this widget using data that was saved when the widget was last persisted.
        /// </summary>
        /// <param name="config">The data was saved when this widget was last persisted.</param>
        void SetConfig(string config);
    }
}
