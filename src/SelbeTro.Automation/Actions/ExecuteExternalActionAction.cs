/*
 * Runs another action chosen at run time. Run first fills in the type name and library file from
 * runtime parameters or else from context items, and rejects the run if either is still empty. It
 * then copies input parameters into the shared context, creates the action through ActionBuilder,
 * and processes it with the same context. The parameter list is saved as an XML string through
 * BuiltInParameters and read back through ApplyBuiltInParameters, so both sides use the same
 * format.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml;

namespace SelbeTro.Automation.Actions
{
    /// <summary>
    /// Execute an external action, which can be loaded from the specified file.
    /// </summary>
    class ExecuteExternalActionAction : AbstractAction
    {
        private string _type;
        private string _dllfile;
        /// <summary>
        /// Parameters handed to the built action; only Input and Both entries reach the context.
        /// </summary>
        private List<RuntimeParameter> _parameters;

        public string Type { get { return _type; } set { _type = value; } }
        public string DllFile { get { return _dllfile; } set { _dllfile = value; } }
        public bool HasAnyParameter { get { return _parameters.Count > 0; } }
        /// <summary>
        /// Returns a copy, so changing the array leaves the stored list unchanged.
        /// </summary>
        public RuntimeParameter[] Parameters { get { return _parameters.ToArray(); } }

        public ExecuteExternalActionAction()
        {
            _parameters = new List<RuntimeParameter>();
        }

        public ExecuteExternalActionAction(string type, string dllfile)
        {
            _type = type;
            _dllfile = dllfile;
            _parameters = new List<RuntimeParameter>();
        }

        /// <summary>
        /// Appends without clearing or checking for duplicate names; use ResetParameters to replace
        /// the list.
        /// </summary>
        public void SetParameters(RuntimeParameter[] paras)
        {
            foreach (var v in paras)
                _parameters.Add(v);
        }

        public void ResetParameters(RuntimeParameter[] paras)
        {
            _parameters.Clear();
            this.SetParameters(paras);
        }

        public override string Name
        {
            get { return "ExecuteExternalActionAction"; }
        }

        protected override void Run()
        {
            try
            {
                // Any exception here is wrapped in ActionFailedException, including an invalid
                // cast when a context item is not a string.
                ReadDataFromContext();
            }
            catch (Exception ex)
            {
                throw new ActionFailedException(this, "ExecuteExternalActionAction can not read data from context.", "Missing runtime parameter 'paraInputDataName'", ex);
            }

            if (string.IsNullOrEmpty(_type) || string.IsNullOrEmpty(_dllfile))
                throw new ActionFailedException(this, "Missing type in action onto configure.", "Missing action's type.");

            // Copying must happen before Build and Process, because the built action reads its
            // inputs from the same context object.
            CopyParametersToContext();

            IAction iob = ActionBuilder.Build(_type, _dllfile);
            if (iob != null)
            {
                iob.Process(_context);
            }
            else
                throw new ActionFailedException(this, "ActionBuilder builded a null action.", "Can not create an ioAction instance.");
        }

        /// <summary>
        /// Values already set by the constructor or ApplyBuiltInParameters win. Otherwise a runtime
        /// parameter beats the context item, so paraDllFile is used before a DllFile item. The
        /// parameter string is read and parsed on every run.
        /// </summary>
        private void ReadDataFromContext()
        {
            if (string.IsNullOrEmpty(_type))
                _type = (string)(HasRuntimeParameter("paraActionType")
                    ? GetRuntimeParameter("paraActionType")
                    : _context.Read("ActionType"));
            if (string.IsNullOrEmpty(_dllfile))
                _dllfile = (string)(HasRuntimeParameter("paraDllFile")
                    ? GetRuntimeParameter("paraDllFile")
                    : _context.Read("DllFile"));

            string paraString = (string)(HasRuntimeParameter("paraParameter")
                ? GetRuntimeParameter("paraParameter")
                : _context.Read("Parameter"));
            ParseParaString(paraString);
        }

        private void CopyParametersToContext()
        {
            foreach (var v in _parameters)
                if (v.ParameterDirection == ParameterDirection.Input || v.ParameterDirection == ParameterDirection.Both)
                    _context.Write(v.Name, v.Value);
        }

        public override bool DoesNeedInput { get { return false; } }
        public override bool HasOutput { get { return false; } }

        public override RuntimeParameter[] BuiltInParameters
        {
            get
            {
                List<RuntimeParameter> paras = new List<RuntimeParameter>();
                paras.Add(new RuntimeParameter("ActionType", _type));
                paras.Add(new RuntimeParameter("DllFile", _dllfile));
                paras.Add(new RuntimeParameter("Parameter", GetParaString()));
                return paras.ToArray();
            }
        }

        /// <summary>
        /// Returns how many of the three keys were present, from 0 to 3; a present key whose value
        /// is not a string sets the field to null and is still counted.
        /// </summary>
        public override int ApplyBuiltInParameters()
        {
            int rtn = 0;
            if (HasParameter("ActionType"))
            {
                _type = GetParameter("ActionType") as string;
                rtn++;
            }
            if (HasParameter("DllFile"))
            {
                _dllfile = GetParameter("DllFile") as string;
                rtn++;
            }
            if (HasParameter("Parameter"))
            {
                ParseParaString(GetParameter("Parameter") as string);
                rtn++;
            }
            return rtn;
        }

        /// <summary>
        /// Serializes the current list as the XML element built by RuntimeParameter.ToXml and
        /// returns its markup.
        /// </summary>
        private string GetParaString()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = RuntimeParameter.ToXml(doc, _parameters.ToArray());
            return root.OuterXml;
        }
        private void ParseParaString(string parastr)
        {
            if (string.IsNullOrEmpty(parastr))
                return;
            XmlDocument doc = new XmlDocument();
            // With no resolver, the document does not fetch external DTDs or entities while
            // loading.
            doc.XmlResolver = null;
            // Errors from loading, from casting the last node to an element, or from reading
            // parameters are swallowed, so Run goes on with the list as it stands.
            try
            {
                doc.LoadXml(parastr);
                RuntimeParameter.FromXml((XmlElement)doc.LastChild, _parameters);
            }
            catch { }
        }
    }
}
