using System;
using System.Windows.Forms;

namespace DorvoTor.CS
{
	public class CSearchList
	{
		public void InstSearchList(Main Main_Form) { }
		public void SetListView() { }
		public void InserMsg(string text) { }
		public void Clear() { }
		public void ChangeFontSize() { }
	}
}
