using System;
using System.Windows;
using System.Windows.Controls;

namespace XMLBHYT
{
    // What the XAML compiler generates for the program's windows from their .xaml files.

    public partial class App
    {
        public void InitializeComponent()
        {
            StartupUri = new Uri("MainWindow.xaml", UriKind.Relative);
        }
    }

    public partial class MainWindow
    {
        public void InitializeComponent() { }
    }

    public partial class WindowLogin
    {
        internal TextBox nhanviencode;
        internal PasswordBox password;

        public void InitializeComponent()
        {
            nhanviencode = new TextBox();
            password = new PasswordBox();
        }

        /// <summary>
        /// The "Đăng nhập" button, whose Click the XAML joins to Button_Click.
        /// </summary>
        internal void PressLogin() => Button_Click(this, new RoutedEventArgs());
    }

    public partial class getDanhMucBHYT
    {
        internal TextBox idRow;
        internal TextBox idxoa;
        internal TextBox thang;

        public void InitializeComponent()
        {
            idRow = new TextBox();
            idxoa = new TextBox();
            thang = new TextBox();
        }
    }
}
