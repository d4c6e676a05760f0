// Stand-in for the dictionary program RSDict.exe: the touch-search window, open until it is closed.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RSDict
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Form form = new Form { Text = "タッチ検索", ClientSize = new Size(320, 80) };
			form.Controls.Add(new Label { Text = "タッチ検索 (代替): 辞書プログラムの代わりです。", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
			Application.Run(form);
		}
	}
}
