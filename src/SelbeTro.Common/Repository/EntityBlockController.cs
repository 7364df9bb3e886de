namespace SelbeTro.Common.Repository
{
    /// <summary>
    /// Base of the controllers that handle a block of entities.
    /// </summary>
    public class EntityBlockController<EntityType>
    {
    }
}
