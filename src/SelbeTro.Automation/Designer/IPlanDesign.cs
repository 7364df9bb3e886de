/*
 * Tracks step readiness, addressed by index or by name, and builds the design into a Plan, either
 * for execution or for test execution.
 */
namespace SelbeTro.Automation.Designer
{
    public interface IPlanDesign
    {
        bool IsCompleted { get; }

        void SetStepReady(int index, object designEntity);

        void SetStepReady(string name, object designEntity);

        bool GetStepStatus(int index);

        bool GetStepStatus(string name);

        string GetSummary();

        Plan BuildAsExecPlan(string planName);

        Plan BuildAsTestExecPlan(string planName);
    }
}
