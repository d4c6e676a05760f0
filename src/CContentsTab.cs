/*
 * Shows a local HTML contents page in a WebBrowser on the main form's contents tab and turns
 * clicks on its "indexlink.keyid" links into dictionary lookups. The Navigating handler decodes
 * such a link, fetches the entry through the main form's SDK, passes its HTML, title and key to
 * the main form's result browser, and cancels the navigation. Clear swaps the page for a notice,
 * and Reload navigates back and hooks the handler again.
 */
using System;
using System.Windows.Forms;
using RSDicSDKWrap;
using DorvoTor.CS;
using DorvoTor.CS.Properties;

namespace DorvoTor.CS
{
	public class CContentsTab
	{
		/// <summary>
		/// Prepends m_strCurPas to m_strDataFile in place, so this is meant to run once; Reload
		/// reuses the combined path.
		/// </summary>
		public void InitContentsTab(Main Main_Form)
		{
			this.m_Main = Main_Form;
			this.m_strDataFile = this.m_Main.m_strCurPas + this.m_strDataFile;
			this.m_WebBrowser.Navigate(new Uri(this.m_strDataFile));
			this.m_Main.m_TabPage_Contents.Controls.Add(this.m_WebBrowser);
			this.m_WebBrowser.Dock = DockStyle.Fill;
			this.m_WebBrowser.IsWebBrowserContextMenuEnabled = false;
			this.m_WebBrowser.Navigating += this.webBrowser_Navigating;
		}

		private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
		{
			// Only links carrying the marker are handled; any other navigation goes ahead
			// normally.
			if (e.Url.AbsolutePath.ToString().IndexOf("indexlink.keyid") != -1 && e.Url.ToString().IndexOf("indexlink.keyid") != -1)
			{
				string strUrl = e.Url.ToString();
				// The URL is split on dots from "indexlink.keyid" on, so dots in the folder before
				// it shift nothing. Fields 2 to 5 are object, key, data offset and view position, and
				// the rest, dots included, is the title. Fewer than 6 parts throws an index error,
				// and a non-numeric field makes int.Parse throw.
				string[] parts = strUrl.Substring(strUrl.IndexOf("indexlink.keyid")).Split(new char[] { '.' });
				string strObjectID = parts[2];
				string strKeyID = parts[3];
				string strDataOff = parts[4];
				string strViewPos = parts[5];
				string strTitle = string.Join(".", parts, 6, parts.Length - 6);
				// Spaces in the title arrive as this marker and are restored here.
				strTitle = strTitle.Replace("__INDEXLINKSPACEMARK__", " ");
				CWordItemWrap wordItem = default(CWordItemWrap);
				CWordWrap word = default(CWordWrap);
				wordItem.dwDataOff = (uint)int.Parse(strDataOff);
				wordItem.dwKey = (uint)int.Parse(strKeyID);
				wordItem.dwObjectID = (uint)int.Parse(strObjectID);
				wordItem.dwViewPos = (uint)int.Parse(strViewPos);
				// The current icon and font-size settings are copied to the SDK so they are in
				// place for the fetch that follows.
				this.m_Main.m_SDK.m_fUseIcon = this.m_Main.m_fUseIcon;
				this.m_Main.m_SDK.m_nDataSize = this.m_Main.m_nDataFontSize;
				this.m_Main.m_SDK.RSDicSDKDLL_GetWordToWordItem(wordItem, ref word);
				this.m_Main.m_CWebBrowser.m_Title = strTitle;
				this.m_Main.m_CWebBrowser.m_KeyID = strKeyID;
				this.m_Main.m_CWebBrowser.m_DataOff = int.Parse(strDataOff);
				this.m_Main.m_CWebBrowser.m_DictionaryID = "5262592";
				this.m_Main.m_CWebBrowser.ShowHtml(word.m_strData);
				// Cancelling keeps the contents page loaded while the entry is shown in the other
				// browser.
				e.Cancel = true;
			}
		}

		public void Clear()
		{
			this.m_WebBrowser.DocumentText = this.m_strMsg;
		}

		public void Reload()
		{
			this.m_WebBrowser.Navigate(new Uri(this.m_strDataFile));
			this.m_Main.m_TabPage_Contents.Controls.Add(this.m_WebBrowser);
			this.m_WebBrowser.IsWebBrowserContextMenuEnabled = false;
			this.m_WebBrowser.Dock = DockStyle.Fill;
			// Removing the handler before adding it keeps a single subscription however often
			// Reload runs.
			this.m_WebBrowser.Navigating -= this.webBrowser_Navigating;
			this.m_WebBrowser.Navigating += this.webBrowser_Navigating;
		}

		public WebBrowser m_WebBrowser = new WebBrowser();

		private string m_strDataFile = "\\Contents.html";

		/// <summary>
		/// Notice text that Clear shows in place of the contents page, telling the user which
		/// dictionary selection the tab needs.
		/// </summary>
		public string m_strMsg = "目次タブは「医学英語活用辞典」用の機能です。\n辞書メニューから「医学英語活用辞典」か「すべての辞書」\nを辞書を選択て使用してください。";

		public Main m_Main;
	}
}
