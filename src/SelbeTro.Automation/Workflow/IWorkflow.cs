/*
 * A workflow offers one call that builds it into a Plan.
 */
namespace SelbeTro.Automation.Workflow
{
    public interface IWorkflow
    {
        Plan BuildPlan();
    }
}
