/*
 * Wraps a delegate as an ICommand so a view model can expose an action to bindings, with an
 * optional predicate deciding whether it may run.
 */
using System;
using System.Windows.Input;

namespace MathTables
{
    public class DelegateCommand : ICommand
	{
		private readonly Action<object> _execute;
		private readonly Predicate<object> _canExecute;

		public DelegateCommand(Action<object> execute)
			: this(execute, null)
		{
		}

		public DelegateCommand(Action<object> execute, Predicate<object> canExecute)
		{
			if (execute == null)
				throw new ArgumentNullException("execute");

			_execute = execute;
			_canExecute = canExecute;
		}

		/// <summary>
		/// Without a predicate the command is always executable.
		/// </summary>
		public bool CanExecute(object parameter)
		{
			if (_canExecute == null)
				return true;

			return _canExecute(parameter);
		}

		public event EventHandler CanExecuteChanged;
		public void Execute(object parameter)
		{
			_execute(parameter);
		}
	}
}
