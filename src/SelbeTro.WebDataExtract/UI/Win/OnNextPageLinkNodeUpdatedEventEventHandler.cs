/*
 * Internal delegate for handlers that receive NextPageLinkNodeUpdatedEventArgs and the sender.
 */
using SelbeTro.WebBrowserX;

namespace SelbeTro.WebDataExtract.UI.Win
{
    internal delegate void OnNextPageLinkNodeUpdatedEventEventHandler(object sender, NextPageLinkNodeUpdatedEventArgs args);
}
