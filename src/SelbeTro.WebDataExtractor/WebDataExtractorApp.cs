/*
 * Boots the application from its settings. Boot first applies the configuration (the logger switch
 * and the local repository folder) and then registers the action designers. EntryForm creates the
 * single main window on first use.
 */
using System.Windows.Forms;
using SelbeTro.Automation;

using SelbeTro.DataProcess.UI;
using SelbeTro.WebDataExtract.UI;
using SelbeTro.WebBrowserX.IE.Actions;
using SelbeTro.Reports.MSReporting.UI;
using SelbeTro.Utilities.UI.Win;
using SelbeTro.Extensions.Actions;

namespace SelbeTro.WebDataExtractor
{
    using Properties;

    public class WebDataExtractorApp
    {
        /// <summary>
        /// Created on the first read of EntryForm and reused after that.
        /// </summary>
        static MainForm _mainform;

        /// <summary>
        /// Config runs before designer registration, so logging is already set up while the
        /// designers register.
        /// </summary>
        public static void Boot()
        {
            UpdateOnConfigChanged();

            RegisterActionDesigner();
        }

        public static void Shutdown()
        {
        }

        /// <summary>
        /// Configures the logger at the set minimum level only when logging is enabled; otherwise
        /// the logger is disabled.
        /// </summary>
        public static void SetupAutoClientLogger()
        {
            if (Settings.Default.EnableLogger)
            {
                AutomationLogger.ConfigLogger(Settings.Default.LoggerMinLevel);
                AutomationLogger.Current.Enable();
            }
            else
                AutomationLogger.Current.Disable();
        }

        /// <summary>
        /// Can be called again after settings change to reapply the logger and the repository
        /// folder.
        /// </summary>
        public static void UpdateOnConfigChanged()
        {
            SetupAutoClientLogger();

            SelbeTro.WebDataExtract.Global.DefaultFolder = Settings.Default.LocalRepositoryFolder;
        }

        static void RegisterActionDesigner()
        {
            // The data-extract designers are always registered. The built-in groups below depend
            // on AutoRegBuiltInDesigners.
            SelbeTro.Automation.Designer.DesignerRegister.Register(SelbeTro.WebDataExtract.UI.ActionsRegister.GetAllDesignerRegisterItems());

            if (Settings.Default.AutoRegBuiltInDesigners)
            {
                SelbeTro.Automation.Designer.DesignerRegister.Register(
                    SelbeTro.DataProcess.UI.ActionRegister.GetAllDesignerRegisterItems());

                SelbeTro.Automation.Designer.DesignerRegister.Register(
                    SelbeTro.WebBrowserX.IE.Actions.ActionsRegister.GetAllDesignerRegisterItems());

                SelbeTro.Automation.Designer.DesignerRegister.Register(
                    SelbeTro.Reports.MSReporting.UI.ActionRegister.GetAllDesignerRegisterItems());

                SelbeTro.Automation.Designer.DesignerRegister.Register(
                    SelbeTro.Extensions.Actions.ActionsRegister.GetAllDesignerRegisterItems());

                SelbeTro.Automation.Designer.DesignerRegister.Register(
                    SelbeTro.Utilities.UI.Win.ActionRegister.GetAllDesignerRegisterItems());
            }

            if (Settings.Default.AutoRegConfigDesigners)
                SelbeTro.Automation.Designer.DesignerRegister.Register();
        }

        public static MainForm EntryForm
        {
            get { if (_mainform == null) _mainform = new MainForm(); return _mainform; }
        }

        /// <summary>
        /// Reads _mainform directly, so EntryForm must have been read first or this throws.
        /// </summary>
        public static bool IsRunInBackground { get { return !_mainform.Visible; } }
    }
}
