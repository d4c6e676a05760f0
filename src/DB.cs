using System;
using System.Windows.Forms;

namespace DorvoTor.CS
{
	public class DB
	{
		public void Init_DB() { }
		public void Insert_Item(string table, string[] values) { }
		public string[][] Select_Item(string table) { return new string[0][]; }
		public int GetItemCount(string table) { return 0; }
		public void Delete_Item(string table, int id) { }
		public void Delete_All_Item(string table) { }
		public void ADDFileName(string path, string name) { }
	}
}
