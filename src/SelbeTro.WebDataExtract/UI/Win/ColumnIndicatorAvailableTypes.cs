using System;

namespace SelbeTro.WebDataExtract.UI.Win
{
    /// <summary>
    /// The element models a column's indicator editor designs for.
    /// </summary>
    [Flags]
    public enum ColumnIndicatorAvailableTypes
    {
        Html_IElement = 1,
        Html_IHTMLElement = 2,
        XmlElement = 4
    }
}
