/*
 * Commands of the view models: Execute calls the given method, CanExecute asks the optional
 * Can… method (without one the command is always executable). CanExecuteChanged follows WPF's
 * CommandManager, so CommandManager.InvalidateRequerySuggested re-asks every bound command.
 */
using System;
using System.Windows.Input;

namespace Evdania.Kostra.KostraSOLNEREX.Common
{
	/// <summary>
	///   Command ohne Parameter
	/// </summary>
	public class DelegateCommand : ICommand
	{
		private readonly Action _executeMethod;
		private readonly Func<bool> _canExecuteMethod;

		public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod = null)
		{
			_executeMethod = executeMethod;
			_canExecuteMethod = canExecuteMethod;
		}

		public event EventHandler CanExecuteChanged
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}

		public bool CanExecute(object parameter)
		{
			return _canExecuteMethod == null || _canExecuteMethod();
		}

		public void Execute(object parameter)
		{
			_executeMethod();
		}
	}

	/// <summary>
	///   Command mit einem Parameter, der vor dem Aufruf nach T gewandelt wird
	/// </summary>
	public class DelegateCommand<T> : ICommand
	{
		private readonly Action<T> _executeMethod;
		private readonly Func<T, bool> _canExecuteMethod;

		public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod = null)
		{
			_executeMethod = executeMethod;
			_canExecuteMethod = canExecuteMethod;
		}

		public event EventHandler CanExecuteChanged
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}

		public bool CanExecute(object parameter)
		{
			return _canExecuteMethod == null || _canExecuteMethod((T)parameter);
		}

		public void Execute(object parameter)
		{
			_executeMethod((T)parameter);
		}
	}
}
