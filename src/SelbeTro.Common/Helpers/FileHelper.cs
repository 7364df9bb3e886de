 /*
  * Turns a file path into an absolute one anchored at the folder of the assembly that calls these
  * methods, found through Assembly.GetCallingAssembly. AdjustFilePath keeps rooted input as it is,
  * while GetAbsoluteFilePath always goes through Path.Combine.
  */
 using System.IO;
 using System.Reflection;
 
 namespace SelbeTro.Common.Helpers
 {
     // 路径工具类
     public class FileHelper
     {
         ///<summary>
         /// 路径调整工具：如果是绝对路径则保持不变；如果是相对路径则加上程序的绝对路径
         ///</summary>
         ///<param name="raw">文件路径，可能是绝对路径或者相对路径</param>
         ///<returns>绝对路径</returns>
         public static string AdjustFilePath(string raw)
         {
             if (Path.IsPathRooted(raw))
                 return raw;
             // 文件路径是相对路径。要加上程序本身的绝对路径。
             return Path.Combine(Path.GetDirectoryName(Assembly.GetCallingAssembly().Location), raw);
         }
         ///<summary>
         /// 绝对路径转换工具：与FileHelper.AdjustFilePath作用有所区别。
         ///</summary>
         ///<param name="fileOrFolder">文件或者文件夹</param>
         ///<returns>绝对路径</returns>
         public static string GetAbsoluteFilePath(string fileOrFolder)
         {
             // When fileOrFolder is itself rooted, Path.Combine returns it unchanged, so the
             // caller's folder only prefixes relative input.
             return System.IO.Path.Combine(
                 System.IO.Path.GetDirectoryName(Assembly.GetCallingAssembly().Location),
                 fileOrFolder);
         }
     }
 
 }
