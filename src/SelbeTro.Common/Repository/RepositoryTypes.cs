using System;

namespace SelbeTro.Common.Repository
{
    /// <summary>
    /// Kinds of repository a user may choose to store data in.
    /// </summary>
    [Flags]
    public enum RepositoryTypes
    {
        Txt = 1,
        Xml = 2,
        Clipboard = 4,
        Database = 8,
        FlatFile = Txt | Xml,
        SupportFormalData = Xml | Database
    }
}
