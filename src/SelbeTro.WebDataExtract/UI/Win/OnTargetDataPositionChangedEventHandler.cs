/*
 * Delegate for handlers that receive the sender and TargetDataPositionChangedEventArgs.
 */
using SelbeTro.WebBrowserX;

namespace SelbeTro.WebDataExtract.UI.Win
{
    public delegate void OnTargetDataPositionChangedEventHandler(object sender, TargetDataPositionChangedEventArgs args);
}
