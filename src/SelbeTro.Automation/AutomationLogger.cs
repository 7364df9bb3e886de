/*
 * Single shared logger that appends timestamped lines to a file in the program folder, filtered by
 * an on/off switch and a process-wide minimum level. Info and error lines both pass through
 * WriteLine, which checks the filter and then appends under a lock.
 */
using System;
using System.IO;

namespace SelbeTro.Automation
{
    /// <summary>
    /// Writes timestamped lines to the automation log file (automation.log in the program folder).
    /// Lines below the minimum level ("Info" or "Error") are left out.
    /// </summary>
    public class AutomationLogger
    {
        public const string LEVEL_INFO = "Info";
        public const string LEVEL_ERROR = "Error";
        /// <summary>
        /// The array order is the severity order: Info is index 0 and Error is index 1.
        /// </summary>
        public static readonly string[] Levels = { LEVEL_INFO, LEVEL_ERROR };

        private static readonly AutomationLogger _current = new AutomationLogger();
        /// <summary>
        /// Static, so ConfigLogger affects every caller at once.
        /// </summary>
        private static string _minLevel = LEVEL_INFO;

        private readonly object _lock = new object();
        /// <summary>
        /// The initial state comes from the settings; Enable and Disable change it at runtime.
        /// </summary>
        private bool _enabled = AutomationSettings.Default.LoggerEnabled;

        public static AutomationLogger Current { get { return _current; } }

        public static void ConfigLogger(string minLevel)
        {
            // An unknown or null level falls back to Info, which lets every line through.
            _minLevel = Array.IndexOf(Levels, minLevel) >= 0 ? minLevel : LEVEL_INFO;
        }

        public string LogFile
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "automation.log"); }
        }

        public bool IsEnabled { get { return _enabled; } }

        public void Enable()
        {
            _enabled = true;
        }

        public void Disable()
        {
            _enabled = false;
        }

        public void Write(string message)
        {
            WriteLine(LEVEL_INFO, message);
        }

        public void Write(string message, Exception ex)
        {
            WriteLine(LEVEL_ERROR, message + (ex != null ? Environment.NewLine + ex.ToString() : string.Empty));
        }

        private void WriteLine(string level, string message)
        {
            // With the minimum set to Error (index 1), Info lines (index 0) are dropped.
            if (!_enabled || Array.IndexOf(Levels, level) < Array.IndexOf(Levels, _minLevel))
                return;
            // Serializes appends from several threads so their lines do not interleave.
            lock (_lock)
            {
                try
                {
                    // Failed writes, such as a locked file, are swallowed by the catch below, and
                    // that line is lost.
                    File.AppendAllText(LogFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + level + "] " + message + Environment.NewLine);
                }
                catch (IOException)
                {
                }
            }
        }
    }
}
