/*
 * Shows a summary by writing it into the TextBox given at construction, replacing whatever text
 * the box held.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace SelbeTro.WebDataExtract.Design
{
    internal class TextboxSummaryShower : ISummaryShower
    {
        /// <summary>
        /// Held for the object's whole lifetime; every update goes to this one box.
        /// </summary>
        private TextBox _shower;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextboxSummaryShower(TextBox shower)
        {
            _shower = shower;
        }

        #region ISummaryShower 成员

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateSummary(string summary)
        {
            _shower.Text = summary;
        }

        #endregion
    }
}
