/*
 * Shows a Windows Forms message box with a resource string from ProcessMemory, at most once per
 * process, guarded by a static flag.
 */
using System.Runtime.CompilerServices;
using ProcessMemoryTools;
using Notices;

namespace Notices
{
    class StartupNotice
    {
        private static bool shown;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowOnce()
        {
            if (!shown)
            {
                // Set before the modal box opens, so a reentrant call while it is showing sees
                // true and returns.
                shown = true;
                System.Windows.Forms.MessageBox.Show(ProcessMemory.LoadResourceString(8854));
            }
        }
    }
}
