using System;
using System.Windows.Forms;

namespace DorvoTor.CS
{
	public class CStatusBar
	{
		public void InitStatusBar(Main Main_Form) { }
		public void StatusBarUpdate(string text) { }
		public void ResetStatusBar() { }
	}
}
