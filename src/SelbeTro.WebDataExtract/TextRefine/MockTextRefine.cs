/*
 * A text refiner that returns its input unchanged under the name Mock; TextRefiner hands it out
 * for the name Mock or for an empty name.
 */
using SelbeTro.WebDataExtract.TextRefine;
using System.Runtime.CompilerServices;

namespace SelbeTro.WebDataExtract.TextRefine
{
    /// <summary> 一项模拟用的文本清洗器。用于测试阶段。返回的字串与输入的字串完全相同。 </summary>
    internal class MockTextRefine : ITextRefine
    {
        #region ITextRefine 成员

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return @"Mock"; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Refine(string raw)
        {
            return raw;
        }
        #endregion
    }
}
