namespace SelbeTro.Common.Coder
{
    /// <summary>
    /// Reversible encoding of text kept in XML values: the XML markup characters are escaped.
    /// </summary>
    public class XmlCoder
    {
        public static string Encode(string text)
        {
            if (text == null)
                return null;
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&apos;");
        }

        public static string Decode(string text)
        {
            if (text == null)
                return null;
            return text.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&amp;", "&");
        }
    }
}
