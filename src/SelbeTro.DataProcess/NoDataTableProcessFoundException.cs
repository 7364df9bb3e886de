/*
 * Exceptions for a data table process lookup that fails, either by configured name or by full type
 * name within an assembly file. Both put the looked-up value into the message.
 */
using System;

namespace SelbeTro.DataProcess
{
    public class NoDataTableProcessFoundException : System.ApplicationException
    {        
        public NoDataTableProcessFoundException(string name) : base("未找到名为“" + name + "”的数据表处理器。在当前配置中，未找到任何匹配名称的数据表处理器！")
        {           
        }

        public NoDataTableProcessFoundException(string typename, string dllfile)
            : base("未找到类型全名为“" + typename + "”的数据表处理器！数据表处理器程序集文件：" + dllfile)
        {     
        }
    }
}
