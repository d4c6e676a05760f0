using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DorvoTor.CS;
using Microsoft.Win32;

namespace DorvoTor.Tests
{
	/// <summary>
	/// Starts the program as Program.Main does (new BrowserMain) from the run folder, with the
	/// settings and the database of the previous test removed.
	/// </summary>
	public static class App
	{
		public static BrowserMain Start(bool clean = true)
		{
			Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
			if (clean)
			{
				Registry.CurrentUser.DeleteSubKeyTree(@"Software\Gardetro", false);
				string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DorvoTor");
				if (Directory.Exists(data))
				{
					Directory.Delete(data, true);
				}
			}
			BrowserMain bm = new BrowserMain();
			Pump();
			return bm;
		}

		/// <summary>The search windows that are open, oldest first.</summary>
		public static Main[] Windows()
		{
			return Application.OpenForms.OfType<Main>().ToArray();
		}

		public static Main Window(BrowserMain bm)
		{
			return Windows().Last();
		}

		public static void Pump()
		{
			for (int i = 0; i < 5; i++)
			{
				Application.DoEvents();
			}
		}

		/// <summary>Closes every search window; the last close ends BrowserMain.</summary>
		public static void CloseAll()
		{
			foreach (Main m in Windows())
			{
				m.Close();
				Pump();
			}
		}

		/// <summary>Types a word in the search box and presses the search button's path.</summary>
		public static void Search(Main main, string word)
		{
			main.m_CTextBox.m_Textbox.Text = word;
			main.m_strOldSearchWord = "";
			main.Search();
			Pump();
		}
	}
}
