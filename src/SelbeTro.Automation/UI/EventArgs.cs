/*
 * Declares sender-plus-arguments delegate types for three UI events: action selection, PlanOnto
 * selection and plan execution completion.
 */
namespace SelbeTro.Automation.UI
{
    public delegate void OnActionSelectedEventHandler(object sender, ActionSelectedEventArgs args);
    public delegate void OnPlanOntoSelectedEventEventHandler(object sender, PlanOntoSelectedEventArgs args);
    public delegate void OnPlanExecutionCompletedEventHandler(object sender, PlanExecutionCompletedEventArgs args);
}
