using System;
using System.Windows.Forms;

namespace DorvoTor.CS
{
	public class CStartKeyDlg : Form
	{
		public void Open(bool fStedmanEx) { }
	}
}
