/*
 * Signals that an equal entity already exists; the message names the given type, or an
 * unknown-type marker for null.
 */
using System;

namespace SelbeTro.Common.Entity
{
    public class DuplicatedEntityException : System.ApplicationException
    {
        public DuplicatedEntityException(Type type) : base("已经存在相同的实体对象："+(type!=null ? type.ToString() : " (未知类型)"))
        { }

        public DuplicatedEntityException(string type) : base("已经存在相同的实体对象：" + type)
        { }
    }
}
