/*
 * Holds URLs in the order added and walks them like an enumerator, with an index that starts
 * before the first entry and returns there after the last, so the next MoveNext starts over. ToXml
 * writes each one as an absolute URI.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace SelbeTro.WebDataExtract.UriSet
{
    /// <summary>
    /// A list of URLs, in the order added; blank entries are left out.
    /// </summary>
    public class ListUriSet : IUriSet
    {
        public const string TYPE = "List";

        private readonly List<Uri> _uris = new List<Uri>();
        private int _index = -1;

        public Uri[] Uris { get { return _uris.ToArray(); } }

        public void AddUrl(string url)
        {
            if (!string.IsNullOrEmpty(url) && url.Trim().Length > 0)
                _uris.Add(new Uri(url.Trim()));
        }

        public void Reset()
        {
            _index = -1;
        }

        public Uri GetFirst()
        {
            if (_uris.Count == 0)
                throw new InvalidOperationException("'GetFirst()' cannot be invoked before added any urls.");
            return _uris[0];
        }

        public Uri GetCurrent()
        {
            if (_index < 0 || _index >= _uris.Count)
                throw new InvalidOperationException("'GetCurrent()' cannot be invoked without invoke 'MoveNext()' or index out of bound.");
            return _uris[_index];
        }

        public bool MoveNext()
        {
            // E.g. with two URLs the index goes -1, 0, 1, then the third call returns false and
            // resets it to -1.
            if (_index < _uris.Count - 1)
            {
                _index++;
                return true;
            }
            _index = -1;
            return false;
        }

        public XmlElement ToXml(XmlDocument doc)
        {
            XmlElement xml = doc.CreateElement("ListUriSet");
            xml.SetAttribute("type", TYPE);
            XmlElement list = doc.CreateElement("UriList");
            foreach (Uri uri in _uris)
            {
                XmlElement text = doc.CreateElement("UriText");
                // AbsoluteUri is the normalized form, which can differ from the text that was
                // added.
                text.InnerText = uri.AbsoluteUri;
                list.AppendChild(text);
            }
            xml.AppendChild(list);
            return xml;
        }

        public override string ToString()
        {
            return "网址列表 (" + _uris.Count + ")";
        }
    }
}
