/*
 * Shows the current search results as one-column headings, read from the SDK by this window's form
 * ID. The selected entry's body is shown through Main.ShowHTML. m_fSetting blocks that display
 * while the list is rebuilt, shows a message or is cleared. The static InitListView and
 * GetIndexFont are shared with the history and bookmark lists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RSDicSDKWrap;

namespace DorvoTor.CS
{
	/// <summary>
	/// 検索結果タブの見出し一覧
	/// </summary>
	public class CSearchList
	{
		public ListView m_ListView = new ListView();
		public Main m_Main;
		// 一覧の作成中とメッセージ表示中は選択しても本文を表示しない
		private bool m_fSetting;

		public void InstSearchList(Main Main_Form)
		{
			m_Main = Main_Form;
			InitListView(m_ListView, m_Main, m_Main.m_TabPage_SearchResult);
			m_ListView.SelectedIndexChanged += new EventHandler(m_ListView_SelectedIndexChanged);
		}

		/// <summary>
		/// 履歴・ブックマークの一覧と共通の設定
		/// </summary>
		public static void InitListView(ListView listView, Main Main_Form, TabPage tabPage)
		{
			listView.Dock = DockStyle.Fill;
			listView.View = View.Details;
			listView.HeaderStyle = ColumnHeaderStyle.None;
			listView.FullRowSelect = true;
			listView.MultiSelect = false;
			listView.HideSelection = false;
			// One untitled 1000-pixel column with no header makes the details view act as a
			// single-column list with full-row selection.
			listView.Columns.Add("", 1000);
			listView.Font = GetIndexFont(Main_Form.m_nIndexFontSize);
			tabPage.Controls.Add(listView);
		}

		/// <summary>
		/// 見出しフォント。Main.GetFontSizeTagと同じ70%～300%(nは0～23)
		/// </summary>
		public static Font GetIndexFont(int nSize)
		{
			// Size is 9 pt times (70 + 10n) percent, e.g. n = 3 gives 9 pt and n = 0 gives 6.3 pt.
			return new Font(Control.DefaultFont.FontFamily, 9F * (70 + 10 * nSize) / 100);
		}

		public void SetListView()
		{
			m_fSetting = true;
			m_ListView.BeginUpdate();
			m_ListView.Items.Clear();
			uint nNum = m_Main.m_SDK.RSDicSDKDLL_GetListNum(m_Main.m_nFormID);
			for (int i = 0; i < nNum; i++)
			{
				CWordItemWrap item = default(CWordItemWrap);
				m_Main.m_SDK.RSDicSDKDLL_GetCurItem2(i, ref item, m_Main.m_nFormID);
				m_ListView.Items.Add(item.m_title);
			}
			m_ListView.EndUpdate();
			// The first item is selected before the flag clears, so the guard still covers it;
			// with no items, the flag stays set.
			if (m_ListView.Items.Count > 0)
			{
				m_ListView.Items[0].Selected = true;
				m_ListView.Items[0].Focused = true;
				m_fSetting = false;
			}
		}

		public void InserMsg(string strMsg)
		{
			m_fSetting = true;
			m_ListView.Items.Clear();
			m_ListView.Items.Add(strMsg);
		}

		public void Clear()
		{
			m_fSetting = true;
			m_ListView.Items.Clear();
		}

		private void m_ListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_fSetting || m_ListView.SelectedIndices.Count == 0)
			{
				return;
			}
			m_Main.ShowHTML(m_ListView.SelectedIndices[0]);
		}

		/// <summary>
		/// m_eIndexSizeTypeに従ってサイズを変え、一覧に反映する
		/// </summary>
		public void ChangeFontSize()
		{
			switch (m_Main.m_eIndexSizeType)
			{
				case Main.m_eIndexSizeChengeType.eIndexZoom:
					m_Main.m_nIndexFontSize++;
					break;
				case Main.m_eIndexSizeChengeType.eIndexReduction:
					m_Main.m_nIndexFontSize--;
					break;
				case Main.m_eIndexSizeChengeType.eIndexReset:
					// Step 3 is 100 percent, the 9 pt base size.
					m_Main.m_nIndexFontSize = 3;
					break;
			}
			m_ListView.Font = GetIndexFont(m_Main.m_nIndexFontSize);
		}
	}
}
