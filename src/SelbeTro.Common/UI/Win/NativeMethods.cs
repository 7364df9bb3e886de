/*
 * Declares the Win32 interop for shell file information: the SHFILEINFO struct that SHGetFileInfo
 * fills in, and DestroyIcon, which frees an icon handle returned in its hIcon field.
 */
using System;
using System.Runtime.InteropServices;

namespace SelbeTro.Common.UI.Win
{
    /// <summary>
    /// Win32 shell file information (SHGetFileInfo).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct SHFILEINFO
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        /// <summary>
        /// Inline, fixed-size character buffers of 260 and 80 characters, matching the native
        /// struct's layout so it marshals by value.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }

    /// <summary>
    /// Win32 calls of WinSystemFileIcon.
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        /// <summary>
        /// The icon handle SHGetFileInfo puts in hIcon stays allocated until passed to this call.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool DestroyIcon(IntPtr hIcon);
    }
}
