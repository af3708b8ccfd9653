/*
 * WPF helpers: a cached design-mode check, an extension that lets pending rendering run, and
 * ActionCommand, which wraps two delegates as an ICommand for bindings.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;

namespace XMLBHYT.Misc
{
    public static class WPFHelper
    {
        #region IsInDesignMode

        private static bool? _isInDesignMode;

        public static bool IsInDesignMode { get
            {
                if (!_isInDesignMode.HasValue )
                {
                    _isInDesignMode = DesignerProperties.GetIsInDesignMode(new DependencyObject());
                }
                    return _isInDesignMode.Value;
            }
        }
        #endregion

        #region Refresh
        private static Action EmptyDelegate = delegate () { };

        public static void Refresh(this UIElement uiElement)
        {
            // Invoke blocks until the dispatcher reaches this empty Render-priority item, so
            // queued work at Render priority or higher, such as layout, runs first and changes
            // show during long work on the UI thread.
            uiElement.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
        }
        #endregion

       
    }


    public class ActionCommand : ICommand
    {

        #region Fields

        private readonly Action _executeAction = null;
        private readonly Func<bool> _canExecuteFunc = null;


        #endregion

        #region Constructors

        /// <summary>
        /// Both delegates are called without null checks, so both must be supplied; the command
        /// parameter is ignored.
        /// </summary>
        public ActionCommand(Action executeAction, Func<bool> canExecFunc)
        {

            _executeAction = executeAction;
            _canExecuteFunc = canExecFunc;

        }
        #endregion

        #region ICommand Members

        public void Execute(object parameter)
        {
            _executeAction();
        }

        public bool CanExecute(object parameter)
        {
            return _canExecuteFunc();
        }

        public event EventHandler CanExecuteChanged
        {
            // Hooking RequerySuggested makes WPF re-ask CanExecute after input and focus changes.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        #endregion

    }
}
