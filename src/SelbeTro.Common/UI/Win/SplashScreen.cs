/*
 * Shows a borderless, topmost splash window on a thread of its own with its own message loop, so
 * it keeps painting while the calling thread starts the program. SetBackgroundImage takes effect
 * only if called before BeginDisplay, which then sizes the window to the image. BeginDisplay
 * starts the thread at most once; EndDisplay closes the form through that thread, waits for it and
 * clears the static state so that a later BeginDisplay builds a new form.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace SelbeTro.Common.UI.Win
{
    /// <summary>
    /// The start-up splash: a borderless window with the background image and the text, shown on
    /// a UI thread of its own while the main thread starts the program.
    /// </summary>
    public class SplashScreen : Form
    {
        private static SplashScreen _instance;
        private static Image _background;
        private static Thread _thread;

        public static SplashScreen Instance
        {
            get { return _instance ?? (_instance = new SplashScreen()); }
        }

        private SplashScreen()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            Size = new Size(400, 250);
        }

        public static void SetBackgroundImage(Image image)
        {
            _background = image;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The text is drawn in a 30-pixel strip starting 40 pixels above the bottom: on the
            // default 250-pixel window, from y 210 to 240.
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(0, Height - 40, Width, 30), ForeColor, TextFormatFlags.HorizontalCenter);
        }

        public static void BeginDisplay()
        {
            if (_thread != null)
                return;
            if (_background != null)
            {
                Instance.BackgroundImage = _background;
                Instance.Size = _background.Size;
            }
            // A background thread, so the splash never keeps the process alive on its own.
            _thread = new Thread(() => Application.Run(Instance)) { IsBackground = true, Name = "Splash" };
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.Start();
        }

        public static void EndDisplay()
        {
            if (_thread == null)
                return;
            // Invoke needs a window handle, so this waits up to 100 times 50 ms, five seconds, for
            // the splash thread to create it.
            for (int i = 0; i < 100 && !Instance.IsHandleCreated; i++)
                Thread.Sleep(50);
            if (Instance.IsHandleCreated)
                Instance.Invoke(new MethodInvoker(Instance.Close));
            // Waits at most five seconds for the message loop to end before the state is reset.
            _thread.Join(5000);
            _thread = null;
            _instance = null;
        }
    }
}
