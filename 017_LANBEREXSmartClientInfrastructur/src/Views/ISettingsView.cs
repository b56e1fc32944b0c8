using System.Collections.Generic;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Views;
using DevExpress.XtraNavBar;
using DevExpress.XtraEditors;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    /// <summary>
    /// 设置对话框的界面接口
    /// </summary>
    public interface ISettingsView 
    {
        /// <summary>
        /// 把配置项SettingsViewItem对象集加载到对话框
        /// </summary>
        /// <param name="settingsViewItems">配置项对象集</param>
        void LoadSettingsViewItems(System.Collections.Generic.IList<SettingsViewItem> settingsViewItems);

        /// <summary>
        /// 用配置项的对象集更新界面
        /// </summary>
        /// <param name="settingsViewItems">配置项对象集</param>
        void UpdateView(System.Collections.Generic.IList<SettingsViewItem> settingsViewItems);

    }
}
