/*
 * Reports a failure to build a repository UI; the message names the file type, the profile's
 * ToString, or "(null)".
 */
using System;

namespace SelbeTro.Common.UI
{
    public class RepositoryUIException : System.ApplicationException
    {
        public RepositoryUIException(string filetype, string message) : base("使用'"+filetype+"'构建存储界面出错："+message)
        { }

        public RepositoryUIException(SelbeTro.Common.Repository.RepositoryProfile repository, string message) : base("基于存储库'" + (repository!=null ? repository.ToString() : "(null)") + "'构建存储界面出错：" + message)
        { }
    }
}
