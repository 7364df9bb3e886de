using System;

namespace SelbeTro.WebBrowserX
{
    /// <summary>
    /// An attribute of a page element: a name and a value.
    /// </summary>
    public class HtmlAttribute
    {
        private string _name;
        private string _value;

        public HtmlAttribute(string name, string value)
        {
            _name = name;
            _value = value;
        }

        public string Name { get { return _name; } }

        public string Value { get { return _value; } }

        /// <summary>
        /// Parses "name=value"; the value may be quoted. Text without '=' throws.
        /// </summary>
        public static HtmlAttribute Parse(string text)
        {
            int equals = text == null ? -1 : text.IndexOf('=');
            if (equals <= 0)
                throw new ArgumentException("An attribute is written as name=value: " + text);
            return new HtmlAttribute(text.Substring(0, equals).Trim(), text.Substring(equals + 1).Trim().Trim('"'));
        }
    }
}
