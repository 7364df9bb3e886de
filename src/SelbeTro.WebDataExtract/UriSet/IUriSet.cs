/*
 * Contract for a resettable sequence of URIs that is walked with MoveNext and can be saved as an
 * XML element.
 */
using System;
using SelbeTro.Automation.Designer;
using SelbeTro.WebBrowserX;
using System.Xml;

namespace SelbeTro.WebDataExtract.UriSet
{
    public interface IUriSet
    {
        void Reset();
        Uri GetFirst();
        Uri GetCurrent();
        bool MoveNext();

        XmlElement ToXml(XmlDocument doc);
    }
}
