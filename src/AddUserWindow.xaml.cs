/*
 * Window with its own minimize and close buttons, wired in code after InitializeComponent, that
 * can also be dragged by pressing the left mouse button anywhere on it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Solredex.CC.SearchContact
{
    public partial class AddUserWindow : Window
    {
        public AddUserWindow()
        {
            this.InitializeComponent();
            // The named buttons exist only once InitializeComponent has loaded the XAML, so their
            // handlers are attached after that call.
            this.bnt_Minimize.Click += this.bnt_Minimize_Click;
            this.bnt_Close.Click += this.bnt_Quit_Click;
            this.MouseDown += Window_MouseDown;
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //鼠标左键拖动窗口
            if (e.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }

        private void bnt_Quit_Click(object sender, RoutedEventArgs e)
        {
            Close();

        }

        private void bnt_Minimize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }

    }
}
