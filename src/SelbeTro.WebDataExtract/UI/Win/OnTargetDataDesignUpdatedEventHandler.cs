/*
 * Internal delegate for handlers that receive the sender and TargetDataDesignUpdatedEventArgs.
 */
using SelbeTro.WebBrowserX;

namespace SelbeTro.WebDataExtract.UI.Win
{
    internal delegate void OnTargetDataDesignUpdatedEventHandler(object sender, TargetDataDesignUpdatedEventArgs args);
}
