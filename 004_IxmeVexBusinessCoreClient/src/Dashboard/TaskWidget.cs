/*
 * A dashboard widget captioned "My Tasks" that hosts a borderless TasksDashboardWidgetControl
 * filling its container. SetData forwards reminder lists to that control, and configuration passes
 * through to DashboardWidget unchanged.
 */
using LANBEREX.SmartClient.Infrastructure;
using CMS.Business;
using CMS.Business.Reminder;
using CMSDashboardUiLibrary;
using System.Collections.Generic;
using System.Windows.Forms;
using IxmeVex.Infrastructure.Client.Interface.Views;
using CMS.Dashboard.Ui;

namespace IxmeVex.BusinessCore.Client.Dashboard
{
    public partial class TaskWidget : DashboardWidget
    {
        TasksDashboardWidgetControl taskWidget;

        public TaskWidget()
        {
            InitializeComponent();
            Caption = "My Tasks";

            taskWidget = new TasksDashboardWidgetControl(null);
            taskWidget.Dock = DockStyle.Fill;
            taskWidget.DisplayBorders = false;

            containerControl.Controls.Add(taskWidget);
        }

        public override void SetData(object data)
        {

            // The as cast gives null for anything that is not a List<ReminderInfo>, and that null
            // is still passed to LoadData; TaskWidgetDataProvider.GetData returns exactly this
            // type.
            var reminders = data as List<ReminderInfo>;
            taskWidget.LoadData(reminders);
        }

        public override string GetConfig()
        {
            return base.GetConfig();
        }

        public override void SetConfig(string config) => base.SetConfig(config);
    }
}
