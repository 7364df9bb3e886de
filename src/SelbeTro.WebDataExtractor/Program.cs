/*
 * Starts the desktop application: it hooks a logger for unhandled exceptions, shows a splash
 * screen and validates the license before booting. If validation succeeds,
 * WebDataExtractorApp.Boot runs while the splash is still visible; the splash then closes and the
 * message loop runs on WebDataExtractorApp.EntryForm. If it fails, the splash closes and an error
 * shows the text that validation returned.
 */
namespace SelbeTro.WebDataExtractor
{
	using System;
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using System.Threading;
	using System.Windows.Forms;
	using SelbeTro.Common.License;
	using SelbeTro.Common.UI.Win;

	internal static class Program
	{
		[STAThread]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void Main()
		{
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(Program.CurrentDomain_UnhandledException);
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			SplashScreen.Instance.Font = new Font("Microsoft Sans Serif", 11.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			SplashScreen.Instance.Text = Global.MODULE_NAME;
			SplashScreen.SetBackgroundImage(Resource1.selbetro_splash);
			SplashScreen.BeginDisplay();
			Thread.Sleep(1000);
			string text = null;
			bool flag = !AppLicense.Default.Validate(out text);
			if (flag)
			{
				SplashScreen.EndDisplay();
				UserMessage.ShowError("Sorry, no registered information has been found\r\n" + text);
			}
			else
			{
				WebDataExtractorApp.Boot();
				SplashScreen.EndDisplay();
				Application.Run(WebDataExtractorApp.EntryForm);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			Exception exception = (Exception)e.ExceptionObject;
			// This handler only writes to console output; it does not stop the process from
			// terminating after an unhandled exception.
			Console.Out.WriteLine("[AppDomain.UnhandledException] Message:" + exception.Message + ",StackTrace=" + exception.StackTrace);
		}
	}
}
