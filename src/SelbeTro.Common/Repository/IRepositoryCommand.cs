namespace SelbeTro.Common.Repository
{
    /// <summary>
    /// A command run against a repository.
    /// </summary>
    public interface IRepositoryCommand
    {
    }
}
