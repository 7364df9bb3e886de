/*
 * Maps raw text to a fixed output by testing regex-output pairs in list order. It returns the
 * output of the first pattern that matches anywhere in the text, or an empty string when none
 * match. The pairs come ready-made or from a rule string parsed by RegxWorkOutput.
 */
namespace SelbeTro.WebDataExtract.TextRefine
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using Resources = SelbeTro.WebDataExtract.Properties.Resources;

    class WordRegxCheckAndOutputTextRefine : ITextRefine
    {
        private List<RegxWorkOutput> _outputmap;

        /// <summary>
        /// A rule string with no well-formed pieces still succeeds with an empty map, so Refine
        /// then always returns an empty string.
        /// </summary>
        public WordRegxCheckAndOutputTextRefine(string outputrule)
        {
            if (string.IsNullOrEmpty(outputrule))
                throw new ArgumentException("outputrule expected");
            _outputmap = new List<RegxWorkOutput>();
            RegxWorkOutput.Parse(outputrule, _outputmap);
        }

        public WordRegxCheckAndOutputTextRefine(List<RegxWorkOutput> outputmap)
        {
            if (outputmap == null)
                throw new ArgumentException("outputmap expected");
            _outputmap = outputmap;
        }

        public string Name
        {
            get { return "Regx-output"; }
        }

        public string Refine(string raw)
        {
            // Order matters: with "[yes-1][y-2]", the text "yes" gives "1" because the earlier
            // pair wins.
            foreach(RegxWorkOutput rwo in _outputmap)
                if (Regex.IsMatch(raw, rwo.Regx))
                    return rwo.Output;
            return string.Empty;
        }

        internal class RegxWorkOutput
        {
            /// <summary>
            /// \w does not cover '-', so each piece is one word, a hyphen and one word.
            /// "[yes-1][no-0]" yields yes to 1 and no to 0, while "[a.b-1]" is skipped.
            /// </summary>
            public static string OUTPUT_RULE_REGX = @"\[\w+-\w+\]";
            public static string OUTPUT_SINGLE_RULE_REGX = @"\[(\w+)-(\w+)\]";
            
            private string _regx;
            private string _target;

            public string Regx { get { return _regx; } }
            public string Output { get { return _target; } }

            public RegxWorkOutput(string regx, string output)
            {
                _regx = regx;
                _target = output;
            }

            /// <summary>
            /// Appends to the given list and returns how many pairs were added; a null or empty
            /// rule, or a null list, adds none.
            /// </summary>
            public static int Parse(string outputrule, List<RegxWorkOutput> outputmap)
            {
                if (string.IsNullOrEmpty(outputrule) || outputmap == null)
                    return 0;
                int parsedcount = 0;
                foreach (Match m in Regex.Matches(outputrule, OUTPUT_RULE_REGX))
                {
                    try
                    {
                        outputmap.Add(RegxWorkOutput.Parse(m.Value));
                        parsedcount++;
                    }
                    catch
                    {
                    }
                }
                return parsedcount;
            }

            /// <summary>
            /// Uses the first bracketed match; group 1 becomes the pattern and group 2 the output.
            /// Text without such a piece throws ArgumentException.
            /// </summary>
            public static RegxWorkOutput Parse(string outputrule)
            {
                if(outputrule == null)
                    throw new ArgumentNullException("outputrule");

                if (Regex.IsMatch(outputrule, OUTPUT_SINGLE_RULE_REGX))
                {
                    Match m = Regex.Match(outputrule, OUTPUT_SINGLE_RULE_REGX);
                    if (m.Groups.Count > 2)
                        return new RegxWorkOutput(m.Groups[1].Value, m.Groups[2].Value);
                }

                throw new ArgumentException("outputrule expected, full regx required");
            }
        }
    }
}
