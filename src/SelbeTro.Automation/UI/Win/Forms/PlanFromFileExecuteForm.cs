using System;
using System.Windows.Forms;
using SelbeTro.Automation.UI.Win.Controls;
using SelbeTro.Common.UI.Win;

namespace SelbeTro.Automation.UI.Win.Forms
{
    /// <summary>
    /// Executes a plan now: choose a plan file, pick one of its plans and run it in the progress
    /// control (plan view, step progress, stop, view output).
    /// </summary>
    public class PlanFromFileExecuteForm : Form
    {
        private readonly TextBox _file = new TextBox();
        private readonly ListBox _plans = new ListBox { Dock = DockStyle.Left, Width = 200 };
        private readonly PlanExecutionOnProgressAdvCtrl _progress = new PlanExecutionOnProgressAdvCtrl { Dock = DockStyle.Fill };

        public PlanFromFileExecuteForm()
        {
            Text = "Execute Plan";
            Size = new System.Drawing.Size(800, 560);
            Panel top = new Panel { Dock = DockStyle.Top, Height = 34 };
            Button browse = new Button { Text = "Open..." };
            Button run = new Button { Text = "Run", Name = "btnRun" };
            _file.SetBounds(8, 6, 480, 20);
            browse.SetBounds(494, 4, 80, 25);
            run.SetBounds(580, 4, 80, 25);
            browse.Click += (s, e) =>
            {
                using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Plan files|*.xml;*.plan" })
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        LoadPlanFile(dialog.FileName);
            };
            run.Click += (s, e) => RunSelectedPlan();
            _plans.DisplayMember = "Name";
            // Clearing the list also raises this event with no selection, hence the null check.
            _plans.SelectedIndexChanged += (s, e) => { if (SelectedPlan != null) _progress.BindPlan(SelectedPlan); };
            top.Controls.AddRange(new Control[] { _file, browse, run });
            Controls.Add(_progress);
            Controls.Add(_plans);
            Controls.Add(top);
        }

        public ListBox Plans { get { return _plans; } }
        public PlanExecutionOnProgressAdvCtrl Progress { get { return _progress; } }
        public Plan SelectedPlan { get { return _plans.SelectedItem as Plan; } }

        /// <summary>
        /// Lists the plans the file holds.
        /// </summary>
        public void LoadPlanFile(string file)
        {
            // The list is cleared before loading, so a file that fails to load leaves it empty.
            _file.Text = file;
            _plans.Items.Clear();
            try
            {
                _plans.Items.AddRange(new XmlPlanLoader().Load(file));
                if (_plans.Items.Count > 0)
                    _plans.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                UserMessage.ShowException("The plan file can't be loaded.", ex);
            }
        }

        public void RunSelectedPlan()
        {
            if (SelectedPlan == null)
                return;
            // Bound again before starting, so the plan that runs is the one selected now.
            _progress.BindPlan(SelectedPlan);
            _progress.Start();
        }
    }
}
