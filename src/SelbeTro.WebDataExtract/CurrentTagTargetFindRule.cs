using System;
using System.Windows.Forms;

using IfacesEnumsStructsClasses;

namespace SelbeTro.WebDataExtract
{
    /// <summary>
    ///     표현식 규칙을 구현한 클래스입니다.
    /// </summary>
    class CurrentTagTargetFindRule : ITargetFindRule
    {
        /// <summary>
        ///     이름을 선언합니다.
        /// </summary>
        public const string REGX = @"^\.$";

        /// <summary>
        /// Set by every Match overload and cleared only by Reset. Callers read it through IsFound
        /// after each Match call.
        /// </summary>
        private bool _isfound;

        #region ITargetFindRule implemention

        /// <summary>
        ///     스캔이 필요한지 여부를 선언합니다.
        /// </summary>
        public bool NeedScan
        {
            get { return false; }
        }

        /// <summary>
        ///     찾은 결과를 초기화합니다.
        /// </summary>
        public void Reset()
        {
            _isfound = false;
        }

        /// <summary>
        ///     대상과 일치하는 객체가 있는지 판단합니다.
        /// </summary>
        /// <param name="source">소스 개체</param>
        /// <returns>판별 결과</returns>
        public bool Match(object source)
        {
            // Only these three element kinds can match. Any other object returns false and leaves
            // the found flag as it was.
            if (source is IHTMLElement) return Match(source as IHTMLElement);
            if (source is HtmlElement) return Match(source as HtmlElement);
            if (source is System.Xml.XmlElement) return Match(source as System.Xml.XmlElement);
            return false;
        }

        /// <summary>
        ///     대상과 일치하는 객체가 있는지 판단합니다.
        /// </summary>
        /// <param name="element">소스 개체</param>
        /// <returns>판별 결과</returns>
        protected bool Match(IHTMLElement element)
        {
            // Every element matches. In a depth-first scan, the first element visited is therefore
            // the result.
            return _isfound = true;
        }

        /// <summary>
        ///     대상과 일치하는 객체가 있는지 판단합니다.
        /// </summary>
        /// <param name="element">소스 개체</param>
        /// <returns>판별 결과</returns>
        protected bool Match(HtmlElement element)
        {
            return _isfound = true;
        }

        /// <summary>
        ///     대상과 일치하는 객체가 있는지 판단합니다.
        /// </summary>
        /// <param name="element">소스 개체</param>
        /// <returns>판별 결과</returns>
        protected bool Match(System.Xml.XmlElement element)
        {
            return _isfound = true;
        }

        /// <summary>
        ///     찾는 조건과 일치한 객체를 찾았는지 여부를 구합니다.
        /// </summary>
        public bool IsFound
        {
            get { return _isfound; }
        }

        #endregion

        /// <summary>
        ///     문자열의 표현을 구합니다.
        /// </summary>
        /// <returns>문자열의 표현</returns>
        public override string ToString()
        {
            // This is the same text Create accepts, so a rule written out by ToString can be
            // rebuilt from it.
            return ".";
        }

        /// <summary>
        ///     문자열에서 기술된 대상 찾기 규칙을 생성해 냅니다.
        /// </summary>
        /// <param name="rulestr">대상 찾기 규칙을 표현한 문자열</param>
        /// <returns>대상 찾기 규칙</returns>
        /// <exception cref="TargetFindRuleBuildFailedException">
        ///     build failed.
        /// </exception>
        public static CurrentTagTargetFindRule Create(string rulestr)
        {
            // Only the exact string "." is accepted; surrounding whitespace or any other text
            // throws.
            if (rulestr == null || rulestr != ".")
                throw new TargetFindRuleBuildFailedException("Target find rule is not valid",
                    "not expected target find rule string expression: " + rulestr);
            try
            {
                return new CurrentTagTargetFindRule();
            }
            catch (Exception ex)
            {
                throw new TargetFindRuleBuildFailedException("Target find rule is not valid",
                    "Failed to create a target find rule object : " + rulestr, ex);
            }
        }
    }
}
