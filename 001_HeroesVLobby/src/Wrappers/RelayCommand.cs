/*
 * ICommand adapter that forwards Execute and CanExecute to the supplied delegates and treats a
 * missing predicate as always executable.
 */
using System.Windows.Input;

namespace HeroesVLobby.Wrappers
{
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Func<object, bool> canExecute;

        /// <summary>
        /// Handlers attach to CommandManager.RequerySuggested, so WPF re-queries CanExecute on its
        /// own triggers and this class never raises the event itself.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public RelayCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return canExecute is null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute.Invoke(parameter);
        }
    }
}
