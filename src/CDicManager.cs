using System;
using System.Windows.Forms;

namespace DorvoTor.CS
{
	public class CDicManager
	{
		public void Open(Main Main_Form) { }
	}
}
