using System;
using System.Windows;
using XMLBHYT.Resources;

namespace XMLBHYT
{
    /// <summary>
    /// Interaction logic for WindowLogin.xaml
    /// </summary>
    public partial class WindowLogin : Window
    {
        public WindowLogin()
        {
            InitializeComponent();
        }

        private bool loggedin;

        /// <summary>
        /// Looks the user up on the 115 server; on a matching password hash the name and id card
        /// that checkthe sends to the gateway are kept in the application properties.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (Api115.query($"{ApplicationConfigs.getApplicationConfig("Api115")}/user?nhanviencode={Uri.EscapeDataString(nhanviencode.Text)}", out tb_user user)
                && user != null && tb_user.sha256(password.Password) == user.nhanvienpassword_sha256)
            {
                Application.Current.Properties["hovaten"] = user.hovaten;
                Application.Current.Properties["cmnd_number"] = user.cmnd_number;
                loggedin = true;
                Close();
            }
            else
            {
                MessageBox.Show("Sai mã nhân viên hoặc mật khẩu");
            }
        }

        /// <summary>
        /// Closing the window without logging in shuts the program down.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if (!loggedin)
            {
                Application.Current.Shutdown();
            }
        }
    }
}
