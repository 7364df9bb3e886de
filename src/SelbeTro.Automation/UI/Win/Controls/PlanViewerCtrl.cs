/*
 * List control that shows one row per action of a plan, with a state column. View and RefreshPlan
 * rebuild the rows with every step waiting. The step callbacks then set a row's state to running,
 * done or failed, switching to the UI thread first when they are called from another thread.
 */
using System;
using System.Windows.Forms;

namespace SelbeTro.Automation.UI.Win.Controls
{
    /// <summary>
    /// Lists a plan's actions with the state of each step of the run. The step updates come from
    /// the executor's thread and are marshalled to the UI thread here.
    /// </summary>
    public class PlanViewerCtrl : UserControl
    {
        public const string StateWaiting = "Waiting";
        public const string StateRunning = "Running";
        public const string StateDone = "Done";
        /// <summary>
        /// Ends in ": " so the error text follows directly, for example "Failed: timeout".
        /// </summary>
        public const string StateFailed = "Failed: ";

        private Plan _plan;
        private ListView lvSteps;

        public PlanViewerCtrl()
        {
            lvSteps = new ListView();
            lvSteps.Dock = DockStyle.Fill;
            lvSteps.View = System.Windows.Forms.View.Details;
            lvSteps.FullRowSelect = true;
            lvSteps.Columns.Add("Action", 180);
            lvSteps.Columns.Add("State", 200);
            Controls.Add(lvSteps);
        }

        public Plan Plan { get { return _plan; } }

        /// <summary>
        /// Gives direct access to the rows; each row's Tag holds its action.
        /// </summary>
        public ListView.ListViewItemCollection Steps { get { return lvSteps.Items; } }

        public void View(Plan plan)
        {
            _plan = plan;
            RefreshPlan();
        }

        /// <summary>
        /// Lists the plan's actions again, every step waiting.
        /// </summary>
        public void RefreshPlan()
        {
            // Cleared before the null check, so viewing a null plan leaves the list empty.
            lvSteps.Items.Clear();
            if (_plan == null)
                return;
            foreach (IAction action in _plan.Actions)
            {
                ListViewItem item = new ListViewItem(new string[] { action.Name, StateWaiting });
                // The Tag lets SetState find the row by the action instance itself.
                item.Tag = action;
                lvSteps.Items.Add(item);
            }
        }

        public void UpdateStepStart(DateTime time, IAction action)
        {
            SetState(action, StateRunning);
        }

        public void UpdateStepStop(DateTime time, IAction action)
        {
            SetState(action, StateDone);
        }

        public void UpdateStepError(DateTime time, IAction action, Exception err)
        {
            SetState(action, StateFailed + (err != null ? err.Message : string.Empty));
        }

        private void SetState(IAction action, string state)
        {
            // Invoke is synchronous, so the executor's thread waits until the row has been updated
            // on the UI thread.
            if (InvokeRequired)
            {
                Invoke(new Action<IAction, string>(SetState), action, state);
                return;
            }
            // Matching uses reference equality: every row holding that instance is updated, and an
            // action not in the list changes nothing.
            foreach (ListViewItem item in lvSteps.Items)
                if (item.Tag == action)
                    item.SubItems[1].Text = state;
        }
    }
}
