/*
 * Wraps a navigation action and its enabling test as an ICommand for the viewer's buttons.
 */
using System;
using System.Windows.Input;

namespace Velneto.RISr2.velvoNor.Scanning.NewScanDocViewer.ViewModel
{
    /// <summary>
    /// The page navigation commands (first, previous, next, last) of the viewer.
    /// </summary>
    public class NextPrevButtonsCommand : ICommand
    {
        private readonly Action execute;
        private readonly Func<bool> canExecute;

        public NextPrevButtonsCommand(Action execute, Func<bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // When no test is given, the command is always enabled.
            return canExecute == null || canExecute();
        }

        public void Execute(object parameter)
        {
            execute();
        }

        /// <summary>
        /// CanExecuteChanged is raised only here, so bound buttons re-query CanExecute only after
        /// the owner calls this method.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
