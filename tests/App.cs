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
			// Windows that a failed test left open are closed first.
			CloseAll();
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

		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		/// <summary>Calls a (private) method of the program; a Type as target calls a static one.</summary>
		public static object Invoke(object target, string name, params object[] args)
		{
			Type t = target as Type ?? target.GetType();
			return t.GetMethod(name, Any).Invoke(target is Type ? null : target, args);
		}

		/// <summary>Reads a (private) field of the program.</summary>
		public static T Field<T>(object target, string name)
		{
			Type t = target as Type ?? target.GetType();
			return (T)t.GetField(name, Any).GetValue(target is Type ? null : target);
		}

		/// <summary>Drives a modal dialog: the call that opens one blocks until the timer's action closes it.</summary>
		public static Timer When(Action<Form> act)
		{
			Timer t = new Timer { Interval = 100 };
			t.Tick += (s, e) =>
			{
				Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal && x.Visible);
				if (f != null)
				{
					t.Stop();
					act(f);
				}
			};
			t.Start();
			return t;
		}

		/// <summary>A control of a dialog by name.</summary>
		public static T C<T>(Form f, string name) where T : Control
		{
			return (T)f.Controls.Find(name, true).Single();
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
