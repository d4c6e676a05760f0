/*
 * Checks that window settings and bounds survive a restart through App.Start(false), that new
 * windows copy them, and that settings of closed windows come back newest-closed first. It also
 * covers the new-window message and a refused activation, with a timer answering the modal
 * dialogs.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DorvoTor.CS;
using Microsoft.Win32;
using Xunit;

namespace DorvoTor.Tests
{
	public class SettingsTests
	{
		[Fact]
		public void SettingsComeBackAfterRestartAndNewWindowCopiesThem()
		{
			App.Start();
			Main main = App.Windows().Single();
			main.m_nDataFontSize = 6;
			main.m_nIndexFontSize = 1;
			main.m_nMatchMode = 4;
			main.m_nCurDicID = 7;
			main.m_nMaxResult = 300;
			main.m_fIgnoreCase = false;
			main.m_fHighLight = false;
			main.m_strDataBackCol = "FFFFE0";
			main.Bounds = new Rectangle(140, 90, 700, 520);
			App.Pump();
			// Bounds are read back after pumping, so the comparison uses the rectangle the window
			// actually took.
			Rectangle bounds = main.Bounds;
			App.CloseAll();

			BrowserMain bm = App.Start(false);
			main = App.Windows().Single();
			Assert.Equal(new object[] { 6, 1, 4, 7, 300, false, false, "FFFFE0" }, new object[] { main.m_nDataFontSize, main.m_nIndexFontSize,
				main.m_nMatchMode, main.m_nCurDicID, main.m_nMaxResult, main.m_fIgnoreCase, main.m_fHighLight, main.m_strDataBackCol });
			Assert.Equal(bounds, main.Bounds);

			App.Invoke(main.m_CMenu, "FileNew_Clicked", null, EventArgs.Empty);
			App.Pump();
			Main second = App.Windows().Last();
			Assert.NotSame(main, second);
			Assert.Equal(new object[] { 6, 1, 4, 7, 300, false }, new object[] { second.m_nDataFontSize, second.m_nIndexFontSize,
				second.m_nMatchMode, second.m_nCurDicID, second.m_nMaxResult, second.m_fIgnoreCase });
			// The new window opens 20 pixels right of and below the viewer position.
			Assert.Equal(new Point(second.m_nViewerXPos + 20, second.m_nViewerYPos + 20), second.Location);
			App.CloseAll();
			// Closing the last window also disposes BrowserMain.
			Assert.True(bm.IsDisposed);
		}

		[Fact]
		public void ClosingWindowsClosesEachOneAndLastClosedComeBackFirst()
		{
			App.Start();
			Main first = App.Windows().Single();
			first.NewWindow();
			Main second = App.Windows().Last();
			first.m_nDataFontSize = 5;
			second.m_nDataFontSize = 8;
			first.Close();
			second.NewWindow();
			Main third = App.Windows().Last();
			third.m_nDataFontSize = 2;
			// Close order is first (5), third (2), second (8).
			third.Close();
			App.Pump();
			// Closing third leaves second open.
			Assert.False(second.IsDisposed);
			Assert.True(third.IsDisposed);
			second.Close();
			App.Pump();
			App.Start(false);
			// Second was closed last, so its 8 returns first; the next new window gets third's 2.
			Assert.Equal(8, App.Windows().Single().m_nDataFontSize);
			App.Windows().Single().NewWindow();
			Assert.Equal(2, App.Windows().Last().m_nDataFontSize);
			App.CloseAll();
		}

		[Fact]
		public void NewWindowMessageFromDictionaryProgramOpensWindow()
		{
			BrowserMain bm = App.Start();
			Message m = Message.Create(bm.Handle, (int)BrowserMain.RSM_NEWWINDOW, IntPtr.Zero, IntPtr.Zero);
			// The new-window message goes through BrowserMain's WndProc by reflection and must
			// open a second window.
			App.Invoke(bm, "WndProc", m);
			App.Pump();
			Assert.Equal(2, App.Windows().Length);
			App.CloseAll();
			Assert.True(bm.IsDisposed);
		}

		[Fact]
		public void ActivationRefusesEveryKeyAndWindowOpensWithoutDictionaries()
		{
			const string DIC = @"SOFTWARE\Gardetro\SuperDic\SDK\Dictionary\Medkatuyo.dic", APP = @"SOFTWARE\Gardetro\SuperDic\Application";
			string ini = Environment.GetFolderPath(Environment.SpecialFolder.SystemX86) + @"\rsmedkathulic.ini";
			Registry.LocalMachine.CreateSubKey(DIC).Close();
			Registry.LocalMachine.CreateSubKey(APP).Close();
			// Registers the example-dictionary and application keys and writes a licence file with
			// Web=NG, so that start-up asks for a key.
			File.WriteAllText(ini, "[License]\r\nWeb=NG\r\n");
			string label = null, refusal = null;
			Timer timer = new Timer { Interval = 100 };
			// The timer records and closes any message box. The first time the key dialog shows,
			// it reads the label, types a key and presses OK through BeginInvoke so that the tick
			// can return; once a refusal has been seen, it presses Cancel.
			timer.Tick += delegate
			{
				CStartKeyDlg dlg = Application.OpenForms.OfType<CStartKeyDlg>().FirstOrDefault();
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
				if (box != null)
				{
					refusal = (string)App.Field<object>(box, "msgbox_text");
					box.Close();
				}
				else if (dlg != null && label == null)
				{
					label = dlg.m_Label.Text;
					dlg.m_KeyTextBox.Text = "AB12-CD34-EF56";
					dlg.BeginInvoke((MethodInvoker)dlg.m_OKButton.PerformClick);
				}
				else if (dlg != null && refusal != null)
				{
					dlg.m_CancelButton.PerformClick();
				}
			};
			timer.Start();
			try
			{
				BrowserMain bm = App.Start();
				timer.Stop();
				Assert.Contains("用例辞典", label);
				Assert.Contains("認証されませんでした", refusal);
				// The licence file must not be marked OK.
				Assert.DoesNotContain("OK", File.ReadAllText(ini));
				Main main = App.Windows().Single();
				Assert.False(main.m_fActivation);
				// Without activation, main-menu item 2 holds only two items.
				Assert.Equal(2, main.Menu.MenuItems[2].MenuItems.Count);
			}
			finally
			{
				// The finally block removes the keys and the file even when an assert fails.
				timer.Dispose();
				App.CloseAll();
				File.Delete(ini);
				Registry.LocalMachine.DeleteSubKeyTree(DIC, false);
				Registry.LocalMachine.DeleteSubKeyTree(APP, false);
			}
		}
	}
}
