/*
 * Creates the MainWindowController up front but sets it as DataContext only once the window has
 * loaded, then unhooks that handler so it runs once.
 */
using System.Windows;
using Microsoft.Win32;

namespace XMLBHYT
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        MainWindowController VM;
        public MainWindow()
        {
            InitializeComponent();
            Loaded += MainWindow_Loaded;
            VM = new MainWindowController();
        }
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            DataContext = VM;
            Loaded -= MainWindow_Loaded;
        }
    }

}
