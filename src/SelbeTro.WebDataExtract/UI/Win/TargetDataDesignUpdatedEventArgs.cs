using System;

namespace SelbeTro.WebDataExtract.UI.Win
{
    /// <summary>
    /// Tells that the target data design changed in the browser.
    /// </summary>
    public class TargetDataDesignUpdatedEventArgs : EventArgs
    {
    }
}
