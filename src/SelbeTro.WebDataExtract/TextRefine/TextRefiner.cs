/*
 * Turns a refiner name and an optional parameter into an ITextRefine and runs it on raw text.
 * Refine(refinerstr, raw) takes a single Name:Parameter string and splits it. Like the
 * three-argument overload, it then goes through GetTextRefiner, which matches the name without
 * regard to case and builds a fresh refiner on every call. GetAllRefinerNames returns a fixed list
 * of names, built anew each time.
 */
using System;
using System.Runtime.CompilerServices;

namespace SelbeTro.WebDataExtract.TextRefine
{
    public class TextRefiner
    {
        /// <summary>
        /// Names of the refiners that take a parameter: a regular expression to cut out, a
        /// "[pattern-output]" check, and an "old=>new" replacement.
        /// </summary>
        public const string TxtRefiner_RegxMatch = "Word";
        public const string TxtRefiner_RemoveRegx = "WordRegxCheck";
        public const string TxtRefiner_Replace = "WordReplace";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String[] GetAllRefinerNames()
        {
            // A new array is made on every call, so a caller may change it without affecting what
            // the next caller gets.
            var names = new string[6];
            names[0] = @"Mock";
            names[1] = @"Word";
            names[2] = @"Integer";
            names[3] = @"Decimal";
            names[4] = @"DateTime";
            names[5] = @"WordReplace";

            return names;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String Refine(String refinerstr, String raw)
        {
            if (refinerstr == null)
                throw new ArgumentNullException(@"'refinerstr' cann't be null.");
            //格式必须为  Refiner:Para 或 refiner
            // Only the first colon parts the name from the parameter, which may hold colons too.
            var strs = refinerstr.Split(new[] { ':' }, 2);
            // For example, "WordReplace:a=>b" gives refiner WordReplace and para "a=>b", while
            // "Integer" gives refiner Integer and a null para.
            String refiner = strs[0];
            String para = strs.Length == 2 ? strs[1] : null;

            var rf = TextRefiner.GetTextRefiner(refiner, para);
            return rf.Refine(raw);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String Refine(String refiner, String parastr, String raw)
        {
            return TextRefiner.GetTextRefiner(refiner, parastr).Refine(raw);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ITextRefine GetTextRefiner(String refiner, String parastr)
        {
            // Comparison uses the current culture and ignores case, so "word" and "WORD" both pick
            // the Word refiner, and an empty name falls back to the pass-through Mock refiner. A
            // null name matches none of the branches and ends in InvalidTextRefineException, as
            // does any unknown name.
            if (String.Equals(refiner, @"Mock", StringComparison.CurrentCultureIgnoreCase) ||
                String.Equals(refiner, @"", StringComparison.CurrentCultureIgnoreCase))
                return new MockTextRefine();
            else if (String.Equals(refiner, @"Word", StringComparison.CurrentCultureIgnoreCase))
                return new RegxWordTextRefine(parastr);
            else if (String.Equals(refiner, @"Integer", StringComparison.CurrentCultureIgnoreCase))
                return new IntegerTextRefine();
            else if (String.Equals(refiner, @"Decimal", StringComparison.CurrentCultureIgnoreCase))
                return new DecimalTextRefine();
            else if (String.Equals(refiner, @"DateTime", StringComparison.CurrentCultureIgnoreCase))
                return new DateTimeTextRefine();
            else if (String.Equals(refiner, @"WordReplace", StringComparison.CurrentCultureIgnoreCase))
                return new WordReplaceTextRefine(parastr);
            else if (String.Equals(refiner, @"WordRegxCheck", StringComparison.CurrentCultureIgnoreCase))
                return new WordRegxCheckAndOutputTextRefine(parastr);
            else
                throw new InvalidTextRefineException(refiner);
        }
    }
}
