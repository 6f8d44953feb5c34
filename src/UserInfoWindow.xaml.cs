/*
 * Window with its own minimize and close buttons, wired after InitializeComponent, that can be
 * dragged by the left mouse button anywhere on it. It uses the shared Logo resource as its taskbar
 * icon.
 */
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Solredex.CC.SearchContact
{
    public partial class UserInfoWindow : Window
    {
        public UserInfoWindow()
        {
            this.InitializeComponent();
            this.bnt_Minimize.Click += this.bnt_Minimize_Click;
            this.bnt_Close.Click += this.bnt_Quit_Click;
            this.MouseDown += Window_MouseDown;
            //设置程序任务栏logo图标
            System.IO.MemoryStream zicon = new System.IO.MemoryStream();
            // The Logo resource is saved into a memory stream, which SetWindowIcon then uses to
            // set this window's icon.
            AppResource.Properties.Resources.Logo.Save(zicon);
            DigitalHelper.ImageConvert.SetWindowIcon(this, zicon);
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //鼠标左键拖动窗口
            if (e.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }

        private void bnt_Quit_Click(object sender, RoutedEventArgs e)
        {
            // Closes just this window.
            Close();

        }

        private void bnt_Minimize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }
    }
}
