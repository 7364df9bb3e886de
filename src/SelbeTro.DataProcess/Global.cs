/*
 * Holds fixed text describing this library: its module name, edition, version, and a
 * semicolon-separated list of .NET versions.
 */
using System;

namespace SelbeTro.DataProcess
{
    public class Global
    {
        public const string Edition = "Free Edition";

        public const string Module = "SelbeTro Data Process Library";

        public const string Version = "1.0";

        public const string Dotnet_Versions = "1.1;2.0";
    }
}
