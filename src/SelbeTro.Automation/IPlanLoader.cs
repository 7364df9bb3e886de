/*
 * Turns a source object of any type into an array of plans.
 */
namespace SelbeTro.Automation
{
    public interface IPlanLoader
    {
        Plan[] Load(object source);
    }
}
