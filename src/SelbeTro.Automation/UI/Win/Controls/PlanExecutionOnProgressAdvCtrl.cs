/*
 * Runs a bound plan in the background and shows its progress in a message box, a busy icon and a
 * start/stop link. BindPlan sets the plan and shows it in the viewer. Start creates or reuses a
 * PlanExecutor with this control as its observer and calls Execute, which returns while the run
 * continues on the executor's thread. The executor's start, step, end and cancel callbacks set
 * _isrunning, update the controls and raise PlanExecutionCompleted. The View Output link reads
 * results from the executor once the run is no longer marked running.
 */
using System;
using System.Windows.Forms;
using SelbeTro.Common.UI.Win;

namespace SelbeTro.Automation.UI.Win.Controls
{
    /// <summary>
    /// Shows a bound plan and runs it through a PlanExecutor, acting as that executor's observer.
    /// Observer callbacks come from the executor's worker thread, so every UI change goes through
    /// the Update helpers below.
    /// </summary>
    public class PlanExecutionOnProgressAdvCtrl : UserControl, IPlanExecuteObserver
    {
        /// <summary>
        /// Created on the first Start and kept afterwards, so Message and outputs can still be read
        /// after the run ends.
        /// </summary>
        private PlanExecutor _executor;
        /// <summary>
        /// The plan that _executor was built with; Start compares it with _currentPlan to decide
        /// whether a new executor is needed.
        /// </summary>
        private Plan _executorPlan;
        private Plan _currentPlan;
        /// <summary>
        /// Set by the observer callbacks, not by Start, so UpdateStart and UpdateEnd write it from
        /// the worker thread.
        /// </summary>
        private bool _isrunning;

        /// <summary>
        /// These delegate types let each setter be passed to Control.Invoke and run on the UI
        /// thread.
        /// </summary>
        private delegate void SafelySetText(string text);
        private delegate void SafelySetProgressIcon(bool toshow);
        private delegate void SafelySetOperationLink(string text);

        public event OnPlanExecutionCompletedEventHandler PlanExecutionCompleted;

        public PlanExecutionOnProgressAdvCtrl()
        {
            InitializeComponent();
            // The busy icon stays hidden until UpdateStart shows it.
            pictureBox1.Visible = false;
        }

        public void BindPlan(Plan plan)
        {
            // Binding only replaces _currentPlan; an executor built for the previous plan is
            // replaced on the next Start.
            _currentPlan = plan;
            planViewerCtrl1.View(_currentPlan);
        }

        public void Start()
        {
            if (_currentPlan == null)
            {
                // With no plan bound, the error is shown in the message box and no executor is
                // created.
                UpdateText(CommonMessage.NullPlanError);
                return;
            }
            this.planViewerCtrl1.RefreshPlan();
            // The executor is reused while the same plan stays bound; another bound plan gets a new
            // one.
            if (_executor == null || _executorPlan != _currentPlan)
            {
                _executor = new PlanExecutor(_currentPlan, this);
                _executorPlan = _currentPlan;
            }
            // A licence failure returns from Execute without any observer callback, so the
            // controls do not change and the reason appears only in the executor's Message.
            _executor.Execute();
        }

        public void Stop()
        {
            // _isrunning turns true only when the worker calls UpdateStart, so a Stop issued
            // before that callback does nothing.
            if (_isrunning)
            {
                if (_executor != null)
                    _executor.Stop();
                // UpdateCancel, which the executor's Stop calls in its finally block, has already
                // cleared the flag; if Stop throws, the cancel callback has still run.
                _isrunning = false;
            }
        }



        #region utilities

        /// <summary>
        /// Invoke blocks the calling worker thread until the UI thread has set the text, so
        /// messages appear in the order they were sent.
        /// </summary>
        private void UpdateText(string text)
        {
            SafelySetText safetext =
            new SafelySetText(delegate(string s) { txtMessage.Text = s; });

            // InvokeRequired is true when the call comes from the executor's worker thread and
            // false when Start calls this on the UI thread.
            if (txtMessage.InvokeRequired)
                txtMessage.Invoke(safetext, new object[] { text });
            else
                txtMessage.Text = text;
        }

