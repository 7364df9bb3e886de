/*
 * Declares an abstract generic list controller whose own GenerateRepositoryCommand member throws
 * on every call instead of returning a command.
 */
using SelbeTro.Common.Entity;
using SelbeTro.Common.Helpers;
using System;
using System.Runtime.CompilerServices;

namespace SelbeTro.Common.Repository
{
    public abstract class PagedEntityListController<EntityType> : EntityBlockController<EntityType>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IRepositoryCommand GenerateRepositoryCommand()
        {
            throw new Exception("IRepositoryReproduceCommand 已经被废弃，调用本接口程序出错！");
        }
    }
}
