using System.Windows.Forms;

namespace EvdaTra
{
	internal static class ApplicationConfiguration
	{
		/// <summary>
		/// Must run before any window is created. SetCompatibleTextRenderingDefault throws once one
		/// exists.
		/// </summary>
		public static void Initialize()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
#if !NETFRAMEWORK
			Application.SetHighDpiMode(HighDpiMode.SystemAware);
#endif
		}
	}
}
