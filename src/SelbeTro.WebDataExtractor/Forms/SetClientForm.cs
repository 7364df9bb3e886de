/*
 * Loads the client settings from Settings.Default into labeled controls when the form is built,
 * writes them back on Save, and then asks the application to apply them. The controls are placed
 * by hand in one column, with labels at the left, editors at a fixed offset, and each row below
 * the previous one.
 */
using System.Windows.Forms;
using SelbeTro.Automation;
using SelbeTro.WebDataExtractor;

namespace SelbeTro.Common.UI.Win.Forms
{
    /// <summary>
    /// Edits the client settings; Save stores them and applies them at once.
    /// </summary>
    public class SetClientForm : Form
    {
        private readonly TextBox _planFolder = new TextBox { Name = "PlanFolder" };
        private readonly TextBox _repositoryFolder = new TextBox { Name = "LocalRepositoryFolder" };
        private readonly CheckBox _autoAutomation = new CheckBox { Text = "Start automation on launch", Name = "AutoAutomation" };
        private readonly CheckBox _hide = new CheckBox { Text = "Hide in taskbar", Name = "AutoHideInTaskbar" };
        private readonly CheckBox _autoStart = new CheckBox { Text = "Start with the system", Name = "AutoStart" };
        private readonly CheckBox _logger = new CheckBox { Text = "Write the automation log", Name = "EnableLogger" };
        private readonly ComboBox _level = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = "LoggerMinLevel" };
        private readonly CheckBox _builtIn = new CheckBox { Text = "Register the built-in designers", Name = "AutoRegBuiltInDesigners" };
        private readonly CheckBox _configured = new CheckBox { Text = "Register the configured designers", Name = "AutoRegConfigDesigners" };

        public SetClientForm()
        {
            Text = "Client Settings";
            Size = new System.Drawing.Size(460, 400);
            // Display can select the stored level only if it is one of these items.
            _level.Items.AddRange(AutomationLogger.Levels);
            int top = 8;
            // A null first entry marks a row with no label, used for the checkboxes, which carry
            // their own text.
            foreach (Control[] row in new[] { new Control[] { new Label { Text = "Plan folder:" }, _planFolder },
                new Control[] { new Label { Text = "Repository folder:" }, _repositoryFolder }, new Control[] { null, _autoAutomation },
                new Control[] { null, _hide }, new Control[] { null, _autoStart }, new Control[] { null, _logger },
                new Control[] { new Label { Text = "Lowest log level:" }, _level }, new Control[] { null, _builtIn }, new Control[] { null, _configured } })
            {
                if (row[0] != null)
                {
                    // The label sits 3 pixels below the row's top.
                    row[0].SetBounds(8, top + 3, 120, 20);
                    Controls.Add(row[0]);
                }
                row[1].SetBounds(130, top, 290, row[1].Height);
                Controls.Add(row[1]);
                // Each row starts 6 pixels below the previous editor; e.g. an editor 20 pixels
                // high at 8 moves the next row to 34.
                top += row[1].Height + 6;
            }
            Button save = new Button { Text = "Save", Name = "btnSave" };
            save.SetBounds(130, top + 4, 90, 25);
            save.Click += (s, e) => Save();
            Controls.Add(save);
            // Runs after every control exists and is placed, filling them from the stored
            // settings.
            Display();
        }

        private void Display()
        {
            Settings settings = Settings.Default;
            _planFolder.Text = settings.PlanFolder;
            _repositoryFolder.Text = settings.LocalRepositoryFolder;
            _autoAutomation.Checked = settings.AutoAutomation;
            _hide.Checked = settings.AutoHideInTaskbar;
            _autoStart.Checked = settings.AutoStart;
            _logger.Checked = settings.EnableLogger;
            // A stored level that is not in the list leaves nothing selected.
            _level.SelectedItem = settings.LoggerMinLevel;
            _builtIn.Checked = settings.AutoRegBuiltInDesigners;
            _configured.Checked = settings.AutoRegConfigDesigners;
        }

        /// <summary>
        /// Stores the settings and applies them to the running program.
        /// </summary>
        public void Save()
        {
            Settings settings = Settings.Default;
            settings.PlanFolder = _planFolder.Text;
            settings.LocalRepositoryFolder = _repositoryFolder.Text;
            settings.AutoAutomation = _autoAutomation.Checked;
            settings.AutoHideInTaskbar = _hide.Checked;
            settings.AutoStart = _autoStart.Checked;
            settings.EnableLogger = _logger.Checked;
            // With nothing selected, or a non-string item, the level falls back to LEVEL_INFO.
            settings.LoggerMinLevel = (_level.SelectedItem as string) ?? AutomationLogger.LEVEL_INFO;
            settings.AutoRegBuiltInDesigners = _builtIn.Checked;
            settings.AutoRegConfigDesigners = _configured.Checked;
            // The settings are stored first, and UpdateOnConfigChanged then applies them to the
            // running program.
            settings.Save();
            WebDataExtractorApp.UpdateOnConfigChanged();
        }
    }
}
