/*
 * Orders designer register items by the Name of their ActionType using culture-sensitive
 * string.Compare; a null item or type throws.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace SelbeTro.Automation.Designer
{
    class DesignerRegisterItemByNameSort : IComparer<DesignerRegisterItem>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Compare(DesignerRegisterItem x, DesignerRegisterItem y)
        {
            return string.Compare(x.ActionType.Name, y.ActionType.Name);
        }
    }
}
