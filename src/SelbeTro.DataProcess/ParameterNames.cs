/*
 * Holds the names under which the data process actions store and look up their settings. The
 * DATAPUT names carry a para prefix while the DATASOURCE names are plain, and three more name the
 * XML source and SQL Server repository profiles and the column mapping string.
 */
namespace SelbeTro.DataProcess
{
    /// <summary>
    /// Parameter (and context item) names of the data process actions.
    /// </summary>
    public class ParameterNames
    {
        public const string DATAPUT_FOLDER = "paraFolder";
        public const string DATAPUT_FILENAMEEXPRESSION = "paraFileNameExpression";
        public const string DATAPUT_IMGCOLUMN = "paraImageColumn";
        public const string DATAPUT_FILENAMECOLUMN = "paraFileNameColumn";
        public const string DATASOURCE_FOLDER = "Folder";
        public const string DATASOURCE_FILENAMEEXPRESSION = "FileNameExpression";
        public const string DATASOURCE_IMGCOLUMN = "ImageColumn";
        public const string DATASOURCE_FILENAMECOLUMN = "FileNameColumn";
        public const string DATASOURCE_XML = "XmlSourceRepositoryXml";
        public const string DATASOURCE_SQLDB = "SqlDbTargetRepositoryXml";
        public const string DATACOLUMN_MAPPING = "ColumnMappingString";
    }
}
