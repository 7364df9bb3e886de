/*
 * Form for building a plan: a name, an optional daily time, and an ordered list of actions. Each
 * action is made in a designer control created from a registered item, optionally linked to a
 * helper control such as a browser. Add shows a designer ready to create an action, and Edit shows
 * one loaded with the selected action and remembers its list index. Apply then puts the designed
 * action into the list, either as a new step or at the remembered index. BuildPlan turns the
 * current fields into a Plan, which TestRun runs in the progress control and SaveAs writes to an
 * XML file.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SelbeTro.Automation.Designer;
using SelbeTro.Automation.UI.Win.Controls;
using SelbeTro.Common.UI.Win;

namespace SelbeTro.Automation.UI.Win.Forms
{
    /// <summary>
    /// Designs a plan: its name, an optional daily schedule and its actions, each made with a
    /// registered designer (and its helper, such as a browser); the plan can be test-run and saved
    /// as a plan file.
    /// </summary>
    public class PlanDesignForm : Form
    {
        private readonly TextBox _name = new TextBox { Text = "Plan" };
        private readonly CheckBox _scheduled = new CheckBox { Text = "Daily at", AutoSize = true };
        private readonly DateTimePicker _time = new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true, Width = 100 };
        private readonly TextBox _url = new TextBox { Width = 500 };
        private readonly ComboBox _designers = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220, FormattingEnabled = true };
        private readonly ListBox _actions = new ListBox { Dock = DockStyle.Left, Width = 220 };
        private readonly Panel _designerPanel = new Panel { Dock = DockStyle.Left, Width = 460 };
        private readonly Panel _helperPanel = new Panel { Dock = DockStyle.Fill };
        private readonly PlanExecutionOnProgressSimpleCtrl _progress = new PlanExecutionOnProgressSimpleCtrl { Dock = DockStyle.Bottom };
        /// <summary>
        /// The designer currently shown; replaced each time ShowDesigner runs.
        /// </summary>
        private IActionDesigner _designer;
        /// <summary>
        /// Index of the list entry being edited; -1 means Apply appends a new step instead of
        /// replacing one.
        /// </summary>
        private int _editing = -1;

        public PlanDesignForm()
        {
            Text = "Design And Extract";
            Size = new System.Drawing.Size(1100, 700);
            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34, AutoSize = true };
            top.Controls.Add(new Label { Text = "Name:", AutoSize = true });
            top.Controls.Add(_name);
            top.Controls.Add(_scheduled);
            top.Controls.Add(_time);
            top.Controls.Add(_designers);
            foreach (var button in new[] { new { Text = "Add", Do = (Action)AddAction }, new { Text = "Apply", Do = (Action)ApplyAction },
                new { Text = "Edit", Do = (Action)EditSelected }, new { Text = "Remove", Do = (Action)RemoveSelected },
                new { Text = "Up", Do = (Action)(() => MoveSelected(-1)) }, new { Text = "Down", Do = (Action)(() => MoveSelected(1)) },
                new { Text = "Test", Do = (Action)TestRun }, new { Text = "Save...", Do = (Action)SaveAs } })
            {
                // The control name drops trailing dots, so "Save..." becomes "btnSave".
                Button b = new Button { Text = button.Text, Name = "btn" + button.Text.TrimEnd('.'), AutoSize = true };
                // Copied into a local so each Click handler calls its own button's action.
                Action act = button.Do;
                b.Click += (s, e) => act();
                top.Controls.Add(b);
            }
            FlowLayoutPanel address = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            Button go = new Button { Text = "Go", AutoSize = true, Name = "btnGo" };
            go.Click += (s, e) => GoToUrl();
            address.Controls.AddRange(new Control[] { new Label { Text = "URL:", AutoSize = true }, _url, go });
            _designers.DisplayMember = "DesignerType";
            // Each entry is shown by its action type's short name rather than by its
            // DisplayMember.
            _designers.Format += (s, e) => e.Value = ((DesignerRegisterItem)e.ListItem).ActionType.Name;
            // The register returns its items sorted by action type name, so the first one selected
            // below is the first alphabetically.
            _designers.Items.AddRange(DesignerRegister.Items);
            if (_designers.Items.Count > 0)
                _designers.SelectedIndex = 0;
            _actions.DisplayMember = "Name";
            _actions.DoubleClick += (s, e) => ViewSelected();
            // Docking is laid out from the last added control to the first, so the two top bars,
            // the progress bar and the left panels take their edges before the helper panel, added
            // first, fills what is left.
            Controls.Add(_helperPanel);
            Controls.Add(_designerPanel);
            Controls.Add(_actions);
            Controls.Add(_progress);
            Controls.Add(address);
            Controls.Add(top);
        }

        public TextBox PlanName { get { return _name; } }
        public CheckBox Scheduled { get { return _scheduled; } }
        public DateTimePicker Time { get { return _time; } }
        public TextBox Url { get { return _url; } }
        public ComboBox Designers { get { return _designers; } }
        public ListBox Actions { get { return _actions; } }
        public IActionDesigner Designer { get { return _designer; } }
        /// <summary>
        /// The helper is the first control of the helper panel, or null when the current designer
        /// has none.
        /// </summary>
        public Control Helper { get { return _helperPanel.Controls.Count > 0 ? _helperPanel.Controls[0] : null; } }
        public PlanExecutionOnProgressSimpleCtrl Progress { get { return _progress; } }

        /// <summary>
        /// Shows the designer of the item (with a new helper when it has one) ready to create an
        /// action.
        /// </summary>
        private IActionDesigner ShowDesigner(DesignerRegisterItem item)
        {
            // Both panels are cleared, so the earlier designer and helper are replaced even when
            // the new item has no helper.
            _designerPanel.Controls.Clear();
            _helperPanel.Controls.Clear();
            // The designer type must be both a Control and an IActionDesigner, otherwise one of
            // these casts throws.
            Control designer = (Control)Activator.CreateInstance(item.DesignerType);
            designer.Dock = DockStyle.Fill;
            _designerPanel.Controls.Add(designer);
            _designer = (IActionDesigner)designer;
            if (item.HasHelper)
            {
                Control helper = (Control)Activator.CreateInstance(item.HelperType);
                helper.Dock = DockStyle.Fill;
                _helperPanel.Controls.Add(helper);
                // Linking happens after the helper is in the panel, so the designer gets a control
                // that is already placed on the form.
                _designer.LinkHelper(helper);
            }
            return _designer;
        }

        /// <summary>
        /// Opens the typed address in the helper, when the helper is a browser.
        /// </summary>
        public void GoToUrl()
        {
            // Does nothing when there is no helper or the helper is not a WebBrowser.
            WebBrowser browser = Helper as WebBrowser;
            if (browser != null)
                browser.Navigate(_url.Text);
        }

        public void AddAction()
        {
            DesignerRegisterItem item = _designers.SelectedItem as DesignerRegisterItem;
            if (item == null)
                return;
            ShowDesigner(item).Create();
            // Creating a new action cancels any edit in progress, so the next Apply appends.
            _editing = -1;
        }

        /// <summary>
        /// Takes the designed action into the plan: as a new step, or in place of the step being
        /// edited.
        /// </summary>
        public void ApplyAction()
        {
            // Without a designer, or before the designer reports completion, nothing changes in
            // the list.
            if (_designer == null || !_designer.IsCompleted)
            {
                UserMessage.ShowError("The action's design is not completed.");
                return;
            }
            IAction action = _designer.GetDesignedAction();
            // For example, after editing entry 2, Apply replaces Items[2] with the newly designed
            // action.
            if (_editing >= 0)
                _actions.Items[_editing] = action;
            else
                _actions.Items.Add(action);
            // Reset so a second Apply appends instead of overwriting the same entry again.
            _editing = -1;
        }

        private IActionDesigner DesignerOf(IAction action)
        {
            // The lookup uses the action's exact runtime type; an unregistered type gives null,
            // and the callers then do nothing.
            DesignerRegisterItem item = DesignerRegister.GetItem(action.GetType());
            return item == null ? null : ShowDesigner(item);
        }

        public void ViewSelected()
        {
            IAction action = _actions.SelectedItem as IAction;
            IActionDesigner designer = action == null ? null : DesignerOf(action);
            if (designer != null)
                designer.View(action);
            // Viewing cancels any edit in progress.
            _editing = -1;
        }

        public void EditSelected()
        {
            IAction action = _actions.SelectedItem as IAction;
            IActionDesigner designer = action == null ? null : DesignerOf(action);
            if (designer == null)
                return;
            designer.Edit(action);
            // The index is set only after the designer has loaded the action, and Apply writes
            // back to it.
            _editing = _actions.SelectedIndex;
        }

        public void RemoveSelected()
        {
            if (_actions.SelectedIndex >= 0)
                _actions.Items.RemoveAt(_actions.SelectedIndex);
        }

        public void MoveSelected(int by)
        {
            int index = _actions.SelectedIndex, to = index + by;
            // Moving the first entry up (index 0, by -1) gives -1, so nothing happens, and the
            // same holds for moving the last entry down.
            if (index < 0 || to < 0 || to >= _actions.Items.Count)
                return;
            object action = _actions.Items[index];
            _actions.Items.RemoveAt(index);
            _actions.Items.Insert(to, action);
            // Keeps the moved entry selected so repeated Up or Down clicks keep moving it.
            _actions.SelectedIndex = to;
        }

        /// <summary>
        /// The plan the form describes.
        /// </summary>
        public Plan BuildPlan()
        {
            // Only the time of day from the picker is used; the Plan constructor computes the next
            // run time from now.
            Plan plan = new Plan(_name.Text, _scheduled.Checked ? new Schedule(_time.Value.Hour, _time.Value.Minute, _time.Value.Second) : null);
            foreach (IAction action in _actions.Items.Cast<IAction>())
                plan.InsertAction(action);
            return plan;
        }

        /// <summary>
        /// Runs the plan; a browser helper goes into the run's context under "WebBrowser", where
        /// the browser actions work on the page marked in it.
        /// </summary>
        public void TestRun()
        {
            // A fresh context for each test run, so values written by one run are not seen by the
            // next.
            ExecutionContext context = new ExecutionContext();
            if (Helper is WebBrowser)
                context.Write("WebBrowser", Helper);
            // A new Plan is built from the form's current state at the moment Test is clicked.
            _progress.Start(BuildPlan(), context);
        }

        public void SavePlan(string file)
        {
            // The file holds this single plan.
            XmlPlanWriter.Write(new Plan[] { BuildPlan() }, file);
        }

        private void SaveAs()
        {
            // Suggests the plan's name as the file name.
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Plan files|*.xml", FileName = _name.Text + ".xml" })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    SavePlan(dialog.FileName);
        }
    }
}
