namespace SelbeTro.Common.Repository
{
    /// <summary>
    /// A data store addressed by a RepositoryProfile.
    /// </summary>
    public interface IRepository
    {
        string Name { get; }
    }
}
