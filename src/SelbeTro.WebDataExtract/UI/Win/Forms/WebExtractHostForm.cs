/*
 * Frame for the web extraction forms: a subclass calls Host with a designer control and a plan
 * design, and the form links that designer to its browser and shows the design's summary. The URL
 * box and Go button drive the browser, and URL changes from the designer update both. Test and
 * Save refuse an incomplete design; Test runs the test plan through the progress control and shows
 * the output table when the run completes, and Save writes the plan as XML. Host must run before
 * Test or Save, because both reach the design through the hosted designer.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SelbeTro.Automation;
using SelbeTro.Automation.Designer;
using SelbeTro.Automation.UI.Win.Controls;
using SelbeTro.Common.UI.Win;
using SelbeTro.WebBrowserX.IE.Controls;
using SelbeTro.WebDataExtract.Design;

namespace SelbeTro.WebDataExtract.UI.Win.Forms
{
    /// <summary>
    /// Hosts a workflow designer beside the browser it marks in: a URL box, the design's summary,
    /// Test (runs the test plan and shows its table) and Save (writes the plan as a plan file).
    /// </summary>
    public abstract class WebExtractHostForm : Form
    {
        private readonly TextBox _url = new TextBox { Width = 500 };
        private readonly MarkableWebbrowserCtrl _browser = new MarkableWebbrowserCtrl { Dock = DockStyle.Fill };
        private readonly TextBox _summary = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Bottom, Height = 70 };
        private readonly PlanExecutionOnProgressSimpleCtrl _progress = new PlanExecutionOnProgressSimpleCtrl { Dock = DockStyle.Bottom };
        private readonly DataGridView _output = new DataGridView { Dock = DockStyle.Bottom, Height = 150, ReadOnly = true };
        private readonly Panel _designerPanel = new Panel { Dock = DockStyle.Left, Width = 470 };
        private Control _designer;

        protected WebExtractHostForm()
        {
            Size = new System.Drawing.Size(1200, 800);
            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34, Name = "top" };
            Button go = new Button { Text = "Go", AutoSize = true, Name = "btnGo" };
            Button test = new Button { Text = "Test", AutoSize = true, Name = "btnTest" };
            Button save = new Button { Text = "Save...", AutoSize = true, Name = "btnSave" };
            go.Click += (s, e) => _browser.SetUrl(_url.Text);
            test.Click += (s, e) => Test();
            save.Click += (s, e) => SaveAs();
            top.Controls.AddRange(new Control[] { new Label { Text = "URL:", AutoSize = true }, _url, go, test, save });
            // BeginInvoke queues ShowOutput on the form's UI thread, so the completion event can
            // be raised from any thread.
            _progress.PlanExecutionCompleted += (s, e) => BeginInvoke(new MethodInvoker(ShowOutput));
            // WinForms docks the last-added control first: the top strip, then the progress bar,
            // output grid and summary stacked at the bottom, then the designer panel on the left
            // claim their edges, and the filling browser gets what is left.
            Controls.Add(_browser);
            Controls.Add(_designerPanel);
            Controls.Add(_summary);
            Controls.Add(_output);
            Controls.Add(_progress);
            Controls.Add(top);
        }

        public TextBox Url { get { return _url; } }
        public MarkableWebbrowserCtrl Browser { get { return _browser; } }
        public TextBox Summary { get { return _summary; } }
        public PlanExecutionOnProgressSimpleCtrl Progress { get { return _progress; } }
        public DataGridView Output { get { return _output; } }
        public Control Designer { get { return _designer; } }

        /// <summary>
        /// The hosted control must implement IWebdataExtractWorkflowDesigner, or this cast throws.
        /// </summary>
        internal IWebdataExtractWorkflowDesigner Workflow { get { return (IWebdataExtractWorkflowDesigner)_designer; } }

        /// <summary>
        /// Shows the workflow designer, linked to the browser, with a new design whose summary
        /// shows here.
        /// </summary>
        internal void Host(Control designer, IPlanDesign design)
        {
            // Replaces any earlier designer in the panel; the new one gets its own URL-change
            // handler.
            _designerPanel.Controls.Clear();
            _designer = designer;
            designer.Dock = DockStyle.Fill;
            _designerPanel.Controls.Add(designer);
            Workflow.LinkWebBrowser(_browser);
            Workflow.WebpageUrlChanged += (s, e) => { _url.Text = e.WebPageUrl; _browser.SetUrl(e.WebPageUrl); };
            // The design is assigned last, after the browser is linked and the URL handler is
            // attached.
            Workflow.Design = design;
        }

        /// <summary>
        /// A new shower on each call, all writing to the same summary box.
        /// </summary>
        internal ISummaryShower SummaryShower { get { return new TextboxSummaryShower(_summary); } }

        private bool DesignCompleted()
        {
            bool completed = Workflow.Design.IsCompleted;
            if (!completed)
                UserMessage.ShowError("The action's design is not completed.");
            return completed;
        }

        public void Test()
        {
            if (!DesignCompleted())
                return;
            // Clears the previous table before starting, so the grid stays empty until the new run
            // completes.
            _output.DataSource = null;
            _progress.Start(Workflow.Design.BuildAsTestExecPlan(Text));
        }

        private void ShowOutput()
        {
            // Output that is not a DataTable becomes null and leaves the grid empty.
            _output.DataSource = _progress.GetOutput() as DataTable;
        }

        public void SavePlan(string file)
        {
            // The plan is named after the file without its extension, e.g. "C:\plans\news.xml"
            // gives "news", and is written as the only plan in the file.
            XmlPlanWriter.Write(new Plan[] { Workflow.Design.BuildAsExecPlan(System.IO.Path.GetFileNameWithoutExtension(file)) }, file);
        }

        private void SaveAs()
        {
            // The completeness check comes before the dialog, so an incomplete design never asks
            // for a file.
            if (!DesignCompleted())
                return;
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Plan files|*.xml" })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    SavePlan(dialog.FileName);
        }
    }
}
