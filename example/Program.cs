/*
 * Starts a WPF application whose only window hosts a SearchControl. Before the window is built, it
 * fills shared state: the execution path in the application Properties, and the current user and
 * friend groups in AppStaticData.
 */
using Solredex.CC.AppStaticHelper;
using Solredex.CC.MainModel;
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace Solredex.CC.SearchContact.Example
{
    /// <summary>
    ///     宿主程序的部分：执行路径、当前用户、好友分组，主窗口里放一个 SearchControl
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// WPF needs the UI thread to be single-threaded apartment. Without this attribute,
        /// creating the Application or Window throws.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application app = new Application();
            // TrimEnd drops a trailing backslash, so "C:\app\" is stored as "C:\app".
            app.Properties["ApplicationExecutionPath"] = AppContext.BaseDirectory.TrimEnd('\\');
            // 不重建登录：使用账户服务替身数据中的 zhangsan
            AppStaticData.CurrentUserInfo = new AccountInfoModel() { AccountID = 1, UserIdentity = "zhangsan", RealName = "张三", Token = "example-token" };
            // Group 0 comes first because the first entry is treated as the default group. The
            // negative ID marks a system group.
            AppStaticData.GroupFriendList = new ObservableCollection<GroupFriendModel>()
            {
                new GroupFriendModel() { GroupID = 0, GroupName = "我的好友" },
                new GroupFriendModel() { GroupID = -1, GroupName = "陌生人" }
            };
            Window mainWindow = new Window() { Title = "查找联系人", Width = 800, Height = 600, Content = new SearchControl() };
            app.MainWindow = mainWindow;
            // Run blocks until the main window closes.
            app.Run(mainWindow);
        }
    }
}
