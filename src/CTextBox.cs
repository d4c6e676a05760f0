using System;
using System.Windows.Forms;

namespace DorvoTor.CS
{
	public class CTextBox
	{
		public TextBox m_Textbox = new TextBox();
		public void InitTextBox(Main Main_Form) { Main_Form.Controls.Add(m_Textbox); m_Textbox.Dock = DockStyle.Top; }
		public void TextBox_Undo() { }
		public void TextBox_Cut() { }
		public void TextBox_Copy() { }
		public void TextBox_Paste() { }
		public void TextBox_SelectAll() { }
	}
}
