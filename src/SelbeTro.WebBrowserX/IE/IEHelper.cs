namespace SelbeTro.WebBrowserX.IE
{
    /// <summary>
    /// Helpers for the browser and its pages.
    /// </summary>
    public static class IEHelper
    {
    }
}
