namespace SelbeTro.WebDataExtract
{
    /// <summary>
    /// Names of parameters and context items of the actions.
    /// </summary>
    public class AppConst
    {
        public const string ParamDataFile = "DataFileRepository";
        public const string ParamContextDataFile = "context-datafile";
    }
}
