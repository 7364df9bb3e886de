/*
 * Turns rule texts into find rules and chains of rules. Split cuts the text into pieces while
 * leaving separators inside brackets or quotes alone. BuildRule tries the known rule shapes one
 * after another and hands each piece to the matching rule class. BuildRules then drops leading
 * HTML and BODY index steps before BuildRuleChain wraps the result. A piece that fits no shape
 * throws TargetFindRuleBuildFailedException.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SelbeTro.WebDataExtract
{
    /// <summary>
    /// Parses rule texts back into find rules: TargetFindRuleChain.ToString() ("/r1/r2"), each
    /// rule's ToString, and the index ("/TABLE[i=0]/TR[i=2]"), counter
    /// ("rootpath[tag=html]>population[TD=7]@", "rootpath[tag=TD]@entirepopulation[c=3]") and
    /// attribute ("/TD[attr.id="x"]") paths of HtmlFindRuleBuilder, the "TAG[name:x]" rule of Auto
    /// Generate, and the rules of the node find rule dialog ("//div[2]", "//div@class='x'",
    /// "//li#3#"). A search starts at the page's body, so the leading HTML and BODY steps of an
    /// index path are left out.
    /// </summary>
    public class TargetFindRuleBuilder
    {
        /// <summary>
        /// In INDEX, COUNT, POPULATION and ENTIRE, group 1 is always the tag and group 2 the
        /// number, so one constructor call in BuildRule serves the last three.
        /// </summary>
        private static readonly Regex INDEX = new Regex(@"^(\w+)\[i=(\d+)\]$", RegexOptions.IgnoreCase);
        private static readonly Regex COUNT = new Regex(@"^(\w+)\[c=(\d+)\]$", RegexOptions.IgnoreCase);
        private static readonly Regex POPULATION = new Regex(@"^rootpath\[tag=\w+\]>population\[(\w+)=(\d+)\]@$", RegexOptions.IgnoreCase);
        private static readonly Regex ENTIRE = new Regex(@"^rootpath\[tag=(\w+)\]@entirepopulation\[c=(\d+)\]$", RegexOptions.IgnoreCase);
        private static readonly Regex ATTRIBUTE = new Regex(@"^(\w+)\[attr\.([\w-]+)=""(.*)""\]$", RegexOptions.IgnoreCase);
        /// <summary>
        /// Only the key is detected here; the rule class's own Create parses the whole piece.
        /// </summary>
        private static readonly Regex KEYED = new Regex(@"^\w+\[(id|class|name|regx|innerhtml|innertext):", RegexOptions.IgnoreCase);
        private static readonly Regex DIALOG_ATTRIBUTE = new Regex(@"^(\w+)@(id|class|regx|innerHtmlLike|innerTextLike)='(.*)'$", RegexOptions.IgnoreCase);
        /// <summary>
        /// Tag and count only, so no case option is needed.
        /// </summary>
        private static readonly Regex DIALOG_COUNT = new Regex(@"^(\w+)#(\d+)#$");

        /// <summary>
        /// The rules of the text; null for null or empty text.
        /// </summary>
        public static ITargetFindRule[] BuildRules(string rules)
        {
            // An empty list after skipping gives an empty array, not null.
            if (string.IsNullOrEmpty(rules))
                return null;
            List<ITargetFindRule> built = new List<ITargetFindRule>();
            foreach (string piece in Split(rules))
            {
                ITargetFindRule rule = BuildRule(piece);
                IndexedChildTargetFindRule step = rule as IndexedChildTargetFindRule;
                // Checked only while nothing has been kept yet, so
                // "/HTML[i=0]/BODY[i=0]/TABLE[i=0]" yields just the TABLE step, while a later BODY
                // step is kept.
                if (built.Count == 0 && step != null && (Html.HtmlHelper.TagEquals(step.ExpectedTag, "html") || Html.HtmlHelper.TagEquals(step.ExpectedTag, "body")))
                    continue;
                built.Add(rule);
            }
            return built.ToArray();
        }

        /// <summary>
        /// The chain of the text; null for null or empty text.
        /// </summary>
        public static TargetFindRuleChain BuildRuleChain(string rules)
        {
            ITargetFindRule[] built = BuildRules(rules);
            if (built == null)
                return null;
            TargetFindRuleChain chain = new TargetFindRuleChain();
            chain.AddRules(built);
            return chain;
        }

        private static ITargetFindRule BuildRule(string piece)
        {
            Match m;
            // The order of the tests matters: "." and "@" come first, and the bare-tag fallback
            // comes last, so it only takes pieces that no specific shape claimed.
            if (piece == ".")
                return CurrentTagTargetFindRule.Create(piece);
            if (piece.StartsWith("@"))
                return CounterTargetFindRule.Create(piece);
            // The regex guarantees digits, but a run too long for an int makes int.Parse throw
            // OverflowException, which is not wrapped.
            if ((m = INDEX.Match(piece)).Success)
                return new IndexedChildTargetFindRule(m.Groups[1].Value, int.Parse(m.Groups[2].Value));
            // The || short-circuits, so m holds the match that succeeded. For example,
            // "rootpath[tag=html]>population[TD=7]@" gives tag TD and count 7, and
            // "rootpath[tag=TD]@entirepopulation[c=3]" gives TD and 3.
            if ((m = COUNT.Match(piece)).Success || (m = POPULATION.Match(piece)).Success || (m = ENTIRE.Match(piece)).Success)
                return new CounterTargetFindRule(m.Groups[1].Value, int.Parse(m.Groups[2].Value));
            if ((m = ATTRIBUTE.Match(piece)).Success)
            {
                // Lowercased so "ID", "Class" and "className" all map to the two supported rules.
                string name = m.Groups[2].Value.ToLowerInvariant();
                if (name == "id")
                    return new TagNodeIdFindRule(m.Groups[1].Value, m.Groups[3].Value);
                if (name == "class" || name == "classname")
                    return new TagNodeClassFindRule(m.Groups[1].Value, m.Groups[3].Value);
                throw new TargetFindRuleBuildFailedException("Unsupported attribute rule.", "Only id and class attributes are matched: " + piece);
            }
            if ((m = DIALOG_COUNT.Match(piece)).Success)
                return new CounterTargetFindRule(m.Groups[1].Value, int.Parse(m.Groups[2].Value));
            // Rewritten into the bracket form and parsed again. For example, "div@class='x'"
            // becomes "div[class:x]" and reaches the class rule, and "li@innerTextLike='a'"
            // becomes "li[innertext:a]".
            if ((m = DIALOG_ATTRIBUTE.Match(piece)).Success)
                return BuildRule(m.Groups[1].Value + "[" + m.Groups[2].Value.ToLowerInvariant().Replace("like", "") + ":" + m.Groups[3].Value + "]");
            if ((m = KEYED.Match(piece)).Success)
            {
                switch (m.Groups[1].Value.ToLowerInvariant())
                {
                    case "id": return TagNodeIdFindRule.Create(piece);
                    case "class": return TagNodeClassFindRule.Create(piece);
                    case "name": return TagNodeNameFindRule.Create(piece);
                    case "regx": return RegxMatchTargetFindRule.Create(piece);
                    case "innerhtml": return InnerHtmlMatchTargetFindRule.Create(piece);
                    default: return InnerTextMatchTargetFindRule.Create(piece);
                }
            }
            if (Regex.IsMatch(piece, IndexedChildTargetFindRule.REGX) || Regex.IsMatch(piece, @"^[A-Za-z][A-Za-z0-9]*$"))
                return IndexedChildTargetFindRule.Create(piece);
            throw new TargetFindRuleBuildFailedException("Unknown rule.", "The rule text can't be parsed: " + piece);
        }

        /// <summary>
        /// Splits on the separator outside brackets and quotes, so a pattern or value may hold '/'.
        /// </summary>
        private static List<string> Split(string rules)
        {
            List<string> pieces = new List<string>();
            int depth = 0, start = 0;
            bool quoted = false;
            // The loop runs one past the end and treats that position as a separator, so the last
            // piece is flushed without a separate step.
            for (int i = 0; i <= rules.Length; i++)
            {
                char c = i < rules.Length ? rules[i] : TargetFindRuleChain.RULE_SEPARATOR;
                // Either quote character toggles the same flag, so a ' opens and a " closes alike.
                // Brackets inside quotes are not counted.
                if (c == '"' || c == '\'') quoted = !quoted;
                else if (!quoted && c == '[') depth++;
                else if (!quoted && c == ']') depth--;
                else if (c == TargetFindRuleChain.RULE_SEPARATOR && (depth <= 0 && !quoted || i == rules.Length))
                {
                    // Consecutive separators, as in "//div[2]", produce no empty piece. Pieces are
                    // trimmed.
                    if (i > start)
                        pieces.Add(rules.Substring(start, i - start).Trim());
                    start = i + 1;
                }
            }
            return pieces;
        }
    }
}
