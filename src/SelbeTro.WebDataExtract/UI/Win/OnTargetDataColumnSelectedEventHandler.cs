/*
 * Delegate for handlers that receive the sender and TargetDataColumnSelectedEventArgs.
 */
using SelbeTro.WebBrowserX;

namespace SelbeTro.WebDataExtract.UI.Win
{
    public delegate void OnTargetDataColumnSelectedEventHandler(object sender, TargetDataColumnSelectedEventArgs args);
}
