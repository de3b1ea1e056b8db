using System;

namespace Evdania.Kostra.KostraSOLNEREX.Common
{
	/// <summary>
	/// This command is called as soon any actions are made in the control.
	/// This can be a mouse-movement over a menu item for example.
	/// The command is supposed to be used every time a visual representation of the action a command does is wanted.
	/// </summary>
	public class PreviewDelegateCommand : DelegateCommand, Microsoft.Windows.Input.IPreviewCommand
	{
		private Action _preview;
		private Action _cancelPreview;

		/// <summary>
		///   The public constructor.
		/// </summary>
		/// <param name="executeMethod"></param>
		/// <param name="canExecuteMethod"></param>
		/// <param name="previewMethod"></param>
		/// <param name="cancelPreviewMethod"></param>
		public PreviewDelegateCommand(Action executeMethod, Func<bool> canExecuteMethod, Action previewMethod, Action cancelPreviewMethod)
				: base(executeMethod, canExecuteMethod)
		{
			_preview = previewMethod;
			_cancelPreview = cancelPreviewMethod;
		}

		/// <summary>
		///   Is getting called once the preview command gets triggered by the application/control
		/// </summary>
		public void Preview()
		{
			if (this._preview != null)
			{
				this._preview();
			}
		}

		/// <summary>
		///   Gets called when the preview command gets canceled
		/// </summary>
		public void CancelPreview()
		{
			if (this._cancelPreview != null)
			{
				this._cancelPreview();
			}
		}

		void Microsoft.Windows.Input.IPreviewCommand.Preview(object parameter)
		{
			Preview();
		}

		void Microsoft.Windows.Input.IPreviewCommand.CancelPreview()
		{
			CancelPreview();
		}
	}

	/// <summary>
	///   This command is called as soon any actions are made in the control.
	///   This can be a mouse-movement over a menu item for example.
	///   The command is supposed to be used every time a visual representation of the action a command does is wanted.
	///   In this implementation it can take a parameter which is casted to T before it's called on any method
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class PreviewDelegateCommand<T> : DelegateCommand<T>, Microsoft.Windows.Input.IPreviewCommand
	{
		private Action<T> _preview;
		private Action _cancelPreview;

		/// <summary>
		///   The public constructor.
		/// </summary>
		public PreviewDelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod, Action<T> previewMethod, Action cancelPreviewMethod)
				: base(executeMethod, canExecuteMethod)
		{
			_preview = previewMethod;
			_cancelPreview = cancelPreviewMethod;
		}

		/// <summary>
		///   Gets called once the control gets the trigger to preview a command
		/// </summary>
		/// <param name="parameter"></param>
		public void Preview(T parameter)
		{
			if (this._preview != null)
			{
				this._preview(parameter);
			}
		}
		/// <summary>
		///   Gets called when the preview command gets canceled.
		/// </summary>
		public void CancelPreview()
		{
			if (this._cancelPreview != null)
			{
				this._cancelPreview();
			}
		}

		void Microsoft.Windows.Input.IPreviewCommand.Preview(object parameter)
		{
			Preview((T)parameter);
		}

		void Microsoft.Windows.Input.IPreviewCommand.CancelPreview()
		{
			CancelPreview();
		}
	}
}
