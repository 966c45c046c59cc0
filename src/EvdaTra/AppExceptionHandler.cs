using System;
using System.Threading;
using System.Windows.Forms;
using JaldeNia.Logging;

namespace EvdaTra
{
	public enum ExceptionDialogButtons
	{
		OK,
		AbortIgnore
	}

	/// <summary>
	/// Reports an exception that the program goes on after: logs it and shows it with an OK button.
	/// </summary>
	public static class AppExceptionHandler
	{
		public static void HandleException(Exception exception)
		{
			ShowException(exception, ExceptionDialogButtons.OK);
		}

		internal static DialogResult ShowException(Exception exception, ExceptionDialogButtons buttons)
		{
			LogWriter.Instance.WriteToLog(exception.ToString(), LogLevel.Error);
			using (var dialog = new ExceptionDialog { Buttons = buttons, Exception = exception })
			{
				return dialog.ShowDialog();
			}
		}
	}

	/// <summary>
	/// Shows an exception that no handler caught on the UI thread: Abort ends the program, Ignore
	/// goes on.
	/// </summary>
	public class ThreadExceptionHandler
	{
		public void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			if (AppExceptionHandler.ShowException(e.Exception, ExceptionDialogButtons.AbortIgnore) == DialogResult.Abort)
			{
				Application.Exit();
			}
		}
	}
}
