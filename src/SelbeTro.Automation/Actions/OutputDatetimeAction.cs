/*
 * Action that writes the current local time into the execution context and repeats it as its
 * message; it needs no input and has no parameters.
 */
using System;

namespace SelbeTro.Automation.Actions
{
    /// <summary>
    /// Outputs the current date and time.
    /// </summary>
    public class OutputDatetimeAction : AbstractAction
    {
        public override string Name { get { return "OutputDatetimeAction"; } }

        protected override void Run()
        {
            // Read once, so the context and the message carry the same instant.
            DateTime now = DateTime.Now;
            _context.Write(now);
            AppendMessage(now.ToString());
        }

        public override bool DoesNeedInput { get { return false; } }

        public override bool HasOutput { get { return true; } }

        public override RuntimeParameter[] BuiltInParameters { get { return new RuntimeParameter[0]; } }

        public override int ApplyBuiltInParameters()
        {
            return 0;
        }
    }
}
