using System;
using System.Windows.Forms;

namespace DorvoTor.CS
{
	public class CBookMark
	{
		public int ShowFlag;
		public string[][] favorite_list;
		public int clicked_cel;
		public void InstBookMark(Main Main_Form) { }
		public void SetListView() { }
		public void ChangeFontSize() { }
	}
}
