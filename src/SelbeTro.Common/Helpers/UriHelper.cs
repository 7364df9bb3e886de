using System;
using System.Runtime.CompilerServices;
namespace SelbeTro.Common.Helpers
{
    /// <summary>
    /// URI处理类，提供对URI进行处理的方法
    /// </summary>
    public class UriHelper
    {
        /// <summary>
        /// 修复相对URI
        /// </summary>
        /// <param name="absoluteReferUrl">相对原路径的绝对路径</param>
        /// <param name="relatvieUrl">要修复的相对路径</param>
        /// <returns>修复后的URL</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String RepaireRelativeUrl(String absoluteReferUrl, String relatvieUrl)
        {
            Uri absoluteUri = new Uri(absoluteReferUrl);
            if (absoluteUri.AbsolutePath.EndsWith("/") || absoluteUri.AbsolutePath.EndsWith("\\"))
                return absoluteUri.GetLeftPart(UriPartial.Path) + relatvieUrl;
            else
                return absoluteUri.GetLeftPart(UriPartial.Path) + "/" + relatvieUrl;
        }

        /// <summary>
        /// 修复相对URI
        /// </summary>
        /// <param name="absoluteReferUrl">相对原路径的绝对路径</param>
        /// <param name="relatvieUrl">要修复的相对路径</param>
        /// <returns>修复后的URL</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Uri RepaireRelativeUrl(Uri absoluteReferUrl, String relatvieUrl)
        {
            // An absolute second argument is returned unchanged and the base is ignored.
            Uri relatvieUri = new Uri(relatvieUrl, UriKind.RelativeOrAbsolute);
            // A root-relative link ("/a/b.html") is resolved against the base too (Mono reads it as a file path).
            if (relatvieUri.IsAbsoluteUri && !relatvieUrl.StartsWith("/"))
                return relatvieUri;
            else
                if (absoluteReferUrl != null && absoluteReferUrl.IsAbsoluteUri)
                {
                    return new Uri(absoluteReferUrl, relatvieUrl);
                }
                else
                {
                    // Reached when the base is null or relative and the second argument is
                    // relative.
                    throw new ArgumentException("The Uri is not correct. AbsoluteUri is required!");
                }
        }
    }
}
