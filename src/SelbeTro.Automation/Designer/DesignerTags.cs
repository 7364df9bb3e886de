namespace SelbeTro.Automation.Designer
{
    /// <summary>
    /// Tags naming the workflows that build plans (Plan.WorkflowTag).
    /// </summary>
    public class DesignerTags
    {
        public const string DataExtractOnPagedWebpageWorkflow = "DataExtractOnPagedWebpageWorkflow";
    }
}
