/*
 * Produces URIs by filling the {0} slot of a format pattern with each value in a list, in turn.
 * Values are added one at a time, and a caller then walks them with MoveNext and GetCurrent.
 * _index holds the position, with -1 meaning before the first value. GetFirst reads the first
 * value without moving the cursor, and ToXml writes the pattern and the values out in the order
 * they were added.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Runtime.CompilerServices;

namespace SelbeTro.WebDataExtract.UriSet
{
    /// <summary> URI设置 </summary>
    internal class ValueListUriSet: IUriSet
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ValueListUriSet(String urlexpr)
        {
            // Rejects null and empty patterns alike, with the same ArgumentException.
            if (String.IsNullOrEmpty(urlexpr))
                throw new ArgumentException(@"'urlexprstr' cannot be null.");
            _urlexpr = urlexpr;
            _values = new List<string>();
        }

        /// <summary> 取得URL表达式 </summary>
        public String UrlExpression
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            {
                return _urlexpr;
            }
        }

        public String[] Values
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // ToArray hands back a copy, so changing the returned array leaves the stored
                // values alone.
                return _values.ToArray();
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddParameterValue(String value)
        {
            _values.Add(value);
        }

        String _urlexpr = String.Empty;
        List<String> _values = new List<String>();
        #region IUriSet 成员

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            _index = -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Uri GetFirst()
        {
            // Each value becomes a new Uri through String.Format, so a pattern or value that does
            // not form a valid URI makes the Uri constructor throw UriFormatException.
            if(_values.Count >0)
                return new Uri(String.Format(_urlexpr, _values[0]));
            else
                throw new System.InvalidOperationException(@"'GetFirst()' cannot be invoked before added any values.");
        }

        int _index = -1;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Uri GetCurrent()
        {
            // Valid only after a MoveNext that returned true; after Reset, or after MoveNext has
            // run off the end, _index is -1 and this throws.
            if (_index > -1 &&_index < _values.Count)
                return new Uri(String.Format(_urlexpr, _values[_index]));
            else
                throw new System.InvalidOperationException(@"'GetCurrent()' cannot be invoked without invoke 'MoveNext()' or index out of bound."+_index.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool MoveNext()
        {
            // With two values, -1 to 0 returns true and 0 to 1 returns true; at 1 the cursor goes
            // back to -1 and returns false, so the next MoveNext starts over. An empty list tests
            // -1 < -1 and returns false at once.
            if (_index < _values.Count - 1)
            {
                _index++;
                return true;
            }
            else
            {
                _index = -1;
                return false;
            }
        }

        #endregion

        #region IUriSet 成员


        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Xml.XmlElement ToXml(System.Xml.XmlDocument doc)
        {
            // Writes a type attribute "ValueList", the pattern as UriText, then a ValueList with
            // one Value element per value in the order added.
            XmlElement valuelist = doc.CreateElement(@"ValueListUriSet");

            XmlAttribute typeatt = doc.CreateAttribute(@"type");
            typeatt.InnerText = @"ValueList";
            valuelist.Attributes.Append(typeatt);

            XmlElement urlexpr = doc.CreateElement(@"UriText");
            urlexpr.InnerText = _urlexpr;
            valuelist.AppendChild(urlexpr);

            XmlElement values = (XmlElement)valuelist.AppendChild(doc.CreateElement(@"ValueList"));
            foreach(string val in _values)
            {
                XmlElement valueele = doc.CreateElement(@"Value");
                valueele.InnerText = val;
                values.AppendChild(valueele);
            }
            return valuelist;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return @"参数化保存 " + this._urlexpr;
        }

        /// <summary>
        /// Matches the type attribute that ToXml writes as a literal; keep the two the same.
        /// </summary>
        public const string TYPE = "ValueList";

        #endregion
    }
}
