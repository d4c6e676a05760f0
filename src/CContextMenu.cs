using System;
using System.Windows.Forms;

namespace DorvoTor.CS
{
	public class CContextMenu
	{
		public ContextMenuStrip init_Data(Main Main_Form) { return new ContextMenuStrip(); }
	}
}
