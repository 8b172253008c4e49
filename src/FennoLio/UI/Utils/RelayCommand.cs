using System;
using System.Windows.Input;

namespace FennoLio.UI.Utils;

/// <summary>
/// A command over two delegates. canExecute comes first. WPF asks CanExecute again whenever
/// CommandManager suggests a requery, so bound buttons follow state the command cannot observe.
/// </summary>
public class RelayCommand : ICommand
{
    private readonly Func<object, bool> _canExecute;
    private readonly Action<object> _execute;

    public RelayCommand(Func<object, bool> canExecute, Action<object> execute)
    {
        _canExecute = canExecute ?? throw new ArgumentNullException(nameof(canExecute));
        _execute = execute ?? throw new ArgumentNullException(nameof(execute));
    }

    public event EventHandler? CanExecuteChanged
    {
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }

    public bool CanExecute(object parameter)
    {
        return _canExecute(parameter);
    }

    public void Execute(object parameter)
    {
        _execute(parameter);
    }
}
