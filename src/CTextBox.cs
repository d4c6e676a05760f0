/*
 * Docks the search word box at the top of Main. Enter starts a search, and each edit sets a flag
 * on Main. The other methods forward edit commands to the box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DorvoTor.CS
{
	/// <summary>
	/// 検索語の入力欄(ツールバーの下)
	/// </summary>
	public class CTextBox
	{
		public TextBox m_Textbox = new TextBox();
		public Main m_Main;

		public void InitTextBox(Main Main_Form)
		{
			m_Main = Main_Form;
			m_Textbox.Dock = DockStyle.Top;
			m_Textbox.Font = new Font(m_Textbox.Font.FontFamily, 12);
			m_Textbox.KeyDown += new KeyEventHandler(m_Textbox_KeyDown);
			m_Textbox.TextChanged += new EventHandler(m_Textbox_TextChanged);
			m_Main.Controls.Add(m_Textbox);
		}

		private void m_Textbox_KeyDown(object sender, KeyEventArgs e)
		{
			// Enterは検索ボタンと同じ
			if (e.KeyCode == Keys.Enter)
			{
				// Suppressing the key press keeps Enter from reaching the box as a character or a
				// beep.
				e.SuppressKeyPress = true;
				// The old word is cleared before Search, as in the history tab.
				m_Main.m_strOldSearchWord = "";
				m_Main.Search();
			}
		}

		private void m_Textbox_TextChanged(object sender, EventArgs e)
		{
			// インクリメンタルサーチのタイマーが読む
			m_Main.m_fTextChanged = true;
		}

		public void TextBox_Undo()
		{
			m_Textbox.Undo();
		}

		public void TextBox_Cut()
		{
			m_Textbox.Cut();
		}

		public void TextBox_Copy()
		{
			m_Textbox.Copy();
		}

		public void TextBox_Paste()
		{
			m_Textbox.Paste();
		}

		public void TextBox_SelectAll()
		{
			m_Textbox.SelectAll();
		}
	}
}
