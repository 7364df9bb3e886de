/*
 * Holds one shared catalog of action descriptions. It is created when the class is first used and
 * filled with three built-in entries before any Register call. Callers look up entries by type
 * string or take a snapshot array of all of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;

namespace SelbeTro.Automation.Onto
{
    public class BuiltActionOntos
    {
        /// <summary>
        /// Built with an empty folder, which Path.Combine resolves to the application base
        /// directory until Init supplies another.
        /// </summary>
        private static readonly BuiltActionOntos _ins = new BuiltActionOntos();

        private List<ActionOnto> _builts;
        private string _defaultplanfolder;

        /// <summary>
        /// A null or empty folder keeps the current value.
        /// </summary>
        public static void Init(string folder)
        {
            if (!string.IsNullOrEmpty(folder))
                _ins.SetDefaultPlanFolder(folder);
        }
        public static BuiltActionOntos Current { get { return _ins; } }

        protected BuiltActionOntos() : this(string.Empty)
        {
        }
        protected BuiltActionOntos(string folder)
        {
            _builts = new List<ActionOnto>();
            // Rooted paths are used as given; relative ones are taken from the application base
            // directory, so plans becomes the plans folder under it.
            _defaultplanfolder = Path.IsPathRooted(folder) ? folder : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder);
            Build();
        }

        public void SetDefaultPlanFolder(string folder)
        {
            _defaultplanfolder = Path.IsPathRooted(folder) ? folder : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder);
        }
        private void Build()
        {
            ActionOnto executeExternal = new ActionOnto(typeof(SelbeTro.Automation.Actions.ExecuteExternalActionAction));
            executeExternal.AppendParameter(new ParameterOnto("ActionType", string.Empty));
            executeExternal.AppendParameter(new ParameterOnto("DllFile", string.Empty));
            _builts.Add(executeExternal);

            ActionOnto storeOutput = new ActionOnto(typeof(SelbeTro.Automation.Actions.StoreContextOutputAsAction));
            storeOutput.AppendParameter(new ParameterOnto("NewNameInContext", string.Empty));
            storeOutput.AppendParameter(new ParameterOnto("AllowOverWrite", ExecutionContext.DEFAULT_ITEM_NAME));
            _builts.Add(storeOutput);

            ActionOnto sequenceBatch = new ActionOnto(typeof(SelbeTro.Automation.Actions.SequenceBatchAction));
            sequenceBatch.AppendParameter(new ParameterOnto("NewNameInContext", string.Empty));
            _builts.Add(sequenceBatch);
        }

        /// <summary>
        /// Null is ignored and duplicates are not checked, so GetAction never returns a later entry
        /// that shares a built-in type string.
        /// </summary>
        public void Register(ActionOnto ao)
        {
            if (ao != null)
                _builts.Add(ao);
        }

        /// <summary>
        /// Returns the first entry whose Type equals the string under ordinal comparison, or null
        /// if none does.
        /// </summary>
        public ActionOnto GetAction(string type)
        {
            foreach (var v in _builts)
                if (string.Equals(type, v.Type))
                    return v;
            return null;
        }

        public ActionOnto[] GetAllActions()
        {
            return _builts.ToArray();
        }
    }
}
