namespace SelbeTro.DataProcess
{
    /// <summary>
    /// Names of the data process actions.
    /// </summary>
    public class ActionNameStyle
    {
        public const string DATAPROCESS_TOFILE = "StoreImageInFiles";
        public const string REPOSITORY_SOURCE_DEST = "ImportXmlFileToSqlServer";
    }
}
