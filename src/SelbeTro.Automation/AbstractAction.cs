/*
 * Base class for actions: it keeps named parameter definitions, resolves them against an
 * ExecutionContext each time Process runs, and then calls the subclass's Run. SetParameter keeps
 * one definition per name. Process stores the context, resets the message buffer and rebuilds the
 * runtime parameter dictionary before calling Run, so GetRuntimeParameter and HasRuntimeParameter
 * only see values resolved for the current run. Any failure in Run reaches the caller as an
 * ActionFailedException. An attached observer receives progress text through NotifyObserver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SelbeTro.Automation
{
    /// <summary>
    /// Base of every action. Parameters set on the action (SetParameter) are its defined
    /// parameters; when it is processed they are resolved into runtime parameters: constants keep
    /// their value, Input and Both take the context item named by their keyword (or name).
    /// </summary>
    public abstract class AbstractAction : IAction
    {
        /// <summary>
        /// Set once per instance, so a copy of the same settings made with a new instance gets a
        /// different Id.
        /// </summary>
        private readonly Guid _id = Guid.NewGuid();
        /// <summary>
        /// Defined parameters in insertion order; SetParameter keeps at most one entry per name.
        /// </summary>
        private readonly List<RuntimeParameter> _parameters = new List<RuntimeParameter>();
        /// <summary>
        /// Rebuilt from scratch by every Process call, so values from an earlier run never leak
        /// into the next one.
        /// </summary>
        private readonly Dictionary<string, object> _runtimeParameters = new Dictionary<string, object>();
        private StringBuilder _message = new StringBuilder();
        private IPlanExecuteObserver _observer;

        protected ExecutionContext _context;

        protected AbstractAction()
        {
        }

        public Guid Id { get { return _id; } }

        public abstract string Name { get; }

        public virtual bool IsComInvolved { get { return false; } }

        public abstract bool DoesNeedInput { get; }

        public abstract bool HasOutput { get; }

        public abstract RuntimeParameter[] BuiltInParameters { get; }

        public abstract int ApplyBuiltInParameters();

        protected abstract void Run();

        /// <summary>
        /// Runs the action over the context. An ActionFailedException goes through as it is, any
        /// other error is wrapped in one.
        /// </summary>
        public void Process(ExecutionContext context)
        {
            _context = context;
            // A fresh buffer per run, so GetMessage after a run returns only that run's
            // AppendMessage text.
            _message = new StringBuilder();
            // Resolution must come before Run, because Run reads its inputs through
            // GetRuntimeParameter.
            ResolveRuntimeParameters();
            try
            {
                Run();
            }
            catch (ActionFailedException)
            {
                // Rethrown unchanged so it is not wrapped a second time.
                throw;
            }
            catch (Exception ex)
            {
                throw new ActionFailedException(this, "Process", ex.Message, ex);
            }
        }

        private void ResolveRuntimeParameters()
        {
            _runtimeParameters.Clear();
            foreach (RuntimeParameter p in _parameters)
            {
                // The context is looked up by the keyword when one is set, otherwise by the
                // parameter's own name; the result is always stored under the parameter's name.
                string key = p.HasKeyword ? p.KeyWord : p.Name;
                // A constant always gets an entry. An input whose key is missing from the context
                // gets none, and neither does a parameter that is neither constant nor input, so
                // GetRuntimeParameter returns null for them.
                if (p.IsConstant)
                    _runtimeParameters[p.Name] = p.Value;
                else if (p.IsInput && _context.HasItem(key))
                    _runtimeParameters[p.Name] = _context.Read(key);
            }
        }

        public RuntimeParameter[] DefParameters { get { return _parameters.ToArray(); } }

        public void SetParameter(string name, object value)
        {
            SetParameter(new RuntimeParameter(name, value));
        }

        public void SetParameter(string name, object value, string direction, string keyword)
        {
            SetParameter(RuntimeParameter.Create(name, value, direction, keyword));
        }

        private void SetParameter(RuntimeParameter parameter)
        {
            // Replacing removes the old entry and appends the new one, so a redefined parameter
            // moves to the end of DefParameters.
            _parameters.RemoveAll(p => p.Name == parameter.Name);
            _parameters.Add(parameter);
        }

        protected bool HasParameter(string name)
        {
            return _parameters.Exists(p => p.Name == name);
        }

        public object GetParameter(string name)
        {
            RuntimeParameter parameter = _parameters.Find(p => p.Name == name);
            // Null both when the name is not defined and when its value is null; HasParameter
            // tells the two apart.
            return parameter != null ? parameter.Value : null;
        }

        protected bool HasRuntimeParameter(string name)
        {
            return _runtimeParameters.ContainsKey(name);
        }

        protected object GetRuntimeParameter(string name)
        {
            object value;
            return _runtimeParameters.TryGetValue(name, out value) ? value : null;
        }

        public string[] GetDefParaString()
        {
            return _parameters.Select(p => p.ToString()).ToArray();
        }

        public string[] GetRuntimeParaString()
        {
            // For example a runtime entry "Url" holding null gives "Name:Url,Value:null".
            return _runtimeParameters.Select(p => "Name:" + p.Key + ",Value:" + (p.Value != null ? p.Value.ToString() : "null")).ToArray();
        }

        protected void AppendMessage(string text)
        {
            _message.Append(text);
        }

        public string GetMessage()
        {
            return _message.ToString();
        }

        public bool IsObserved { get { return _observer != null; } }

        public void AttachObserver(IPlanExecuteObserver observer)
        {
            _observer = observer;
        }

        public void DetachObserver()
        {
            _observer = null;
        }

        public void NotifyObserver(string message)
        {
            // With no observer attached the message is dropped.
            if (_observer != null)
                _observer.UpdateProgress(DateTime.Now, message);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
