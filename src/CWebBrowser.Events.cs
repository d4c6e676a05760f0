/*
 * Finds which browser in m_WebBrowserArr has finished loading and scrolls that one by its index;
 * senders outside the array are ignored.
 */
using System;
using System.Windows.Forms;

namespace DorvoTor.CS
{
	public partial class CWebBrowser
	{
		/// <summary>
		/// 読み込みが終わったページをスクロール・ハイライトする
		/// </summary>
		private void newBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			int nId = Array.IndexOf(m_WebBrowserArr, sender);
			if (nId != -1)
			{
				ToScroll(nId);
			}
		}
	}
}
