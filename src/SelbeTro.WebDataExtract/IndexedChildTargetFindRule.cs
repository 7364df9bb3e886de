/*
 * Recognises the Nth child element with a given tag and counts matches so a caller can stop on the
 * wanted one. It accepts MSHTML IHTMLElement and WinForms HtmlElement, where tags are compared
 * ignoring case. It also accepts XmlElement, where names must match exactly. Anything else never
 * matches. Each successful Match advances a shared counter, and IsFound compares it with the
 * zero-based expected index. Reset should be called before walking a new set of siblings. Create
 * builds a rule from text such as "td[2]".
 */
using System;
using IfacesEnumsStructsClasses;
using System.Windows.Forms;
using System.Xml;

namespace SelbeTro.WebDataExtract
{
	internal class IndexedChildTargetFindRule:ITargetFindRule
	{
		/// <summary>
		/// This pattern takes a letter-led alphanumeric tag followed by a bracketed digit index,
		/// e.g. "div[3]".
		/// </summary>
		public const string REGX="^[A-Za-z][A-Za-z0-9]*\\[\\d+\\]$";
		
		string _expectedtag;
		int _expectedIndex;
		
		public bool HasExpectedTag { get { return !string.IsNullOrEmpty(_expectedtag); } }
		public string ExpectedTag { get { return _expectedtag; } }
		public int ExpectedIndex { get { return _expectedIndex; } }
		
		public IndexedChildTargetFindRule(string expectedtag):this(expectedtag,0){}
		
		public IndexedChildTargetFindRule(string expectedtag,int expectedIndex)
		{
			if(string.IsNullOrEmpty(expectedtag))throw new ArgumentException(
				@"Tag name shouldn't be empty path in IndexedChildNodeExtractor.");
			if(expectedIndex<0)throw new ArgumentException(
				"Index shouldn’t be less than 0.");
			_expectedtag=expectedtag;
			_expectedIndex=expectedIndex;
		}
		
		public override string ToString()
		{
			return _expectedtag+'['+_expectedIndex.ToString()+']';
		}
		/// <summary>
		/// -1 means nothing has matched yet, so the first match gives 0, which is index 0.
		/// </summary>
		int _curindex=-1;
		public bool NeedScan
		{
			get { return false; }
		}
		public void Reset()
		{
			_curindex=-1;
		}
		public bool Match (object source)
		{
			if(source is IHTMLElement) return Match(source as IHTMLElement);
			else if(source is HtmlElement) return Match(source as HtmlElement);
			else if(source is XmlElement) return Match(source as XmlElement);
			return false;
		}
		protected bool Match(IHTMLElement element)
		{
			if(element!=null&&string.Equals(element.tagName,_expectedtag,StringComparison.CurrentCultureIgnoreCase))
			{
				// Example: with expected index 2, three matching elements move the counter
				// -1→0→1→2, and IsFound becomes true on the third.
				_curindex++;
				return true;
			}
			return false;
		}
		protected bool Match(HtmlElement element)
		{
			if(element!=null&&string.Equals(element.TagName,_expectedtag,StringComparison.CurrentCultureIgnoreCase))
			{
				_curindex++;
				return true;
			}
			return false;
		}
		protected bool Match(XmlElement element)
		{
			// Unlike the HTML overloads, this comparison is case-sensitive.
			if(element!=null&&string.Equals(element.Name,_expectedtag))
			{
				_curindex++;
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Matches after the target push the counter past the index, and IsFound turns false again.
		/// </summary>
		public bool IsFound { get { return _curindex==this._expectedIndex; } }
		
		
		
		public static IndexedChildTargetFindRule Create(string rulestr)
		{
			if(rulestr==null)throw new TargetFindRuleBuildFailedException("rulestr is null in IndexedChildTargetFindRule.Create.","Rule is "+rulestr);
			try
			{
				// Example: "td[2]" gives tag "td" and index 2, taken from the text between the
				// first '[' and the first ']'. Text without '[' gives index 0. Input such as
				// "td[x]" or a missing ']' fails in parsing and is rethrown as
				// TargetFindRuleBuildFailedException.
				if(rulestr.IndexOf('[')>-1)
					return new IndexedChildTargetFindRule(rulestr.Substring(0,rulestr.IndexOf('[')),
					                                      int.Parse(rulestr.Substring(rulestr.IndexOf('[')+1,
					                                                                  rulestr.IndexOf(']')-rulestr.IndexOf('[')-1)));
				return new IndexedChildTargetFindRule(rulestr);
			}
			catch(Exception e)
			{
				throw new TargetFindRuleBuildFailedException("Parse indexed child target rule failed.","Rule is "+rulestr,e);
			}
		}
	}
}
