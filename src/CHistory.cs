using System;
using System.Windows.Forms;

namespace DorvoTor.CS
{
	public class CHistory
	{
		public int ShowFlag;
		public void InstHistory(Main Main_Form) { }
		public void SetListView() { }
		public void ChangeFontSize() { }
	}
}
