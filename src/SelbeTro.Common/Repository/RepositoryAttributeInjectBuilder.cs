/*
 * Maps an inject type name, matched case-insensitively under the current culture, to an attribute
 * inject. Only the file date inject is recognised, and any other name throws
 * NotSupportedException.
 */
using System;
using System.IO;

namespace SelbeTro.Common.Repository
{
    class RepositoryAttributeInjectBuilder
    {
        public static IRepositoryAttributeInject Build(string type, string paras)
        {
            if (string.Equals(type, SelbeTro.Common.Repository.File.FileRepositoryAttributeDateInject.TYPE, StringComparison.CurrentCultureIgnoreCase))
                return new SelbeTro.Common.Repository.File.FileRepositoryAttributeDateInject(paras);
            else
                throw new NotSupportedException("不支持的时间属性注入器类型：" + type);
        }
    }
}
