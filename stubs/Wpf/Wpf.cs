// Plain stand-in for the few WPF members that the program's non-UI files touch, compiled into the
// net10.0 tests only: WPF does not run on Linux.
using System.Collections;

namespace System.Windows
{
    public class Application
    {
        public static Application Current { get; } = new Application();

        public IDictionary Properties { get; } = Hashtable.Synchronized(new Hashtable());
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

// Named in algorithmic.cs's usings; nothing in them is used.
namespace System.Windows.Controls { }
namespace System.Windows.Documents { }
