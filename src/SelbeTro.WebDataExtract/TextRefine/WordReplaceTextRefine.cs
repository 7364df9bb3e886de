/*
 * Replaces each occurrence of one substring with another, built from an "old=>new" spec or from
 * two separate words; without a replacement part, the old text is removed.
 */
using System;

namespace SelbeTro.WebDataExtract.TextRefine
{
    /// <summary>
    /// Used to replace a word into another word or "" string;
    /// </summary>
    internal class WordReplaceTextRefine : ITextRefine
    {
        private string _old;
        private string _new;

        public WordReplaceTextRefine(string replacestr)
        {
            if(string.IsNullOrEmpty(replacestr))
                throw new ArgumentException("Replacement word cannot be empty!");

            // format is:  old-word=>new-word;
            string[] pair = replacestr.Split(new string[] { "=>" }, StringSplitOptions.None);
            // Empty parts are kept, so "a=>" yields ["a",""] and removes "a", while "a=>b=>c"
            // yields three parts and lands in the else branch.
            if (pair.Length == 2)
            {
                if (string.IsNullOrEmpty(pair[0]))
                    throw new ArgumentException("Replacement word cannot be empty!");
                _old = pair[0];
                _new = pair[1];
            }
            else
            {
                // No single "=>" split, so the whole spec is the text to delete.
                _old = replacestr;
                _new = string.Empty;
            }
        }

        public WordReplaceTextRefine(string old ,string newword)
        {
            if (string.IsNullOrEmpty(old))
                throw new ArgumentException("Replacement word cannot be empty!");

            _old = old;
            _new = newword;
        }

        #region ITextRefine
        public string Name
        {
            get { return "Replace a word into another word or NOTHING"; }
        }

        public string Refine(string raw)
        {
            // Null input gives an empty string rather than an exception.
            if (raw == null)
                return string.Empty;

            // Ordinal, case-sensitive and global.
            return raw.Replace(_old,_new);
        }
        #endregion

    }
}
