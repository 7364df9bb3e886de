/*
 * Description of an action type: its type name, a short description and a list of parameter
 * descriptions appended one by one.
 */
using System;
using System.Collections.Generic;

namespace SelbeTro.Automation.Onto
{
    /// <summary>
    /// Describes an action type (its full type name) and the parameters it takes.
    /// </summary>
    public class ActionOnto
    {
        private string _type;
        private string _description;
        private List<ParameterOnto> _parameters = new List<ParameterOnto>();

        /// <summary>
        /// Uses the full type name as the type and the short class name as the description.
        /// </summary>
        public ActionOnto(Type actionType) : this(actionType.FullName, actionType.Name)
        {
        }

        public ActionOnto(string type, string description)
        {
            _type = type;
            _description = description;
        }

        public string Type { get { return _type; } }

        public string Description { get { return _description; } }

        /// <summary>
        /// Returns a copy, so parameters can only be added through AppendParameter.
        /// </summary>
        public ParameterOnto[] Parameters { get { return _parameters.ToArray(); } }

        public void AppendParameter(ParameterOnto parameter)
        {
            _parameters.Add(parameter);
        }
    }
}
