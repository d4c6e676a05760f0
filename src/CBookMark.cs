/*
 * Fills a list view with saved bookmarks, newest first. On selection it rebuilds the word item
 * from the stored row, fetches its HTML through the SDK and hands it, with the row's identifiers,
 * to the browser pane. SetListView builds the list items and favorite_list from the same rows, so
 * a list index is also an index into favorite_list.
 */
using System;
using System.Windows.Forms;
using RSDicSDKWrap;

namespace DorvoTor.CS
{
	/// <summary>
	/// ブックマークタブ
	/// </summary>
	public class CBookMark
	{
		public ListView m_ListView = new ListView();
		public Main m_Main;
		public int ShowFlag;
		// sdcs_favoriteの行: ID, 辞書ID, キー, キーサブ, データオフセット, 表示位置, 見出し, 辞書名
		public string[][] favorite_list = new string[0][];
		public int clicked_cel;

		public void InstBookMark(Main Main_Form)
		{
			m_Main = Main_Form;
			CSearchList.InitListView(m_ListView, m_Main, m_Main.m_TabPage_BookMark);
			m_ListView.SelectedIndexChanged += new EventHandler(m_ListView_SelectedIndexChanged);
		}

		public void SetListView()
		{
			favorite_list = m_Main.m_db.Select_Item(Main.DB_FAVORITE);
			m_ListView.BeginUpdate();
			m_ListView.Items.Clear();
			foreach (string[] row in favorite_list)
			{
				m_ListView.Items.Add(row[6] + "  (" + row[7] + ")");
			}
			m_ListView.EndUpdate();
		}

		/// <summary>
		/// 選んだブックマークの本文を表示する
		/// </summary>
		private void m_ListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_ListView.SelectedIndices.Count == 0)
			{
				return;
			}
			clicked_cel = m_ListView.SelectedIndices[0];
			// Columns 1, 2, 4 and 5 are parsed as numbers, so a non-numeric value in any of them
			// makes Parse throw.
			string[] row = favorite_list[clicked_cel];
			CWordItemWrap wordItem = default(CWordItemWrap);
			CWordWrap word = default(CWordWrap);
			wordItem.dwObjectID = uint.Parse(row[1]);
			wordItem.dwKey = uint.Parse(row[2]);
			wordItem.dwDataOff = uint.Parse(row[4]);
			wordItem.dwViewPos = uint.Parse(row[5]);
			// The window's icon and body font-size settings are copied onto the SDK object just
			// before the call that produces the HTML.
			m_Main.m_SDK.m_fUseIcon = m_Main.m_fUseIcon;
			m_Main.m_SDK.m_nDataSize = m_Main.m_nDataFontSize;
			m_Main.m_SDK.RSDicSDKDLL_GetWordToWordItem(wordItem, ref word);
			m_Main.m_CWebBrowser.m_DictionaryID = row[1];
			m_Main.m_CWebBrowser.m_KeyID = row[2];
			m_Main.m_CWebBrowser.m_KeyIDSub = row[3];
			m_Main.m_CWebBrowser.m_DataOff = int.Parse(row[4]);
			m_Main.m_CWebBrowser.m_ViewPos = int.Parse(row[5]);
			m_Main.m_CWebBrowser.m_Title = row[6];
			m_Main.m_CWebBrowser.fPart = false;
			m_Main.m_CWebBrowser.ShowHtml(word.m_strData);
			// The status bar shows the bookmark's dictionary name from column 7.
			m_Main.m_CStatusBar.StatusBarUpdate(row[7]);
		}

		public void ChangeFontSize()
		{
			m_ListView.Font = CSearchList.GetIndexFont(m_Main.m_nIndexFontSize);
		}
	}
}
