using System;
using System.IO;
using System.Linq;
using System.Reflection;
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

		/// <summary>Calls a private handler or method of the program.</summary>
		public static object Invoke(object target, string name, params object[] args)
		{
			return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
		}

		/// <summary>Reads a private field of the program.</summary>
		public static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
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
