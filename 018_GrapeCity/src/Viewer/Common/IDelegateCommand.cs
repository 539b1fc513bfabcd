using System;
using System.Windows.Input;

namespace GrapeCity.Viewer.Common
{
	/// <summary>
	/// A command of a view model, run through delegates.
	/// </summary>
	public interface IDelegateCommand : ICommand
	{
	}

	/// <summary>
	/// A command that runs an action; one without a condition can always run.
	/// </summary>
	public class DelegateCommand : IDelegateCommand
	{
		private readonly Action<object> _execute;
		private readonly Func<object, bool> _canExecute;

		public DelegateCommand(Action<object> execute, Func<object, bool> canExecute = null)
		{
			_execute = execute;
			_canExecute = canExecute;
		}

		public event EventHandler CanExecuteChanged;

		public bool CanExecute(object parameter) => _canExecute == null || _canExecute(parameter);

		public void Execute(object parameter)
		{
			if (CanExecute(parameter))
				_execute(parameter);
		}
	}
}
