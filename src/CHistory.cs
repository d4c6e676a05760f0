/*
 * Lists search history rows, newest first, as each word with its dictionary name. On selection it
 * puts the word back in the search box, switches to that dictionary and searches again.
 */
using System;
using System.Windows.Forms;

namespace DorvoTor.CS
{
	/// <summary>
	/// 履歴タブ(検索した単語と辞書名、新しい順)
	/// </summary>
	public class CHistory
	{
		public ListView m_ListView = new ListView();
		public Main m_Main;
		public int ShowFlag;
		private string[][] m_History = new string[0][];

		public void InstHistory(Main Main_Form)
		{
			m_Main = Main_Form;
			CSearchList.InitListView(m_ListView, m_Main, m_Main.m_TabPage_History);
			m_ListView.SelectedIndexChanged += new EventHandler(m_ListView_SelectedIndexChanged);
		}

		public void SetListView()
		{
			m_History = m_Main.m_db.Select_Item(Main.DB_SEARCH_HISTORY);
			m_ListView.BeginUpdate();
			m_ListView.Items.Clear();
			foreach (string[] row in m_History)
			{
				// Column 1 is the word and column 2 the dictionary ID, which GetDicName turns into
				// the name shown in brackets.
				m_ListView.Items.Add(row[1] + "  (" + m_Main.GetDicName(uint.Parse(row[2])) + ")");
			}
			m_ListView.EndUpdate();
		}

		/// <summary>
		/// 選んだ単語をその辞書でもう一度検索する
		/// </summary>
		private void m_ListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_ListView.SelectedIndices.Count == 0)
			{
				return;
			}
			string[] row = m_History[m_ListView.SelectedIndices[0]];
			m_Main.m_CTextBox.m_Textbox.Text = row[1];
			m_Main.ChangeSelDictionary(int.Parse(row[2]));
			m_Main.SetTitle();
			// The old word is cleared before Search, as the Enter key in CTextBox also does.
			m_Main.m_strOldSearchWord = "";
			m_Main.Search();
		}

		public void ChangeFontSize()
		{
			m_ListView.Font = CSearchList.GetIndexFont(m_Main.m_nIndexFontSize);
		}
	}
}
