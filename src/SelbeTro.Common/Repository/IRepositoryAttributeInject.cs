namespace SelbeTro.Common.Repository
{
    /// <summary>
    /// Adjusts the container and sheet of a RepositoryProfile when they are read.
    /// </summary>
    public interface IRepositoryAttributeInject
    {
        string Type { get; }

        string ParaString { get; }

        bool DoesAffectOn(RepositoryProfile profile);

        string InjectAttributeAgainstContainer(RepositoryProfile profile);

        string InjectAttributeAgainstSheet(RepositoryProfile profile);
    }
}