        private void UpdateProgressIcon(bool toshow)
        {
            SafelySetProgressIcon safeicon =
            new SafelySetProgressIcon(delegate(bool b) { pictureBox1.Visible = b; });

            if (pictureBox1.InvokeRequired)
                pictureBox1.Invoke(safeicon, new object[] { toshow });
            else
                pictureBox1.Visible = toshow;
        }

        private void UpdateLinkText(string text)
        {
            SafelySetOperationLink safelink =
          new SafelySetOperationLink(delegate(string s) { lnkOp.Text= s; });

            if (lnkOp.InvokeRequired)
                lnkOp.Invoke(safelink, new object[] { text });
            else
                lnkOp.Text = text;
        }

        private void FireExecutionCompletedEvent(bool isSuccessful)
        {
            // Handlers receive the currently bound plan, which is a different plan if BindPlan was
            // called during the run.
            if (PlanExecutionCompleted != null)
                PlanExecutionCompleted(this, new PlanExecutionCompletedEventArgs(
                    _currentPlan, DateTime.Now, isSuccessful));
        }

        #endregion

        #region IPlanExecutionObserver

        public bool IsRunning
        {
            get { return _isrunning; }
        }

        public void UpdateStart(DateTime time)
        {
            // The link switches to the stop text, so a click from now on takes the Stop branch.
            UpdateText(CommonMessage.ExecutionStart + time.ToString());
            UpdateLinkText(CommonMessage.ExecutionStop);
            UpdateProgressIcon(true);
            _isrunning = true;
        }

        public void UpdateEnd(DateTime time)
        {
            UpdateText(CommonMessage.ExecutionComplete + time.ToString());
            UpdateProgressIcon(false);
            UpdateLinkText(CommonMessage.ExecutionStart);
            _isrunning = false;
            // Reports whether every step succeeded; a cancel reports false. Handlers run on the worker thread, not the UI thread.
            FireExecutionCompletedEvent(_executor != null && _executor.IsSuccessful);
        }

        public void UpdateCancel(DateTime time)
        {
            UpdateText(CommonMessage.ExecutionCanceled + time.ToString());
            UpdateProgressIcon(false);
            UpdateLinkText(CommonMessage.ExecutionStart);
            _isrunning = false;
            // Called from PlanExecutor.Stop, which runs on the thread that clicked the link, so
            // this event fires on the UI thread.
            FireExecutionCompletedEvent(false);
        }

        public void UpdateProgress(DateTime time, string message)
        { UpdateText(message + CommonMessage.ExecutionProgress + time.ToString()); }

        public void UpdateProgress(DateTime time, IAction action)
        { UpdateText("[" + action.Name + "] " + CommonMessage.ExecutionProgress + time.ToString()); }

        public void UpdateStepStart(DateTime time, IAction action)
        {
            UpdateText(CommonMessage.ActionExecuteStart + "[" + action.Name +
                "] " + CommonMessage.ExecutionStart + time.ToString());
            planViewerCtrl1.UpdateStepStart(time, action);
        }
        /// <summary>
        /// Only the viewer changes here, so the message box keeps the text from the step start.
        /// </summary>
        public void UpdateStepStop(DateTime time, IAction action)
        { planViewerCtrl1.UpdateStepStop(time, action);}

        public void UpdateStepError(DateTime time, IAction action, Exception err)
        {
            // This runs only for ActionFailedException; any other exception ends the run through
            // UpdateEnd with no step error shown.
            UpdateText("[" + action.Name + "] " + CommonMessage.ExecutionError + err.Message);
            planViewerCtrl1.UpdateStepError(time, action, err);
        }

        #endregion
        
        #region Output

        /// <summary>
        /// Returns null when nothing has been executed or the executor has no default output to
        /// read.
        /// </summary>
        public object GetOutput()
        {
            object output = null;
            if (_executor == null)
                return null;
            if (!_executor.GetOutput(out output))
                return null;
            return output;
        }

