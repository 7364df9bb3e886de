/*
 * Checks the automation core without the main window: loading plans from XML, scheduling them on
 * the shared AutoAgent, running their actions with an ExecutionContext, and the progress control's
 * display. XmlPlanLoader.Load takes a file path in one test and raw XML text elsewhere. It accepts
 * a single Plan element as well as a Plans list. Plans are run through TestSupport.RunActions,
 * because PlanExecutor refuses to execute without a licence. Tests that change AutoAgent.Current
 * compare plan counts with the number already there, since the agent is shared across the process.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelbeTro.Automation;
using SelbeTro.Automation.UI.Win.Controls;
using SelbeTro.Common.Coder;
using Xunit;

namespace SelbeTro.Tests
{
    public class AutomationTests
    {
        /// <summary>
        /// Wraps the given action elements in one plan scheduled at 01:02:03. Single throws unless
        /// the loader returns exactly one plan.
        /// </summary>
        static Plan LoadOne(string actionsXml)
        {
            return new XmlPlanLoader().Load("<Plan><Name>p</Name><Schedule><Hour>1</Hour><Minute>2</Minute><Second>3</Second></Schedule>"
                + actionsXml + "</Plan>").Single();
        }

        /// <summary>
        /// Builds an ExecuteExternalActionAction that loads OutputMessageAction from the sample
        /// add-on DLL. The message is encoded twice inside the runtime parameters, and those
        /// parameters are encoded twice more as the Parameter value. This matches the doubled
        /// escaping checked below, where "copy &amp;amp;amp; keep" reads back as "copy &amp; keep".
        /// </summary>
        static string ExternalMessageAction(string message)
        {
            string parameters = "<RuntimeParameters><Parameter><Name>Message</Name><Value>" + XmlCoder.Encode(XmlCoder.Encode(message))
                + "</Value><Direction>Input</Direction></Parameter></RuntimeParameters>";
            return "<Action><ClassName>SelbeTro.Automation.Actions.ExecuteExternalActionAction</ClassName>"
                + "<Parameter Name=\"ActionType\">SelbeTro.Samples.AddonSample.OutputMessageAction</Parameter>"
                + "<Parameter Name=\"DllFile\">SelbeTro.Samples.AddonSample.dll</Parameter>"
                + "<Parameter Name=\"Parameter\">" + XmlCoder.Encode(XmlCoder.Encode(parameters)) + "</Parameter></Action>";
        }

        [Fact]
        public void ExecutorRefusesWithoutLicence()
        {
            // A plan with no actions is enough: after Execute the executor is not running, and its
            // message names the licence failure.
            PlanExecutor executor = new PlanExecutor(new Plan("p"));
            executor.Execute();
            Assert.False(executor.IsRunning);
            Assert.StartsWith("License validate failure:", executor.Message);
        }

        [Fact]
        public void XmlPlanLoaderLoadsPlansWithScheduleActionsAndParameters()
        {
            string file = Path.Combine(TestSupport.NewTempDir(), "plans.xml");
            File.WriteAllText(file, "<Plans>"
                + "<Plan><Name>first</Name><Schedule><Hour>8</Hour><Minute>30</Minute><Second>0</Second></Schedule>"
                + "<Action><ClassName>SelbeTro.Automation.Actions.StoreContextOutputAsAction</ClassName>"
                + "<Parameter Name=\"NewNameInContext\">copy &amp;amp; keep</Parameter>"
                + "<Parameter Name=\"paraOverwrite\" Direction=\"Input\" KeywordType=\"overwrite\"></Parameter></Action>"
                + "<Action><ClassName>SelbeTro.Automation.Actions.OutputDatetimeAction</ClassName><ServerName>SelbeTro.Automation.dll</ServerName></Action>"
                + "</Plan>"
                + "<Plan><Name>second</Name><Schedule><Hour>23</Hour><Minute>0</Minute><Second>5</Second></Schedule></Plan>"
                + "</Plans>");
            // The value "copy &amp;amp; keep" is escaped twice, and paraOverwrite carries only
            // Direction and KeywordType attributes, so it is checked through DefParameters.
            Plan[] plans = new XmlPlanLoader().Load(file);

            Assert.Equal(new[] { "first", "second" }, plans.Select(p => p.Name));
            // The schedule prints as hh:mm:ss, so hour 8, minute 30, second 0 gives 08:30:00.
            Assert.Equal("08:30:00", plans[0].Schedule.ToString());
            Assert.Equal(new[] { "StoreContextOutputAsAction", "OutputDatetimeAction" }, plans[0].Actions.Select(a => a.Name));
            IAction store = plans[0].Actions[0];
            Assert.Equal("copy & keep", store.GetParameter("NewNameInContext"));
            RuntimeParameter input = store.DefParameters.Single(p => p.Name == "paraOverwrite");
            Assert.Equal(ParameterDirection.Input, input.ParameterDirection);
            Assert.Equal("overwrite", input.KeyWord);
            // In a value written as %X:Name%, the letter gives the direction and the rest the
            // keyword. %B:Url% is Both with keyword Url, and %I% with no keyword is Input.
            RuntimeParameter both = RuntimeParameter.Create("url", "%B:Url%");
            Assert.Equal(ParameterDirection.Both, both.ParameterDirection);
            Assert.Equal("Url", both.KeyWord);
            Assert.Equal(ParameterDirection.Input, RuntimeParameter.Create("url", "%I%").ParameterDirection);

            // A plan with no Schedule element and an action whose class can't be found both fail
            // at load time.
            Assert.Throws<PlanLoadFailedException>(() => new XmlPlanLoader().Load("<Plan><Name>x</Name></Plan>"));
            Assert.Throws<PlanLoadFailedException>(() => LoadOne("<Action><ClassName>No.Such.Action</ClassName></Action>"));
        }

        [Fact]
        public void AutoAgentSchedulesOnlyScheduledPlans()
        {
            Plan plan = new Plan("daily", new Schedule(6, 0, 0));
            // The first run is the next 06:00 after now: at 07:15 that is tomorrow's 06:00, at
            // 05:00 it is today's, so it always lies within one day. Reschedule then moves it on
            // by exactly one day.
            Assert.True(plan.NextRuntime > DateTime.Now && plan.NextRuntime <= DateTime.Now.AddDays(1));
            Assert.Equal(new TimeSpan(6, 0, 0), plan.NextRuntime.TimeOfDay);
            DateTime first = plan.NextRuntime;
            plan.Reschedule();
            Assert.Equal(first.AddDays(1), plan.NextRuntime);

            // The shared agent accepts the scheduled plan and refuses a plan without a schedule or
            // with a null one. The plan is then removed again, which must report true.
            AutoAgent.Current.InsertPlan(plan);
            Assert.True(AutoAgent.Current.ContainsPlan(plan));
            Assert.Throws<BadPlanException>(() => AutoAgent.Current.InsertPlan(new Plan("by hand")));
            Assert.Throws<BadPlanException>(() => AutoAgent.Current.InsertPlan(new Plan("null schedule", null)));
            Assert.True(AutoAgent.Current.RemovePlan(plan));
            // An hour of 24 is rejected as soon as the Schedule is built.
            Assert.Throws<ArgumentOutOfRangeException>(() => new Schedule(24, 0, 0));
        }

        [Fact]
        public void SequenceBatchActionRunsItsBatch()
        {
            // ActionParameters lists action class names separated by semicolons, and the batch
            // builds those actions from the names.
            Plan plan = LoadOne("<Action><ClassName>SelbeTro.Automation.Actions.SequenceBatchAction</ClassName>"
                + "<Parameter Name=\"ActionParameters\">SelbeTro.Automation.Actions.OutputDatetimeAction;"
                + "SelbeTro.Automation.Actions.StoreContextOutputAsAction</Parameter></Action>");
            ExecutionContext context = new ExecutionContext();
            // The store step reads its target name from the context, so the date output by the
            // first step ends up under "when".
            context.Write("NewNameInContext", "when");
            TestSupport.RunActions(plan, context);
            Assert.IsType<DateTime>(context.Read("when"));
            // A second run on the same plan must not add to the batch: it still holds two actions.
            TestSupport.RunActions(plan, context);
            Assert.Equal(2, ((SelbeTro.Automation.Actions.SequenceBatchAction)plan.Actions[0]).Actions.Length);

            // A bad class name inside ActionParameters passes loading, because it is only a
            // parameter value. It fails at run time as an ActionFailedException wrapping an
            // ActionLoadFailedException.
            Plan bad = LoadOne("<Action><ClassName>SelbeTro.Automation.Actions.SequenceBatchAction</ClassName>"
                + "<Parameter Name=\"ActionParameters\">No.Such.Action</Parameter></Action>");
            ActionFailedException ex = Assert.Throws<ActionFailedException>(() => TestSupport.RunActions(bad));
            Assert.IsType<ActionLoadFailedException>(ex.InnerException);
        }

        [Fact]
        public void StoreContextOutputAsActionCopiesTheOutput()
        {
            Plan plan = LoadOne("<Action><ClassName>SelbeTro.Automation.Actions.StoreContextOutputAsAction</ClassName>"
                + "<Parameter Name=\"NewNameInContext\">saved</Parameter><Parameter Name=\"AllowOverWrite\">False</Parameter></Action>");
            ExecutionContext context = new ExecutionContext();
            // Write with one argument sets the current output, which the action copies to "saved".
            context.Write("output");
            TestSupport.RunActions(plan, context);
            Assert.Equal("output", context.Read("saved"));

            // With AllowOverWrite set to False, the second run leaves the first copy in place.
            context.Write("newer");
            TestSupport.RunActions(plan, context);
            Assert.Equal("output", context.Read("saved"));
        }

        [Fact]
        public void ExecuteExternalActionRunsTheAddonAction()
        {
            // The add-on writes to outputmessage.txt in the working folder, so any old file is
            // removed first. The written text starts with the message followed by " at ".
            File.Delete("outputmessage.txt");
            TestSupport.RunActions(LoadOne(ExternalMessageAction("hello & bye")));
            Assert.StartsWith("hello & bye at ", File.ReadAllText("outputmessage.txt"));

            // An empty message is refused by the add-on action, and the failure comes back as an
            // ActionFailedException carrying that text.
            ActionFailedException ex = Assert.Throws<ActionFailedException>(() => TestSupport.RunActions(LoadOne(ExternalMessageAction(""))));
            Assert.Contains("message should not be empty", ex.Message);
        }

        [Fact]
        public void DirectoryPlanWatcherHandsNewPlansToTheScheduler()
        {
            string dir = TestSupport.NewTempDir();
            int before = AutoAgent.Current.PlanNum;
            // The watcher on the temp folder is made current, and a plan file written there must
            // reach the shared agent within 20000 ms (20 seconds), polled by WaitFor. The finally
            // block clears the current watcher.
            PlanWatcher.SetAsCurrent(PlanWatcher.CreateFileWatcher(dir), true, true);
            try
            {
                File.WriteAllText(Path.Combine(dir, "new.xml"),
                    "<Plan><Name>watched</Name><Schedule><Hour>3</Hour><Minute>0</Minute><Second>0</Second></Schedule></Plan>");
                Assert.True(TestSupport.WaitFor(() => AutoAgent.Current.PlanNum == before + 1, 20000));
            }
            finally
            {
                PlanWatcher.SetAsCurrent(null, true, false);
            }
        }

        [Fact]
        public void ProgressControlShowsStartStepsAndEnd()
        {
            Plan plan = LoadOne("<Action><ClassName>SelbeTro.Automation.Actions.OutputDatetimeAction</ClassName></Action>");
            IAction step = plan.Actions[0];
            using (PlanExecutionOnProgressAdvCtrl ctrl = new PlanExecutionOnProgressAdvCtrl())
            {
                // This stays null unless PlanExecutionCompleted fires, so successful.Value at the
                // end also fails if the event is never raised.
                bool? successful = null;
                ctrl.PlanExecutionCompleted += (s, e) => successful = e.IsSuccessful;
                ctrl.BindPlan(plan);
                TextBox message = TestSupport.Find<TextBox>(ctrl, "txtMessage");
                ListViewItem row = TestSupport.Find<PlanViewerCtrl>(ctrl, "planViewerCtrl1").Steps[0];
                // Each step's row shows its state in the second column (SubItems[1]), which moves
                // from waiting to running to failed.
                Assert.Equal(PlanViewerCtrl.StateWaiting, row.SubItems[1].Text);

                ctrl.UpdateStart(DateTime.Now);
                Assert.True(ctrl.IsRunning);
                ctrl.UpdateStepStart(DateTime.Now, step);
                Assert.Contains("[OutputDatetimeAction]", message.Text);
                Assert.Equal(PlanViewerCtrl.StateRunning, row.SubItems[1].Text);
                ctrl.UpdateStepError(DateTime.Now, step, new Exception("broken"));
                // A failed step shows the failed label followed by the exception's message.
                Assert.Equal(PlanViewerCtrl.StateFailed + "broken", row.SubItems[1].Text);
                ctrl.UpdateEnd(DateTime.Now);
                Assert.False(ctrl.IsRunning);
                Assert.StartsWith(Common.UI.Win.CommonMessage.ExecutionComplete, message.Text);
                // One failed step makes the whole run unsuccessful.
                Assert.False(successful.Value);
            }
        }
    }
}
