// Stand-in for the host application's GUI helpers (torneTec.SystemDesk.GuiFoundation.Helper): not part of this project.
using System;
using System.Windows.Input;

namespace torneTec.SystemDesk.GuiFoundation.Helper
{
    /// <summary>A command that calls the delegates it is given.</summary>
    public partial class RelayCommand : ICommand, IDisposable
    {
        private Action<object> execute;
        private Predicate<object> canExecute;

        public RelayCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return execute != null && (canExecute == null || canExecute(parameter));
        }

        public void Execute(object parameter)
        {
            execute?.Invoke(parameter);
        }

        public void Dispose()
        {
            execute = null;
            canExecute = null;
        }
    }
}
