namespace SelbeTro.Automation.Onto
{
    /// <summary>
    /// Describes a plan that a user can select.
    /// </summary>
    public class PlanOnto
    {
    }
}
