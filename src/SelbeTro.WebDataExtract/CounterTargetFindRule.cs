/*
 * Matches elements by tag name, counts the hits, and reports found once the count reaches an
 * expected value. The rule is written as @tag[n]: Create parses that form and ToString rebuilds
 * it. A caller calls Reset, then passes elements one at a time to Match and checks IsFound after
 * each one. Match dispatches on the MSHTML, WinForms or XML element type, and every tag match
 * raises the shared counter.
 */
using System;
using System.Xml;
using System.Windows.Forms;

using IEHelper = SelbeTro.WebBrowserX.IE.IEHelper;
using IfacesEnumsStructsClasses;
using IIEWebbrowser = SelbeTro.WebBrowserX.IE.IIEWebbrowserCtrl;

namespace SelbeTro.WebDataExtract
{
    /// <summary>
    /// BR[1]
    /// </summary>
    class CounterTargetFindRule : ITargetFindRule
    {
        public const string REGX = @"^@[A-z][A-z0-9]*\[\d+\]$";

        string _expectedtag;
        /// <summary>
        /// Number of matches since the last Reset; each Match overload that sees the expected tag
        /// raises it by one.
        /// </summary>
        int _curcount;

        public bool HasExpectedTag
        {
            get { return !string.IsNullOrEmpty(_expectedtag); }
        }

        public string ExpectedTag
        {
            get { return _expectedtag; }
        }

        public int ExpectedCount
        {
            get { return _expectedcount; }
        }
        int _expectedcount = 1;

        /// <summary>
        /// Rejects an empty tag and any count below 1, so a built rule always holds a nonempty tag
        /// and a count of at least 1.
        /// </summary>
        public CounterTargetFindRule(string expectedtag, int expectedcount)
        {
            if (string.IsNullOrEmpty(expectedtag))
                throw new ArgumentException("#expectedtag is null or empty");

            if (expectedcount < 1)
                throw new ArgumentException("#expectedcount should >= 1");

            _expectedtag = expectedtag;
            _expectedcount = expectedcount;
        }

        public override string ToString()
        {
            return "@" + _expectedtag + "[" + _expectedcount + "]";
        }

        public bool NeedScan
        {
            get { return true; }
        }

        public void Reset()
        {
            _curcount = 0;
        }

        /// <summary>
        /// Objects of any other type, including null, return false without touching the counter.
        /// </summary>
        public bool Match(object source)
        {
            if (source is IHTMLElement)
                return Match(source as IHTMLElement);

            if (source is HtmlElement)
                return Match(source as HtmlElement);

            if (source is XmlElement)
                return Match(source as XmlElement);

            return false;
        }

        protected bool Match(IHTMLElement element)
        {
            if (element == null)
                return false;

            if (string.Equals(element.tagName, _expectedtag, StringComparison.CurrentCultureIgnoreCase))
            {
                _curcount++;
                return true;
            }
            return false;
        }

        protected bool Match(HtmlElement element)
        {
            if (element == null)
                return false;


            if (string.Equals(element.TagName, _expectedtag, StringComparison.CurrentCultureIgnoreCase))
            {
                _curcount++;
                return true;
            }
            return false;
        }

        protected bool Match(XmlElement element)
        {
            if (element == null)
                return false;

            // XML names use ordinal, case-sensitive equality, unlike the two HTML overloads, which
            // ignore case.
            if (string.Equals(element.Name, _expectedtag))
            {
                _curcount++;
                return true;
            }
            return false;
        }

        public bool IsFound
        {
            get
            {
                // This is exact equality: with n = 2, a third matching element lifts the count to
                // 3 and IsFound turns false again, so callers need to check it after each Match.
                return _curcount == _expectedcount;
            }
        }

        public static CounterTargetFindRule Create(string rulestr)
        {
            if (rulestr == null || !rulestr.StartsWith("@"))
                throw new TargetFindRuleBuildFailedException("#CounterTargetFindRule Create: invalid format of the rule, it should start with '@', for more detal: \r\n", "#rulestr is : \r\n" + rulestr);

            try
            {
                return new CounterTargetFindRule(
                        rulestr.Substring(1, rulestr.IndexOf('[') - 1)
                      , int.Parse(rulestr.Substring(rulestr.IndexOf('[') + 1, rulestr.IndexOf(']') - rulestr.IndexOf('[') - 1)));
            }
            catch(Exception e)
            {
                // Any parse failure is rewrapped with the original as the inner exception: a
                // missing '[' making Substring throw, a non-numeric count, or a count below 1
                // rejected by the constructor.
                throw new TargetFindRuleBuildFailedException("#CounterTargetFindRule Create : invalid format , the correct rule str should match the reg expression : \r\n" + REGX, "#rulestr is : \r\n" + rulestr, e);
            }
        }
    }
}
