namespace SelbeTro.WebDataExtract
{
    /// <summary>
    /// Tags the plans the single-page extraction workflow builds (Plan.WorkflowTag).
    /// </summary>
    public class FormFactor
    {
        public const string GUID = "3F2B8C51-6D0E-4A7B-9C1D-5E8F2A4B6C70";
    }
}
