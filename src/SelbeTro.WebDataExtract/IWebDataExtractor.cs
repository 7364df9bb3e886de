/*
 * Declares the rule contract used to pick out a target on a page and the extractor contract that
 * applies those rules to return tables, inner text or attribute values. Extractors are disposable
 * and expose Open and Close.
 */
using System;
using System.Windows.Forms;
using System.Data;
using SelbeTro.WebBrowserX;

namespace SelbeTro.WebDataExtract
{
    public interface ITargetFindRule
    {
        bool NeedScan { get; }
        void Reset();
        bool Match(Object source);
        bool IsFound { get; }
    }

    public interface IWebDataExtractor : IDisposable
    {
        string Name { get; }


        /// <summary>
        /// One overload builds and returns a new DataTable. The other fills a table the caller
        /// passes in and returns an int.
        /// </summary>
        DataTable Extract(Uri uri, ITargetFindRule[] rules, TargetData targetdata);
        int Extract(Uri uri, ITargetFindRule[] rules, TargetData targetdata, DataTable databag);

        string ExtractInnerText(Uri uri, ITargetFindRule[] rules);
        string ExtractAttributeText(Uri uri, ITargetFindRule[] rules, string attrname);
        bool IsSessionReady { get; }
        void Open(Uri uri);
        void Open(object webBrowser);

        /// <summary>
        /// Unlike the overloads above, these take no Uri, so the page they act on is not passed in.
        /// </summary>
        DataTable Extract(ITargetFindRule[] rules, TargetData targetdata);
        int Extract(ITargetFindRule[] rules, TargetData targetdata, DataTable databag);

        string ExtractInnerText(ITargetFindRule[] rules);
        string ExtractAttributeText(ITargetFindRule[] rules, string attrname);

        void Close();
    }

    public enum TargetDataPosition { InnerText, AllInnerText, Attribute, Image, LinkedObject };
}
