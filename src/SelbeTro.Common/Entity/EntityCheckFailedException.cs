/*
 * Defines an ApplicationException for failed data checks; both constructors put the given entity
 * text, a fixed separator and the message together, and the second also keeps an inner exception.
 */
using System;
using System.Runtime.CompilerServices;

namespace SelbeTro.Common.Entity
{
    public class EntityCheckFailedException : ApplicationException
    {

[MethodImpl(MethodImplOptions.NoInlining)]
        public EntityCheckFailedException(string entity, string message)
            : base(entity + "数据检查出现故障：" + message)
        {

        }

[MethodImpl(MethodImplOptions.NoInlining)]
        public EntityCheckFailedException(string entity, string message, Exception innerException)
            : base(entity + "数据检查出现故障：" + message, innerException)
        {

        }
    }
}
