/*
 * Fetches the Windows shell icon for a file path, large or small by flag, and returns it as a
 * managed Icon that is cloned before the native handle is released.
 */
using System.Drawing;
using System.Runtime.InteropServices;

namespace SelbeTro.Common.UI.Win
{
    /// <summary>
    /// Windows System File Icon Getter
    /// </summary>
    public class WinSystemFileIcon
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Icon GetIcon(string fileName, bool isLargeIcon)
        {
            SHFILEINFO shInfo = new SHFILEINFO();
            if (isLargeIcon)
                NativeMethods.SHGetFileInfo(fileName, 0, ref shInfo, (uint)Marshal.SizeOf(shInfo), 272);
            else
                NativeMethods.SHGetFileInfo(fileName, 0, ref shInfo, (uint)Marshal.SizeOf(shInfo), 273);

            // Icon.FromHandle does not own the handle, so a clone is taken before DestroyIcon
            // frees it.
            Icon icon = Icon.FromHandle(shInfo.hIcon).Clone() as Icon;

            NativeMethods.DestroyIcon(shInfo.hIcon);

            return icon;
        }
    }
}
