/*
 * Delegate for handlers that receive the sender and TargetColumnDataTypeChangedEventArgs.
 */
using SelbeTro.WebBrowserX;

namespace SelbeTro.WebDataExtract.UI.Win
{
    public delegate void OnTargetColumnDataTypeChangedEventHandler(object sender, TargetColumnDataTypeChangedEventArgs args);
}
