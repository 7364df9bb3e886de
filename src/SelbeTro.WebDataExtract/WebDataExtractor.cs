/*
 * Turns a type name, a page address and a rule text into extracted data. WebDataExtractor picks an
 * IWebDataExtractor for the type, converts the URL to a Uri and the rule text to rules via
 * TargetFindRuleBuilder, and passes both to the extractor. TargetFindRuleChain holds an ordered
 * list of find rules with its own cursor (Reset, MoveNext, GetCurrent, DoesEndMet), and gives
 * foreach a separate TargetFindRuleIterator. RegxMatchTargetFindRule and
 * InnerHtmlMatchTargetFindRule are two rule kinds parsed from text such as div[regx:price] or
 * td[innerhtml:Total]. Each one tests an IE COM element, a WinForms HtmlElement or an XmlElement,
 * and IsFound keeps the last result until Reset.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Data;
using System.Xml;

namespace SelbeTro.WebDataExtract {
    /// <summary>
    /// Static entry point that chooses an extractor by name and turns string URLs and rule text
    /// into the Uri and rule arrays the extractors take.
    /// </summary>
    public class WebDataExtractor {
        /// <summary>
        /// Builds a new extractor on every call, so callers never share one. A null type fails
        /// every test, because both string.Equals and == are false against a literal, and it ends
        /// in NoSupportedExtractorException(null).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static IWebDataExtractor GetExtractor(string type) {
            // Type names are compared ignoring case, so "HTML" and "Xml" are accepted. Any other
            // name throws NoSupportedExtractorException.
            // The actions' source types name the same extractors: the WinForms browser control
            // ("WebBrowserControl", "IE", "auto") is "html"; IE's own browser ("IWebBrowser2") and
            // pages read as files ("File") are "html2".
            if (string.Equals(type, "html", StringComparison.CurrentCultureIgnoreCase) || type == "WebBrowserControl" || type == "IE" || type == "auto") return new WebDataExtract.Html.HtmlWebDataExtractor();
            if (string.Equals(type, "html2", StringComparison.CurrentCultureIgnoreCase) || type == "IWebBrowser2" || type == "File") return new WebDataExtract.Html2.HtmlWebDataExtractor2();
            if (string.Equals(type, "xml", StringComparison.CurrentCultureIgnoreCase)) return new WebDataExtract.Xml.XmlWebDataExtractor();
            throw new NoSupportedExtractorException(type);
        }

        /// <summary>
        /// Parse errors surface here before any page is read: new Uri throws UriFormatException for
        /// a malformed or relative address, and any failure in BuildRules propagates.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DataTable Extract(string type, string webpageurl, string rules, TargetData targetdata) {
            IWebDataExtractor ext = GetExtractor(type);
            return ext.Extract(new Uri(webpageurl), WebDataExtract.TargetFindRuleBuilder.BuildRules(rules), targetdata);
        }

        /// <summary>
        /// Extracts from every URI in the set into one table, so the rows from all pages pile up in
        /// a single DataTable.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DataTable Extract(string type, WebDataExtract.UriSet.IUriSet uriset, TargetFindRuleChain findrulechain, TargetData targetdata) {
            IWebDataExtractor ext = GetExtractor(type);
            // The table is built once from targetdata and named "webdata". The four-argument
            // Extract overload adds rows to this shared table instead of returning a new one per
            // page.
            DataTable output = targetdata.ToDataTable("webdata");
            // Rewinds the set first, so a set that was already enumerated is still walked from its
            // first URI.
            uriset.Reset();
            while (uriset.MoveNext() == true) {
                // Any exception for one URI is caught and dropped. The loop moves on to the next
                // URI, and the caller gets whatever rows the table holds at the end.
                try {
                    ext.Extract(uriset.GetCurrent(), findrulechain.Rules, targetdata, output);
                } catch { }
            }
            return output;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ExtractInnerText(string type, string webpageurl, string rules) {
            IWebDataExtractor ext = GetExtractor(type);
            return ext.ExtractInnerText(new Uri(webpageurl), WebDataExtract.TargetFindRuleBuilder.BuildRules(rules));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ExtractAttributeText(string type, string webpageurl, string rules, string attrname) {
            IWebDataExtractor ext = GetExtractor(type);
            return ext.ExtractAttributeText(new Uri(webpageurl), WebDataExtract.TargetFindRuleBuilder.BuildRules(rules), attrname);
        }

        /// <summary>
        /// Adds one column per TargetDataColumn, in array order. An empty array gives a table with
        /// no columns, and a null array throws when the foreach begins.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DataTable BuildDatatable(TargetDataColumn[] columns) {
            DataTable dt = new DataTable("Webdata");
            foreach (TargetDataColumn col in columns) dt.Columns.Add(col.ToDataColumn());
            return dt;
        }
    }

    /// <summary>
    /// Ordered list of find rules. Its built-in cursor (_index) is independent of the iterators
    /// that GetEnumerator hands out.
    /// </summary>
    public class TargetFindRuleChain : System.Collections.IEnumerable, System.Collections.ICollection {
        /// <summary>
        /// ToString puts this same character before every rule.
        /// </summary>
        public const char RULE_SEPARATOR = '/';
        private List<ITargetFindRule> _rules;
        public bool HasAnyRule { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _rules.Count > 0; } }
        /// <summary>
        /// ToArray returns a new array, so changing the result leaves the chain unchanged.
        /// </summary>
        public ITargetFindRule[] Rules { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _rules.ToArray(); } }

        /// <summary>
        /// Cursor for MoveNext and GetCurrent. -1 means positioned before the first rule.
        /// </summary>
        private int _index = -1;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TargetFindRuleChain() {
            _rules = new List<ITargetFindRule>();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddRule(ITargetFindRule rule) {
            // A null rule is skipped silently, so Count counts only real rules.
            if (rule != null) _rules.Add(rule);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddRules(ITargetFindRule[] rules) {
            // Adds every element in order with no null filter. A null array throws when the
            // foreach begins.
            foreach (ITargetFindRule rule in rules) _rules.Add(rule);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string ToString() {
            StringBuilder sb = new StringBuilder();
            // Each rule gets a leading '/'. For example, rules div[regx:abc] and td[innerhtml:x]
            // give "/div[regx:abc]/td[innerhtml:x]", and an empty chain gives "".
            foreach (ITargetFindRule rule in _rules) sb.Append('/' + rule.ToString());
            return sb.ToString();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Reset() {
            this._index = -1;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ITargetFindRule GetCurrent() {
            // Throws both before the first MoveNext and after MoveNext has returned false, because
            // both states leave _index at -1.
            if (this._index <= -1) throw new InvalidOperationException();
            return _rules[_index];
        }

        /// <summary>
        /// With two rules the index goes -1→0 (true), 0→1 (true), then 1→2, which is reset to -1
        /// (false). The next call therefore starts again at the first rule.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool MoveNext() {
            this._index++;
            if (this._index < _rules.Count) return true;
            this._index = -1;
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool DoesEndMet() {
            if (this._index <= -1) return false;
            return this._index == _rules.Count - 1;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.IEnumerator GetEnumerator() {
            // The iterator keeps a reference to the same list with its own index, so foreach never
            // moves this chain's cursor.
            return new TargetFindRuleIterator(this._rules);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CopyTo(Array array, int index) {
            int aryindex = index;
            // Writes the rules one after another starting at index. An array too short for them
            // makes Array.SetValue throw partway through.
            foreach (ITargetFindRule rule in this._rules) array.SetValue(rule, aryindex++);
        }

        public int Count { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return this._rules.Count; } }
        public bool IsSynchronized { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return true; } }

        /// <summary>
        /// Returned by SyncRoot. No member of this class locks on it.
        /// </summary>
        private object _ruleslock = new object();
        public object SyncRoot { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return this._ruleslock; } }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ITargetFindRule[] AdjustFindRule(ITargetFindRule[] rules) {
            List<ITargetFindRule> adjusts = new List<ITargetFindRule>();
            foreach (ITargetFindRule rule in rules) {
                if (!(rule is IndexedChildTargetFindRule) ||
                    (!"first".Equals(((IndexedChildTargetFindRule)rule).ExpectedTag, StringComparison.CurrentCultureIgnoreCase)
                    && !"last".Equals(((IndexedChildTargetFindRule)rule).ExpectedTag, StringComparison.CurrentCultureIgnoreCase)
                    )) adjusts.Add(rule);
            }
            return adjusts.ToArray();
        }
    }


    /// <summary>
    /// Forward-only enumerator over a rule list. After the last item it goes back to -1, as the
    /// chain's own cursor does.
    /// </summary>
    public class TargetFindRuleIterator : System.Collections.IEnumerator {
        private List<ITargetFindRule> _rules;
        private int index = -1;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TargetFindRuleIterator(List<ITargetFindRule> rules) {
            if (rules == null) throw new ArgumentNullException("目标查找规则链");
            this._rules = rules;
        }

        public object Current {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Reading Current before MoveNext, or after MoveNext has returned false, throws
                // InvalidOperationException.
                if (this.index <= -1) throw new InvalidOperationException();
                return this._rules[index];
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool MoveNext() {
            this.index++;
            if (this.index < _rules.Count) return true;
            this.index = -1;
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Reset() {
            this.index = -1;
        }
    }



    /// <summary>
    /// Rule that matches an element when its tag equals the expected tag and its inner markup
    /// matches a regular expression.
    /// </summary>
    internal class RegxMatchTargetFindRule : ITargetFindRule {
        /// <summary>
        /// Shape of the rule text Create accepts: a tag name, then [regx:...] with word characters
        /// only, for example div[regx:price].
        /// </summary>
        public const string REGX = @"^[A-z][A-z0-9]*\[regx:\w+\]$";

        private string _expectedtag;
        private string _regx;

        /// <summary>
        /// The constructor rejects an empty tag, so every instance reports true here and the tag
        /// test is always applied.
        /// </summary>
        public bool HasExpectedTag { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return !string.IsNullOrEmpty(this._expectedtag); } }
        public string ExpectedTag { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return this._expectedtag; } }
        public string RegxExpr { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return this._regx; } }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public RegxMatchTargetFindRule(string expectedtag, string regx) {
            if (string.IsNullOrEmpty(expectedtag)) throw new ArgumentException("期望标记为空");
            if (string.IsNullOrEmpty(regx)) throw new ArgumentException("核配正则表达式为空");
            this._expectedtag = expectedtag;
            this._regx = regx;
            return;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string ToString() {
            // Produces the same text that Create parses: tag div and pattern price give
            // "div[regx:price]".
            return this._expectedtag + "[regx:" + this._regx + "]";
        }

        public bool NeedScan { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return false; } }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Reset() {
            // Clears the stored result before the rule is used again. Match overwrites it anyway,
            // but IsFound keeps a stale value until then.
            this._isfound = false;
            return;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Match(object source) {
            if (source is IfacesEnumsStructsClasses.IHTMLElement) return this.Match(source as IfacesEnumsStructsClasses.IHTMLElement);
            if (source is HtmlElement) return this.Match(source as HtmlElement);
            if (source is XmlElement) return this.Match(source as XmlElement);
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected bool Match(IfacesEnumsStructsClasses.IHTMLElement element) {
            // The tag test runs first and && short-circuits, so the regex is evaluated only for
            // elements with the right tag and some inner HTML. IsMatch finds the pattern anywhere
            // in the inner HTML unless the pattern is anchored.
            this._isfound = ((!this.HasExpectedTag || Html.HtmlHelper.TagEquals(element.tagName, this._expectedtag))
                            && element.innerHTML != null && System.Text.RegularExpressions.Regex.IsMatch(element.innerHTML, this._regx));
            return this._isfound;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected bool Match(HtmlElement element) {
            this._isfound = ((!this.HasExpectedTag || Html.HtmlHelper.TagEquals(element.TagName, this._expectedtag))
                            && element.InnerHtml != null && System.Text.RegularExpressions.Regex.IsMatch(element.InnerHtml, this._regx));
            return this._isfound;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected bool Match(XmlElement element) {
            // Same tag-then-regex test as the other overloads, applied to the element's Name and
            // InnerXml.
            this._isfound = ((!this.HasExpectedTag || Html.HtmlHelper.TagEquals(element.Name, this._expectedtag))
                            && System.Text.RegularExpressions.Regex.IsMatch(element.InnerXml, this._regx));
            return this._isfound;
        }

        /// <summary>
        /// Result of the most recent typed Match. Reset sets it to false.
        /// </summary>
        private bool _isfound;
        public bool IsFound { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return this._isfound; } }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static RegxMatchTargetFindRule Create(string rulestr) {
            // A null rule text throws before the try, so it is not wrapped like the errors below.
            if (rulestr == null) throw new TargetFindRuleBuildFailedException("目标内容查找规则为空", "内容查找规则为空" + rulestr);
            try {
                string expTag = rulestr.Substring(0, rulestr.IndexOf('['));
                string regx = rulestr.Substring(rulestr.IndexOf(':') + 1, rulestr.Length - rulestr.IndexOf(':') - 2);
                return new RegxMatchTargetFindRule(expTag, regx);
            } catch (Exception exp) {
                throw new TargetFindRuleBuildFailedException("指定テキスト特定規則の構築が異常になっています", "テキスト特定規則が正しくないです,検索ルール：" + rulestr, exp);
            }
        }
    }

    /// <summary>
    /// Rule that matches an element when its tag equals the expected tag and its inner markup
    /// contains a fixed piece of text.
    /// </summary>
    internal class InnerHtmlMatchTargetFindRule : ITargetFindRule {
        /// <summary>
        /// Shape of the rule text Create accepts, for example td[innerhtml:Total].
        /// </summary>
        public const string REGX = @"^[A-z][A-z0-9]*\[innerhtml:[\w\s-.]+\]$";

        private string _expectedtag;
        private string _htmlseg;

        public bool HasExpectedTag { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return !string.IsNullOrEmpty(this._expectedtag); } }
        public string ExpectedTag { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return this._expectedtag; } }
        public string InnerHtmlSegement { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return this._htmlseg; } }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public InnerHtmlMatchTargetFindRule(string expectedtag, string html) {
            if (string.IsNullOrEmpty(expectedtag)) throw new ArgumentException("期望标记为空");
            if (string.IsNullOrEmpty(html)) throw new ArgumentException("核配属性值为空");
            this._expectedtag = expectedtag;
            this._htmlseg = html;
            return;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string ToString() {
            return this._expectedtag + "[innerhtml:" + this._htmlseg + "]";
        }

        public bool NeedScan { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return false; } }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Reset() { this._isfound = false; return; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Match(object source) {
            if (source is IfacesEnumsStructsClasses.IHTMLElement) return this.Match(source as IfacesEnumsStructsClasses.IHTMLElement);
            if (source is HtmlElement) return this.Match(source as HtmlElement);
            if (source is XmlElement) return this.Match(source as XmlElement);
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected bool Match(IfacesEnumsStructsClasses.IHTMLElement element) {
            // True only when the tag test passes, the inner HTML is not null and it contains the
            // segment. String.Contains compares ordinally, so case and exact spacing matter.
            this._isfound = ((!this.HasExpectedTag || Html.HtmlHelper.TagEquals(element.tagName, this._expectedtag))
                            && element.innerHTML != null ? element.innerHTML.Contains(this._htmlseg) : false);
            return this._isfound;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected bool Match(HtmlElement element) {
            this._isfound = ((!this.HasExpectedTag || Html.HtmlHelper.TagEquals(element.TagName, this._expectedtag))
                            && element.InnerHtml != null ? element.InnerHtml.Contains(this._htmlseg) : false);
            return this._isfound;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected bool Match(XmlElement element) {
            // Same test on the XML element's Name and InnerXml.
            this._isfound = ((!this.HasExpectedTag || Html.HtmlHelper.TagEquals(element.Name, this._expectedtag))
                            && element.InnerXml != null ? element.InnerXml.Contains(this._htmlseg) : false);
            return this._isfound;
        }

        /// <summary>
        /// Result of the most recent typed Match. Reset sets it to false.
        /// </summary>
        private bool _isfound;
        public bool IsFound { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return this._isfound; } }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static InnerHtmlMatchTargetFindRule Create(string rulestr) {
            if (rulestr == null) throw new TargetFindRuleBuildFailedException("HTML内容核配规则为空", "核配规则为空" + rulestr);
            try {
                string expTag = rulestr.Substring(0, rulestr.IndexOf('['));
                string html = rulestr.Substring(rulestr.IndexOf(':') + 1, rulestr.Length - rulestr.IndexOf(':') - 2);
                return new InnerHtmlMatchTargetFindRule(expTag, html);
            } catch (Exception exp) {
                throw new TargetFindRuleBuildFailedException("指定HTML特定规则的构建失败<指定HTML特定規則の構築が異常になっています>", "HTML特定规则不正确,检索规则：<HTML特定規則が正しくないです,検索ルール>" + rulestr, exp);
            }
        }
    }
}
