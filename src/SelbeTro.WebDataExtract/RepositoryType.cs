namespace SelbeTro.WebDataExtract
{
    /// <summary>
    /// Types of the repository profiles the web extraction actions read.
    /// </summary>
    public class RepositoryType
    {
        public const string LocalExcelTemplate = "Excel/Template";
    }
}
