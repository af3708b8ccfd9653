// Plain stand-in for the WPF and Windows Forms members that the program's files touch, compiled
// into the net10.0 tests only: WPF does not run on Linux. Nothing is drawn: a window that is shown
// raises Loaded, a modal window hands itself to Window.DialogShown, where a test acts as the user
// would, and is closed when that returns; dialogs answer what the test gave them; MessageBox keeps
// what it would have shown.
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Windows.Threading;

namespace System.Windows
{
    public class StartupEventArgs : EventArgs { }

    public class RoutedEventArgs : EventArgs { }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class Application : DispatcherObject
    {
        // One application runs in a process, so its properties outlive each start.
        private static readonly IDictionary properties = Hashtable.Synchronized(new Hashtable());

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; } = new Application();

        public IDictionary Properties => properties;

        public Window MainWindow { get; set; }

        public Uri StartupUri { get; set; }

        /// <summary>
        /// Raised by Shutdown.
        /// </summary>
        public event EventHandler Exit;

        /// <summary>
        /// Starts as WPF does: OnStartup, then the window that StartupUri names, shown.
        /// </summary>
        public int Run()
        {
            OnStartup(new StartupEventArgs());
            if (StartupUri != null)
            {
                string name = GetType().Namespace + "." + Path.GetFileNameWithoutExtension(StartupUri.OriginalString);
                MainWindow = (Window)Activator.CreateInstance(GetType().Assembly.GetType(name));
                MainWindow.Show();
            }
            return 0;
        }

        public void Shutdown() => Exit?.Invoke(this, EventArgs.Empty);

        protected virtual void OnStartup(StartupEventArgs e) { }
    }

    public class DependencyObject : DispatcherObject { }

    public class DependencyProperty { }

    public class UIElement : DependencyObject { }

    public class FrameworkElement : UIElement
    {
        public object DataContext { get; set; }

        public double Height { get; set; }

        public double Width { get; set; }

        public event RoutedEventHandler Loaded;

        protected void RaiseLoaded() => Loaded?.Invoke(this, new RoutedEventArgs());
    }

    public class Window : Controls.ContentControl
    {
        private bool closed;

        /// <summary>
        /// Called with each window that ShowDialog opens; the window is closed when it returns,
        /// unless it closed itself.
        /// </summary>
        public static Action<Window> DialogShown { get; set; }

        public string Title { get; set; }

        public Window Owner { get; set; }

        public void Show() => RaiseLoaded();

        public bool? ShowDialog()
        {
            Show();
            DialogShown?.Invoke(this);
            Close();
            return false;
        }

        public void Close()
        {
            if (closed) return;
            closed = true;
            OnClosed(EventArgs.Empty);
        }

        protected virtual void OnClosed(EventArgs e) { }
    }

    public enum MessageBoxResult { None, OK }

    public static class MessageBox
    {
        /// <summary>
        /// Every text shown, in order, for a test to read.
        /// </summary>
        public static ConcurrentQueue<string> Shown { get; } = new ConcurrentQueue<string>();

        public static MessageBoxResult Show(string messageBoxText)
        {
            Shown.Enqueue(messageBoxText);
            return MessageBoxResult.OK;
        }
    }

    public class FrameworkElementFactory
    {
        public FrameworkElementFactory(Type type) { }

        /// <summary>
        /// Nothing is drawn, so no element is made to bind.
        /// </summary>
        public void SetBinding(DependencyProperty dp, Data.BindingBase binding) { }
    }

    public class DataTemplate
    {
        public FrameworkElementFactory VisualTree { get; set; }
    }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement { }

    public class ContentControl : Control
    {
        public static readonly DependencyProperty ContentProperty = new DependencyProperty();

        public object Content { get; set; }
    }

    public class TextBox : Control
    {
        public string Text { get; set; } = "";
    }

    public class PasswordBox : Control
    {
        public string Password { get; set; } = "";
    }

    public class CheckBox : Primitives.ToggleButton { }

    public class ListBox : Control
    {
        public IEnumerable ItemsSource { get; set; }

        public DataTemplate ItemTemplate { get; set; }
    }
}

namespace System.Windows.Controls.Primitives
{
    public class ToggleButton : ContentControl
    {
        public static readonly DependencyProperty IsCheckedProperty = new DependencyProperty();
    }
}

namespace System.Windows.Data
{
    public class BindingBase { }

    public class Binding : BindingBase
    {
        public Binding(string path) { }
    }
}

namespace System.Windows.Threading
{
    public enum DispatcherPriority { Render = 7 }

    /// <summary>
    /// Runs each delegate at once, on the calling thread.
    /// </summary>
    public class Dispatcher
    {
        public object Invoke(DispatcherPriority priority, Delegate method) => method.DynamicInvoke();

        public void BeginInvoke(Delegate method, params object[] args) => method.DynamicInvoke(args);
    }

    public class DispatcherObject
    {
        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public class DispatcherTimer
    {
        public TimeSpan Interval { get; set; }

        public bool IsEnabled { get; private set; }

        public event EventHandler Tick;

        public void Start() => IsEnabled = true;

        /// <summary>
        /// The tick that a started timer raises each Interval; a test raises it.
        /// </summary>
        public void RaiseTick()
        {
            if (IsEnabled) Tick?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace System.Windows.Input
{
    public static class CommandManager
    {
        public static event EventHandler RequerySuggested;

        public static void InvalidateRequerySuggested() => RequerySuggested?.Invoke(null, EventArgs.Empty);
    }
}

namespace System.ComponentModel
{
    public static class DesignerProperties
    {
        public static bool GetIsInDesignMode(Windows.DependencyObject element) => false;
    }
}

namespace Microsoft.Win32
{
    public abstract class FileDialog
    {
        /// <summary>
        /// The paths that the user picks, one a dialog in turn; with none left the dialog is
        /// cancelled.
        /// </summary>
        public static ConcurrentQueue<string> Answers { get; } = new ConcurrentQueue<string>();

        public string FileName { get; set; } = "";

        public string Filter { get; set; }

        public bool? ShowDialog()
        {
            if (!Answers.TryDequeue(out string fileName)) return false;
            FileName = fileName;
            return true;
        }
    }

    public class OpenFileDialog : FileDialog { }

    public class SaveFileDialog : FileDialog { }
}

namespace System.Windows.Forms
{
    public enum DialogResult { None, OK, Cancel }

    public class FolderBrowserDialog : IDisposable
    {
        /// <summary>
        /// The folders that the user picks, one a dialog in turn; with none left the dialog is
        /// cancelled.
        /// </summary>
        public static ConcurrentQueue<string> Answers { get; } = new ConcurrentQueue<string>();

        public string SelectedPath { get; set; } = "";

        public DialogResult ShowDialog()
        {
            if (!Answers.TryDequeue(out string path)) return DialogResult.Cancel;
            SelectedPath = path;
            return DialogResult.OK;
        }

        public void Dispose() { }
    }
}

// Named in algorithmic.cs's usings; nothing in it is used.
namespace System.Windows.Documents { }
