namespace SelbeTro.Common
{
    /// <summary>
    /// Marks of an XML text: one that starts and ends with these is read as XML, not as a path.
    /// </summary>
    public class XmlConstant
    {
        public const string XML_BEGIN_TAG = "<";
        public const string XML_END_BASE_TAG = ">";
    }
}
