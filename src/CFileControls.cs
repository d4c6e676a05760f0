using System;
using System.Windows.Forms;

namespace DorvoTor.CS
{
	public class CFileControls
	{
		public class CWindow { public string strWindowTitle; public System.IntPtr hWnd; }
		public CWindow[] m_window;
		public void InitFileControls(Main Main_Form) { }
		public void RunRSDict() { }
		public void ExitRSDict() { }
		public void SendToRSDict(bool a, bool b) { }
		public void SendBrowserState(int dictionaryId) { }
		public string GetMyWinodwClassName(Form form) { return ""; }
		public int GetProsecc() { return 0; }
		public void SetWinodowPosition(int i) { }
	}
}
