using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace XMLBHYT
{
    /// <summary>
    /// A modal list of the loaded rules, one check box per rule bound to its conditionxmlenable;
    /// the caller keeps only the rules left checked.
    /// </summary>
    class WindowCheckBoxsVM
    {
        private readonly IEnumerable<tb_conditionxml> conditions;

        public WindowCheckBoxsVM(ref IEnumerable<tb_conditionxml> _conditions)
        {
            conditions = _conditions;
        }

        public void ShowDiaglog()
        {
            FrameworkElementFactory checkbox = new FrameworkElementFactory(typeof(CheckBox));
            checkbox.SetBinding(ToggleButton.IsCheckedProperty, new Binding("conditionxmlenable"));
            checkbox.SetBinding(ContentControl.ContentProperty, new Binding("conditionxmlerror"));
            Window window = new Window
            {
                Title = "Chọn điều kiện",
                Height = 500,
                Width = 600,
                Owner = Application.Current.MainWindow,
                Content = new ListBox { ItemsSource = conditions, ItemTemplate = new DataTemplate { VisualTree = checkbox } }
            };
            window.ShowDialog();
        }
    }
}
