/*
 * Static helpers fetch a URL with WebClient and return its body as bytes, as a string, as a saved
 * file or as a GDI+ Image. Each string overload turns its argument into a Uri and passes it to the
 * matching Uri overload, so URL parsing errors come before any network access. Each Uri overload
 * creates and disposes its own WebClient, and the class has no fields, so calls share no state and
 * may be made in any order.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Xml.XPath;

namespace SelbeTro.WebDataExtract.Specialist
{
    /// <summary>
    /// 提供下载帮助类。<br/>
    /// 用于给LOCATOR.AFTER,LOCATOR.BEFORE等屏障提供数据获取功能接口。
    /// </summary>
    public class HttpDownloader
    {
        /// <summary>
        /// 获取URL内容的byte字节码
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        public static byte[] Download(Uri uri)
        {
            // WebClient failures, such as an unreachable host or an HTTP error status, propagate
            // to the caller as WebException. The using block disposes the client either way.
            using (WebClient web = new WebClient())
            {
                byte[] temp = web.DownloadData(uri);
                MemoryStream ms = new MemoryStream(temp);
                return web.DownloadData(uri);
            }
        }
        /// <summary>
        /// 获取URL内容的byte字节码
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static byte[] Download(string url)
        {
            // A null url throws ArgumentNullException and a relative or malformed one throws
            // UriFormatException, both from the Uri constructor.
            return Download(new Uri(url));
        }
        /// <summary>
        /// 转换URL资源为HTML字符串
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        public static string DownloadHtml(Uri uri)
        {
            using(WebClient web = new WebClient())
            {
                byte[] temp = web.DownloadData(uri);
                MemoryStream ms = new MemoryStream(temp);
                // The body is returned as text decoded by WebClient. Nothing here parses it as
                // HTML.
                return web.DownloadString(uri);
            }
        }
        /// <summary>
        /// 转换URL资源为HTML字符串
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string DownloadHtml(string url)
        {
            return DownloadHtml(new Uri(url));
        }
        /// <summary>
        /// 下载URL资源保存到本地文件名。
        /// </summary>
        /// <param name="uri">访问地址</param>
        /// <param name="filename">保存路径</param>
        public static void DownloadFile(Uri uri,string filename)
        {
            using (WebClient web = new WebClient())
            {
                byte[] temp = web.DownloadData(uri);
                MemoryStream ms = new MemoryStream(temp);
                // WebClient.DownloadFile writes the body to filename and replaces any existing
                // file at that path.
                web.DownloadFile(uri, filename);
            }
        }
        /// <summary>
        /// 下载URL资源保存到本地文件名。
        /// </summary>
        /// <param name="url">访问地址</param>
        /// <param name="filename">保存路径</param>
        public static void DownloadFile(string url, string filename)
        {
            DownloadFile(new Uri(url), filename);
        }
        /// <summary>
        /// 转换URL资源为Image对象
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        public static Image DownloadImage(Uri uri)
        {
            using (WebClient web = new WebClient())
            {
                byte[] data = web.DownloadData(uri);
                
                MemoryStream ms = new MemoryStream(data);
                // The MemoryStream stays undisposed because Image.FromStream needs its stream to
                // stay open for as long as the image is used. The caller owns the returned Image
                // and should dispose it. Bytes in an unsupported image format throw
                // ArgumentException.
                return Image.FromStream(ms);
            }
        }
        /// <summary>
        /// 转换URL资源为Image对象
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static Image DownloadImage(string url)
        {
            return DownloadImage(new Uri(url));
        }
    }
}
