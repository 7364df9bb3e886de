/*
 * Copies the context's default item under a second name, so later actions can still find it after
 * the default item is replaced. The target name comes from the constructor or
 * ApplyBuiltInParameters first, then a runtime parameter, then a context item. The write is
 * skipped when the name already exists and overwriting is off. The overwrite flag is kept as text
 * in the built-in parameters and parsed back with bool.Parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelbeTro.Automation.Actions
{
    class StoreContextOutputAsAction : AbstractAction
    {
        private string _newName;
        private bool _allowOverWrite;

        public string NewNameInContext { get { return _newName; } set { _newName = value; } }
        public bool AllowOverWrite { get { return _allowOverWrite; } set { _allowOverWrite = value; } }

        public StoreContextOutputAsAction()
        {
        }

        public StoreContextOutputAsAction(string newNameInContext, bool allowOverWrite)
        {
            _newName = newNameInContext;
            _allowOverWrite = allowOverWrite;
        }

        public override string Name
        {
            get { return "StoreContextOutputAsAction"; }
        }

        protected override void Run()
        {
            try
            {
                ReadDataFromContext();
            }
            catch (Exception ex)
            {
                throw new ActionFailedException(this, "StoreContextOutputAsAction can not read data from context.", "Missing runtime parameter 'paraInputDataName'", ex);
            }

            if (string.IsNullOrEmpty(_newName))
                throw new ActionFailedException(this, "Missing NewName or the new name is an empty string.", "Execution action with a empty NewName.");

            // Example: with overwrite off and an existing item named Result, the old value stays;
            // with it on, Result gets the current default value, or null if there is none.
            if (_allowOverWrite || !_context.HasItem(_newName))
                _context.Write(_newName, _context.Read());

            this.AppendMessage("Output stored in context succeed.");
        }
        private void ReadDataFromContext()
        {
            if (string.IsNullOrEmpty(_newName))
                _newName = (string)(HasRuntimeParameter("paraNewName")
                    ? GetRuntimeParameter("paraNewName")
                    : _context.Read("NewNameInContext"));

            // This is read on every run, so a valid runtime value replaces the configured flag; a
            // value that is not a string fails the cast here and becomes ActionFailedException in
            // Run.
            string overwritesrc = (string)(HasRuntimeParameter("paraOverwrite")
                ? GetRuntimeParameter("paraOverwrite")
                : _context.Read("AllowOverWrite"));
            if (!string.IsNullOrEmpty(overwritesrc))
            {
                try
                {
                    // bool.Parse ignores case and surrounding spaces, so TRUE works; text such as
                    // yes throws, and the flag keeps its previous value.
                    _allowOverWrite = bool.Parse(overwritesrc);
                }
                catch { }
            }
        }

        public override bool DoesNeedInput { get { return false; } }
        public override bool HasOutput { get { return false; } }

        public override RuntimeParameter[] BuiltInParameters
        {
            get
            {
                List<RuntimeParameter> paras = new List<RuntimeParameter>();
                paras.Add(new RuntimeParameter("NewNameInContext", _newName));
                paras.Add(new RuntimeParameter("AllowOverWrite", _allowOverWrite.ToString()));
                return paras.ToArray();
            }
        }

        /// <summary>
        /// Counts only keys applied without error; a null or unparsable AllowOverWrite value is not
        /// counted and leaves the flag unchanged.
        /// </summary>
        public override int ApplyBuiltInParameters()
        {
            int rtn = 0;
            if (HasParameter("NewNameInContext"))
            {
                _newName = GetParameter("NewNameInContext") as string;
                rtn++;
            }
            if (HasParameter("AllowOverWrite"))
            {
                try
                {
                    _allowOverWrite = bool.Parse(GetParameter("AllowOverWrite") as string);
                    rtn++;
                }
                catch { }
            }
            return rtn;
        }
    }
}
