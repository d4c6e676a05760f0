using System;
using System.Windows.Forms;

namespace DorvoTor.CS
{
	public class COption
	{
		public void Open(Main Main_Form) { }
	}
}
