namespace SelbeTro.Common.UI
{
    /// <summary>
    /// A step that OperationStepNavigator walks a user through.
    /// </summary>
    public class OperationStep
    {
    }
}
