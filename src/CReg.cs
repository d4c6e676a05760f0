using System;
using System.Windows.Forms;

namespace DorvoTor.CS
{
	public class CReg
	{
		public int Road(BrowserMain BMain) { return 0; }
		public void Save(Main main, int n) { }
		public void SetClassName(string main, string textbox, string tab) { }
	}
}