        /// <summary>
        /// The result of the executor's read is ignored, so this returns whatever the read
        /// assigned, or null when no executor exists.
        /// </summary>
        public object GetOutput(string name)
        {
            object output = null;
            if (_executor != null)
                _executor.GetOutput(name, out output);
            return output;
        }
        #endregion

        private void lnkOp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // UpdateStart, UpdateEnd and UpdateCancel switch the link text between start and stop,
            // so the text matches the branch taken here.
            if (_isrunning)
                 this.Stop();
            else  this.Start();
        }

        private void lnkViewOutput_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Output is refused while running, since the worker thread is still writing the
            // execution context.
            if (_isrunning)
            {
                UserMessage.ShowError(CommonMessage.ExecutionInRunning);
                return;
            }
            object output = GetOutput();
            // The status text is the executor's whole accumulated message, which includes earlier
            // runs of the same plan.
            UserMessage.Show(CommonMessage.ExecutionStatus + (_executor != null ? _executor.Message.ToString() : CommonMessage.NullString)
                + CommonMessage.ExecutionOutput + (output != null ? output.GetType().Name + CommonMessage.LinkOperator + output.ToString() : CommonMessage.NullString));
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private PlanViewerCtrl planViewerCtrl1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txtMessage;
        private System.Windows.Forms.LinkLabel lnkOp;
        private System.Windows.Forms.LinkLabel lnkViewOutput;

        /// <summary>
        /// Only the designer components are disposed here; the executor and its worker thread are
        /// not.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the plan viewer above a row that holds the busy icon, the message box and the two
        /// links, sets the link text to Start and wires both links to their click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlanExecutionOnProgressAdvCtrl));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lnkViewOutput = new System.Windows.Forms.LinkLabel();
            this.lnkOp = new System.Windows.Forms.LinkLabel();
            this.txtMessage = new System.Windows.Forms.TextBox();
            this.planViewerCtrl1 = new PlanViewerCtrl();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.planViewerCtrl1);
            this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer1.Size = new System.Drawing.Size(347, 547);
            this.splitContainer1.SplitterDistance = 489;
            this.splitContainer1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtMessage, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(347, 54);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(54, 48);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lnkViewOutput);
            this.panel1.Controls.Add(this.lnkOp);
            this.panel1.Location = new System.Drawing.Point(270, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(74, 48);
            this.panel1.TabIndex = 1;
            // 
            // lnkViewOutput
            // 
            this.lnkViewOutput.AutoSize = true;
            this.lnkViewOutput.Location = new System.Drawing.Point(0, 26);
            this.lnkViewOutput.Name = "lnkViewOutput";
            this.lnkViewOutput.Size = new System.Drawing.Size(65, 13);
            this.lnkViewOutput.TabIndex = 1;
            this.lnkViewOutput.TabStop = true;
            this.lnkViewOutput.Text = "View Output";
            this.lnkViewOutput.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkViewOutput_LinkClicked);
            // 
            // lnkOp
            // 
            this.lnkOp.AutoSize = true;
            this.lnkOp.Location = new System.Drawing.Point(0, 9);
            this.lnkOp.Name = "lnkOp";
            this.lnkOp.Size = new System.Drawing.Size(46, 13);
            this.lnkOp.TabIndex = 0;
            this.lnkOp.TabStop = true;
            this.lnkOp.Text = "Start";
            this.lnkOp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkOp_LinkClicked);
            // 
            // txtMessage
            // 
            this.txtMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtMessage.Location = new System.Drawing.Point(63, 3);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.ReadOnly = true;
            this.txtMessage.Size = new System.Drawing.Size(201, 48);
            this.txtMessage.TabIndex = 2;
            // 
            // planViewerCtrl1
            // 
            this.planViewerCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.planViewerCtrl1.Location = new System.Drawing.Point(0, 0);
            this.planViewerCtrl1.Name = "planViewerCtrl1";
            this.planViewerCtrl1.Size = new System.Drawing.Size(347, 489);
            this.planViewerCtrl1.TabIndex = 0;
            // 
            // PlanExecutionOnProgressAdvCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "PlanExecutionOnProgressAdvCtrl";
            this.Size = new System.Drawing.Size(347, 547);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
