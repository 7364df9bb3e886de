/*
 * Runs a list of actions in order as one action, driven by a list of strings. Each run reads the
 * strings from the runtime parameter "ActionParameters" or, failing that, from the context value
 * "ActionString". It splits them on semicolons, builds one action per string through
 * ActionBuilder.Build, then calls Process on each with the shared context. Actions added through
 * AppendAction or ResetActions(IAction[]) only affect DoesNeedInput and HasOutput until the next
 * run, because Run rebuilds the action list from the strings. Each stage wraps its failure in an
 * ActionFailedException with its own message and the cause as inner exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SelbeTro.Common.Extension;
using System.Runtime.CompilerServices;

namespace SelbeTro.Automation.Actions
{
    public class SequenceBatchAction : AbstractAction
    {
        /// <summary>
        /// Built actions; cleared and refilled from _actionsString at the start of each Run.
        /// </summary>
        private readonly List<IAction> _actions;
        /// <summary>
        /// Action strings of the form "type" or "type,parameters", one per action.
        /// </summary>
        private readonly List<string> _actionsString;

        /// <summary>
        /// Returns a copy, so changes to the returned array do not reach the batch.
        /// </summary>
        public IAction[] Actions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._actions.ToArray(); }
        }

        public string[] ActionStrings
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._actionsString.ToArray(); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SequenceBatchAction()
        {
            _actions = new List<IAction>();
            _actionsString = new List<string>();
        }

        /// <summary>
        /// Null actions are skipped here, while ResetActions(IAction[]) adds every entry as given,
        /// nulls included.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AppendAction(IAction action)
        {
            if (action == null)
                return;
            this._actions.Add(action);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetActions(IAction[] actions)
        {
            this._actions.Clear();
            if (actions != null)
            {
                foreach (IAction ia in actions)
                    this._actions.Add(ia);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AppendActionString(string actionstr)
        {
            if (actionstr == null)
                return;
            this._actionsString.Add(actionstr);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetActions(string[] actionstrs)
        {
            this._actionsString.Clear();
            if (actionstrs != null)
            {
                foreach (string ia in actionstrs)
                    this._actionsString.Add(ia);
            }
        }

        public override string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "Sequence Batch Action";  }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Run()
        {
            try
            {
                this.ReadDataFromContext();
            }
            catch (Exception e)
            {
                throw new ActionFailedException(this, "Read Action Type String Failed, Please chec the string is well-formed ", "", e);
            }
            try
            {
                // Built anew on each run, so a plan that runs again runs the batch once.
                _actions.Clear();
                foreach (string item in _actionsString)
                {

                    // Splits at the first comma only: "Copy,a,b" builds type "Copy" with
                    // parameters "a,b", and "Wait" builds type "Wait" with null parameters.
                    if (item.IndexOf(',') == -1)
                        _actions.Add(ActionBuilder.Build(item, null));
                    else
                        _actions.Add(ActionBuilder.Build(item.Substring(0, item.IndexOf(',')),
                            item.Substring(item.IndexOf(',') + 1)));
                }
            }
            catch (Exception e)
            {
                throw new ActionFailedException(this, "Analysis action type string failed", "", e);
            }
            try
            {
                // Actions run in list order, and the first failure stops the rest.
                foreach (IAction ia in _actions)
                    ia.Process(_context);
            }
            catch (Exception e)
            {
                throw new ActionFailedException(this, "One or more actions run failed"
                    , "", e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadDataFromContext()
        {
            string str;
            // The runtime parameter takes precedence over the context value; the cast throws if
            // the value is not a string, which Run reports as a read failure.
            if (this.HasRuntimeParameter("ActionParameters"))
                str = (string)this.GetRuntimeParameter("ActionParameters");
            else
                str = (string)this._context.Read("ActionString");
            // Without a value the configured strings are kept; a value replaces them.
            if (str != null)
                this._actionsString.Clear();
            ParseActionListFromString(str);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParseActionListFromString(string str)
        {
            if (str == null)
                return;
            // Example: "A;;B;" yields "A" and "B", since empty pieces are dropped. Pieces are
            // appended to whatever the list already holds.
            string[] actionlist = str.Split(new char[]{';'});
            foreach (string item in actionlist)
                if (item != string.Empty)
                    _actionsString.Add(item);
        }

        //--Parameters

        public override bool DoesNeedInput
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Reflects the actions currently built, so before the first Run it reflects only
                // appended or reset actions.
                foreach (IAction ia in _actions)
                    if (ia.DoesNeedInput)
                        return true;
                return false;
            }
        }

        public override bool HasOutput
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                foreach (IAction ia in _actions)
                    if (ia.HasOutput)
                        return true;
                return false;
            }
        }

        public override RuntimeParameter[] BuiltInParameters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {                
                List<RuntimeParameter> parameters = new List<RuntimeParameter>();
                // The single built-in parameter carries the current strings combined by
                // Contactnate with the ";" separator that ParseActionListFromString splits on.
                parameters.Add(new RuntimeParameter("ActionParameters", this._actionsString.ToArray().Contactnate(";")));
                return parameters.ToArray();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ApplyBuiltInParameters()
        {
            int count = 0;
            // Appends the parsed strings without clearing the list. It counts the parameter as
            // applied even when its value is not a string, in which case nothing is added.
            if (HasParameter("ActionParameters"))
            {                
                object p = GetParameter("ActionParameters");
                ParseActionListFromString(p as string);
                count++;
            }
            return count;
        }

    }
}
