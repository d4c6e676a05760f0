// Stand-in for the dictionary program RSDict.exe.
using System;
using System.Windows.Forms;

namespace RSDict
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new Form { Text = "RSDict" });
		}
	}
}
