/*
 * Exposes the IPlanDesign that a plan designer works on.
 */
namespace SelbeTro.Automation.Designer
{
    public interface IPlanDesigner
    {
        IPlanDesign Design { get; }
    }
}
