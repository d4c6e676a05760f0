using System;
using System.Windows.Forms;

namespace DorvoTor.CS
{
	public class ExampleDB
	{
		public void Init_DB(string path) { }
		public bool Select_Yourei(string word, ref System.Collections.ArrayList sentences, ref System.Collections.ArrayList usages) { return false; }
	}
}
