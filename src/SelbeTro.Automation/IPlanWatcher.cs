/*
 * A named watcher with Start, Stop and a flag showing whether it is watching.
 */
namespace SelbeTro.Automation
{
    public interface IPlanWatcher
    {
        string Name { get; }

        bool IsWatching { get; }

        void Start();
        void Stop();
    }
}
