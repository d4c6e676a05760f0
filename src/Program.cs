/*
 * Runs the message loop on an STA thread until the BrowserMain form closes.
 */
using System;
using System.Windows.Forms;

namespace DorvoTor.CS
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new BrowserMain());
		}
	}
}
