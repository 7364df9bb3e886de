/*
 * Generates URIs by filling {0} of a URL expression with whole numbers from Start to End in steps
 * of Step, optionally formatted with a numeric format string. It is walked like an enumerator:
 * MoveNext advances, GetCurrent builds the URI for the current number, and running past End resets
 * the walk so it can start over. ToXml writes the settings as child elements.
 */
using System;
using System.Xml;

namespace SelbeTro.WebDataExtract.UriSet
{
    /// <summary>
    /// One URI per whole number from Start to End, by Step: the number, written in Format when
    /// one is given (e.g. "000"), takes the place of {0} in the URL expression.
    /// </summary>
    public class IntRangeUriSet : IUriSet
    {
        public const string TYPE = "IntRange";

        private string _urlexpr;
        private string _format;
        private int _start, _end, _step;
        private int _current;

        public IntRangeUriSet(string urlexpr, string format, int start, int end, int step)
        {
            if (string.IsNullOrEmpty(urlexpr))
                throw new ArgumentException("The URL expression can't be empty.");
            // A step of zero or less is rejected.
            if (step <= 0)
                throw new ArgumentException("The step must be at least 1.");
            _urlexpr = urlexpr;
            _format = format;
            _start = start;
            _end = end;
            _step = step;
            // Reset puts the position one step before Start, so the first MoveNext lands on Start.
            Reset();
        }

        public IntRangeUriSet(string urlexpr, string format, int start, int end) : this(urlexpr, format, start, end, 1)
        {
        }

        public IntRangeUriSet(string urlexpr, int start, int end, int step) : this(urlexpr, null, start, end, step)
        {
        }

        public string UrlExpression { get { return _urlexpr; } }
        public string Format { get { return _format; } }
        public int Start { get { return _start; } }
        public int End { get { return _end; } }
        public int Step { get { return _step; } }

        private Uri Build(int number)
        {
            // string.Format fills {0}; e.g. with format "000" the number 7 becomes "007". The
            // result must be an absolute URI, or the Uri constructor throws.
            return new Uri(string.Format(_urlexpr, string.IsNullOrEmpty(_format) ? number.ToString() : number.ToString(_format)));
        }

        public void Reset()
        {
            _current = _start - _step;
        }

        public Uri GetFirst()
        {
            // Builds Start directly, whatever the position, even when Start is past End.
            return Build(_start);
        }

        public Uri GetCurrent()
        {
            // Before the first MoveNext the position is Start - Step, below Start, so this throws.
            if (_current < _start || _current > _end)
                throw new InvalidOperationException("'GetCurrent()' cannot be invoked before 'MoveNext()' or after the end.");
            return Build(_current);
        }

        public bool MoveNext()
        {
            // E.g. with Start 1, End 5 and Step 2, MoveNext gives 1, 3 and 5, then 7 exceeds 5, so
            // it resets and returns false; when Start exceeds End the first call already returns
            // false.
            if (_current + _step > _end)
            {
                Reset();
                return false;
            }
            _current += _step;
            return true;
        }

        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement xml = doc.CreateElement("IntRangeUriSet");
            xml.SetAttribute("type", TYPE);
            foreach (string[] child in new[] {
                new[] { "UriText", _urlexpr }, new[] { "ParameterName", _format }, new[] { "Start", _start.ToString() },
                new[] { "End", _end.ToString() }, new[] { "Increment", _step.ToString() } })
            {
                XmlElement element = doc.CreateElement(child[0]);
                element.InnerText = child[1];
                xml.AppendChild(element);
            }
            return xml;
        }

        public override string ToString()
        {
            return "整数范围 " + _urlexpr + " [" + _start + ".." + _end + "]";
        }
    }
}
