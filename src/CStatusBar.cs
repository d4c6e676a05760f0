/*
 * Docks a status bar at the bottom of Main and shows whatever text it is given.
 */
using System;
using System.Windows.Forms;
using DorvoTor.CS.Properties;

namespace DorvoTor.CS
{
	/// <summary>
	/// 下部ステータスバー(表示中の辞書名)
	/// </summary>
	public class CStatusBar
	{
		public StatusBar m_StatusBar = new StatusBar();
		public Main m_Main;

		public void InitStatusBar(Main Main_Form)
		{
			m_Main = Main_Form;
			m_StatusBar.Dock = DockStyle.Bottom;
			m_StatusBar.Text = Resources.STR_STATUBAR_TEXT;
			m_Main.Controls.Add(m_StatusBar);
		}

		public void StatusBarUpdate(string strText)
		{
			m_StatusBar.Text = strText;
		}

		/// <summary>
		/// ドッキングでレイアウトが変わった後、ウィンドウの最下部に戻す
		/// </summary>
		public void ResetStatusBar()
		{
			// Docking is laid out from the back of the z-order, so the bar claims the bottom edge
			// first.
			m_StatusBar.SendToBack();
			m_Main.PerformLayout();
		}
	}
}
