namespace SelbeTro.DataProcess
{
    /// <summary>
    /// Types of the repository profiles the data process actions read and write.
    /// </summary>
    public class Profile
    {
        public const string XmlSource = "XmlFile";
        public const string SqlDb = "SqlServer";
    }
}
