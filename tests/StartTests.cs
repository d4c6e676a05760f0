/*
 * Starts the app, checks its one Main window's visibility, menus, icon and history tab, then
 * confirms that closing all windows disposes the returned BrowserMain.
 */
using System.Linq;
using System.Windows.Forms;
using DorvoTor.CS;
using Xunit;

namespace DorvoTor.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartShowsSearchWindowAndLastCloseEndsProgram()
		{
			BrowserMain bm = App.Start();
			// Single throws unless exactly one window exists, so this also checks the window
			// count.
			Main main = App.Windows().Single();
			Assert.True(main.Visible);
			Assert.Equal(8, main.Menu.MenuItems.Count);
			Assert.Equal("ファイル(&F)", main.Menu.MenuItems[0].Text);
			Assert.NotNull(main.Icon);
			Assert.Contains(main.m_TabPage_History, main.m_Tab.TabPages.Cast<TabPage>());
			App.CloseAll();
			Assert.True(bm.IsDisposed);
		}
	}
}
