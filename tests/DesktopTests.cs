/*
 * Drives the whole program through its windows in three tests: a pronunciation played through the
 * MCI device, a window docked and restored, and the touch-search program started and then ended.
 * Each test starts from App.Start, reaches private members through App.Invoke and App.Field, and
 * pumps messages after each action. Each test closes every window at the end.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DorvoTor.CS;
using Xunit;

namespace DorvoTor.Tests
{
	public class DesktopTests
	{
		// The program's own MCI call, to see which device alias is left open.
		static int Mci(string command)
		{
			// The static method is called through reflection, so typeof(Main) is passed as the
			// target.
			return (int)App.Invoke(typeof(Main), "mciSendString", command, null, 0, IntPtr.Zero);
		}

		[Fact]
		public void PronunciationOpensPlaysAndStopsThroughSoundDevice()
		{
			App.Start();
			Main main = App.Windows().Single();
			main.StopSound();
			main.m_SDK.m_wstrAudioFilePath = Path.GetFullPath("missing.mp3");
			main.PlaySound();
			// Playing a file that does not exist is expected to give the same close result as the
			// final check, which is made after the selection has lost its sound.
			Assert.Equal(263, Mci("close MediaFile"));
			App.Search(main, "heart");
			main.m_CSearchList.m_ListView.Items.Cast<ListViewItem>().First(i => i.Text == "heart").Selected = true;
			App.Pump();
			ToolBarButton sound = main.m_CToolBar.m_ToolBar.Buttons.Cast<ToolBarButton>().First(b => b.ImageIndex == 5);
			Assert.True(sound.Enabled);
			App.Invoke(main.m_CToolBar, "ToolBarBtn_Clicked", main.m_CToolBar.m_ToolBar, new ToolBarButtonClickEventArgs(sound));
			Assert.EndsWith("sample.mp3", main.m_SDK.m_wstrAudioFilePath);
			// A result of 0 means the alias is open, which shows that the button click opened the
			// sample file on the device.
			Assert.Equal(0, Mci("play MediaFile"));
			main.m_CSearchList.m_ListView.Items.Cast<ListViewItem>().First(i => i.Text == "heart failure").Selected = true;
			App.Pump();
			// Selecting an entry without an audio file must both disable the button and leave the
			// device alias closed.
			Assert.False(sound.Enabled);
			Assert.Equal(263, Mci("close MediaFile"));
			App.CloseAll();
		}

		[Fact]
		public void DockButtonDocksToRightQuarterAndRestores()
		{
			BrowserMain bm = App.Start();
			Main main = App.Windows().Single();
			Rectangle before = main.Bounds;
			// Separators are excluded, so only the real dock button matches image index 7.
			ToolBarButton dock = main.m_CToolBar.m_ToolBar.Buttons.Cast<ToolBarButton>().First(b => b.ImageIndex == 7 && b.Style != ToolBarButtonStyle.Separator);
			App.Invoke(main.m_CToolBar, "ToolBarBtn_Clicked", main.m_CToolBar.m_ToolBar, new ToolBarButtonClickEventArgs(dock));
			App.Pump();
			Rectangle screen = Screen.PrimaryScreen.Bounds;
			Assert.Equal(Orientation.Horizontal, main.m_splitContainer.Orientation);
			// For example, on a 1920-pixel-wide screen the window must stand at x 1440 with a
			// width of 480.
			Assert.Equal(new Point(screen.Width / 4 * 3, 0), main.Location);
			Assert.Equal(screen.Width / 4, main.Width);
			Assert.Equal(main.Name, bm.strID);
			// the timer reports the docked window's state; the drop-down finds no other program
			App.Invoke(bm, "timer_Main_Tick", bm, EventArgs.Empty);
			main.m_CToolBar.DropDownSearchFile_Select(null, EventArgs.Empty);
			Assert.Empty(main.m_CFileControls.m_window);
			main.m_CToolBar.ChengeBrowserPos();
			App.Pump();
			Assert.Equal(Orientation.Vertical, main.m_splitContainer.Orientation);
			Assert.Equal(before, main.Bounds);
			Assert.Equal("None", bm.strID);
			App.CloseAll();
		}

		[Fact]
		public void TouchSearchStartsDictionaryProgramAndLastCloseEndsIt()
		{
			BrowserMain bm = App.Start();
			Main main = App.Windows().Single();
			main.m_CFileControls.RunRSDict();
			// m_RSDictProcess is static and is read through the type. The second RunRSDict call
			// must reuse it rather than start another process.
			Process p = (Process)App.Field<object>(typeof(CFileControls), "m_RSDictProcess");
			try
			{
				main.m_CFileControls.RunRSDict();
				Assert.Same(p, App.Field<object>(typeof(CFileControls), "m_RSDictProcess"));
				Assert.True(bm.m_fRunRSDict);
				Assert.False(p.HasExited);
				main.NewWindow();
				App.Pump();
				main.Close();
				App.Pump();
				// Closing one of the two windows must leave the dictionary program running; only
				// the close of the last window ends it.
				Assert.False(p.HasExited);
				App.CloseAll();
				Assert.True(p.HasExited);
			}
			finally
			{
				// If an assertion failed before the process ended, it is killed here so that it
				// does not outlive the test.
				if (!p.HasExited)
				{
					p.Kill();
				}
				App.CloseAll();
			}
		}
	}
}
