/*
 * Small status strip that runs a plan and shows its progress. Start creates a PlanExecutor with
 * this control as its IPlanExecuteObserver, and the executor's callbacks update the message box,
 * the busy icon and the link. Those updates are marshalled to the UI thread when called from
 * another thread. _isrunning is set by UpdateStart and cleared by UpdateEnd, UpdateCancel, Stop
 * and the link, and it decides whether a link click stops the plan or shows the executor's
 * message. PlanExecutionCompleted is raised on end and on cancel, and GetOutput reads results back
 * from the last executor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SelbeTro.Common.UI.Win;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SelbeTro.Automation.UI.Win.Controls
{
    public class PlanExecutionOnProgressSimpleCtrl : UserControl, IPlanExecuteObserver
    {
        /// <summary>
        /// Delegate types for the Invoke calls in UpdateProgressIcon, UpdateText and
        /// UpdateLinkText.
        /// </summary>
        delegate void SafelySetProgressIcon(bool toshow);
        delegate void SafelySetText(string text);
        delegate void SafelySetOperationLink(string text);

        /// <summary>
        /// Executor of the latest Start; replaced on each call and used afterwards by Stop, the
        /// link and GetOutput.
        /// </summary>
        private PlanExecutor _executor;
        private Plan _currentPlan;
        private bool _isrunning;

        private IContainer components;
        private PictureBox pictureBox1;
        private LinkLabel lnkOp;
        private TextBox txtMessage;

        /// <summary>
        /// The busy icon starts hidden until UpdateStart shows it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PlanExecutionOnProgressSimpleCtrl()
        {
            InitializeComponent();
            this.UpdateProgressIcon(false);
        }

        /// <summary>
        /// Each call replaces the stored plan and executor; an earlier executor is not stopped
        /// here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start(Plan plan, ExecutionContext context = null)
        {
            _currentPlan = plan;
            _executor = new PlanExecutor(plan, this, context);
            _executor.Execute();
        }

        /// <summary>
        /// Sets the text directly without Invoke, so it must be called on the UI thread, unlike
        /// Stop and the observer callbacks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisplayMessage(string msg)
        {
            this.txtMessage.Text = msg; 
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Stop(string msg)
        {
            // Stops the executor only while a run is flagged; the message is shown either way.
            if (_isrunning)
            {
                if(_executor!=null)
                    _executor.Stop();
                _isrunning = false;
            }
            this.UpdateText(msg);
        }

        /// <summary>
        /// While running, the link reads "Stop", halts the plan and then shows "Run". Otherwise it
        /// shows the last executor's Message, and does nothing before the first Start.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lnkOp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_isrunning)
            {
                if (_executor != null)
                    _executor.Stop();
                _isrunning = false;
                this.lnkOp.Text = "Run";
                return;
            }
            if (this._executor != null)
                UserMessage.Show("Message: " + _executor.Message);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateText(string text)
        {
            // When called from a thread other than the one that created the box, the update goes
            // through Invoke, which waits for the UI thread to apply it.
            if (this.txtMessage.InvokeRequired)
            {
                SafelySetText d = delegate(string s) { this.txtMessage.Text = s; };
                this.txtMessage.Invoke(d, new object[] { text });
            }
            else
            {
                this.txtMessage.Text = text;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateProgressIcon(bool toshow)
        {
            if (this.pictureBox1.InvokeRequired)
            {
                SafelySetProgressIcon d = delegate(bool b) { this.pictureBox1.Visible = b; };
                this.pictureBox1.Invoke(d, new object[] { toshow });
            }
            else
            {
                this.pictureBox1.Visible = toshow;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateLinkText(string text)
        {
            if (this.lnkOp.InvokeRequired)
            {
                SafelySetOperationLink d = delegate(string s) { this.lnkOp.Text = s; };
                this.lnkOp.Invoke(d, new object[] { text });
            }
            else
            {
                this.lnkOp.Text = text;
            }
        }


        public event OnPlanExecutionCompletedEventHandler PlanExecutionCompleted;

        /// <summary>
        /// Raised with the current plan, the local time of the call and the result; nothing is
        /// called when there are no handlers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FireExecutionCompletedEvent(bool isSuccessful)
        {
            if (this.PlanExecutionCompleted != null)
                this.PlanExecutionCompleted(this, new PlanExecutionCompletedEventArgs(this._currentPlan, DateTime.Now, isSuccessful));
        }

        public bool IsRunning
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isrunning; }
        }

        /// <summary>
        /// Called by the executor when the plan starts; the link becomes "Stop", so a click stops
        /// the run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateStart(DateTime time)
        {
            this.UpdateText("Plan: Start at " + time.ToString());
            this.UpdateLinkText("Stop");
            this.UpdateProgressIcon(true);
            _isrunning = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateEnd(DateTime time)
        {
            this.UpdateText("Plan: End at " + time.ToString());                
            this.UpdateProgressIcon(false);
            this.UpdateLinkText("Run");
            _isrunning = false;            
            // Completion reports the executor's result here and failure from UpdateCancel.
            FireExecutionCompletedEvent(_executor != null && _executor.IsSuccessful);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateCancel(DateTime time)
        {
            this.UpdateText("Plan: Cancel at " + time.ToString());
            this.UpdateProgressIcon(false);
            this.UpdateLinkText("Run");
            _isrunning = false;
            FireExecutionCompletedEvent(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateProgress(DateTime time, string message)
        {
            this.UpdateText(message + " at " + time.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateProgress(DateTime time, IAction action)
        {
            this.UpdateText("Action: Progress with " + action.Name + " at " + time.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateStepStart(DateTime time, IAction action)
        {
            this.UpdateText("Action: start with " + action.Name + " at " + time.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateStepStop(DateTime time, IAction action)
        {
            this.UpdateText("Action: end with " + action.Name + " at " + time.ToString());
        }

        /// <summary>
        /// Shows only the exception's Message; the stack trace and inner exceptions are not
        /// displayed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateStepError(DateTime time, IAction action, Exception err)
        {
            this.UpdateText("Action: Error with " + action.Name + " at " + time.ToString() + " " + err.Message);
        }


        /// <summary>
        /// Returns null before any Start or when the executor reports no output, so a caller cannot
        /// tell these cases apart from a null output.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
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
        /// Unlike GetOutput(), this ignores the executor's return value and returns whatever it
        /// writes to the out value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object GetOutput(string name)
        {
            object output = null;
            if (_executor == null)
                return null;
            _executor.GetOutput(name, out output);
            return output;
        }


        /// <summary>
        /// Disposes designer components only on an explicit Dispose rather than from a finalizer,
        /// then lets the base release the child controls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PlanExecutionOnProgressSimpleCtrl));
            this.pictureBox1 = new PictureBox();
            this.lnkOp = new LinkLabel();
            this.txtMessage = new TextBox();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = AnchorStyles.Left;
            this.pictureBox1.Image = ((Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new Point(3, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(18, 22);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // lnkOp
            // 
            this.lnkOp.Anchor = AnchorStyles.Right;
            this.lnkOp.AutoSize = true;
            this.lnkOp.Location = new Point(168, 5);
            this.lnkOp.Name = "lnkOp";
            this.lnkOp.Size = new Size(40, 13);
            this.lnkOp.TabIndex = 2;
            this.lnkOp.TabStop = true;
            this.lnkOp.Text = "Details";
            this.lnkOp.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkOp_LinkClicked);
            // 
            // txtMessage
            // 
            this.txtMessage.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.txtMessage.BorderStyle = BorderStyle.None;
            this.txtMessage.Location = new Point(22, 1);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.ReadOnly = true;
            this.txtMessage.ScrollBars = ScrollBars.Horizontal;
            this.txtMessage.Size = new Size(144, 20);
            this.txtMessage.TabIndex = 3;
            this.txtMessage.Text = "Deploy Screen for Admin";
            // 
            // PlanExecutionOnProgressSimpleCtrl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.txtMessage);
            this.Controls.Add(this.lnkOp);
            this.Controls.Add(this.pictureBox1);
            this.Name = "PlanExecutionOnProgressSimpleCtrl";
            this.Size = new Size(211, 24);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
