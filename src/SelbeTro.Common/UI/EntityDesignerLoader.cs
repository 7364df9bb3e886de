/*
 * Declares an internal class whose only member is an empty public constructor.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace SelbeTro.Common.UI
{
    internal class EntityDesignerLoader
    {

[MethodImpl(MethodImplOptions.NoInlining)]
        public EntityDesignerLoader() { }
    }
}
