/*
 * Carries a web page's new URL as event data, set once at construction and read-only afterwards.
 */
using System;
using System.Windows.Forms;
using System.Security;
using SelbeTro.WebBrowserX;
using csExWB;

namespace SelbeTro.WebDataExtract.UI
{
	public class WebpageUrlChangedEventArgs:System.EventArgs
	{
		private string _webPageUrl;
		public string WebPageUrl { get { return _webPageUrl; } }
		public WebpageUrlChangedEventArgs(string webPageUrl)
		{
			this._webPageUrl=webPageUrl;
		}
	}
}
