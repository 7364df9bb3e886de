namespace SelbeTro.Automation.Onto
{
    /// <summary>
    /// Describes a parameter of an action: its name and its default value or caption.
    /// </summary>
    public class ParameterOnto
    {
        private string _name;
        private string _value;

        public ParameterOnto(string name, string value)
        {
            _name = name;
            _value = value;
        }

        public string Name { get { return _name; } }

        public string Value { get { return _value; } }
    }
}
