using System;
using System.Windows.Forms;
using EvdaTra.Properties;

namespace EvdaTra
{
	static class Program
	{
		/// <summary>
		/// Main entry point.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// Allows us to catch unhandled exceptions from anywhere in the application.
			Application.ThreadException += new ThreadExceptionHandler().Application_ThreadException;

			// The thread-exception handler is attached before Run, so UI-thread exceptions from
			// the main dialog reach it.
			ApplicationConfiguration.Initialize();
			Application.Run(new FormTests());
		}
	}
}
